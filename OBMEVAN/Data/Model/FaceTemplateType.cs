namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 面部模板类型 (FaceTemp.FaceId), 50 为需要切割的旧人脸模板
    /// </summary>
    public enum FaceTemplateType
    {
        ZKFaceSDK = 50
    }
}
