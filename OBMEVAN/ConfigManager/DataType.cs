namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum DataType
    {
        Access = 0,
        SqlServer = 1
    }
}
