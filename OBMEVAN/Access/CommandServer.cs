/*
 * Sends personnel records and their multi-card door-group ids to access devices through the
 * IDeviceServer service taken from MainForm._ia. SetUserGroup builds one text block of Pin and
 * Group lines and writes it to each machine in turn. AddUser converts users to ObjUser records and
 * writes them to one machine through the IUser service. Both reach a machine through Connect and
 * hold m_lock for the whole connect, write and disconnect sequence. Results are non-negative on
 * success and a negative device error code on failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.Access
{
    /// <summary>
    /// 下发命令: 把人员及其多卡开门人员组写到设备(经 MachinesManagerPlug 注册的设备服务)
    /// 返回值: 大于等于0成功, 小于0为设备错误码
    /// </summary>
    public static class CommandServer
    {
        /// <summary>
        /// 设备服务只有一个实例, 同一时间只连接一台设备
        /// </summary>
        private static readonly object m_lock = new object();

        /// <summary>
        /// 只更新设备上人员的组(ZKEmotion 设备)
        /// </summary>
        public static int SetUserGroup(List<UserInfo> lstUser, List<Machines> lstMachine, Dictionary<int, AccMorecardempGroup> dicGroupId_Group)
        {
            // ret stays 0 unless a machine fails, and when several fail the last negative code
            // wins: machines returning -2, 0 and -5 give -5.
            int ret = 0;
            // The block is built once, outside the lock, and the same text goes to every machine;
            // each user adds a line such as "Pin=1001\tGroup=3\r\n".
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < lstUser.Count; i++)
            {
                sb.Append("Pin=" + lstUser[i].BadgeNumber + "\t");
                sb.Append("Group=" + GetGroup(lstUser[i], dicGroupId_Group) + "\r\n");
            }
            IDeviceServer devServer = MainForm._ia.GetService(typeof(IDeviceServer)) as IDeviceServer;
            // The device server is re-targeted by InitDevice on every Connect, so a second caller
            // inside this section would switch machines in the middle of a write.
            lock (m_lock)
            {
                for (int i = 0; i < lstMachine.Count; i++)
                {
                    int result = Connect(devServer, lstMachine[i]);
                    // Disconnect is called only after a successful connect, and result then holds
                    // the outcome of the write.
                    if (result >= 0)
                    {
                        result = devServer.SetDeviceData("user", sb.ToString(), "");
                        devServer.Disconnect();
                    }
                    // A failing machine does not stop the loop; the remaining machines are still
                    // written.
                    if (result < 0)
                    {
                        ret = result;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 下发人员(含组)到设备
        /// </summary>
        public static int AddUser(Machines machine, List<UserInfo> lstUser, Dictionary<int, AccMorecardempGroup> dicGroupId_Group)
        {
            List<ObjUser> lstDevUser = new List<ObjUser>();
            for (int i = 0; i < lstUser.Count; i++)
            {
                lstDevUser.Add(User2DevUser(lstUser[i], dicGroupId_Group));
            }
            IDeviceServer devServer = MainForm._ia.GetService(typeof(IDeviceServer)) as IDeviceServer;
            IUser userDal = MainForm._ia.GetService(typeof(IUser)) as IUser;
            lock (m_lock)
            {
                // If the connection fails, its code is returned unchanged; otherwise the result of
                // userDal.Add is returned.
                int ret = Connect(devServer, machine);
                if (ret >= 0)
                {
                    ret = userDal.Add(lstDevUser);
                    devServer.Disconnect();
                }
                return ret;
            }
        }

        /// <summary>
        /// 连接设备
        /// </summary>
        private static int Connect(IDeviceServer devServer, Machines machine)
        {
            // InitDevice must come before Connect so that the connection targets this machine.
            devServer.InitDevice(machine);
            return devServer.Connect();
        }

        /// <summary>
        /// 人员的组: 组不存在时为0
        /// </summary>
        private static int GetGroup(UserInfo user, Dictionary<int, AccMorecardempGroup> dicGroupId_Group)
        {
            // A null dictionary, or an id that is not among its keys, maps to 0. For example,
            // MorecardGroupId 7 with keys {1, 3} gives 0.
            if (dicGroupId_Group != null && dicGroupId_Group.ContainsKey(user.MorecardGroupId))
            {
                return user.MorecardGroupId;
            }
            return 0;
        }

        /// <summary>
        /// 人员转为设备人员记录
        /// </summary>
        private static ObjUser User2DevUser(UserInfo userInfo, Dictionary<int, AccMorecardempGroup> dicGroupId_Group)
        {
            ObjUser objUser = new ObjUser();
            objUser.Pin = userInfo.BadgeNumber;
            objUser.Name = userInfo.Name;
            // A null card number is sent as an empty string.
            objUser.CardNo = string.IsNullOrEmpty(userInfo.CardNo) ? string.Empty : userInfo.CardNo;
            objUser.Privilege = userInfo.Privilege;
            // When AccCommon.IsECardTong is 1, MVerifyPass is used, otherwise PassWord; a null
            // result is normalised to empty below.
            objUser.Password = AccCommon.IsECardTong == 1 ? userInfo.MVerifyPass : userInfo.PassWord;
            if (string.IsNullOrEmpty(objUser.Password))
            {
                objUser.Password = string.Empty;
            }
            objUser.Group = GetGroup(userInfo, dicGroupId_Group).ToString();
            // 有效期: 开始与结束都有时才下发, 形如 yyyyMMdd
            if (userInfo.AccStartDate != null && userInfo.AccEndDate != null)
            {
                // The invariant culture keeps the yyyyMMdd digits Gregorian whatever the current
                // culture is.
                objUser.StartTime = ((DateTime)userInfo.AccStartDate).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                objUser.EndTime = ((DateTime)userInfo.AccEndDate).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            }
            else
            {
                // If either date is missing, both times are sent empty.
                objUser.StartTime = string.Empty;
                objUser.EndTime = string.Empty;
            }
            return objUser;
        }
    }
}
