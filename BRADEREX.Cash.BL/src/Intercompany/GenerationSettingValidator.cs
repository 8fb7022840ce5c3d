/*
 * Validates a GenerationSetting. Four properties are required, and three instance checks follow
 * whose outcome depends on whether the setting's Owner has an interco chart. With a chart, the
 * setting needs at least one interco pair, and its account's master must be owned by a company in
 * that chart. Without a chart, IAcc is required instead. Each check that fails adds one message to
 * the context and returns false.
 */
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System;
using System.Linq;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class GenerationSettingValidator : ValidationDefEx<GenerationSetting>
    {
        public GenerationSettingValidator()
        {
            Define(x => x.Acc).NotNullable();
            Define(x => x.StringToSearch).NotNullableAndNotEmpty();
            Define(x => x.ICrCd).NotNullable();
            Define(x => x.IDbCd).NotNullable();

            ValidateInstance.By((setting, context) => CheckIntercoPairs(setting, context));
            ValidateInstance.By((setting, context) => CheckThatAccountBelongToChart(setting, context));
            ValidateInstance.By((setting, context) => CheckIntercoAcc(setting, context));
        }

        bool CheckIntercoPairs(GenerationSetting setting, IConstraintValidatorContext context)
        {
            var chart = setting.Owner.IntercoChart;
            if (chart == null)
            {
                return true;
            }

            if (setting.IntercoPairs.Count > 0)
            {
                return true;
            }

            // The message is the generic required-property text, filled with the IntercoRoute
            // label.
            context.AddInvalid(string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, SR.IntercoRoute));
            return false;
        }

        bool CheckThatAccountBelongToChart(GenerationSetting setting, IConstraintValidatorContext context)
        {
            var chart = setting.Owner.IntercoChart;
            if (chart == null)
            {
                return true;
            }

            // A null Acc skips the ownership test and reaches the same error as an account owned
            // outside the chart.
            if (setting.Acc != null)
            {
                // The account is inside the chart when Acc.Master.AccOwner.Id equals the Id of any
                // chart company's Cmp.
                var cmpIds = chart.Companies.Select(x => x.Cmp.Id);
                if (cmpIds.Contains(setting.Acc.Master.AccOwner.Id))
                {
                    return true;
                }
            }

            // The message lists every chart company's code joined by "; ", for example "A; B" for
            // a chart of companies A and B.
            var cmpCodes = string.Join("; ", chart.Companies.Select(x => x.Cmp.Code));
            context.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrAccountsMustBelongToChartCompanies, cmpCodes));
            return false;
        }

        bool CheckIntercoAcc(GenerationSetting setting, IConstraintValidatorContext context)
        {
            var owner = setting.Owner;
            if (owner.IntercoChart != null)
                return true;

            if (setting.IAcc != null)
                return true;

            // The reported property name is the IntercoAccount resource with " 1" appended, for
            // example "Interco account 1".
            context.AddInvalid(string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, GeneralSetup.BL.SR.IntercoAccount + " 1"));

            return false;
        }
    }
}
