/*
 * Holds one user's door-access authorization and converts it to and from a tab-separated key=value
 * command string. ToPullCmdString writes Pin, AuthorizeTimezoneId and AuthorizeDoorId, and adds
 * TimeZone1 to TimeZone3 only when the device's SDK type is StandaloneSDK. PullCmd2Model reads
 * such a string back, matching keys without regard to case. Copy returns a shallow duplicate for
 * callers that need to change values without touching the source.
 */
using System;
using System.Collections.Generic;
using System.Text;
 
namespace OBMEVAN.Data.Model.PullSDK  
{
	public   class ObjUserAuthorize
	{
		public ObjUserAuthorize()
        {
        }
        private string pin;
        public string Pin   { 
            get
            {
                return this.pin;
            }
            set
            {
                this.pin = value;
            }
        }

        private string authorizetimezoneid;
        /// <summary>
        /// 现在所关联的时间段编号
        /// </summary>
        public string AuthorizeTimezoneId { 
            get
            {
                return this.authorizetimezoneid;
            }
            set
            {
                this.authorizetimezoneid = value;
            }
        }
        private string authorizedoorid;
        public string AuthorizeDoorId { 
            get
            {
                return this.authorizedoorid;
            }
            set
            {
                this.authorizedoorid = value;
            }
        }
               
        private int timezone1;
        /// <summary>
        /// 时间段1
        /// </summary>
        public int TimeZone1
        {
            get
            {
                return this.timezone1; 
            }
            set
            {
                this.timezone1 = value;
            }
        }
        private int timezone2;
        /// <summary>
        /// 时间段2
        /// </summary>
        public int TimeZone2
        {
            get
            {
                return this.timezone2; 
            }
            set
            {
                this.timezone2 = value;
            }
        }

        private int timezone3;
        /// <summary>
        /// 时间段3
        /// </summary>
        public int TimeZone3
        {
            get
            {
                return this.timezone3; 
            }
            set
            {
                this.timezone3 = value;
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field, and all fields here are strings or ints, so setting
        /// a property on the copy never changes the original.
        /// </summary>
        public ObjUserAuthorize Copy()
        {
            return (ObjUserAuthorize)this.MemberwiseClone(); 
        }
        public string ToPullCmdString(Machines machine)
        {
            // Converts the Machines entry with ToDeviceModel so both overloads share one
            // formatter.
            return this.ToPullCmdString(machine.ToDeviceModel());
        }
        public string ToPullCmdString(ObjDevice dev)
        {
            StringBuilder builder = new StringBuilder();
            // A null property formats as empty text, giving "Pin=" followed by a tab.
            builder.Append(string.Format("{0}={1}\t", "Pin", this.Pin)); 
            builder.Append(string.Format("{0}={1}\t", "AuthorizeTimezoneId", this.AuthorizeTimezoneId));
            builder.Append(string.Format("{0}={1}\t", "AuthorizeDoorId", this.AuthorizeDoorId)); 
            if (dev.DevSDKType == SDKType.StandaloneSDK)
            {
                builder.Append(string.Format("{0}={1}\t", "TimeZone1", this.TimeZone1));
                builder.Append(string.Format("{0}={1}\t", "TimeZone2", this.TimeZone2));
                builder.Append(string.Format("{0}={1}\t", "TimeZone3", this.TimeZone3));
            }
            // Drops the trailing tab, so a non-standalone device gets
            // "Pin=5\tAuthorizeTimezoneId=1\tAuthorizeDoorId=2".
            if (((builder != null) && (builder.Length > 0)) && (builder[builder.Length - 1] == '\t'))
            {
                builder.Remove(builder.Length - 1, 1);
            }
            return builder.ToString(); 
        }
        public static bool PullCmd2Model(string CmdString, out ObjUserAuthorize model)
        {
            // The out model is assigned before any check, so callers get a fresh empty instance
            // even when the result is false.
            model = new ObjUserAuthorize();
            int id;
            bool flag = false;
            if (string.IsNullOrEmpty(CmdString))
            {
                return flag;
            }
            // Tabs and line breaks both separate fields, so a multi-line string merges into one
            // model, and a key that repeats overwrites its earlier value.
            string[] fields = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length <= 0)
            {
                return flag;
            }
            string[] keyValue = null;
            foreach (string field in fields)
            {
                // Empty parts are removed, so "Pin=" yields one element and is skipped, while
                // "Pin=a=b" keeps only "a".
                keyValue = field.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (keyValue.Length >= 2)
                {
					switch (keyValue[0].ToLower())
					{
						case "pin":
							model.Pin = keyValue[1];
							flag = true;
							break;
						case "authorizetimezoneid":
							model.AuthorizeTimezoneId = keyValue[1];
							flag = true;
							break;
						case "authorizedoorid":
							model.AuthorizeDoorId = keyValue[1];
							flag = true;
							break;  
						case "timezone1":
							// A value that is not an integer sets flag to false and stops parsing,
							// so "Pin=5\tTimeZone1=x" returns false even though Pin was already
							// set.
							flag = int.TryParse(keyValue[1], out id);
							if (flag)
							{
								model.TimeZone1 = id;
							}
							break;
						case "timezone2":
							flag = int.TryParse(keyValue[1], out id);
							if (flag)
							{
								model.TimeZone2 = id;
							}
							break;
						case "timezone3":
							flag = int.TryParse(keyValue[1], out id);
							if (flag)
							{
								model.TimeZone3 = id;
							}
							break;
						default:
							// Unknown keys leave flag unchanged and move on to the next field.
							continue;
					}
					if (!flag)
					{
						break;
					}
				}
            }
            // True only when at least one known key was read and no time-zone value failed to
            // parse; a string of unknown keys returns false.
            return flag;
        }
	}
}
