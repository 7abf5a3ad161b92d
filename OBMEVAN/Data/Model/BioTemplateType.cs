namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 生物模板类型 (BioTemplate.BioType)
    /// </summary>
    public enum BioTemplateType
    {
        FingerPrint = 1,
        Face = 2,
        FingerVein = 7
    }
}
