/*
 * Validation rules for an IntercoChartLink. Declarative rules require both companies, a non-empty
 * pair list and exactly one default pair per currency. An instance check then walks the pairs and
 * reports each account whose owning company or related company doesn't match the link. Errors are
 * keyed by paths such as Pairs[2].From, so they attach to a single pair row.
 */
namespace BRADEREX.Cash.BL.Intercompany
{
	using System;
	using System.Linq;
	using System.Linq.Expressions;
	using MiroLin.BL.Validation;
	using MiroLin.Tools;
	using NHibernate.Validator.Cfg.Loquacious;
	using NHibernate.Validator.Engine;

	public class IntercoChartLinkValidator : ValidationDefEx<IntercoChartLink>
	{
		public IntercoChartLinkValidator()
		{
			Define(x => x.From).NotNullable();
			Define(x => x.To).NotNullable();

			Define<IntercoChartLinkPair>(x => x.Pairs).NotEmpty();
			// Grouping uses Ccy?.Id, so pairs without a currency form one group keyed by null. For
			// example, two USD pairs flagged true and false pass, while true and true, or false
			// and false, fail.
			Define<IntercoChartLinkPair>(x => x.Pairs).Satisfy(x => x.GroupBy(c => c.Ccy?.Id).All(g => g.Count(p => p.IsDefault) == 1)).WithMessage(SR.ValidationErrOneDefaultPerCcy);

			ValidateInstance.By((link, validationContext) =>
			{
				var isValid = true;
				// Zero-based position used in error paths; it advances on every route through the
				// loop so indices match the list.
				int pairNo = 0;

				// Missing companies are already reported by the NotNullable rules; returning early
				// avoids null dereferences below.
				if (link.From == null || link.To == null)
				{
					return isValid;
				}

				foreach (var pair in link.Pairs)
				{
					// Incomplete pairs get no error here but are still counted.
					if (pair.From == null || pair.To == null)
					{
						pairNo++;
						continue;
					}

					// Either account may belong to link.From; the error is raised only when
					// neither does.
					if (pair.From.Master.AccOwner.Id != link.From.Id && pair.To.Master.AccOwner.Id != link.From.Id)
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrMustBelongTo, SR.From, link.From.Code), string.Format(Cult.Inv(), "{0}[{2}].{1}", nameof(link.Pairs), nameof(IntercoChartLinkPair.From), pairNo));
					}

					if (pair.To.Master.AccOwner.Id != link.To.Id && pair.From.Master.AccOwner.Id != link.To.Id)
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrMustBelongTo, SR.To, link.To.Code), string.Format(Cult.Inv(), "{0}[{2}].{1}", nameof(link.Pairs), nameof(IntercoChartLinkPair.To), pairNo));
					}

					// Reported for each complete pair. The message names the owner of whichever
					// account is not owned by link.From.
					if (link.From.Id == link.To.Id)
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrMustBelongTo, SR.To, pair.From.Master.AccOwner.Id == link.From.Id ? pair.To.Master.AccOwner.Code : pair.From.Master.AccOwner.Code), string.Format(Cult.Inv(), "{0}[{2}].{1}", nameof(link.Pairs), nameof(IntercoChartLinkPair.To), pairNo));
					}

					// Each side's intercompany RelatedCmp must be the company owning the other
					// side; a null RelatedCmp fails.
					if (pair.From.GetIntercoAccount().RelatedCmp?.Id != pair.To.Master.AccOwner.Id)
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrWrongRelatedCmp, SR.From, pair.To.Master.AccOwner.Code), string.Format(Cult.Inv(), "{0}[{2}].{1}", nameof(link.Pairs), nameof(IntercoChartLinkPair.From), pairNo));
					}

					if (pair.To.GetIntercoAccount().RelatedCmp?.Id != pair.From.Master.AccOwner.Id)
					{
						isValid = false;
						validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrWrongRelatedCmp, SR.To, pair.From.Master.AccOwner.Code), string.Format(Cult.Inv(), "{0}[{2}].{1}", nameof(link.Pairs), nameof(IntercoChartLinkPair.To), pairNo));
					}

					pairNo++;
				}

				return isValid;
			});
		}
	}
}
