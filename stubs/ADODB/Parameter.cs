// Stand-in for the ADODB COM library (msado15.dll), which doesn't exist here: its Parameter object,
// with the properties DbHelperADODB.CreateParameter sets.
namespace ADODB
{
    /// <summary>
    /// A command parameter: name, direction, ADO type, size and value.
    /// </summary>
    public class Parameter
    {
        public string Name { get; set; }

        public ParameterDirectionEnum Direction { get; set; }

        public DataTypeEnum Type { get; set; }

        public int Size { get; set; }

        public object Value { get; set; }
    }
}
