/*
 * Orders transaction interest properties for entity tree comparison in one group placed before the
 * others: maturity dates, calculation mode and flags, then the rates, with each broken-period flag
 * followed by its rate set.
 */
using MiroLin.Tech.BL.EntityTree;

namespace RALRENEX.BL.Data.Transactions
{
    public class TransactionInterestsTreeComparer : EntityTreeComparer<TransactionInterests>
    {
        protected override void Init()
        {
            var mainGroup = new EntityTreeSortGroup<TransactionInterests>();
            mainGroup.AddProperty(e => e.MaturityDates);
            mainGroup.AddProperty(e => e.CalculationMode);
            mainGroup.AddProperty(e => e.IsCapitalized);
            mainGroup.AddProperty(e => e.IsGlobal);
            mainGroup.AddProperty(e => e.Rates);
            mainGroup.AddProperty(e => e.BrokenAtBeginning);
            mainGroup.AddProperty(e => e.BrokenBeginningRates);
            mainGroup.AddProperty(e => e.BrokenAtEnd);
            mainGroup.AddProperty(e => e.BrokenEndRates);
            AddBeforeOtherGroup(mainGroup);
        }
    }
}
