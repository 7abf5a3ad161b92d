// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the ObjectStateEnum of Connection.State and Recordset.State.
namespace ADODB
{
    /// <summary>
    /// State of a Connection or Recordset. The values are ADO's own.
    /// </summary>
    public enum ObjectStateEnum
    {
        adStateClosed = 0,
        adStateOpen = 1,
    }
}
