using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.Helpers
{
	using System.Diagnostics.CodeAnalysis;
	using NHibernate.Validator.Engine;
	using MiroLin.Tools;

	/// <summary>
	/// Checks that the ceilings of a list of steps, taken by ceiling, rise strictly and that only
	/// the last step is open-ended.
	/// </summary>
	internal static class StepsValidationHelper<TCeiling>
		where TCeiling : struct, IComparable
	{
		public static bool ValidateOrder(IEnumerable<IStepWithCeiling<TCeiling>> steps, IConstraintValidatorContext validationContext)
		{
			// Checked in the order the fee calculators use: by ceiling, open-ended steps last.
			var stepList = steps.OrderBy(s => s.Ceiling == null).ThenBy(s => s.Ceiling).ToList();
			var lastItem = stepList.LastOrDefault();
			// An empty list is valid.
			if (lastItem != null)
			{
				// The last step must have no ceiling, so that every amount falls into some step.
				if (lastItem.Ceiling != null)
				{
					validationContext.AddInvalid(SR.InfinityCeilingNotFound);
					return false;
				}

				int i = 1;
				// The loop checks the pairs before the last step. For example, with 4 steps it
				// compares steps 1 and 0, then steps 2 and 1; the last step is left out because it
				// is null.
				for (; i < stepList.Count - 1; i++)
				{
					var curCeiling = stepList[i].Ceiling;
					var prevCeiling = stepList[i - 1].Ceiling;
					if (curCeiling != null && prevCeiling != null)
					{
						if (Nullable.Compare(curCeiling, prevCeiling) <= 0)
						{
							// The messages are 1-based: step i+1 must be above step i.
							validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrSuperior,
								(i + 1).ToStringInvariant(), i.ToStringInvariant()));
							return false;
						}
					}
					else
					{
						// A null ceiling anywhere but in the last position fails here.
						validationContext.AddInvalid(SR.ValidationCeilingMoreZero);
						return false;
					}
				}
				// The loop did not run when there are at most two steps, so the first step is
				// checked separately here.
				if (i == 1)
				{
					var item = stepList[0];
					// With two steps, a first step with no ceiling would make two open-ended
					// steps.
					if (!ReferenceEquals(item, lastItem) && item.Ceiling == null)
					{
						validationContext.AddInvalid(SR.TwoCeilingsError);
						return false;
					}
				}
			}
			return true;
		}
	}
}
