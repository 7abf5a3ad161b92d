// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the ExecuteOptionEnum of Connection.Execute.
namespace ADODB
{
    /// <summary>
    /// Options of Connection.Execute, ORed with a CommandTypeEnum value. The values are ADO's own.
    /// </summary>
    public enum ExecuteOptionEnum
    {
        adExecuteNoRecords = 128,
    }
}
