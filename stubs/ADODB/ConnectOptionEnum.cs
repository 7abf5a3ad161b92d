// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the ConnectOptionEnum of Connection.Open.
namespace ADODB
{
    /// <summary>
    /// Options of Connection.Open. The values are ADO's own.
    /// </summary>
    public enum ConnectOptionEnum
    {
        adConnectUnspecified = -1,
    }
}
