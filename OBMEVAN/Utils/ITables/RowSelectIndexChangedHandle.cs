namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 选中行改变，row为null时表示没有选中行
    /// </summary>
    public delegate void RowSelectIndexChangedHandle(ITable table, ITableRow row);
}
