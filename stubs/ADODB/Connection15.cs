// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the base interface Connection15 of _Connection.
namespace ADODB
{
    /// <summary>
    /// Base interface of _Connection; no member of it is called.
    /// </summary>
    public interface Connection15
    {
    }
}
