/*
 * Defines numbered verification-mode codes whose explicit values, not declaration order, fix each
 * member's number.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    public enum VerifiedType
    {
        /// <summary>
        /// Listed first but valued 2, so reordering members is harmless while renumbering changes
        /// meaning.
        /// </summary>
        PIN = 2,
        Type0 = 0,
        FP = 1,
        PW = 3,
        RF = 4,
        FPorPW = 5,
        FPorRF = 6,
        PWorRF = 7,
        PIN_FP = 8,
        FP_PW = 9,
        FP_RF = 10,
        RF_PW = 11,
        FP_PW_RF = 12,
        PIN_FP_PW = 13,
        FP_RForPIN = 14,
        FACE = 15,
        FP_FACE = 16,
        FACE_PW = 17,
        FACE_RF = 18,
        FACE_FP_RF = 19,
        FACE_FP_PW = 20,
        /// <summary>
        /// Values jump from 20 to 200, leaving 21 through 199 unnamed.
        /// </summary>
        Others = 200,
        /// <summary>
        /// 未知的验证方式
        /// </summary>
        UNKNOW = 255
    }
}
