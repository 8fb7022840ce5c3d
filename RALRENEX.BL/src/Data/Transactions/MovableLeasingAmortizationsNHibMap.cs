/*
 * Maps movable leasing amortizations through the shared amortization base map and adds only
 * CalcRate, stored with a scale of six decimal digits.
 */
using NHibernate.Mapping.ByCode;
using RALRENEX.BL.Data.Transactions.Term;

namespace RALRENEX.BL.Data.Transactions
{
    public class MovableLeasingAmortizationsNHibMap : BaseTrnAmortizationsNHibMap<MovableLeasingAmortizations>
    {
        public MovableLeasingAmortizationsNHibMap()
        {
            Property(entity => entity.CalcRate, map => map.Scale(6));
        }
    }
}
