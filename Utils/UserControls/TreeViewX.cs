using System.Windows.Forms;

namespace Utils.UserControls
{
    /// <summary>
    /// TreeView that LanguageHelper translates by its Name.
    /// </summary>
    public class TreeViewX : TreeView
    {
    }
}
