namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 当前编辑单元格改变
    /// </summary>
    public delegate void CurrEditCellChangedHandl(ITableCell cell);
}
