/*
 * Index view model for Devis entities. The constructor passes the path suffix and context filters
 * to BaseReadOnlyModel unchanged, and the override fills the predefined view with two columns,
 * Code then Date, in that order.
 */
using System.Collections.Generic;
using ALRIMEX.Batigest.BL.Devis;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Batigest.Web.Models
{
    public class DevisIndexModel : BaseReadOnlyModel<Devis, long>
    {
        
        public DevisIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The check runs before any column is added, so a null view never gets partly filled.
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            parametersView.AddColumn<Devis, long>(entity => entity.Code);
            parametersView.AddColumn<Devis, long>(entity => entity.Date);

        }

    }
}
