using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// ToolStripButton that LanguageHelper translates by its Name.
    /// </summary>
    public class ToolStripButtonX : ToolStripButton
    {
    }
}
