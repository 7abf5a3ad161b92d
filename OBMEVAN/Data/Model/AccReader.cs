/*
 * Serializable acc_reader row that names a reader by number on a door, with a state.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// acc_reader:实体类
    /// </summary>
    [Serializable]
    public class AccReader
    {
        #region Model
        /// <summary>
        /// Id is a long, while DoorId and ReaderNo are int.
        /// </summary>
        public long Id { get; set; }
        public int DoorId { get; set; }
        public int ReaderNo { get; set; }
        public string ReaderName { get; set; }
        /// <summary>
        /// AccReaderState declares no members, so its default value 0 has no name.
        /// </summary>
        public AccReaderState ReaderState { get; set; }
        #endregion Model

        /// <summary>
        /// 读头状态
        /// </summary>
        public enum AccReaderState
        {
        }
    }
}
