// Stand-in for the DevExpress grid library (view options): only the members the code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; }
    }
}
