/*
 * Checks the statistics-by-date result for transaction-date grouping against fixed per-year
 * expectations under different filter restrictions. Each test starts from GetBaseFilter, adds
 * restrictions looked up by code through IocContainer repositories, calls LoadResult from the base
 * class and asserts ten rows. FindAndCompare then picks each row by its No and passes it, with an
 * optional list of properties to skip, to CompareResultWithExpected. Every expected row is built
 * new on each property access. The two-account and Cuper expectations are computed from the
 * single-account and unfiltered ones, so editing a source figure changes them as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Users;

namespace Presentation.Test.Portlets.RcnStatsByDate
{
	/// <summary>
	/// Nightly checks of the statistics-by-date widget for the transaction date mode. The expected
	/// counts are tied to the data loaded for these tests, so changing that data means updating
	/// these figures.
	/// </summary>
	[TestClass]
	public class TrnDateTest : TrnDateRcnStatsByDate
	{
		/// <summary>
		/// MSTest needs a ClassInitialize method to be public static with a single TestContext
		/// parameter. With any other signature the class's tests do not run.
		/// </summary>
		[ClassInitialize]
		public static void TrnDateTestInit(TestContext testContext)
		{
			// Shared set-up from the base class runs once before any test in this class.
			BaseRcnStaticticResultInit(testContext);
		}

		#region GetBaseFilter

		/// <summary>
		/// Base filter shared by all tests: transaction date grouping, one bucket per year. Each
		/// test adds its own account, company, bank, branch, statement type or user restriction on
		/// top of it.
		/// </summary>
		protected override RcnStatsByDateFilter GetBaseFilter()
		{
			// From 2010-01-01 to 2019-12-04 with a yearly step, the result is expected to hold ten
			// rows, numbered No 1 to 10. Every test asserts that count.
			var filter = new RcnStatsByDateFilter();
			// Every expected figure in this class assumes this date type. Changing it regroups the
			// entries, and all the ExpectedYear values would need new numbers.
			filter.DateFilterType = RcnStatsDateFilterType.TrnDate;
			// Changing the step changes how many buckets the range splits into. Every test asserts
			// a count of 10, so all of them would fail at that assertion first.
			filter.DateStep = DateStep.Year;
			// Both bounds go through the same ToFixedDate conversion, so the start and end of the
			// range are handled the same way.
			filter.DateFrom = new DateTime(2010, 1, 1).ToFixedDate();
			// The range stops before the end of the year. Moving this bound can change the figures
			// expected for the last row, No 10.
			filter.DateTo = new DateTime(2019, 12, 4).ToFixedDate();
			// A new filter is returned on each call because tests add to its Accounts, Companies,
			// Banks, Branches, BTCs and Users lists. Sharing one instance would carry one test's
			// restrictions into the next test.
			return filter;
		}

		#endregion GetBaseFilter

		#region ExpectedValues

		#region ExpectedEmpty
		
		/// <summary>
		/// Builds an expectation with only No set and every count left at its default. It is used
		/// for years in which the filter should yield no entries.
		/// </summary>
		private static RcnStatsByDateDto ExpectedEmpty(long no)
		{
			// The object is new on each call, so a caller can change fields on it without touching
			// any other expectation.
			var rcnStats = new RcnStatsByDateDto();
			// No is the only key FindAndCompare uses to pick the row, so it must match the bucket
			// number being checked.
			rcnStats.No = no;
			return rcnStats;
		}

		/// <summary>
		/// Year 1 without restrictions has 1 Bnk and 2 Opp imported entries and none reconciled.
		/// The unset reconciled fields must therefore match their defaults in the result.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear1
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 1;
				rcnStats.Bnk_ImportedCount = 1;
				rcnStats.Opp_ImportedCount = 2;
				return rcnStats;
			}
		}

		/// <summary>
		/// Year 2 has no entries under the base filter, so ExpectedYear2Cuper copies only default
		/// counts from it.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear2
{
			get { return ExpectedEmpty(2); }
		}

		/// <summary>
		/// The single Bnk entry in year 3 is also counted as auto reconciled. These figures are the
		/// same as ExpectedYear3CMP1, so all of year 3 comes from account CMP1ACC1.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear3
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 3;
				rcnStats.Bnk_ImportedCount = 1;
				rcnStats.Bnk_AutoReconciledCount = 1;
				return rcnStats;
			}
		}

		/// <summary>
		/// Both CMP1ACC1 and PAEUR01 expect year 4 to be empty, so this one Opp import belongs to
		/// neither of those accounts.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear4
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 4;
				rcnStats.Opp_ImportedCount = 1;
				return rcnStats;
			}
		}

		/// <summary>
		/// Of the 5 Bnk imports here, CMP1ACC1 accounts for 3 and PAEUR01 for none. The remaining 2
		/// fall outside both accounts.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear5
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 5;
				rcnStats.Bnk_ImportedCount = 5;
				rcnStats.Bnk_ManualReconciledCount = 2;

				rcnStats.Opp_ImportedCount = 5;
				rcnStats.Opp_AutoReconciledCount = 2;
				rcnStats.Opp_ManualReconciledCount = 1;
				return rcnStats;
			}
		}

		/// <summary>
		/// The two accounts give 12 + 2 = 14 of these 18 Bnk imports. Under statement type
		/// 01ARTST1C, year 6 expects 4 Bnk imported and 2 auto reconciled.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear6
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 6;
				rcnStats.Bnk_ImportedCount = 18;
				rcnStats.Bnk_AutoReconciledCount = 8;
				rcnStats.Bnk_ManualReconciledCount = 2;

				rcnStats.Opp_ImportedCount = 18;
				rcnStats.Opp_AutoReconciledCount = 7;
				rcnStats.Opp_ManualReconciledCount = 1;
				return rcnStats;
			}
		}

		/// <summary>
		/// Here the two accounts give 2 + 9 = 11 of the 27 Bnk imports and 1 + 10 = 11 of the 23
		/// Opp imports.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear7
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 7;
				rcnStats.Bnk_ImportedCount = 27;
				rcnStats.Bnk_AutoReconciledCount = 4;
				rcnStats.Bnk_ManualReconciledCount = 1;

				rcnStats.Opp_ImportedCount = 23;
				rcnStats.Opp_AutoReconciledCount = 4;
				rcnStats.Opp_ManualReconciledCount = 2;
				return rcnStats;
			}
		}

		/// <summary>
		/// Year 8 holds the largest imported counts, 164 and 138, and no reconciliations. CMP1ACC1
		/// and PAEUR01 both expect it empty.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear8
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 8;
				rcnStats.Bnk_ImportedCount = 164;
				rcnStats.Bnk_AutoReconciledCount = 0;
				rcnStats.Bnk_ManualReconciledCount = 0;

				rcnStats.Opp_ImportedCount = 138;
				rcnStats.Opp_AutoReconciledCount = 0;
				rcnStats.Opp_ManualReconciledCount = 0;
				return rcnStats;
			}
		}

		/// <summary>
		/// This year has 21 Bnk and 9 Opp imports and nothing reconciled. Both single-account
		/// expectations treat year 9 as empty.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear9
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 9;
				rcnStats.Bnk_ImportedCount = 21;
				rcnStats.Bnk_AutoReconciledCount = 0;
				rcnStats.Bnk_ManualReconciledCount = 0;

				rcnStats.Opp_ImportedCount = 9;
				rcnStats.Opp_AutoReconciledCount = 0;
				rcnStats.Opp_ManualReconciledCount = 0;
				return rcnStats;
			}
		}

		/// <summary>
		/// This is the last bucket, and it has only Opp imports, 15 of them.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear10
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 10;
				rcnStats.Bnk_ImportedCount = 0;
				rcnStats.Bnk_AutoReconciledCount = 0;
				rcnStats.Bnk_ManualReconciledCount = 0;

				rcnStats.Opp_ImportedCount = 15;
				rcnStats.Opp_AutoReconciledCount = 0;
				rcnStats.Opp_ManualReconciledCount = 0;
				return rcnStats;
			}
		}
		
		#endregion ExpectedEmpty

		#region ACCOUNT:CMP1ACC1
		
		/// <summary>
		/// The CMP1ACC1 expectations are used twice: by the account test and by the CMP1 company
		/// test. Changing one figure here changes the result both tests require.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear1CMP1
		{
			get { return ExpectedEmpty(1); }
		}

		private static RcnStatsByDateDto ExpectedYear2CMP1
		{
			get { return ExpectedEmpty(2); }
		}

		/// <summary>
		/// These figures match the unfiltered ExpectedYear3 field for field.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear3CMP1
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 3;
				rcnStats.Bnk_ImportedCount = 1;
				rcnStats.Bnk_AutoReconciledCount = 1;
				return rcnStats;
			}
		}

		private static RcnStatsByDateDto ExpectedYear4CMP1
		{
			get { return ExpectedEmpty(4);}
		}

		/// <summary>
		/// The Opp side has 4 imported, 2 auto and 1 manual, against the base year 5 figures of 5,
		/// 2 and 1. This account holds every Opp reconciliation of that year.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear5CMP1
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 5;
				rcnStats.Bnk_ImportedCount = 3;
				rcnStats.Bnk_ManualReconciledCount = 2;

				rcnStats.Opp_ImportedCount = 4;
				rcnStats.Opp_AutoReconciledCount = 2;
				rcnStats.Opp_ManualReconciledCount = 1;
				return rcnStats;
			}
		}

		/// <summary>
		/// This row accounts for all 8 Bnk and 7 Opp auto reconciliations of base year 6.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear6CMP1
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 6;
				rcnStats.Bnk_ImportedCount = 12;
				rcnStats.Bnk_AutoReconciledCount = 8;
				rcnStats.Bnk_ManualReconciledCount = 1;

				rcnStats.Opp_ImportedCount = 11;
				rcnStats.Opp_AutoReconciledCount = 7;
				rcnStats.Opp_ManualReconciledCount = 0;
				return rcnStats;
			}
		}

		/// <summary>
		/// Only imports are expected for this account in year 7; all four reconciled fields are set
		/// explicitly.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear7CMP1
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 7;
				rcnStats.Bnk_ImportedCount = 2;
				rcnStats.Bnk_AutoReconciledCount = 0;
				rcnStats.Bnk_ManualReconciledCount = 0;

				rcnStats.Opp_ImportedCount = 1;
				rcnStats.Opp_AutoReconciledCount = 0;
				rcnStats.Opp_ManualReconciledCount = 0;
				return rcnStats;
			}
		}

		/// <summary>
		/// Years 8 to 10 have no entries for this account, even though the unfiltered figures are
		/// large in those years.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear8CMP1
		{
			get { return ExpectedEmpty(8);}
		}

		private static RcnStatsByDateDto ExpectedYear9CMP1
		{
			get { return ExpectedEmpty(9);}
		}

		private static RcnStatsByDateDto ExpectedYear10CMP1
		{
			get { return ExpectedEmpty(10);}
		}
		
		#endregion ACCOUNT:CMP1ACC1

		#region ACCOUNT:PAEUR01
		
		/// <summary>
		/// PAEUR01 has entries only in years 6 and 7. Years 1 to 5 and 8 to 10 use ExpectedEmpty.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear1Paeur
		{
			get { return ExpectedEmpty(1);}
		}
		
		private static RcnStatsByDateDto ExpectedYear2Paeur
		{
			get { return ExpectedEmpty(2);}
		}
		
		private static RcnStatsByDateDto ExpectedYear3Paeur
		{
			get { return ExpectedEmpty(3);}
		}
		
		private static RcnStatsByDateDto ExpectedYear4Paeur
		{
			get { return ExpectedEmpty(4);}
		}
		
		private static RcnStatsByDateDto ExpectedYear5Paeur
		{
			get { return ExpectedEmpty(5);}
		}

		/// <summary>
		/// Bnk and Opp both expect 2 imported and 1 manual reconciled. The auto fields stay at
		/// their defaults.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear6Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 6;
				rcnStats.Bnk_ImportedCount = 2;
				rcnStats.Bnk_ManualReconciledCount = 1;

				rcnStats.Opp_ImportedCount = 2;
				rcnStats.Opp_ManualReconciledCount = 1;
				return rcnStats;
			}
		}

		/// <summary>
		/// On the Opp side, 10 imported is one more than the Bnk side's 9, and Opp manual is 2
		/// against Bnk manual of 1.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear7Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 7;
				rcnStats.Bnk_ImportedCount = 9;
				rcnStats.Bnk_AutoReconciledCount = 4;
				rcnStats.Bnk_ManualReconciledCount = 1;

				rcnStats.Opp_ImportedCount = 10;
				rcnStats.Opp_AutoReconciledCount = 4;
				rcnStats.Opp_ManualReconciledCount = 2;
				return rcnStats;
			}
		}
		
		private static RcnStatsByDateDto ExpectedYear8Paeur
		{
			get { return ExpectedEmpty(8);}
		}

		private static RcnStatsByDateDto ExpectedYear9Paeur
		{
			get { return ExpectedEmpty(9);}
		}

		private static RcnStatsByDateDto ExpectedYear10Paeur
		{
			get { return ExpectedEmpty(10);}
		}
		#endregion ACCOUNT:PAEUR01
		
		#region ACCOUNT:CMP1ACC1_Account:PAEUR01

		/// <summary>
		/// These expectations are the per-field sums of the CMP1ACC1 and PAEUR01 account
		/// expectations for the same year. For year 6, Bnk imported is 12 + 2 = 14, Bnk auto is 8 +
		/// 0 = 8, and Bnk manual is 1 + 1 = 2. On the counterpart side, imported is 11 + 2 = 13 and
		/// manual is 0 + 1 = 1.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear1CMP1Paeur
		{
			// Each reference to a source property builds a new object, so each sum reads the
			// current literal values and no state is shared between expectations.
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 1;
				// Year 1 is empty for both accounts, so every sum here is 0 + 0. The base year 1
				// entries lie outside these two accounts.
				rcnStats.Bnk_ImportedCount = ExpectedYear1CMP1.Bnk_ImportedCount + ExpectedYear1Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear1CMP1.Bnk_AutoReconciledCount + ExpectedYear1Paeur.Bnk_AutoReconciledCount;
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear1CMP1.Bnk_ManualReconciledCount + ExpectedYear1Paeur.Bnk_ManualReconciledCount;

				rcnStats.Opp_ImportedCount = ExpectedYear1CMP1.Opp_ImportedCount + ExpectedYear1Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear1CMP1.Opp_AutoReconciledCount + ExpectedYear1Paeur.Opp_AutoReconciledCount;
				// Only the six imported and reconciled fields are summed. The NotRecOnStart fields
				// stay at their defaults, so the combined row also expects them at default.
				rcnStats.Opp_ManualReconciledCount = ExpectedYear1CMP1.Opp_ManualReconciledCount + ExpectedYear1Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}

		/// <summary>
		/// Year 2 is empty for both accounts, and the result is a row with only No set.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear2CMP1Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 2;
				rcnStats.Bnk_ImportedCount = ExpectedYear2CMP1.Bnk_ImportedCount + ExpectedYear2Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear2CMP1.Bnk_AutoReconciledCount + ExpectedYear2Paeur.Bnk_AutoReconciledCount;
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear2CMP1.Bnk_ManualReconciledCount + ExpectedYear2Paeur.Bnk_ManualReconciledCount;

				rcnStats.Opp_ImportedCount = ExpectedYear2CMP1.Opp_ImportedCount + ExpectedYear2Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear2CMP1.Opp_AutoReconciledCount + ExpectedYear2Paeur.Opp_AutoReconciledCount;
				rcnStats.Opp_ManualReconciledCount = ExpectedYear2CMP1.Opp_ManualReconciledCount + ExpectedYear2Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}

		private static RcnStatsByDateDto ExpectedYear3CMP1Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 3;
				rcnStats.Bnk_ImportedCount = ExpectedYear3CMP1.Bnk_ImportedCount + ExpectedYear3Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear3CMP1.Bnk_AutoReconciledCount + ExpectedYear3Paeur.Bnk_AutoReconciledCount;
				// The year 3 figures are 1 + 0 for imported and 1 + 0 for auto reconciled.
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear3CMP1.Bnk_ManualReconciledCount + ExpectedYear3Paeur.Bnk_ManualReconciledCount;

				// The Opp side is 0 + 0 for all three fields, because neither account has Opp
				// entries in year 3.
				rcnStats.Opp_ImportedCount = ExpectedYear3CMP1.Opp_ImportedCount + ExpectedYear3Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear3CMP1.Opp_AutoReconciledCount + ExpectedYear3Paeur.Opp_AutoReconciledCount;
				rcnStats.Opp_ManualReconciledCount = ExpectedYear3CMP1.Opp_ManualReconciledCount + ExpectedYear3Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}
		
		/// <summary>
		/// Both sources are ExpectedEmpty(4), so the single base year 4 Opp import is not expected
		/// here.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear4CMP1Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 4;
				rcnStats.Bnk_ImportedCount = ExpectedYear4CMP1.Bnk_ImportedCount + ExpectedYear4Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear4CMP1.Bnk_AutoReconciledCount + ExpectedYear4Paeur.Bnk_AutoReconciledCount;
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear4CMP1.Bnk_ManualReconciledCount + ExpectedYear4Paeur.Bnk_ManualReconciledCount;

				rcnStats.Opp_ImportedCount = ExpectedYear4CMP1.Opp_ImportedCount + ExpectedYear4Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear4CMP1.Opp_AutoReconciledCount + ExpectedYear4Paeur.Opp_AutoReconciledCount;
				rcnStats.Opp_ManualReconciledCount = ExpectedYear4CMP1.Opp_ManualReconciledCount + ExpectedYear4Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}
		
		/// <summary>
		/// Year 5 comes entirely from CMP1ACC1: Bnk 3 + 0, 0 + 0 and 2 + 0; Opp 4 + 0, 2 + 0 and 1
		/// + 0.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear5CMP1Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 5;
				rcnStats.Bnk_ImportedCount = ExpectedYear5CMP1.Bnk_ImportedCount + ExpectedYear5Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear5CMP1.Bnk_AutoReconciledCount + ExpectedYear5Paeur.Bnk_AutoReconciledCount;
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear5CMP1.Bnk_ManualReconciledCount + ExpectedYear5Paeur.Bnk_ManualReconciledCount;

				rcnStats.Opp_ImportedCount = ExpectedYear5CMP1.Opp_ImportedCount + ExpectedYear5Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear5CMP1.Opp_AutoReconciledCount + ExpectedYear5Paeur.Opp_AutoReconciledCount;
				rcnStats.Opp_ManualReconciledCount = ExpectedYear5CMP1.Opp_ManualReconciledCount + ExpectedYear5Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}

		private static RcnStatsByDateDto ExpectedYear6CMP1Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 6;
				rcnStats.Bnk_ImportedCount = ExpectedYear6CMP1.Bnk_ImportedCount + ExpectedYear6Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear6CMP1.Bnk_AutoReconciledCount + ExpectedYear6Paeur.Bnk_AutoReconciledCount;
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear6CMP1.Bnk_ManualReconciledCount + ExpectedYear6Paeur.Bnk_ManualReconciledCount;

				rcnStats.Opp_ImportedCount = ExpectedYear6CMP1.Opp_ImportedCount + ExpectedYear6Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear6CMP1.Opp_AutoReconciledCount + ExpectedYear6Paeur.Opp_AutoReconciledCount;
				rcnStats.Opp_ManualReconciledCount = ExpectedYear6CMP1.Opp_ManualReconciledCount + ExpectedYear6Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}

		/// <summary>
		/// Year 7 works out to Bnk imported 2 + 9 = 11, auto 0 + 4 = 4, manual 0 + 1 = 1. On the
		/// counterpart side, imported is 1 + 10 = 11, auto 0 + 4 = 4, manual 0 + 2 = 2.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear7CMP1Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 7;
				rcnStats.Bnk_ImportedCount = ExpectedYear7CMP1.Bnk_ImportedCount + ExpectedYear7Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear7CMP1.Bnk_AutoReconciledCount + ExpectedYear7Paeur.Bnk_AutoReconciledCount;
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear7CMP1.Bnk_ManualReconciledCount + ExpectedYear7Paeur.Bnk_ManualReconciledCount;

				rcnStats.Opp_ImportedCount = ExpectedYear7CMP1.Opp_ImportedCount + ExpectedYear7Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear7CMP1.Opp_AutoReconciledCount + ExpectedYear7Paeur.Opp_AutoReconciledCount;
				rcnStats.Opp_ManualReconciledCount = ExpectedYear7CMP1.Opp_ManualReconciledCount + ExpectedYear7Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}

		/// <summary>
		/// Years 8 to 10 are empty for both accounts, so these combined rows keep only No.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear8CMP1Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 8;
				rcnStats.Bnk_ImportedCount = ExpectedYear8CMP1.Bnk_ImportedCount + ExpectedYear8Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear8CMP1.Bnk_AutoReconciledCount + ExpectedYear8Paeur.Bnk_AutoReconciledCount;
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear8CMP1.Bnk_ManualReconciledCount + ExpectedYear8Paeur.Bnk_ManualReconciledCount;

				rcnStats.Opp_ImportedCount = ExpectedYear8CMP1.Opp_ImportedCount + ExpectedYear8Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear8CMP1.Opp_AutoReconciledCount + ExpectedYear8Paeur.Opp_AutoReconciledCount;
				rcnStats.Opp_ManualReconciledCount = ExpectedYear8CMP1.Opp_ManualReconciledCount + ExpectedYear8Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}

		private static RcnStatsByDateDto ExpectedYear9CMP1Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 9;
				rcnStats.Bnk_ImportedCount = ExpectedYear9CMP1.Bnk_ImportedCount + ExpectedYear9Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear9CMP1.Bnk_AutoReconciledCount + ExpectedYear9Paeur.Bnk_AutoReconciledCount;
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear9CMP1.Bnk_ManualReconciledCount + ExpectedYear9Paeur.Bnk_ManualReconciledCount;

				rcnStats.Opp_ImportedCount = ExpectedYear9CMP1.Opp_ImportedCount + ExpectedYear9Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear9CMP1.Opp_AutoReconciledCount + ExpectedYear9Paeur.Opp_AutoReconciledCount;
				rcnStats.Opp_ManualReconciledCount = ExpectedYear9CMP1.Opp_ManualReconciledCount + ExpectedYear9Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}

		private static RcnStatsByDateDto ExpectedYear10CMP1Paeur
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = 10;
				rcnStats.Bnk_ImportedCount = ExpectedYear10CMP1.Bnk_ImportedCount + ExpectedYear10Paeur.Bnk_ImportedCount;
				rcnStats.Bnk_AutoReconciledCount = ExpectedYear10CMP1.Bnk_AutoReconciledCount + ExpectedYear10Paeur.Bnk_AutoReconciledCount;
				rcnStats.Bnk_ManualReconciledCount = ExpectedYear10CMP1.Bnk_ManualReconciledCount + ExpectedYear10Paeur.Bnk_ManualReconciledCount;

				rcnStats.Opp_ImportedCount = ExpectedYear10CMP1.Opp_ImportedCount + ExpectedYear10Paeur.Opp_ImportedCount;
				rcnStats.Opp_AutoReconciledCount = ExpectedYear10CMP1.Opp_AutoReconciledCount + ExpectedYear10Paeur.Opp_AutoReconciledCount;
				rcnStats.Opp_ManualReconciledCount = ExpectedYear10CMP1.Opp_ManualReconciledCount + ExpectedYear10Paeur.Opp_ManualReconciledCount;
				return rcnStats;
			}
		}

		#endregion ACCOUNT:CMP1ACC1_Account:PAEUR01

		#region USER
		
		#region Cuper
		
		/// <summary>
		/// Only No and the two imported counts are copied from the unfiltered expectation. All
		/// reconciled counts stay at their defaults, so under the cuper user filter any reconciled
		/// entry in any year would fail the comparison.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear1Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				// No is taken from the base expectation so this row lines up with the same yearly
				// step.
				rcnStats.No = ExpectedYear1.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear1.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear1.Opp_ImportedCount;
				return rcnStats;
			}
		}
		
		/// <summary>
		/// Every copied value is a default, because ExpectedYear2 sets only No.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear2Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = ExpectedYear2.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear2.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear2.Opp_ImportedCount;
				return rcnStats;
			}
		}
		
		/// <summary>
		/// The Bnk import of 1 is copied, but the base auto count of 1 is not. The result must
		/// therefore show year 3's entry as imported and not auto reconciled.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear3Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = ExpectedYear3.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear3.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear3.Opp_ImportedCount;
				return rcnStats;
			}
		}
		
		private static RcnStatsByDateDto ExpectedYear4Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = ExpectedYear4.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear4.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear4.Opp_ImportedCount;
				return rcnStats;
			}
		}
		
		private static RcnStatsByDateDto ExpectedYear5Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = ExpectedYear5.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear5.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear5.Opp_ImportedCount;
				return rcnStats;
			}
		}

		/// <summary>
		/// For year 6, 18 Bnk and 18 Opp imports are copied. The base reconciled counts (8 and 2 on
		/// Bnk, 7 and 1 on Opp) are left out.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear6Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = ExpectedYear6.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear6.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear6.Opp_ImportedCount;
				return rcnStats;
			}
		}

		private static RcnStatsByDateDto ExpectedYear7Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = ExpectedYear7.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear7.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear7.Opp_ImportedCount;
				return rcnStats;
			}
		}
		
		private static RcnStatsByDateDto ExpectedYear8Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = ExpectedYear8.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear8.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear8.Opp_ImportedCount;
				return rcnStats;
			}
		}
		
		private static RcnStatsByDateDto ExpectedYear9Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = ExpectedYear9.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear9.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear9.Opp_ImportedCount;
				return rcnStats;
			}
		}
		
		/// <summary>
		/// Only the 15 Opp imports carry over; the Bnk import count copied from the base is 0.
		/// </summary>
		private static RcnStatsByDateDto ExpectedYear10Cuper
		{
			get
			{
				var rcnStats = new RcnStatsByDateDto();
				rcnStats.No = ExpectedYear10.No;
				rcnStats.Bnk_ImportedCount = ExpectedYear10.Bnk_ImportedCount;
				rcnStats.Opp_ImportedCount = ExpectedYear10.Opp_ImportedCount;
				return rcnStats;
			}
		}

		#endregion Cuper
		
		#endregion USER

		#endregion ExpectedValues
		
		#region Assertion Rules

		/// <summary>
		/// Looks up the row for expected.No in the loaded statistic and compares it field by field.
		/// Property names listed in ignoreProps are passed on to the comparison, and null means
		/// every field is compared.
		/// </summary>
		private void FindAndCompare(IEnumerable<RcnStatsByDateDto> statistic, RcnStatsByDateDto expected, List<string> ignoreProps = null)
		{
			// First throws InvalidOperationException when no row has the expected No. A missing
			// year therefore fails the test before any field comparison runs.
			var dataToCheck = statistic.First(s => s.No == expected.No);
			// Expected is passed first and the row found in the result second. The ignore list is
			// passed on unchanged.
			CompareResultWithExpected(expected, dataToCheck, ignoreProps);
		}

		#endregion Assertion Rules

		#region Test Filters

		#region Empty and target top filters

		[TestMethod]
		[TestCategory("Nightly")]
		public void BaseFilterTest()
		{
			// The filter has no restrictions beyond the date settings, so these figures are the
			// totals every restricted test is compared against.
			var baseFilter = GetBaseFilter();
			// LoadResult comes from the base class. The result must expose Count for the row
			// assertion below.
			var result = LoadResult(baseFilter);
			
			// All ten yearly rows are expected even when a year has no entries; empty years come
			// back as rows with zero counts, not as missing rows.
			Assert.AreEqual(10, result.Count);
			
			// Rows are looked up by No, so the order of these calls does not matter. The first
			// mismatch stops the test.
			FindAndCompare(result, ExpectedYear1);
			FindAndCompare(result, ExpectedYear2);
			FindAndCompare(result, ExpectedYear3);
			FindAndCompare(result, ExpectedYear4);
			FindAndCompare(result, ExpectedYear5);
			FindAndCompare(result, ExpectedYear6);
			FindAndCompare(result, ExpectedYear7);
			FindAndCompare(result, ExpectedYear8);
			FindAndCompare(result, ExpectedYear9);
			FindAndCompare(result, ExpectedYear10);
		}

		#endregion Empty and target top filters

		#region Account

		[TestMethod]
		[TestCategory("Nightly")]
		public void AccountCMP1ACC1FilterTest()
		{
			// First throws if no account with code CMP1ACC1 exists, so the test data must contain
			// it.
			var account = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");
			// The account is added after the base filter is built, so it only restricts this
			// test's own instance.
			var baseFilter = GetBaseFilter();
			baseFilter.Accounts.Add(account);
			
			var result = LoadResult(baseFilter);
			
			Assert.AreEqual(10, result.Count);
			
			FindAndCompare(result, ExpectedYear1CMP1);
			FindAndCompare(result, ExpectedYear2CMP1);
			FindAndCompare(result, ExpectedYear3CMP1);
			FindAndCompare(result, ExpectedYear4CMP1);
			FindAndCompare(result, ExpectedYear5CMP1);
			FindAndCompare(result, ExpectedYear6CMP1);
			FindAndCompare(result, ExpectedYear7CMP1);
			FindAndCompare(result, ExpectedYear8CMP1);
			FindAndCompare(result, ExpectedYear9CMP1);
			FindAndCompare(result, ExpectedYear10CMP1);
		}
		
		[TestMethod]
		[TestCategory("Nightly")]
		public void AccountPAEUR01FilterTest()
		{
			// First throws if no account has code PAEUR01.
			var account = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");
			var baseFilter = GetBaseFilter();
			baseFilter.Accounts.Add(account);
			
			var result = LoadResult(baseFilter);

			Assert.AreEqual(10, result.Count);
			
			FindAndCompare(result, ExpectedYear1Paeur);
			FindAndCompare(result, ExpectedYear2Paeur);
			FindAndCompare(result, ExpectedYear3Paeur);
			FindAndCompare(result, ExpectedYear4Paeur);
			FindAndCompare(result, ExpectedYear5Paeur);
			FindAndCompare(result, ExpectedYear6Paeur);
			FindAndCompare(result, ExpectedYear7Paeur);
			FindAndCompare(result, ExpectedYear8Paeur);
			FindAndCompare(result, ExpectedYear9Paeur);
			FindAndCompare(result, ExpectedYear10Paeur);
		}

		[TestMethod]
		[TestCategory("Nightly")]
		public void AccountCMP1_PAEUR01FilterTest()
		{
			// The two accounts come from separate queries on the same repository, and each query
			// throws if its code is missing.
			var account = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");
			var account2 = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");
			var baseFilter = GetBaseFilter();
			// Two accounts in the filter are expected to yield the sum of each account's own
			// figures, as built by the CMP1Paeur expectations.
			baseFilter.Accounts.Add(account);
			// Both accounts go into the same Accounts list.
			baseFilter.Accounts.Add(account2);
			
			var result = LoadResult(baseFilter);

			Assert.AreEqual(10, result.Count);
			
			FindAndCompare(result, ExpectedYear1CMP1Paeur);
			FindAndCompare(result, ExpectedYear2CMP1Paeur);
			FindAndCompare(result, ExpectedYear3CMP1Paeur);
			FindAndCompare(result, ExpectedYear4CMP1Paeur);
			FindAndCompare(result, ExpectedYear5CMP1Paeur);
			FindAndCompare(result, ExpectedYear6CMP1Paeur);
			FindAndCompare(result, ExpectedYear7CMP1Paeur);
			FindAndCompare(result, ExpectedYear8CMP1Paeur);
			FindAndCompare(result, ExpectedYear9CMP1Paeur);
			FindAndCompare(result, ExpectedYear10CMP1Paeur);
		}
		
		#endregion Account

		#region Company

		[TestMethod]
		[TestCategory("Nightly")]
		public void CompanyCMP1FilterTest()
		{
			// Filtering by company CMP1 is expected to give exactly the CMP1ACC1 account figures
			// for every year.
			var company = IocContainer.Get<IRepository<Company2Rec, int>>().Queryable.First(cmp => cmp.Master.Code == "CMP1");
			// The expected rows are the CMP1ACC1 ones, so any other account under company CMP1
			// with entries in range would make this test fail.
			var baseFilter = GetBaseFilter();
			baseFilter.Companies.Add(company);
			
			var result = LoadResult(baseFilter);
			
			Assert.AreEqual(10, result.Count);
			
			FindAndCompare(result, ExpectedYear1CMP1);
			FindAndCompare(result, ExpectedYear2CMP1);
			FindAndCompare(result, ExpectedYear3CMP1);
			FindAndCompare(result, ExpectedYear4CMP1);
			FindAndCompare(result, ExpectedYear5CMP1);
			FindAndCompare(result, ExpectedYear6CMP1);
			FindAndCompare(result, ExpectedYear7CMP1);
			FindAndCompare(result, ExpectedYear8CMP1);
			FindAndCompare(result, ExpectedYear9CMP1);
			FindAndCompare(result, ExpectedYear10CMP1);
		}
		
		#endregion Company

		#region Bank

		[TestMethod]
		[TestCategory("Nightly")]
		public void BankFRBFilterTest()
		{
			// Filtering by bank FRB is expected to match the combined CMP1ACC1 and PAEUR01
			// figures.
			var bank = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
			// The expected rows are the CMP1Paeur sums. Any entry under bank FRB from an account
			// other than these two would break the match.
			var baseFilter = GetBaseFilter();
			baseFilter.Banks.Add(bank);
			
			var result = LoadResult(baseFilter);

			Assert.AreEqual(10, result.Count);
			
			FindAndCompare(result, ExpectedYear1CMP1Paeur);
			FindAndCompare(result, ExpectedYear2CMP1Paeur);
			FindAndCompare(result, ExpectedYear3CMP1Paeur);
			FindAndCompare(result, ExpectedYear4CMP1Paeur);
			FindAndCompare(result, ExpectedYear5CMP1Paeur);
			FindAndCompare(result, ExpectedYear6CMP1Paeur);
			FindAndCompare(result, ExpectedYear7CMP1Paeur);
			FindAndCompare(result, ExpectedYear8CMP1Paeur);
			// Nine buckets are compared here; row 10 is covered only by the count assertion.
			FindAndCompare(result, ExpectedYear9CMP1Paeur);
		}

		#endregion Bank

		#region Branch

		[TestMethod]
		[TestCategory("Nightly")]
		public void BranchFRBBR1FilterTest()
		{
			// Filtering by branch FRBBR1 is expected to match the same combined two-account
			// figures as the FRB bank filter.
			var branch = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.First(brnch => brnch.Code == "FRBBR1");
			var baseFilter = GetBaseFilter();
			baseFilter.Branches.Add(branch);
			
			var result = LoadResult(baseFilter);

			Assert.AreEqual(10, result.Count);
			
			FindAndCompare(result, ExpectedYear1CMP1Paeur);
			FindAndCompare(result, ExpectedYear2CMP1Paeur);
			FindAndCompare(result, ExpectedYear3CMP1Paeur);
			FindAndCompare(result, ExpectedYear4CMP1Paeur);
			FindAndCompare(result, ExpectedYear5CMP1Paeur);
			FindAndCompare(result, ExpectedYear6CMP1Paeur);
			FindAndCompare(result, ExpectedYear7CMP1Paeur);
			FindAndCompare(result, ExpectedYear8CMP1Paeur);
			// Nine buckets are compared here; row 10 is covered only by the count assertion.
			FindAndCompare(result, ExpectedYear9CMP1Paeur);
		}

		#endregion Branch

		#region BTC

		[TestMethod]
		[TestCategory("Nightly")]
		public void Btc01FilterTest()
		{
			// Every counterpart (Opp_) column is excluded from the comparison. Only the bank-side
			// counts and No are checked for this statement type filter.
			var dictionary = new List<string>{"Opp_AutoReconciledCount", "Opp_ImportedCount", "Opp_ManualReconciledCount", "Opp_NotRecOnStartCount"};
			// The statement type is matched by its exact Code string, and its repository key is
			// short.
			var btc = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(bst => bst.Code == "01");
			var baseFilter = GetBaseFilter();
			baseFilter.BTCs.Add(btc);
			
			var result = LoadResult(baseFilter);
			
			Assert.AreEqual(10, result.Count);
			
			// This single instance is mutated and reused for several years. Each later step must
			// reset any field an earlier step set, or the old value carries into the next
			// comparison.
			var expectedYear2 = new RcnStatsByDateDto();
			// Year 1 is compared against the unfiltered base expectation with no ignored
			// properties, so its counterpart count of 2 must also match under this filter.
			FindAndCompare(result, ExpectedYear1);

			// In year 2, 14 Bnk imports are expected and every other Bnk field stays at default.
			expectedYear2.No = 2;
			expectedYear2.Bnk_ImportedCount = 14;
			// The ignore list skips all four Opp fields, so whatever the Opp columns hold in year
			// 2 does not affect the result.
			FindAndCompare(result, expectedYear2, dictionary);

			expectedYear2.No = 3;
			// Bnk_ImportedCount is reset to 0 because it still holds 14 from the year 2 check
			// above. Without the reset, year 3 would be expected to show 14 imported as well.
			expectedYear2.Bnk_ImportedCount = 0;
			// In year 3, the 14 entries appear under Bnk_NotRecOnStartCount instead of the
			// imported count.
			expectedYear2.Bnk_NotRecOnStartCount = 14;
			// Years 4 to 10 are covered only by the count of 10.
			FindAndCompare(result, expectedYear2, dictionary);
		}
		

		[TestMethod]
		[TestCategory("Nightly")]
		public void Btc01ARTST1CFilterTest()
		{
			// This is the same four-field ignore list as in Btc01FilterTest, kept as a separate
			// instance for this test.
			var dictionary = new List<string>{"Opp_AutoReconciledCount", "Opp_ImportedCount", "Opp_ManualReconciledCount", "Opp_NotRecOnStartCount"};
			// Under statement type 01ARTST1C, only years 6 and 7 carry bank-side entries. Every
			// other compared year is expected empty, apart from the ignored counterpart columns.
			var btc = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(bst => bst.Code == "01ARTST1C");
			var baseFilter = GetBaseFilter();
			baseFilter.BTCs.Add(btc);
			
			var result = LoadResult(baseFilter);
			
			Assert.AreEqual(10, result.Count);

			// This object is reused for years 6 and 7 and is changed between the two checks.
			var expectedYear2 = new RcnStatsByDateDto();
			
			// Each ExpectedEmpty call returns a new object, so passing it here cannot affect the
			// shared expectedYear2 instance. Years 6 and 7 are left out because they are checked
			// below.
			FindAndCompare(result, ExpectedEmpty(1), dictionary);
			FindAndCompare(result, ExpectedEmpty(2), dictionary);
			FindAndCompare(result, ExpectedEmpty(3), dictionary);
			FindAndCompare(result, ExpectedEmpty(4), dictionary);
			FindAndCompare(result, ExpectedEmpty(5), dictionary);
			FindAndCompare(result, ExpectedEmpty(8), dictionary);
			FindAndCompare(result, ExpectedEmpty(9), dictionary);
			FindAndCompare(result, ExpectedEmpty(10), dictionary);

			// In year 6, 4 Bnk imported and 2 auto reconciled are expected; Bnk manual stays at
			// default.
			expectedYear2.No = 6;
			expectedYear2.Bnk_ImportedCount = 4;
			expectedYear2.Bnk_AutoReconciledCount = 2;
			FindAndCompare(result, expectedYear2, dictionary);

			// Only No, the imported count and the auto count change. Bnk manual and NotRecOnStart
			// are never set in this test, so they stay at default for year 7 too.
			expectedYear2.No = 7;
			expectedYear2.Bnk_ImportedCount = 1;
			// Bnk_AutoReconciledCount is set back to 0 explicitly because the same object held 2
			// from the year 6 check.
			expectedYear2.Bnk_AutoReconciledCount = 0;
			FindAndCompare(result, expectedYear2, dictionary);
		}

		[TestMethod]
		[TestCategory("Nightly")]
		public void Btc01ARTST1CFAndBankFRBFilterTest()
		{
			// The ignore list is the same as in the statement-type-only tests, so only Bnk fields
			// and No are compared.
			var dictionary = new List<string>{"Opp_AutoReconciledCount", "Opp_ImportedCount", "Opp_ManualReconciledCount", "Opp_NotRecOnStartCount"};
			var btc = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(bst => bst.Code == "01ARTST1C");
			var bank = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
			var baseFilter = GetBaseFilter();
			// Adding bank FRB next to statement type 01ARTST1C is expected to leave the bank-side
			// figures unchanged from the statement-type-only test.
			baseFilter.BTCs.Add(btc);
			// Both restrictions apply to one filter instance, so the result is expected to meet
			// both of them together.
			baseFilter.Banks.Add(bank);
			
			var result = LoadResult(baseFilter);
			
			Assert.AreEqual(10, result.Count);

			// This object is reused for years 6 and 7, as in Btc01ARTST1CFilterTest.
			var expectedYear2 = new RcnStatsByDateDto();
			
			// The eight empty years are the same ones as in the statement-type-only test.
			FindAndCompare(result, ExpectedEmpty(1), dictionary);
			FindAndCompare(result, ExpectedEmpty(2), dictionary);
			FindAndCompare(result, ExpectedEmpty(3), dictionary);
			FindAndCompare(result, ExpectedEmpty(4), dictionary);
			FindAndCompare(result, ExpectedEmpty(5), dictionary);
			FindAndCompare(result, ExpectedEmpty(8), dictionary);
			FindAndCompare(result, ExpectedEmpty(9), dictionary);
			FindAndCompare(result, ExpectedEmpty(10), dictionary);

			// The year 6 figures are 4 imported and 2 auto, the same values as without the bank
			// restriction.
			expectedYear2.No = 6;
			expectedYear2.Bnk_ImportedCount = 4;
			expectedYear2.Bnk_AutoReconciledCount = 2;
			FindAndCompare(result, expectedYear2, dictionary);

			expectedYear2.No = 7;
			expectedYear2.Bnk_ImportedCount = 1;
			// The reset is needed because the year 6 check above left this field at 2.
			expectedYear2.Bnk_AutoReconciledCount = 0;
			FindAndCompare(result, expectedYear2, dictionary);
		}
		
		#endregion BTC

		#region User

		[TestMethod]
		[TestCategory("Nightly")]
		public void CuperUserFilterTest()
		{
			// The lambda parameter is named btc, but it ranges over users. The user must exist
			// with code cuper, or First throws.
			var user = IocContainer.Get<IRepository<User, int>>().Queryable.First(btc => btc.Code == "cuper");
			// The user is added after the base filter is built, so no other restriction applies.
			var baseFilter = GetBaseFilter();
			baseFilter.Users.Add(user);

			var result = LoadResult(baseFilter);
			
			Assert.AreEqual(10, result.Count);
			
			// Each Cuper expectation requires reconciled counts at default, so any reconciliation
			// the result attributes to this user in any year fails the comparison.
			FindAndCompare(result, ExpectedYear1Cuper);
			FindAndCompare(result, ExpectedYear2Cuper);
			FindAndCompare(result, ExpectedYear3Cuper);
			FindAndCompare(result, ExpectedYear4Cuper);
			FindAndCompare(result, ExpectedYear5Cuper);
			FindAndCompare(result, ExpectedYear6Cuper);
			FindAndCompare(result, ExpectedYear7Cuper);
			FindAndCompare(result, ExpectedYear8Cuper);
			FindAndCompare(result, ExpectedYear9Cuper);
			FindAndCompare(result, ExpectedYear10Cuper);
		}

		[TestMethod]
		[TestCategory("Nightly")]
		public void SuperUserFilterTest()
		{
			// Filtering by user super is expected to return the full unfiltered figures for every
			// year, identical to BaseFilterTest.
			var user = IocContainer.Get<IRepository<User, int>>().Queryable.First(btc => btc.Code == "super");
			// With user super, the filter is expected to produce exactly the BaseFilterTest rows.
			var baseFilter = GetBaseFilter();
			baseFilter.Users.Add(user);

			var result = LoadResult(baseFilter);
			
			Assert.AreEqual(10, result.Count);
			
			// Every field is compared here with no ignore list, reusing the unfiltered
			// expectations for all ten years.
			FindAndCompare(result, ExpectedYear1);
			FindAndCompare(result, ExpectedYear2);
			FindAndCompare(result, ExpectedYear3);
			FindAndCompare(result, ExpectedYear4);
			FindAndCompare(result, ExpectedYear5);
			FindAndCompare(result, ExpectedYear6);
			FindAndCompare(result, ExpectedYear7);
			FindAndCompare(result, ExpectedYear8);
			FindAndCompare(result, ExpectedYear9);
			FindAndCompare(result, ExpectedYear10);
		}
		
		#endregion User

		#endregion Test Filters

	}
}
