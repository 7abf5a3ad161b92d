/*
 * Carries one holiday entry as a text value plus two typed settings, each returned exactly as
 * assigned.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    public class ObjHoliday
    {
        /// <summary>
        /// The text is kept as given, with no parsing or format check, and is null until set.
        /// </summary>
        private string holiday;
        private HolidayType holidayType;
        private LoopType loop;

        public string Holiday
        {
            get { return this.holiday; }
            set { this.holiday = value; }
        }

        public HolidayType HolidayType
        {
            get { return this.holidayType; }
            set { this.holidayType = value; }
        }

        public LoopType Loop
        {
            get { return this.loop; }
            set { this.loop = value; }
        }
    }
}
