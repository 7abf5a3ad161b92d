using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// Masked text box used by the custom controls.
    /// </summary>
    public class MaskedTextBoxX : MaskedTextBox
    {
    }
}
