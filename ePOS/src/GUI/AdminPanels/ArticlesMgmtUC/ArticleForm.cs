using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC
{
    /// <summary>
    /// Edit form of an article (ArticlesUC); Article is the stored entity when IsSuccess. The
    /// selected rows the screen hands in on EDIT are kept for the caller's sake; the form edits
    /// the one article.
    /// </summary>
    internal class ArticleForm : EntityEditForm<Articles>
    {
        public readonly DataGridViewSelectedRowCollection SelectedRows;

        public ArticleForm(GlobalUserControl.FormMode mode, Articles ent, EntityUserControl<Articles> uc, DataGridViewSelectedRowCollection selectedRows)
            : base(mode, ent, uc)
        {
            SelectedRows = selectedRows;
        }

        public Articles Article => Entity;
    }
}
