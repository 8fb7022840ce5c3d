/*
 * Index view model for Facture entities, built the same way as the Devis one. Construction goes
 * straight to BaseReadOnlyModel, and the predefined view gets three columns: Code, the Code
 * reached through DevOrig, then Date.
 */
using System.Collections.Generic;
using ALRIMEX.Batigest.BL.Facture;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Batigest.Web.Models
{
    public class FactureIndexModel : BaseReadOnlyModel<Facture, long>
    {
        
        public FactureIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            parametersView.AddColumn<Facture, long>(entity => entity.Code);
            // This column reads Code through the DevOrig property, not from the Facture itself.
            parametersView.AddColumn<Facture, long>(entity => entity.DevOrig.Code);
            parametersView.AddColumn<Facture, long>(entity => entity.Date);

        }

    }
}
