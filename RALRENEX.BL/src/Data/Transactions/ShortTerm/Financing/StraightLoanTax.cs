/*
 * Declares the tax detail of a straight loan and its map, which passes "SL" like the loan's own
 * map. Its validator reuses TermTrnTaxValidator without additions.
 */
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions.ShortTerm.Financing
{
#pragma warning disable SA1649,CA1724,SA1201
    [ClassIdAttribute("FFCEF392-78BF-4D86-B06A-71C6743B5EA2")]
    [DisplayResourceAttribute( typeof( SR ) )]
    public class StraightLoanTax : TaxBase<StraightLoan>
    {
    }
#pragma warning restore SA1649,CA1724,SA1201
#pragma warning disable SA1402 // File may only contain a single class
    public class StraightLoanTaxNhibMap : TaxBaseNhibMap<StraightLoanTax, StraightLoan>
	{
        public StraightLoanTaxNhibMap()
            : base("SL")
		{
		}
    }

	public class StraightLoanTaxValidator : TermTrnTaxValidator<StraightLoanTax, StraightLoan>
	{
	}
#pragma warning restore SA1402 // File may only contain a single class
}
