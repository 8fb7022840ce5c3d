/*
 * Declares the penalty detail of a straight loan, its NHibernate map and its validator, each only
 * specialising the shared penalty bases for StraightLoan. The map passes "SL" to
 * PenaltyBaseNhibMap, the same value StraightLoanNHibMap uses as TABLE_NAME. The validator adds no
 * rules beyond PenaltyBaseValidator.
 */
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions.ShortTerm.Financing
{
#pragma warning disable SA1649,CA1724,SA1201
    [ClassIdAttribute("3041B492-4762-4E01-B728-6827FBACB02E")]
	[DisplayResourceAttribute( typeof( SR ) )]
    public class StraightLoanPenalty : PenaltyBase<StraightLoan>
    {
    }
#pragma warning restore SA1649,CA1724,SA1201
    #region NHibernate Map
#pragma warning disable SA1402 // File may only contain a single class
    public class StraightLoanPenaltyNhibMap : PenaltyBaseNhibMap<StraightLoanPenalty, StraightLoan>
	{
        public StraightLoanPenaltyNhibMap()
            : base("SL")
		{
		}
    }

#pragma warning restore SA1402 // File may only contain a single class
#endregion NHibernate Map

#pragma warning disable SA1402 // File may only contain a single class
	public class StraightLoanPenaltyValidator : PenaltyBaseValidator<StraightLoanPenalty, StraightLoan>
    {
	}
#pragma warning restore SA1402 // File may only contain a single class
}
