using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// Button that LanguageHelper translates by its Name.
    /// </summary>
    public class ButtonX : Button
    {
    }
}
