using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// ToolStripMenuItem that LanguageHelper translates by its Name.
    /// </summary>
    public class ToolStripMenuItemX : ToolStripMenuItem
    {
    }
}
