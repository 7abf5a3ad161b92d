// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: the base interface Field20 of Field.
namespace ADODB
{
    /// <summary>
    /// Base interface of Field; no member of it is called.
    /// </summary>
    public interface Field20
    {
    }
}
