/*
 * Builds cash-flow records for manual reconciliation by creation from selected bank transactions.
 * It makes one cash flow per transaction, or one per group of transactions.
 * ValidateAndReturnCashFlows loads the transactions and either handles each one alone (Exact) or
 * groups them by account, or by account and BTC. SetupCopySchemeGroupings then splits those groups
 * further using the copy scheme, and CreateCfByCopySchemeGrouping builds one cash flow per
 * resulting group. For each cash flow, the flow code comes from the caller's per-index params or
 * from the account's correspondence rule, and GetBudgetCode copies scheme fields before choosing a
 * budget code. UpgradeCashFlowForCancellationCase then reconciles direction conflicts. Validation
 * problems go into the base class's CriticalErrors and ConfirmationActions rather than being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;

namespace BRADEREX.Cash.BL.RecEngine
{
	public class ManualRcnByCreationProcess : ManualBaseRcnProcessWithCopyScheme, IManualRcnByCreationProcess
	{
		/// <summary>
		/// In preview, the flow code always comes from the correspondence rule and the budget code
		/// from the substitution repository, even when params exist. A direction flip is also
		/// applied without asking for confirmation.
		/// </summary>
		private readonly bool _isPreview;
		/// <summary>
		/// Per-index caller choices, matched on Index against the loop position of each cash flow;
		/// the first entry with that Index wins. Null means the caller made no choices.
		/// </summary>
		private readonly IReadOnlyList<RcnByCreationParams> _params;
		private readonly RecCreationGroupingType _groupingType;
		private IReadOnlyList<FlowCode> _flowCodes;
		private IReadOnlyList<BudgetCode> _budgetCodes;

		/// <summary>
		/// Loads every flow code named in _params in one query on first access and caches it; only
		/// read when _params is not null.
		/// </summary>
		private IReadOnlyList<FlowCode> FlowCodes
		{
			get
			{
				var distinctBtcs = _params.Select(t => t.FlowCode).Distinct().ToArray();
				return _flowCodes ?? (_flowCodes = _flowCodeRepo.Queryable.Where(t => distinctBtcs.Contains(t.Code)).ToArray());
			}
		}

		/// <summary>
		/// Same lazy single-query cache as FlowCodes, for the budget codes named in _params.
		/// </summary>
		private IReadOnlyList<BudgetCode> BudgetCodes
		{
			get
			{
				var distinctBtcs = _params.Select(t => t.BudgetCode).Distinct().ToArray();
				return _budgetCodes ?? (_budgetCodes = _budgetCodeRepo.Queryable.Where(t => distinctBtcs.Contains(t.Code)).ToArray());
			}
		}

		private readonly IRepository<BankTransaction, long> _ent1Repository;
		private readonly IBtc2FlowCorrespondenceIdentificRuleRepository _correspTableRuleRepo;

		protected readonly IRepository<FlowCode, int> _flowCodeRepo;
		
		private readonly IRepository<BudgetCode, int> _budgetCodeRepo;

		/// <summary>
		/// The builder must be the concrete ManualRcnByCreationProcessBuilder, because grouping
		/// type, params and preview flag are read from it; the repositories come from IocContainer.
		/// </summary>
		public ManualRcnByCreationProcess(IManualRcnProcessBaseBuilderWithCopyScheme builder) : base(builder, ManRecMode.Creation)
		{
			if(!(builder is ManualRcnByCreationProcessBuilder manRcnCreationBuilder))
				throw new ArgumentException($"Wrong type", nameof(builder));

			_ent1Repository = IocContainer.Get<IRepository<BankTransaction, long>>();
			_correspTableRuleRepo = IocContainer.Get<IBtc2FlowCorrespondenceIdentificRuleRepository>();
			_flowCodeRepo = IocContainer.Get<IRepository<FlowCode, int>>();
			_budgetCodeRepo = IocContainer.Get<IRepository<BudgetCode, int>>();

			_groupingType = manRcnCreationBuilder.GroupingType;
			_params = manRcnCreationBuilder.FlowCodes;
			_isPreview = manRcnCreationBuilder.IsPreview;
		}

		protected virtual CopySchemeType CopySchemeType
		{
			get { return CopySchemeType.Generation; }
		}

		protected override IEnumerable<IReconciliationBase> GetCopySchemeChecks()
		{
			return new List<IReconciliationBase>
			{
				new NumberReconciliationUpdateWithCheck(),
				new ReferenceReconciliationUpdateWithCheck(),
				new DescriptionReconciliationUpdateWithCheck(),
				new SepaReconciliationCheck(),
				new UDFsReconciliationCheck()
			};
		}

		#region Gets FlowCode from FlowCodeMapping (IManRecCreationProcess)

		/// <summary>
		/// Picks the first correspondence whose left map holds this BTC by Id and that is flagged
		/// for ManualGen. If its right map has several flow codes, the direction follows the sign:
		/// a net sum of -150 selects the Debit code, while 0 or 150 selects Credit. With several
		/// codes and none in that direction, the result is null. A single code is returned whatever
		/// its direction, and a null rule gives null.
		/// </summary>
		private static FlowCode GetFlowCodeForBtc(Btc2FlowCorrespondenceIdentificRule rule, BnkStatementType btc, decimal sumCntrvAmount)
		{
			FlowCode flowCode = null;
			var correspondence = rule?.Correspondence.Correspondences.FirstOrDefault(t => t.LeftMap.Any(u => u.Id == btc.Id) && t.ApplicableInGen.HasFlags(CorrespondenceApplicabilityGen.ManualGen));
			if (correspondence != null)
			{
				var fcDirection = sumCntrvAmount < 0 ? TrxDirection.Debit : TrxDirection.Credit;
				flowCode = correspondence.RightMap.Count > 1 ? correspondence.RightMap.FirstOrDefault(f => f.FlowSubcategory.Direction == fcDirection) : correspondence.RightMap.FirstOrDefault();
			}
			return flowCode;
		}
		#endregion

		/// <summary>
		/// Writes the core values onto the new cash flow; GetBudgetCode runs afterwards, so
		/// copy-scheme target fields can overwrite what is set here.
		/// </summary>
		protected virtual void FillCreationFields(RcnByCreationCashFlowExtended entity2, Account2Cash acc, decimal trnAmount, Currency trnCur, FlowCode flowCode,
			decimal cntrvAmount, bool isDebit, DateTime trnDate, DateTime valueDate, string description, string reference, int number)
		{
			entity2.Origin = new CashFlowOrigin(6);
			entity2.Account = acc;
			entity2.FlowCode = flowCode;
			entity2.TrnCurrency = trnCur;
			entity2.TrnDate = trnDate;
			entity2.TrnAmount = trnAmount;
			entity2.Amount = cntrvAmount;
			entity2.ValueDate = valueDate;
			entity2.IsDebit = isDebit;
			entity2.Description = description;
			entity2.Reference = reference;
			entity2.Number = number;
		}

		/// <summary>
		/// Base versions return null description and reference, and the default Number of a fresh
		/// CashFlow; existingCfIds is ignored here and is available to overrides.
		/// </summary>
		protected virtual string GetDecriptionForGeneratedCf(long[] existingCfIds)
		{
			return null;
		}

		protected virtual string GetReferenceForGeneratedCf(long[] existingCfIds)
		{
			return null;
		}

		protected virtual int GetNumberForGeneratedCf(long[] existingCfIds)
		{
			return new CashFlow().Number;
		}

		#region GetFlowCode

		/// <summary>
		/// Guards the preview path: outside preview it throws, and it never consults _params.
		/// </summary>
		protected FlowCode GetFlowCodeForPreview(BankTransaction bt, decimal sumCntrvAmount, long[] cfIds)
		{
			if (!_isPreview)
				throw new InvalidOperationException($"Called code to get flow code for preview not in preview mode");

			return GetFlowCodeImpl(bt, sumCntrvAmount, cfIds).flowCode;
		}

		/// <summary>
		/// When params exist they decide alone and the correspondence rule is not consulted. A
		/// missing entry for index i records PleaseSelectFlowCode and returns null.
		/// </summary>
		protected FlowCode GetFinalFlowCode(BankTransaction bt, int i, decimal sumCntrvAmount, long[] cfIds)
		{
			if (_isPreview)
				throw new InvalidOperationException($"Called code to get final flow code in preview mode");

			if (_params != null)
			{
				var flowCodeFromParams = GetFlowCodeFromParams(i);
				if (flowCodeFromParams == null)
					CriticalErrors.Add(SR.PleaseSelectFlowCode);

				return flowCodeFromParams;
			}

			var (flowCode, errMsg) = GetFlowCodeImpl(bt, sumCntrvAmount, cfIds);
			if (flowCode == null)
				CriticalErrors.Add(errMsg);

			return flowCode;
		}

		/// <summary>
		/// The error message is always built, but callers use it only when the flow code is null.
		/// </summary>
		protected virtual (FlowCode flowCode, string errMsg) GetFlowCodeImpl(BankTransaction bt, decimal sumCntrvAmount, long[] cfIds)
		{
			var flowCode = GetFlowCodeForBtc(_correspTableRuleRepo.GetCorrespondenceRule(bt.Account, true), bt.BTC, sumCntrvAmount);
			var errMsg = SR.Val_Btc2FlowMatchNotFound(LocalizationHelper.GetEntityCaption(typeof(BnkStatementType)), bt.BTC.Code);
			return (flowCode, errMsg);
		}

		/// <summary>
		/// The index i is the position of the cash flow in the list being built, not a transaction
		/// id.
		/// </summary>
		private FlowCode GetFlowCodeFromParams(int i)
		{
			var param = _params.FirstOrDefault(t => t.Index == i);
			return param != null ? FlowCodes.FirstOrDefault(t => t.Code == param.FlowCode) : null;
		}

		private FlowCode GetFlowCode(BankTransaction bt, int i, decimal sumCntrvAmount, long[] cfIds)
		{
			return !_isPreview ? GetFinalFlowCode(bt, i, sumCntrvAmount, cfIds) : GetFlowCodeForPreview(bt, sumCntrvAmount, cfIds);
		}

		#endregion GetFlowCode

		/// <summary>
		/// Besides returning the budget code, this copies each copy-scheme field match from the
		/// bank transaction onto the cash flow by reflection. When SEPA copying is on, it also maps
		/// the entry details into a CashFlowWithSepa extender. That copying runs on every path, so
		/// it must stay ahead of the default lookup, which reads the filled cash flow and its
		/// extenders.
		/// </summary>
		public BudgetCode GetBudgetCode(BankTransaction sourceBank, RcnByCreationCashFlowExtended cashFlowExt, int i, CopyScheme copyScheme)
		{
			if(sourceBank == null) 
				throw new ArgumentNullException(nameof(sourceBank));
			if(cashFlowExt == null)
				throw new ArgumentNullException(nameof(cashFlowExt));

			var cfExtEntityWithExtenders = new EntityWithExtenders<CashFlow, long>
			{
				Entity = cashFlowExt
			};

			if(copyScheme != null)
			{
				var cashFlowType = cashFlowExt.GetType();
				var bankTransactionType = sourceBank.GetType();

				foreach(var match in copyScheme.FieldMatches)
				{
					var sourceField = TypeReflection.GetPropertyOrRaise(bankTransactionType, match.SourceField);
					var targetField = TypeReflection.GetPropertyOrRaise(cashFlowType, match.TargetField);

					var rightMapValue = sourceField.GetValue(sourceBank);
					targetField.SetValue(cashFlowExt, rightMapValue);
				}
				
				if (sourceBank.BnkFileEntryDetails != null && copyScheme.CopySepaInfo)
				{
					var cashFlowWithSepa = new CashFlowWithSepa()
					{
						Master = cashFlowExt
					};
					IocContainer.Get<IMapperHelper>().GlobalMapper.Map(sourceBank.BnkFileEntryDetails, cashFlowWithSepa);
					cfExtEntityWithExtenders.AddExtender(cashFlowWithSepa);
				}
			}
			// Outside preview with params, the budget code comes only from params; a missing or
			// empty entry returns null and records no error.
			if (!_isPreview && _params != null)
			{
				var param = _params.FirstOrDefault(t => t.Index == i);
				if (param != null && !string.IsNullOrEmpty(param.BudgetCode))
				{
					return BudgetCodes.FirstOrDefault(t =>t.Code == param.BudgetCode);
				}
				return null;
			}
			return _substitutionRepo.GetDefaultBudgetCode(cfExtEntityWithExtenders);
		}

		#region Validations: IManRecCreationProcess

		private static string CashFlowCaption()
		{
			return LocalizationHelper.GetEntityCaption(typeof(CashFlow));
		}

		/// <summary>
		/// Skips entirely if any flow code is null, since that error was already recorded. With
		/// several cash flows, any flow code whose direction opposes IsDebit is an error, because
		/// only a single cash flow can be turned into a cancellation. For one cash flow with a
		/// mismatch, confirmation or preview flips it: IsDebit false with Amount 100 under a Debit
		/// code becomes IsDebit true with Amount -100 and TrnAmount -100. Otherwise a confirmation
		/// request is queued.
		/// </summary>
		private void UpgradeCashFlowForCancellationCase(IReadOnlyCollection<RcnByCreationCashFlowExtended> entities2)
		{
			if (entities2.Any(t => t.FlowCode == null))
				return;

			if (entities2.Count > 1)
			{
				if (entities2.Any(t => t.FlowCode.FlowSubcategory.Direction == TrxDirection.Debit && !t.IsDebit ||
				                       t.FlowCode.FlowSubcategory.Direction == TrxDirection.Credit && t.IsDebit))
				{
					CriticalErrors.Add(SR.Val_CancellationOfNotSingleCashFlow(CashFlowCaption()));
					return;
				}
			}

			var cf = entities2.First();
			if (!(cf.FlowCode.FlowSubcategory.Direction == TrxDirection.Debit && !cf.IsDebit || cf.FlowCode.FlowSubcategory.Direction == TrxDirection.Credit && cf.IsDebit))
				return;

			if ((ConfirmationFlags & ManRecConfirmations.Cancellation) == ManRecConfirmations.Cancellation || _isPreview)
			{
				cf.IsDebit = !cf.IsDebit;
				cf.Amount *= decimal.MinusOne;
				cf.TrnAmount *= decimal.MinusOne;
			}
			else
			{
				ConfirmationActions.Add(new ConfirmationAction(ManRecConfirmations.Cancellation,
					SR.Confirm_FlowCodeOppositeToBtc(CashFlowCaption(), cf.FlowCode.Code)));
			}
		}
		#endregion

		/// <summary>
		/// A CopySchemeId of 0 means the default scheme of this CopySchemeType; any other id loads
		/// that scheme with its details. A null result records a critical error and returns null.
		/// </summary>
		protected virtual CopyScheme GetCopyScheme()
		{
			CopySchemeType cst = CopySchemeType;
			var copyScheme = CopySchemeId == 0 ? _copySchemeRepo.Queryable.FirstOrDefault((x) => x.IsDefault && x.CopySchemeType == cst) :
						_copySchemeRepo.Get(CopySchemeId, EagerLoadingMode.CascadeDetails);
			if (copyScheme == null)
				CriticalErrors.Add(SR.Val_CopySchemeShouldBeExists(LocalizationHelper.GetEntityCaption(typeof(CopyScheme))));
			return copyScheme;
		}

		/// <summary>
		/// The signed sum is made absolute: a credit of 100 and a debit of 30 give 70.
		/// </summary>
		protected virtual decimal GetTrnAmount(BankTransaction[] groupedBankTrans)
		{
			return Math.Abs(groupedBankTrans.Sum(t => t.TrnAmount * GetDebitMultiplifier(t)));
		}

		/// <summary>
		/// Keeps the sign, with debits negative: a debit of 200 and a credit of 50 give -150. That
		/// sign drives the direction choices.
		/// </summary>
		protected virtual decimal GetCntrvAmount(params BankTransaction[] groupedBankTrans)
		{
			return groupedBankTrans.Sum(t => t.Amount * GetDebitMultiplifier(t));
		}

		private int GetDebitMultiplifier(BankTransaction t)
		{
			return t.IsDebit ? -1 : 1;
		}

		/// <summary>
		/// Creates Cash Flow for exact selected BankTransactions
		/// </summary>
		/// <param name="ent1Ids">ids of BankTransactions</param>
		/// <param name="ent2Ids">ids of CashFlow</param>
		/// <returns>created CashFlows. If any problem arise, the list with critical error will be NOT EMPTY and CashFlows may be NULL or EMPTY.</returns>
		public virtual IReadOnlyCollection<RcnByCreationCashFlowExtended> ValidateAndReturnCashFlows(long[] ent1Ids, long[] ent2Ids = null)
		{
			// Duplicate ids also trip the count check, because the query returns each matching row
			// once.
			if (ent1Ids.IsNullOrEmpty())
				throw new ArgumentException("Ids can't be null or empty", nameof(ent1Ids));

			// Ordering by Id fixes the loop positions that param Index values refer to.
			var bankTransactions = _ent1Repository.Queryable.Where(t => ent1Ids.Contains(t.Id)).OrderBy(t => t.Id).ToArray();
			if(bankTransactions.Length != ent1Ids.Length)
				throw new BLException($"Some ids not found in db");

			switch (_groupingType)
			{
				// One cash flow per transaction, with the unsigned transaction amounts. The signed
				// value is used only to choose the flow code direction. A null copy scheme still
				// records its error, and GetBudgetCode then skips the copying.
				case RecCreationGroupingType.Exact:
					{
						var copyScheme = GetCopyScheme();
						var entities2 = new List<RcnByCreationCashFlowExtended>();
						
						for (int i = 0; i < bankTransactions.Length; i++)
						{
							var bt = bankTransactions[i];
							var cntrvAmount = GetCntrvAmount(bt);

							var cashFlow = new RcnByCreationCashFlowExtended();
							entities2.Add(cashFlow);

							FillCreationFields(cashFlow, bt.Account, bt.TrnAmount, bt.TrnCurrency,
								GetFlowCode(bt, i, cntrvAmount, ent2Ids), bt.Amount, bt.IsDebit, bt.TrnDate,
								bt.ValueDate, GetDecriptionForGeneratedCf(ent2Ids),
								GetReferenceForGeneratedCf(ent2Ids), GetNumberForGeneratedCf(ent2Ids));
							cashFlow.BudgetCode = GetBudgetCode(bt, cashFlow, i, copyScheme);
							
							cashFlow.Index = i;
							cashFlow.BankTransactions = new[] { bt };
						}

						UpgradeCashFlowForCancellationCase(entities2);

						return entities2;
					}

				case RecCreationGroupingType.GroupingCopy:
					// Keys are boxed to object so both groupings fit one IGrouping<object,
					// BankTransaction> list.
					return CreateCfByCopySchemeGrouping(bankTransactions.GroupBy(t => (object)t.Account.Id).ToList(), bankTransactions, ent2Ids);

				case RecCreationGroupingType.GroupingCopyBTC:
					// Anonymous-type keys compare by value, so transactions sharing both account
					// Id and BTC Id fall into one group.
					var distinctGroups = bankTransactions.GroupBy(t => (object)new { t.Account.Id, BTCId = t.BTC.Id });
					return CreateCfByCopySchemeGrouping(distinctGroups.ToList(), bankTransactions, ent2Ids);

				// Any other grouping type yields an empty list without errors.
				default:
					return new List<RcnByCreationCashFlowExtended>();
			}
		}

		/// <summary>
		/// Returns groups keyed 0 to Count-1, which CreateCfByCopySchemeGrouping reads by position.
		/// A null scheme gives no groups. The stages run in order: optional UDF grouping, then a
		/// split by each field match, then a split by SEPA properties when that option is on.
		/// </summary>
		private static Dictionary<int, BankTransaction[]> SetupCopySchemeGroupings(CopyScheme copy, IList<IGrouping<object, BankTransaction>> distinctBtcs, BankTransaction[] bankTransactions)
		{
			var groupingByMatchedFields = new List<IGrouping<object, BankTransaction>>();
			var btcs = distinctBtcs ?? new List<IGrouping<object, BankTransaction>>();

			var indexedBtcs = new Dictionary<int, BankTransaction[]>();
			if(copy == null)
				return indexedBtcs;

			for(var i = 0; i < btcs.Count; ++i)
			{
				indexedBtcs.Add(i, btcs[i].ToArray());
			}

			if(copy.CopyUDFsWithSameName)
			{
				var udfGroupings = new List<IGrouping<object, BankTransactionUDF>>();
				var udfValueGroups = new List<IGrouping<object, BankTransactionUDF>>();

				// All UDF rows are loaded and then filtered in memory to those owned by the
				// selected transactions.
				var udfsAll = IocContainer.Get<IRepository<BankTransactionUDF, UdfId<UDFDef, BankTransaction>>>().Queryable.ToList();
				var ownersIds = udfsAll.Select(u => u.Id.Owner.Id).Where(id => bankTransactions.Select(b => b.Id).Contains(id));
				var udfs = udfsAll.Where(u => ownersIds.Contains(u.Id.Owner.Id)).ToList();
				
				// Groups UDFs by definition, then by value according to the data type; a
				// definition with any other data type adds no group.
				udfGroupings.AddRange(udfs.GroupBy(u => u.Def));
				for(int i = 0; i < udfGroupings.Count; ++i)
				{
					var dataType = udfGroupings[i].Select(u => u.DataType).FirstOrDefault();
					var udfsByGroup = udfGroupings[i].ToArray();
					switch(dataType)
					{
						case UDFDataType.String:
							udfValueGroups.AddRange(udfsByGroup.GroupBy(u => u.ValueStr));
							break;
						case UDFDataType.Number:
							udfValueGroups.AddRange(udfsByGroup.GroupBy(u => (object)u.ValueNum));
							break;
						case UDFDataType.DateTime:
							udfValueGroups.AddRange(udfsByGroup.GroupBy(u => (object)u.ValueDate));
							break;
						case UDFDataType.Bool:
							udfValueGroups.AddRange(udfsByGroup.GroupBy(u => (object)u.ValueBool));
							break;
					}
					for(var j = 0; j < udfValueGroups.Count; j++)
					{
						// These keys are temporary; the dictionary is re-keyed by position once
						// overlaps are resolved.
						indexedBtcs.Add(indexedBtcs.Count + 1, udfValueGroups[j].Select(u => u.Id.Owner).ToArray());
					}
					udfValueGroups.Clear();
				}

				// Transactions with no UDF at all form one extra group.
				var btsWithoutUdfs = bankTransactions.Where(b => !ownersIds.Contains(b.Id));
				indexedBtcs.Add(indexedBtcs.Count + 1, btsWithoutUdfs.ToArray());

				var allBts = new List<BankTransaction>();

				foreach(var pair in indexedBtcs)
				{
					allBts.AddRange(pair.Value);
				}

				// A transaction found in several groups keeps only the smallest group holding it;
				// the other groups holding it are removed whole. For equal sizes, the stable
				// OrderBy keeps the one enumerated first.
				foreach(var bt in allBts)
				{
					var containingBtKvp = indexedBtcs.Where(bts => bts.Value.Contains(bt)).ToList();

					if(!containingBtKvp.IsNullOrEmpty())
					{
						var keyToRemain = containingBtKvp.OrderBy(o => o.Value.Length).First().Key;
						foreach(var kvp in containingBtKvp.Where(g => g.Key != keyToRemain))
						{
							indexedBtcs.Remove(kvp.Key);
						}
					}
				}
				// The groups left are keyed anew by position, and an empty one is dropped.
				indexedBtcs = indexedBtcs.Values.Where(v => v.Length > 0).Select((v, k) => (v, k)).ToDictionary(x => x.k, x => x.v);
			}

			// Each field match splits every current group by that source property's value, read by
			// reflection. Three transactions whose values are A, A and B become two groups. This
			// stage starts from the initial groups, not from the UDF result.
			foreach(var match in copy.FieldMatches)
			{
				if(!btcs.IsNullOrEmpty())
				{
					foreach(var btcGrouping in btcs)
					{
						var group = btcGrouping.ToArray();
						groupingByMatchedFields.AddRange(group.GroupBy(t => t.GetType().GetPropertyOrRaise(match.SourceField).GetValue(t, null)));
					}
				}
				else
				{
					groupingByMatchedFields.AddRange(bankTransactions.GroupBy(t => t.GetType().GetPropertyOrRaise(match.SourceField).GetValue(t, null)));
				}
				btcs = groupingByMatchedFields.ToList();
				groupingByMatchedFields.Clear();
			}

			// The field-match split replaces the current groups only when it produced more groups.
			if (btcs.Count > indexedBtcs.Count)
			{
				indexedBtcs.Clear();
				for (var i = 0; i < btcs.Count; ++i)
				{
					indexedBtcs.Add(i, btcs[i].ToArray());
				}
			}

			if (!copy.CopySepaInfo)
				return indexedBtcs;

			// SEPA grouping uses properties of the statement, entry and entry-detail types that
			// share a name with a CashFlowWithSepa property. Ids, versions, timestamps and
			// navigation links are excluded, and at statement level only names containing an
			// underscore are used.
			var sepaProperties = typeof(CashFlowWithSepa).GetProperties().Where(p => p.Name != nameof(CashFlowWithSepa.Id));
			var feeGrouping = typeof(BnkFileStatement).GetProperties().Where(p =>
				sepaProperties.Any(s => s.Name == p.Name) &&
				p.Name != nameof(BnkFileStatement.Id) &&
				p.Name != nameof(BnkFileStatement.Ver) &&
				p.Name.Contains("_") &&
				p.Name != nameof(BnkFileStatement.ModificationDateTime) &&
				p.Name != nameof(BnkFileStatement.CreationDateTime));

			IEnumerable<PropertyInfo> entryGrouping = typeof(BnkFileStatementEntry).GetProperties().Where(p =>
				sepaProperties.Any(s => s.Name == p.Name) &&
				p.Name != nameof(BnkFileStatementEntry.Id) &&
				p.Name != nameof(BnkFileStatementEntry.Ver) &&
				p.Name != nameof(BnkFileStatementEntry.EntryDetails) &&
				p.Name != nameof(BnkFileStatementEntry.ParentStatement) &&
				p.Name != nameof(BnkFileStatementEntry.ModificationDateTime) &&
				p.Name != nameof(BnkFileStatementEntry.CreationDateTime));

			var detGrouping = typeof(BnkFileStatementEntryDetails).GetProperties().Where(p =>
				sepaProperties.Any(s => s.Name == p.Name) &&
				p.Name != nameof(BnkFileStatementEntryDetails.Id) &&
				p.Name != nameof(BnkFileStatementEntryDetails.Owner));
			
			foreach(var p in feeGrouping.Union(entryGrouping).Union(detGrouping))
			{
				// ReflectedType tells which of the three lists a property came from, and so how
				// deep to walk from BnkFileEntryDetails to reach it.
				string propPath = p.ReflectedType == typeof(BnkFileStatementEntryDetails) ? $"{nameof(BankTransaction.BnkFileEntryDetails)}.{p.Name}" :
					p.ReflectedType == typeof(BnkFileStatementEntry) ? $"{nameof(BankTransaction.BnkFileEntryDetails)}.{ nameof(BnkFileStatementEntryDetails.Owner)}.{p.Name}" :
					p.ReflectedType == typeof(BnkFileStatement) ? $"{nameof(BankTransaction.BnkFileEntryDetails)}.{ nameof(BnkFileStatementEntryDetails.Owner)}.{nameof(BnkFileStatementEntry.ParentStatement)}.{p.Name}" : string.Empty;
				
				// The first SEPA property splits the groups from the earlier stages; with none,
				// all transactions are split.
				if(indexedBtcs.Count > 0)
				{
					foreach(var btcGrouping in indexedBtcs)
					{
						var group = btcGrouping.Value.ToArray();
						groupingByMatchedFields.AddRange(group.GroupBy(t => FollowPropertyPath(t, propPath)));
					}
				}
				else
				{
					groupingByMatchedFields.AddRange(bankTransactions.GroupBy(t => FollowPropertyPath(t, propPath)));
				}
				btcs = groupingByMatchedFields.ToList();
				groupingByMatchedFields.Clear();
				// The next property refines these groups, so earlier properties keep their split.
				indexedBtcs = btcs.Select((g, k) => (g, k)).ToDictionary(x => x.k, x => x.g.ToArray());
			}

			// The result is rebuilt from btcs. That holds the last SEPA split, or the field-match
			// groups when no SEPA property was selected.
			indexedBtcs.Clear();
			for (var i = 0; i < btcs.Count; ++i)
			{
				indexedBtcs.Add(i, btcs[i].ToArray());
			}
			
			return indexedBtcs;
		}

		/// <summary>
		/// Walks a dot-separated path using each property's declared type. A null link on the way
		/// returns null, so transactions without entry details share a null-key group.
		/// </summary>
		private static object FollowPropertyPath(object value, string path)
		{
			var type = value.GetType();
			foreach(var propertyName in path.Split('.'))
			{
				var nextProp = type.GetPropertyOrRaise(propertyName);
				if(value != null)
				{
					value = nextProp.GetValue(value, null);
				}
				else
				{
					return null;
				}
				type = nextProp.PropertyType;
			}
			return value;
		}

		/// <summary>
		/// Builds one cash flow per group. The lowest-Id transaction supplies account, currency,
		/// dates and BTC, and is the copy-scheme source. A zero net amount records an error, but
		/// the cash flow is still built.
		/// </summary>
		private List<RcnByCreationCashFlowExtended> CreateCfByCopySchemeGrouping(IList<IGrouping<object, BankTransaction>> distinctBtcs, BankTransaction[] bankTransactions, long[] ent2Ids)
		{
			var copyScheme = GetCopyScheme();
			var entities2 = new List<RcnByCreationCashFlowExtended>();

			var grouped = SetupCopySchemeGroupings(copyScheme, distinctBtcs, bankTransactions);
			for(var i = 0; i < grouped.Count; ++i)
			{
				// Reading by position relies on the keys running 0 to Count-1.
				var groupedBankTrans = grouped[i].ToArray();
				ValidateBankTransactionsGroup(groupedBankTrans);
				
				var bt = groupedBankTrans.OrderBy(t => t.Id).First();

				var cashFlowExt = new RcnByCreationCashFlowExtended();
				entities2.Add(cashFlowExt);
				
				var sumCntrvAmount = GetCntrvAmount(groupedBankTrans);
				if (sumCntrvAmount == decimal.Zero)
				{
					CriticalErrors.Add(SR.Val_ResultingCashFlowAmountIsZero(CashFlowCaption()));
				}
				// Stored amounts are positive. The direction is carried by IsDebit, taken from the
				// sign of the group's net sum, which also chooses the direction of the flow code.
				FillCreationFields(cashFlowExt, bt.Account, GetTrnAmount(groupedBankTrans),
					bt.TrnCurrency, GetFlowCode(bt, i, sumCntrvAmount, ent2Ids),
					Math.Abs(sumCntrvAmount), sumCntrvAmount < decimal.Zero, bt.TrnDate,
					bt.ValueDate, GetDecriptionForGeneratedCf(ent2Ids),
					GetReferenceForGeneratedCf(ent2Ids), GetNumberForGeneratedCf(ent2Ids));
				cashFlowExt.BudgetCode = GetBudgetCode(bt, cashFlowExt, i, copyScheme);

				cashFlowExt.Index = i;
				cashFlowExt.BankTransactions = groupedBankTrans;
			}

			UpgradeCashFlowForCancellationCase(entities2);

			return entities2;
		}

		/// <summary>
		/// Checks only GroupingCopyBTC groups with more than one transaction. All four checks run,
		/// so one group can add up to four errors, each prefixed with its BTC code; Equals compares
		/// currencies even when one of them is null.
		/// </summary>
		protected virtual void ValidateBankTransactionsGroup(IReadOnlyCollection<BankTransaction> ent1List)
		{
			string BankTransactionCaption() => LocalizationHelper.GetEntityCaption(typeof(BankTransaction));

			if(_groupingType != RecCreationGroupingType.GroupingCopyBTC || ent1List.Count <= 1)
				return;

			var firstBt = ent1List.First();
			var errPrefix = SR.Val_BTCGroup + " '" + firstBt.BTC.Code + "' - ";

			if (ent1List.Any(t => t.TrnDate != firstBt.TrnDate))
			{
				CriticalErrors.Add(errPrefix + SR.Val_TranDateMustBeSame(BankTransactionCaption()));
			}

			if (ent1List.Any(t => t.ValueDate != firstBt.ValueDate))
			{
				CriticalErrors.Add(errPrefix + SR.Val_FieldOfEntityMustBeSame(LocalizationHelper.GetPropertyCaption(typeof(BankTransaction),nameof(BankTransaction.ValueDate)), BankTransactionCaption()));
			}

			if (ent1List.Any(t => !Equals(t.TrnCurrency , firstBt.TrnCurrency)))
			{
				CriticalErrors.Add(errPrefix + SR.Val_FieldOfEntityMustBeSame(LocalizationHelper.GetPropertyCaption(typeof(BankTransaction),nameof(BankTransaction.TrnCurrency)), BankTransactionCaption()));
			}

			if (ent1List.Any(t => t.IsDebit != firstBt.IsDebit))
			{
				CriticalErrors.Add(errPrefix + SR.Val_FieldOfEntityMustBeSame(SR.Val_Direction, BankTransactionCaption()));
			}
		}
	}
}
