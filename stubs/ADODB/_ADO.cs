// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the base interface _ADO of its objects.
namespace ADODB
{
    /// <summary>
    /// Base interface of ADO's objects; no member of it is called.
    /// </summary>
    public interface _ADO
    {
    }
}
