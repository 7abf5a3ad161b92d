using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// TabPage that LanguageHelper translates by its Name.
    /// </summary>
    public class TabPageX : TabPage
    {
    }
}
