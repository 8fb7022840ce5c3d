using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using GenSetBL = BRADEREX.GeneralSetup.BL; 
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.Validation;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Checks the bank and flow parameters of one rule attached to a process; used only for
    /// view-model validation, per the tags applied at the end.
    /// </summary>
    public class CashRcnProcess2RuleVValidator : ValidationDefEx<CashRcnProcess2RuleV>
    {
        public CashRcnProcess2RuleVValidator()
        {
            ValidateInstance
                .By((p2r, validationContext) =>
                {
                    bool res = true;
                    // Only rules handled with a bank flow are checked; any other relation passes
                    // unchanged.
                    if (p2r.Rule?.StatementRelation == StatementRelation.Paramaters) // Process settings: Handled entries
                    { 
                     // Parameters 'BnkCode' и 'FlwCode' must be filled in this case.
                        if (p2r.ActualParamValues.Any(v => string.IsNullOrEmpty(v.Value)))
                        {
                            // An empty parameter value fails here, and the two-flow check below is
                            // then skipped for this rule.
                            res = false;
                            validationContext.AddInvalid<CashRcnProcess2Rule, IDictionary<string, string>>(
                                string.Format(Cult.Inv(), SR.Val_BnkAndFlowMandatory, p2r.Rule.Code),
                                pp => pp.ActualParamValues);
                        }

                        // Проверка одного ограничения:
                        //  в действующих параметрах, если используется FlwCode2 (вторые флоукоды)
                        //   - должно быть не более дух значений: указанные 2 кода для Т-сторон Банка и Учета.
                        //   - если присутствуют 2 значения, то они должны соответствовать двум разным видам потока (у одного INN, у второго ISTemplate)
                        else if (p2r.ActualParamValues.ContainsKey("FlwCode2")) // Tamplate = Inner Loop
                        {
                            // FlwCode2 holds comma-separated integer ids, e.g. "12,40" gives [12,
                            // 40]; an empty or non-numeric entry, as in "12,", gives null.
                            var idsList = p2r.ActualParamValues
                                    .FirstOrDefault(k => k.Key == "FlwCode2").Value
                                    .Split(',')
                                    .Select(id => int.TryParse(id, out var n) ? n : (int?)null).ToList();  // IDs представлены как массив через запятую!

                            // More than two ids, or an entry that is no id, is an error, and no
                            // lookup is made.
                            if (idsList.Count > 2 || idsList.Contains(null))
                            {
                                res = false;
                                validationContext.AddInvalid<CashRcnProcess2Rule, IDictionary<string, string>>(
                                    string.Format(Cult.Inv(), SR.Val_QuantityOfFlowCodesFrom1to2, p2r.Rule.Code),
                                    pp => pp.ActualParamValues);
                            }
                            else if (idsList.Count == 2)
                            {
                                // The repository is resolved from the container on each
                                // validation, not held by the validator.
                                var fRep = IocContainer.Get<IRepository<FlowCode, int>>().Queryable;
                                var fc1 = fRep.First(f => f.Id == idsList[0]);
                                // idsList.Last() is the second id, since the list has exactly two
                                // entries here.
                                var fc2 = fRep.First(f => f.Id == idsList.Last());

                                // The two inner-loop flows must run in opposite directions; equal
                                // directions fail.
                                if (fc1.FlowSubcategory.Direction == fc2.FlowSubcategory.Direction)
                                {
                                    res = false;
                                    validationContext.AddInvalid<CashRcnProcess2Rule, IDictionary<string, string>>(
                                        string.Format(Cult.Inv(), SR.Val_TwoFlowCodesWithDifferentDirections, p2r.Rule.Code),
                                        pp => pp.ActualParamValues);
                                }
                            }
                        }
                    }
                    // False if any check above failed; each failure has already added its own
                    // message.
                    return res;
                })
                .WithTags(VMvalidation.VM_VALIDATION_ONLY_ARR);
        }
    }

}
