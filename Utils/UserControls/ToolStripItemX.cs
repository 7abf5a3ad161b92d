using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// ToolStripItem that LanguageHelper translates by its Name.
    /// </summary>
    public class ToolStripItemX : ToolStripItem
    {
    }
}
