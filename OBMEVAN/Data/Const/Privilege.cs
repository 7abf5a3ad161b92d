namespace OBMEVAN.Data.Const
{
    /// <summary>
    /// 人员权限: 库中的普通用户 (User) 与本程序的普通员工 (EMPPrivilege) 同为 0
    /// </summary>
    public enum Privilege
    {
        User = 0,
        EMPPrivilege = 0
    }
}
