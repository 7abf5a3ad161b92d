// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the base interface Fields20 of Fields.
namespace ADODB
{
    /// <summary>
    /// Base interface of Fields; no member of it is called.
    /// </summary>
    public interface Fields20
    {
    }
}
