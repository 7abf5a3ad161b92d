using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// User control base of the custom controls.
    /// </summary>
    public class UserControlX : UserControl
    {
    }
}
