// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the Error object of the connection events.
namespace ADODB
{
    /// <summary>
    /// ADO's Error object. The connection events pass it; the stand-in passes null, as ADO does when
    /// the operation succeeded, and raises failures as exceptions.
    /// </summary>
    public interface Error
    {
    }
}
