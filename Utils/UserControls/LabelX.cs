using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// Label that LanguageHelper translates by its Name.
    /// </summary>
    public class LabelX : Label
    {
    }
}
