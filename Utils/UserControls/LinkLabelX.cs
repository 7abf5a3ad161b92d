using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// LinkLabel that LanguageHelper translates by its Name.
    /// </summary>
    public class LinkLabelX : LinkLabel
    {
    }
}
