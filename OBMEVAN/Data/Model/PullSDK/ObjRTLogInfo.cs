/*
 * Carries one real-time event as plain properties over private fields. Only Date, DevID and EType
 * are typed; door, in/out, verify, door-status and warning values are kept as raw strings, so
 * whatever they mean is decoded outside this class. No accessor validates or converts a value.
 */
using System;

namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 实时事件记录
    /// </summary>
    public class ObjRTLogInfo
    {
        /// <summary>
        /// Left unset, Date is DateTime.MinValue and DevID is 0; both are value types, so a missing
        /// time or device id cannot be found by a null check, only by comparing with those
        /// defaults.
        /// </summary>
        private DateTime _Date;
        private int _DevID;
        /// <summary>
        /// IP, Pin and every other string field here stay null until set.
        /// </summary>
        private string _IP;
        private string _Pin;
        private string _CardNo;
        private string _DoorID;
        /// <summary>
        /// EType keeps whatever EventType value is assigned, including numbers with no named
        /// member, since an enum property does no range checking.
        /// </summary>
        private EventType _EType;
        private string _InOutStatus;
        private string _VerifyType;
        private string _DoorStatus;
        private string _WarningStatus;
        private string _StatusInfo;

        /// <summary>
        /// 事件时间
        /// </summary>
        public DateTime Date
        {
            get { return this._Date; }
            set { this._Date = value; }
        }

        /// <summary>
        /// 设备编号
        /// </summary>
        public int DevID
        {
            get { return this._DevID; }
            set { this._DevID = value; }
        }

        /// <summary>
        /// 设备地址
        /// </summary>
        public string IP
        {
            get { return this._IP; }
            set { this._IP = value; }
        }

        /// <summary>
        /// 工号
        /// </summary>
        public string Pin
        {
            get { return this._Pin; }
            set { this._Pin = value; }
        }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo
        {
            get { return this._CardNo; }
            set { this._CardNo = value; }
        }

        /// <summary>
        /// 门编号
        /// </summary>
        public string DoorID
        {
            get { return this._DoorID; }
            set { this._DoorID = value; }
        }

        /// <summary>
        /// 事件类型
        /// </summary>
        public EventType EType
        {
            get { return this._EType; }
            set { this._EType = value; }
        }

        /// <summary>
        /// 出入状态
        /// </summary>
        public string InOutStatus
        {
            get { return this._InOutStatus; }
            set { this._InOutStatus = value; }
        }

        /// <summary>
        /// 验证方式
        /// </summary>
        public string VerifyType
        {
            get { return this._VerifyType; }
            set { this._VerifyType = value; }
        }

        /// <summary>
        /// 门状态
        /// </summary>
        public string DoorStatus
        {
            get { return this._DoorStatus; }
            set { this._DoorStatus = value; }
        }

        /// <summary>
        /// 报警状态
        /// </summary>
        public string WarningStatus
        {
            get { return this._WarningStatus; }
            set { this._WarningStatus = value; }
        }

        /// <summary>
        /// 状态信息
        /// </summary>
        public string StatusInfo
        {
            get { return this._StatusInfo; }
            set { this._StatusInfo = value; }
        }
    }
}
