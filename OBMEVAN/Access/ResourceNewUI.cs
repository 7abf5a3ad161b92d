/*
 * Gives typed access to three bitmaps stored in the ResourceNewUI resources of this assembly under
 * the names "32_新增", "32_删除" and "32_编辑". The properties carry a leading underscore because a C#
 * identifier cannot begin with a digit. The ResourceManager is created on first use and cached,
 * and a missing name gives null.
 */
namespace OBMEVAN.Access
{
    /// <summary>
    /// 强类型资源类: ResourceNewUI.resx 中的图片
    /// </summary>
    internal class ResourceNewUI
    {
        private static System.Resources.ResourceManager m_resourceManager;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (m_resourceManager == null)
                {
                    m_resourceManager = new System.Resources.ResourceManager("OBMEVAN.Access.ResourceNewUI", typeof(ResourceNewUI).Assembly);
                }
                return m_resourceManager;
            }
        }

        internal static System.Drawing.Bitmap _32_新增
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("32_新增"); }
        }

        internal static System.Drawing.Bitmap _32_删除
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("32_删除"); }
        }

        internal static System.Drawing.Bitmap _32_编辑
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("32_编辑"); }
        }
    }
}
