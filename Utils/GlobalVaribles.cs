using UserControls;

namespace Utils
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public static class GlobalVaribles
    {
        /// <summary>
        /// Calendar that LanguageHelper gives every DateTimePickerX2 of a form it translates.
        /// </summary>
        public static CalendarType CalendarMode = CalendarType.Type_EN;
    }
}
