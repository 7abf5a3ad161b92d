using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// Panel used by the custom controls.
    /// </summary>
    public class PanelX : Panel
    {
    }
}
