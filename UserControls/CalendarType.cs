namespace UserControls
{
	/// <summary>
	/// Explicit values keep each member's number fixed if members are reordered.
	/// </summary>
	public enum CalendarType
	{
		Type_EN = 0,
		Type_ZH = 1,
		Type_IR = 2,
		Type_AR = 3,
	} // end enum CalendarType
	
} // end UserControls
