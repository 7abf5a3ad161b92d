using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// ToolStripStatusLabel that LanguageHelper translates by its Name.
    /// </summary>
    public class ToolStripStatusLabelX : ToolStripStatusLabel
    {
    }
}
