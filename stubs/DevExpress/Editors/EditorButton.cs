// Stand-in for the DevExpress editors library (an editor's button): only the members the code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Combo
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
        }
    }
}
