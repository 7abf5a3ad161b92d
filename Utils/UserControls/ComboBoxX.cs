using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// ComboBox that LanguageHelper translates by its Name.
    /// </summary>
    public class ComboBoxX : ComboBox
    {
    }
}
