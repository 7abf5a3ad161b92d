namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 界面皮肤参数
    /// </summary>
    public class SkinParameters
    {
        /// <summary>
        /// 皮肤: 1 蛋壳青, 2 明亮灰
        /// </summary>
        public static int SkinOption = 1;
    }
}
