// Stand-in for DevExpress RatingControl: only the members this code calls.
using System;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class RatingControl : BaseEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemRatingControl();
        public new RepositoryItemRatingControl Properties => (RepositoryItemRatingControl)base.Properties;
        public decimal Rating { get => EditValue == null || EditValue == DBNull.Value ? 0 : Convert.ToDecimal(EditValue); set => EditValue = value; }
    }
}
