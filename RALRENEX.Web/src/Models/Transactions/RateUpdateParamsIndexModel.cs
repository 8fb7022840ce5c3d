/*
 * Supplies the default view for a read-only list of RateUpdateParams rows, keyed by Int64 and
 * shown through RateUpdateParamsVM. The constructor hands its arguments to the base model, and the
 * base model's view setup then calls FillPredefinedSettingsView to add the columns. Unlike the
 * other list models, it sets no sorting, grouping or calculated fields.
 */
namespace RALRENEX.Web.Models.Transactions
{
    using MiroLin.BL;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.Comments;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web;
    using Microsoft.Extensions.DependencyInjection;
    using RALRENEX.BL.Data.Transactions;
    using RALRENEX.BL.Setup.Transaction;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Read-only list model for rate update parameters; it only defines the default columns of the
    /// list screen.
    /// </summary>
    public class RateUpdateParamsIndexModel : BaseReadOnlyModel<RateUpdateParamsVM, Int64>
    {
        /// <summary>
        /// Both arguments pass unchanged to the base, and the class keeps no state of its own.
        /// </summary>
        public RateUpdateParamsIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }




        #region overrides

        /// <summary>
        /// Only columns are added here, so no sort order or grouping is set by this model.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Throws before any column is added, so this method never leaves the view partly
            // filled.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // Columns appear in this order by default; the last one counts comments attached to
            // each row rather than showing a field of the entity.
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.Description);
            // Company and counterparty each show the code of their master record.
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.Company.Master.Code);
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.Counterparty.Master.Code);
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.Currency.Id);
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.MaturityFrom);
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.MaturityTo);
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.CurrencyRates);
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.InterestRates);
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.FlatFees);
            parametersView.AddColumn<RateUpdateParams, Int64>(entity => entity.FeesAndTaxes);
            // Uses an Int64 key, the same key type as RateUpdateParams and this model.
            parametersView.AddColumn<EntityComment, Int64>(entity => entity.Id, null, AggregateFunction.Count);


        }



        #endregion
    }
}
