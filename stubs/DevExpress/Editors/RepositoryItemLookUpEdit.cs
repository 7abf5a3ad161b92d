// Stand-in for the DevExpress editors library (look-up editor of a grid column): only the members the code calls.
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        public RepositoryItemLookUpEdit()
        {
            Buttons = new List<EditorButton>();
        }

        public object DataSource { get; set; }

        public string ValueMember { get; set; }

        public string DisplayMember { get; set; }

        public List<EditorButton> Buttons { get; private set; }
    }
}
