/*
 * Holds a time zone schedule as plain strings: an identifier plus three time entries for each
 * weekday and for each of three holiday groups. The class does no parsing, validation or
 * formatting. Each property reads or writes only its own private field, so the format of every
 * entry is set wholly by the code that fills or reads the object. In a new instance every field is
 * null until it is assigned.
 */
namespace OBMEVAN.Data.Model.PullSDK;

/// <summary>
/// Carries 31 strings: the id, 21 weekday slots (three for each of Sunday to Saturday) and 9
/// holiday slots (three for each of holiday groups 1 to 3).
/// </summary>
public class ObjTimeZone
{
	/// <summary>
	/// Stored exactly as given, with no conversion or range check, so any text, null included,
	/// round-trips unchanged.
	/// </summary>
	private string _TimezoneId;

	/// <summary>
	/// Weekday fields are declared from Thursday back to Sunday and then Friday and Saturday. Only
	/// the day prefix and the slot number tell them apart, not their position.
	/// </summary>
	private string _ThuTime3;

	private string _ThuTime2;

	private string _ThuTime1;

	private string _WedTime3;

	private string _WedTime2;

	private string _WedTime1;

	private string _TueTime3;

	private string _TueTime2;

	private string _TueTime1;

	private string _MonTime3;

	private string _MonTime2;

	private string _MonTime1;

	private string _SunTime3;

	private string _SunTime2;

	private string _SunTime1;

	private string _FriTime1;

	private string _FriTime2;

	private string _FriTime3;

	private string _SatTime1;

	private string _SatTime2;

	private string _SatTime3;

	/// <summary>
	/// Holiday slots follow the same three-per-group pattern as the weekdays, under the prefixes
	/// Hol1, Hol2 and Hol3.
	/// </summary>
	private string _Hol1Time1;

	private string _Hol1Time2;

	private string _Hol1Time3;

	private string _Hol2Time1;

	private string _Hol2Time2;

	private string _Hol2Time3;

	private string _Hol3Time1;

	private string _Hol3Time2;

	private string _Hol3Time3;

	/// <summary>
	/// Setting any property has no side effect on the others. Nothing checks that Time1, Time2 and
	/// Time3 are ordered or that they differ.
	/// </summary>
	public string TimezoneId
	{
		get
		{
			return _TimezoneId;
		}
		set
		{
			_TimezoneId = value;
		}
	}

	public string ThuTime3
	{
		get
		{
			return _ThuTime3;
		}
		set
		{
			_ThuTime3 = value;
		}
	}

	public string ThuTime2
	{
		get
		{
			return _ThuTime2;
		}
		set
		{
			_ThuTime2 = value;
		}
	}

	public string ThuTime1
	{
		get
		{
			return _ThuTime1;
		}
		set
		{
			_ThuTime1 = value;
		}
	}

	public string WedTime3
	{
		get
		{
			return _WedTime3;
		}
		set
		{
			_WedTime3 = value;
		}
	}

	public string WedTime2
	{
		get
		{
			return _WedTime2;
		}
		set
		{
			_WedTime2 = value;
		}
	}

	public string WedTime1
	{
		get
		{
			return _WedTime1;
		}
		set
		{
			_WedTime1 = value;
		}
	}

	public string TueTime3
	{
		get
		{
			return _TueTime3;
		}
		set
		{
			_TueTime3 = value;
		}
	}

	public string TueTime2
	{
		get
		{
			return _TueTime2;
		}
		set
		{
			_TueTime2 = value;
		}
	}

	public string TueTime1
	{
		get
		{
			return _TueTime1;
		}
		set
		{
			_TueTime1 = value;
		}
	}

	public string MonTime3
	{
		get
		{
			return _MonTime3;
		}
		set
		{
			_MonTime3 = value;
		}
	}

	public string MonTime2
	{
		get
		{
			return _MonTime2;
		}
		set
		{
			_MonTime2 = value;
		}
	}

	public string MonTime1
	{
		get
		{
			return _MonTime1;
		}
		set
		{
			_MonTime1 = value;
		}
	}

	public string SunTime3
	{
		get
		{
			return _SunTime3;
		}
		set
		{
			_SunTime3 = value;
		}
	}

	public string SunTime2
	{
		get
		{
			return _SunTime2;
		}
		set
		{
			_SunTime2 = value;
		}
	}

	public string SunTime1
	{
		get
		{
			return _SunTime1;
		}
		set
		{
			_SunTime1 = value;
		}
	}

	public string FriTime1
	{
		get
		{
			return _FriTime1;
		}
		set
		{
			_FriTime1 = value;
		}
	}

	public string FriTime2
	{
		get
		{
			return _FriTime2;
		}
		set
		{
			_FriTime2 = value;
		}
	}

	public string FriTime3
	{
		get
		{
			return _FriTime3;
		}
		set
		{
			_FriTime3 = value;
		}
	}

	public string SatTime1
	{
		get
		{
			return _SatTime1;
		}
		set
		{
			_SatTime1 = value;
		}
	}

	public string SatTime2
	{
		get
		{
			return _SatTime2;
		}
		set
		{
			_SatTime2 = value;
		}
	}

	public string SatTime3
	{
		get
		{
			return _SatTime3;
		}
		set
		{
			_SatTime3 = value;
		}
	}

	public string Hol1Time1
	{
		get
		{
			return _Hol1Time1;
		}
		set
		{
			_Hol1Time1 = value;
		}
	}

	public string Hol1Time2
	{
		get
		{
			return _Hol1Time2;
		}
		set
		{
			_Hol1Time2 = value;
		}
	}

	public string Hol1Time3
	{
		get
		{
			return _Hol1Time3;
		}
		set
		{
			_Hol1Time3 = value;
		}
	}

	public string Hol2Time1
	{
		get
		{
			return _Hol2Time1;
		}
		set
		{
			_Hol2Time1 = value;
		}
	}

	public string Hol2Time2
	{
		get
		{
			return _Hol2Time2;
		}
		set
		{
			_Hol2Time2 = value;
		}
	}

	public string Hol2Time3
	{
		get
		{
			return _Hol2Time3;
		}
		set
		{
			_Hol2Time3 = value;
		}
	}

	public string Hol3Time1
	{
		get
		{
			return _Hol3Time1;
		}
		set
		{
			_Hol3Time1 = value;
		}
	}

	public string Hol3Time2
	{
		get
		{
			return _Hol3Time2;
		}
		set
		{
			_Hol3Time2 = value;
		}
	}

	public string Hol3Time3
	{
		get
		{
			return _Hol3Time3;
		}
		set
		{
			_Hol3Time3 = value;
		}
	}
}
