using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// RadioButton that LanguageHelper translates by its Name.
    /// </summary>
    public class RadioButtonX : RadioButton
    {
    }
}
