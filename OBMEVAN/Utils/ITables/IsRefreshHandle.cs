namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 表格刷新
    /// </summary>
    public delegate void IsRefreshHandle(bool isRefresh);
}
