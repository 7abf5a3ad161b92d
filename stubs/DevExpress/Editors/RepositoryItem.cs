// Stand-in for the DevExpress editors library (DevExpress.XtraEditors.Repository.RepositoryItem): only the members the code calls.
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public bool AutoHeight { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
