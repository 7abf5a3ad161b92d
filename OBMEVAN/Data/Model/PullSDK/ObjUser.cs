/*
 * Carries one user's record as a mutable object with eight text fields and two integer fields. The
 * properties only store and return their fields, with no conversion or checks. Strings start as
 * null and the integers start at zero.
 */
namespace OBMEVAN.Data.Model.PullSDK;

public class ObjUser
{
	private string _Id;

	private string _Pin;

	private string _Name;

	private string _CardNo;

	private string _Password;

	private string _Group;

	private string _StartTime;

	private string _EndTime;

	/// <summary>
	/// The setter accepts any int, including negative values, and nothing ties this count to other
	/// fields.
	/// </summary>
	private int _TemplateCount;

	private int _Privilege;

	public string Id
	{
		get
		{
			return _Id;
		}
		set
		{
			_Id = value;
		}
	}

	public string Pin
	{
		get
		{
			return _Pin;
		}
		set
		{
			_Pin = value;
		}
	}

	public string Name
	{
		get
		{
			return _Name;
		}
		set
		{
			_Name = value;
		}
	}

	public string CardNo
	{
		get
		{
			return _CardNo;
		}
		set
		{
			_CardNo = value;
		}
	}

	public string Password
	{
		get
		{
			return _Password;
		}
		set
		{
			_Password = value;
		}
	}

	public string Group
	{
		get
		{
			return _Group;
		}
		set
		{
			_Group = value;
		}
	}

	public string StartTime
	{
		get
		{
			return _StartTime;
		}
		set
		{
			_StartTime = value;
		}
	}

	public string EndTime
	{
		get
		{
			return _EndTime;
		}
		set
		{
			_EndTime = value;
		}
	}

	public int TemplateCount
	{
		get
		{
			return _TemplateCount;
		}
		set
		{
			_TemplateCount = value;
		}
	}

	public int Privilege
	{
		get
		{
			return _Privilege;
		}
		set
		{
			_Privilege = value;
		}
	}
}
