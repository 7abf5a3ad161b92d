using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// GroupBox that LanguageHelper translates by its Name.
    /// </summary>
    public class GroupBoxX : GroupBox
    {
    }
}
