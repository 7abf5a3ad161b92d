using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// CheckBox that LanguageHelper translates by its Name.
    /// </summary>
    public class CheckBoxX : CheckBox
    {
    }
}
