/*
 * Declares the flat fee detail of a straight loan, with its map, validator and tree comparer, all
 * taken unchanged from the shared fee bases. The map passes "SL", the same value
 * StraightLoanNHibMap uses as TABLE_NAME.
 */
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions.ShortTerm.Financing
{
#pragma warning disable SA1649,CA1724,SA1201
    [ClassIdAttribute("6F4BE32F-6308-423D-B74D-71330906ED9B")]
	[DisplayResourceAttribute( typeof( SR ) )]
    public class StraightLoanFee : FlatFeeBase<StraightLoan>
    {
    }
#pragma warning restore SA1649,CA1724,SA1201
#pragma warning disable SA1402 // File may only contain a single class
    public class StraightLoanFeeNhibMap : FeeBaseNhibMap<StraightLoanFee, StraightLoan>
	{
        public StraightLoanFeeNhibMap()
            : base("SL")
		{
		}
    }

	/// <summary>
	/// Fee validation comes from FeeBaseValidator with no added rules.
	/// </summary>
	public class StraightLoanFeeValidator : FeeBaseValidator<StraightLoanFee, StraightLoan>
	{
	}

	public class StraightLoanFeeTreeComparer : FlatFeeBaseTreeComparer<StraightLoanFee, StraightLoan>
	{
	}
#pragma warning restore SA1402 // File may only contain a single class
}
