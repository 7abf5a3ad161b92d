using System.Windows.Forms;

namespace OBMEVAN.Access
{
    /// <summary>
    /// 主界面控件
    /// </summary>
    public class UserMainControl : UserControl
    {
    }
}
