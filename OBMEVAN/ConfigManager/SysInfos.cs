namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 系统信息: 当前操作员的权限
    /// </summary>
    public class SysInfos
    {
        /// <summary>
        /// 当前操作员的权限级别, 0 为可控制(管理员)
        /// </summary>
        public static int AccessLevel = 0;

        /// <summary>
        /// 该权限级别是否有控制权限
        /// </summary>
        public static bool IsOwerControlPermission(int accessLevel)
        {
            return accessLevel == 0;
        }
    }
}
