/*
 * Gives typed access to the add, delete and edit bitmaps in the ResourceIPC resources of this
 * assembly. The ResourceManager is created on first use and cached. Each property looks up its
 * name and casts the result to Bitmap, so a missing name gives null and an entry of another type
 * throws InvalidCastException.
 */
namespace OBMEVAN.Access
{
    /// <summary>
    /// 强类型资源类: ResourceIPC.resx 中的图片
    /// </summary>
    internal class ResourceIPC
    {
        private static System.Resources.ResourceManager m_resourceManager;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (m_resourceManager == null)
                {
                    m_resourceManager = new System.Resources.ResourceManager("OBMEVAN.Access.ResourceIPC", typeof(ResourceIPC).Assembly);
                }
                return m_resourceManager;
            }
        }

        internal static System.Drawing.Bitmap add
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("add"); }
        }

        internal static System.Drawing.Bitmap delete
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("delete"); }
        }

        internal static System.Drawing.Bitmap edit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit"); }
        }
    }
}
