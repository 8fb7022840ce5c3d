/*
 * Sets the order in which financial line properties are compared in entity trees. The first group
 * holds category, validity, amount, currency, details, limit, fees, maturities and rates. The
 * second holds the transaction type, company, counterparty and account scopes, each with its All
 * flag before its set. Both groups are added before base.Init runs.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using MiroLin.Tech.BL.EntityTree;

namespace RALRENEX.BL.Setup;

public abstract class BaseFinancialLineTreeComparer<TEnt> : CashFlowsGeneratorTreeComparer<TEnt>
    where TEnt : BaseFinancialLine {
        protected override void Init() {
            var sg = new EntityTreeSortGroup<TEnt>();
            sg.AddProperty(e => e.Category);
            sg.AddProperty(e => e.ValidityFrom);
            sg.AddProperty(e => e.ValidityTo);
            sg.AddProperty(e => e.Amount);
            sg.AddProperty(e => e.Currency);
            sg.AddProperty(e => e.Details);
            sg.AddProperty(e => e.GlobalLimit);
            sg.AddProperty(e => e.Fees);
            sg.AddProperty(e => e.MaturityDates);
            sg.AddProperty(e => e.Rates);
            AddBeforeOtherGroup(sg);
            sg = new EntityTreeSortGroup<TEnt>();
            sg.AddProperty(e => e.AllTrnTypes);
            sg.AddProperty(e => e.TrnTypes);
            sg.AddProperty(e => e.AllCompanies);
            sg.AddProperty(e => e.Companies);
            sg.AddProperty(e => e.CounterpartyBank);
            sg.AddProperty(e => e.AllCounterparties);
            sg.AddProperty(e => e.CounterpartyBranches);
            sg.AddProperty(e => e.AllAccounts);
            sg.AddProperty(e => e.Accounts);
            AddBeforeOtherGroup(sg);

            // base.Init runs last, so both groups here are registered before anything the base
            // comparer adds.
            base.Init();
        }
}
/// <summary>
/// Closes the generic comparer over BaseFinancialLine itself, for use where no concrete line type
/// applies.
/// </summary>
public class BaseFinancialLineTreeComparer : BaseFinancialLineTreeComparer<BaseFinancialLine>{ }
