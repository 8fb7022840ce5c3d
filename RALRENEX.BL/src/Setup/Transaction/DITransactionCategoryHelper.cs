/*
 * Maps each schedule class to its transaction subcategory and groups the seven subcategories by
 * category and by durability. The schedule-type table backs all three lookups: by schedule type,
 * from subcategory to transaction type, and back from transaction type. The last two read the
 * transaction type off each schedule class's generic base.
 */
namespace RALRENEX.BL.Setup.Transaction
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using RALRENEX.BL.Schedule;
	using RALRENEX.BL.Schedule.Term;
	using RALRENEX.BL.Schedule.ShortTerm;

	public static class DITransactionCategoryHelper
	{
		private static readonly IReadOnlyDictionary<Type, DITransactionSubCategory> _scheduleTypes = new Dictionary<Type, DITransactionSubCategory>
		{
			{ typeof(StraightLoanSchedule), DITransactionSubCategory.StraightLoan },
			{ typeof(TermDepositSchedule), DITransactionSubCategory.TermDeposit },
			{ typeof(TermBorrowingSchedule), DITransactionSubCategory.TermBorrowing },
			{ typeof(TermLoanSchedule), DITransactionSubCategory.TermLoan },
			{ typeof(DiscountSchedule), DITransactionSubCategory.Discount },
			{ typeof(BondCreditSchedule), DITransactionSubCategory.BondCredit },
			{ typeof(MovableLeasingSchedule), DITransactionSubCategory.MovableLeasing }
		};

		/// <summary>
		/// Each of the seven subcategories appears in exactly one category list and in exactly one
		/// durability list.
		/// </summary>
		public static IReadOnlyDictionary<DITransactionCategory, DITransactionSubCategory[]> SubCategoriesByCategories { get; } = new Dictionary<DITransactionCategory, DITransactionSubCategory[]>
		{
			{
				DITransactionCategory.Financing, new[]
				{
					DITransactionSubCategory.StraightLoan,
					DITransactionSubCategory.TermBorrowing,
					DITransactionSubCategory.BondCredit,
					DITransactionSubCategory.Discount,
					DITransactionSubCategory.MovableLeasing
				}
			},
			{
				DITransactionCategory.Investment, new[]
				{
					DITransactionSubCategory.TermDeposit,
					DITransactionSubCategory.TermLoan
				}
			}
		};

		public static IReadOnlyDictionary<DITransactionDurability, DITransactionSubCategory[]> SubCategoriesByDurability { get; } = new Dictionary<DITransactionDurability, DITransactionSubCategory[]>
		{
			{
				DITransactionDurability.ShortTerm, new[]
				{
					DITransactionSubCategory.StraightLoan,
					DITransactionSubCategory.TermDeposit,
					DITransactionSubCategory.Discount,
					DITransactionSubCategory.BondCredit
				}
			},
			{
				DITransactionDurability.Term, new[]
				{
					DITransactionSubCategory.TermBorrowing,
					DITransactionSubCategory.TermLoan,
					DITransactionSubCategory.MovableLeasing
				}
			}
		};

		public static DITransactionSubCategory GetByScheduleType(Type scheduleType)
		{
			if (scheduleType == null)
			{
				throw new ArgumentNullException(nameof(scheduleType));
			}
			// The key is the exact type, so a class derived from a listed schedule throws here as
			// well.
			if (!_scheduleTypes.TryGetValue(scheduleType, out var result))
			{
				throw new ArgumentException($"{scheduleType} was not found in the dictionary of {nameof(DITransactionSubCategory)}.");
			}
			return result;
		}

		public static Type GetTrnTypeBySubCategory(this DITransactionSubCategory subCategory)
		{
			// Takes the second generic argument of the schedule's base class, so every listed
			// schedule must derive directly from a generic base with at least two type arguments.
			// An unlisted subcategory makes First throw InvalidOperationException.
			return _scheduleTypes.First(x => x.Value == subCategory).Key.BaseType.GetGenericArguments()[1];
		}
		public static DITransactionSubCategory GetSubCategoryByTransactionType(Type trnType)
		{
			// Compares types exactly, so a subclass of a mapped transaction type finds no match
			// and First throws.
			return _scheduleTypes.First(x => x.Key.BaseType.GetGenericArguments()[1] == trnType).Value;
		}

	}
}
