/*
 * Serializable acc_auxiliary row naming an auxiliary by number and name on a device, with a
 * printer number and a state.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_auxiliary:实体类
    /// </summary>
    [Serializable]
    public class AccAuxiliary
    {
        #region Model
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int AuxNo { get; set; }
        public string PrinterNumber { get; set; }
        public string AuxName { get; set; }
        /// <summary>
        /// AccAuxiliaryState declares no members, so its default value 0 has no name.
        /// </summary>
        public AccAuxiliaryState AuxState { get; set; }
        #endregion Model

        /// <summary>
        /// 辅助输入/输出状态
        /// </summary>
        public enum AccAuxiliaryState
        {
        }
    }
}
