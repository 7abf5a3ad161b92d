namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 门禁公共设置
    /// </summary>
    public static class AccCommon
    {
        /// <summary>
        /// 1: 一卡通, 人员密码存于 MVerifyPass; 其他: 存于 PASSWORD
        /// </summary>
        public static int IsECardTong = 0;
    }
}
