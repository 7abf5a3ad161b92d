using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// TableLayoutPanel that LanguageHelper translates by its Name.
    /// </summary>
    public class TableLayoutPanelX : TableLayoutPanel
    {
    }
}
