using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// TextBox that LanguageHelper translates by its Name.
    /// </summary>
    public class TextBoxX : TextBox
    {
    }
}
