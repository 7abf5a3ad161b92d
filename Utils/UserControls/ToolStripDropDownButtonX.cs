using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// ToolStripDropDownButton that LanguageHelper translates by its Name.
    /// </summary>
    public class ToolStripDropDownButtonX : ToolStripDropDownButton
    {
    }
}
