/*
 * Holds seven strings, named for a machine's network and identity details, each in a private field
 * behind a plain get/set property with no checks or conversion.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
	public class ObjMachine
	{
		/// <summary>
		/// Every field starts as null and stays null until its property is set, so readers must
		/// handle null.
		/// </summary>
		private string mac = null;

		private string ip = null;

		private string sn = null;

		private string ver = null;

		private string device = null;

		private string gateIPAddress = null;

		private string netMask = null;

		/// <summary>
		/// Setters store any string given, including null or empty.
		/// </summary>
		public string MAC
		{
			get
			{
				return mac;
			}
			set
			{
				mac = value;
			}
		}

		public string IP
		{
			get
			{
				return ip;
			}
			set
			{
				ip = value;
			}
		}

		public string SN
		{
			get
			{
				return sn;
			}
			set
			{
				sn = value;
			}
		}

		public string Ver
		{
			get
			{
				return ver;
			}
			set
			{
				ver = value;
			}
		}

		public string Device
		{
			get
			{
				return device;
			}
			set
			{
				device = value;
			}
		}

		public string GATEIPAddress
		{
			get
			{
				return gateIPAddress;
			}
			set
			{
				gateIPAddress = value;
			}
		}

		public string NetMask
		{
			get
			{
				return netMask;
			}
			set
			{
				netMask = value;
			}
		}
	}
}
