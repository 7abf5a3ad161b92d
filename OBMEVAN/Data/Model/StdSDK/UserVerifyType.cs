namespace OBMEVAN.Data.Model.StdSDK
{
    /// <summary>
    /// 脱机设备上用户的验证方式
    /// </summary>
    public class UserVerifyType
    {
        /// <summary>
        /// 工号
        /// </summary>
        public string Pin { get; set; }

        /// <summary>
        /// 验证方式
        /// </summary>
        public int VerifyMode { get; set; }
    }
}
