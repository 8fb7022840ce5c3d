/*
 * Shared validator for single-date report filters over Account2Rec accounts. It registers one rule
 * that runs for business logic only. The rule first requires a report date formula. Only when one
 * is set does it check the report date against the initial balance date of each selected account,
 * and it gets those dates from IAccountBalanceRepository.
 */
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;


namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    public class RcnSingleDateRptFilterValidator<TFilter, TFRContainer> : BaseReportFilterValidator<TFilter, Setup.Account2Rec, TFRContainer>
        where TFilter : SingleDateReportFilter<Setup.Account2Rec, TFRContainer>
        where TFRContainer : FunctionalRightsContainer
    {
        public RcnSingleDateRptFilterValidator()
        {
            ValidateInstance.ByForBusinessLogicOnly((filter, validationContext) =>
            {
                // Fetched from the IoC container on each validation run.
                var balanceRepo = IocContainer.Get<IAccountBalanceRepository>();
                bool result = true;

                // A missing formula adds a mandatory-field error, built from the localized entity
                // and property captions and attached to ReportDateFormula, and it skips the date
                // check below.
                if (filter.ReportDateFormula == null)
                {
                    result = false;

                    var entityCaption = LocalizationHelper.GetEntityCaption(filter.GetType());
                    var propertyCaption = LocalizationHelper.GetPropertyCaption(filter.GetType(), "ReportDateFormula");
                    validationContext.AddInvalid<TFilter, string>(string.Format(Cult.Inv(), MiroLin.Tech.BL.SR.FieldOfEntityIsMandatoryError, propertyCaption, entityCaption), x => x.ReportDateFormula);
                }
                
                if (result)
                {
                    // Checks the Master of each selected account entry, and the repository looks
                    // up each initial balance date by id.
                    result = filter.Accounts.Select(x => x.Master).IsDateMoreThanInitBalDate(filter.ReportDate, validationContext, id => balanceRepo.GetInitialBalanceDate(id, false));
                }

                return result;
            });
        }
    }
}
