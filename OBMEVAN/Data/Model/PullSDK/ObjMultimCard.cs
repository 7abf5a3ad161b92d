/*
 * Holds one multi-card record as seven strings: an index, a door id and five group values. The
 * record is written as tab-separated key=value text for the pull command path and parsed back from
 * such text. The Machines overload converts the machine to a device model and delegates to the
 * ObjDevice overload. Copy gives a shallow clone.
 */
using System;
using System.Text;
using OBMEVAN.Utils;

namespace OBMEVAN.Data.Model.PullSDK
{
    public class ObjMultimCard
    {
        private string _Index;

        public string Index
        {
            get => _Index;
            set => _Index = value;
        }

        private string _DoorId;

        public string DoorId
        {
            get => _DoorId;
            set => _DoorId = value;
        }

        private string _Group1;

        public string Group1
        {
            get => _Group1;
            set => _Group1 = value;
        }

        private string _Group2;

        public string Group2
        {
            get => _Group2;
            set => _Group2 = value;
        }

        private string _Group3;

        public string Group3
        {
            get => _Group3;
            set => _Group3 = value;
        }

        private string _Group4;

        public string Group4
        {
            get => _Group4;
            set => _Group4 = value;
        }

        private string _Group5;

        public string Group5
        {
            get => _Group5;
            set => _Group5 = value;
        }

        public ObjMultimCard Copy()
        {
            // All fields are strings, so the clone shares the same instances; assigning a property
            // on either object leaves the other unchanged.
            return (ObjMultimCard)this.MemberwiseClone();
        }

        public string ToPullCmdString(Machines machine)
        {
            return ToPullCmdString(machine.ToDeviceModel());
        }

        public string ToPullCmdString(ObjDevice dev)
        {
            // A null property formats as an empty value, e.g. Index "1" with all else null gives
            // "Index=1\tDoorId=\tGroup1=…Group5=".
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("{0}={1}\t", "Index", Index));
            sb.Append(string.Format("{0}={1}\t", "DoorId", DoorId));
            sb.Append(string.Format("{0}={1}\t", "Group1", Group1));
            sb.Append(string.Format("{0}={1}\t", "Group2", Group2));
            sb.Append(string.Format("{0}={1}\t", "Group3", Group3));
            sb.Append(string.Format("{0}={1}\t", "Group4", Group4));
            sb.Append(string.Format("{0}={1}\t", "Group5", Group5));
            // Every key is appended with a trailing tab, so only the last one is dropped to leave
            // tabs strictly between pairs.
            if (sb != null && sb.Length > 0 && sb[sb.Length - 1] == '\t')
            {
                sb.Remove(sb.Length - 1, 1);
            }

            return sb.ToString();
        }

        /// <summary>
        /// 多功能卡配置转化
        /// </summary>
        /// <param name="CmdString">PullSDK Cmd Text</param>
        /// <param name="model">Target Conversion Model</param>
        /// <returns>Successful returns true</returns>
        public static bool PullCmd2Model(string CmdString, out ObjMultimCard model)
        {
            // The model is always created, so callers receive a non-null object even when the
            // result is false.
            model = new ObjMultimCard();
            bool ret = false;
            if (string.IsNullOrEmpty(CmdString))
                return ret;
            // Tabs, carriage returns and line feeds all separate pairs, and empty runs between
            // them are dropped.
            string[] cmds = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (cmds.Length <= 0)
                return ret;
            string _parg;
            for (int i = 0; i < cmds.Length; i++)
            {
                _parg = cmds[i];
                // With empty entries removed, "Group1=" yields one part and is skipped, so empty
                // values come back null. In "a=b=c" only "b" is used.
                string[] c = _parg.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (c.Length < 2)
                {
                    continue;
                }

                // Keys are matched case-insensitively, so "INDEX=3" sets Index.
                switch (c[0].ToLower())
                {
                    case "index":
                        model.Index = c[1];
                        ret = true;
                        break;
                    case "doorid":
                        model.DoorId = c[1];
                        ret = true;
                        break;
                    case "group1":
                        model.Group1 = c[1];
                        ret = true;
                        break;
                    case "group2":
                        model.Group2 = c[1];
                        ret = true;
                        break;
                    case "group3":
                        model.Group3 = c[1];
                        ret = true;
                        break;
                    case "group4":
                        model.Group4 = c[1];
                        ret = true;
                        break;
                    case "group5":
                        model.Group5 = c[1];
                        ret = true;
                        break;
                }

                // ret only turns true on a known key, so an unknown key in the first pair with a
                // value stops parsing. "Foo=1\tIndex=2" returns false with Index null. After any
                // known key, unknown keys are ignored.
                if (!ret)
                    break;
            }

            return ret;
        }
    }
}
