/*
 * Declares a predefined view of Account2DI records under the fixed code returned by Code,
 * applicable for the id given in its ViewApplicability attribute. FillView rejects a null
 * parameters object. It then adds five master-account columns, including the related company code
 * read with the master treated as an IntercoAccount, and a single ascending sort on account code.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using System;

    using BRADEREX.GeneralSetup.BL.Intercompany;
    using MiroLin.BL;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using RALRENEX.BL.Setup.Accounts;

    [ViewApplicability(Id = "1")]
    public class ViewIntercoAccountInDI : BasePredefinedView<Account2DI, EntityViewParameters>
    {
        public ViewIntercoAccountInDI(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return "AccountWithMainIBAN"; }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<Account2DI, long>(entity => entity.Master.Code);
            parametersView.AddColumn<Account2DI, long>(entity => entity.Master.Description);
            parametersView.AddColumn<Account2DI, long>(entity => entity.Master.AccOwner.Code);

            // Master is selected first, and RelatedCmp is then read from it typed as
            // IntercoAccount. The remaining columns read straight through Master.
            parametersView.AddColumn<Account2DI, long, IntercoAccount, long>(bE => bE.Master, dE => dE.RelatedCmp.Code);

            parametersView.AddColumn<Account2DI, long>(entity => entity.Master.Currency.Id);

            parametersView.AddSorting<Account2DI, long>(entity => entity.Master.Code, OrderDirection.Asc);
        }
    }
}
