using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// Check box used by the custom controls.
    /// </summary>
    public class CheckBoxX : CheckBox
    {
    }
}
