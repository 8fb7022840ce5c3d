/*
 * Builds AutoMapper maps in both directions between a term transaction entity and its view model,
 * and self-maps for the child records it owns. From entity to view model, derived members are
 * ignored by the member rules and filled in one AfterMap from schedule cash flows, a next-version
 * lookup, amounts and fee rate quotes. From view model to entity, the child collections are
 * ignored and then rebuilt in AfterMap by helpers that share one pattern: match each incoming item
 * by Id, map onto the existing instance or a new repository template, remove unmatched existing
 * items, then add the new ones. The self-maps ignore Owner and similar links so that copying a
 * child does not change which parent it belongs to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Users;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Transactions.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;

namespace RALRENEX.Web.Models.Transactions.Term {
    using SR = RALRENEX.BL.SR;


	/// <summary>
	/// The constraints tie the entity, its schedule, taxes, fees, penalties, setup, payments and
	/// attachments to one transaction type, and require the view model to derive from the entity.
	/// </summary>
	public class TermTrnVMProfile<TTrn, TTrnVM, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment, TScheduleModel, TPaymentModel, TFileStore> : CashFlowsGeneratorProfile<TTrn, TTrnVM>
		where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>, IEntityWithAttachments<TFileStore>, new()
		where TTrnVM : TTrn, ITermTransactionVM<TScheduleModel, TPaymentModel>, ICashFlowsGeneratorVM<TTrnVM>
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
		where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
		where TPayment : TermTrnPayment<TTrn>
		where TScheduleModel : LongTermScheduleModel
		where TPaymentModel : TermTrnPaymentModel
		where TFileStore : BaseFileStore<TTrn> {

		public TermTrnVMProfile() {
			// Owner is ignored so that copying one attachment link onto another keeps the target's
			// parent.
			CreateMap<TFileStore, TFileStore>().ForMember(x => x.Owner, o => o.Ignore());
			// The view model derives from the entity, so without these rules AutoMapper would copy
			// the entity's schedule collections onto it.
			MapEntitytoVM.ForMember(dest => dest.Schedule, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.GlobalSchedule, opts => opts.Ignore());

			// Of the members ignored in this block, all but FirstRedemptionCcy and
			// CarryForwardPaymentCcy are computed in the AfterMap below.
			MapEntitytoVM.ForMember(dest => dest.InitialFlowIsActual, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.AmortizationFlowIsActual, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.FirstRedemptionCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.HasNextVersion, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.TotalRedemptionOP, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.CarryForwardPaymentCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.FinLineCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.FinLineAmount, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.ValidateCounterparty, opts => opts.Ignore());

			#region Prev

			// Flattened from Setup here and written back to Setup in the reverse AfterMap, so both
			// directions must change together.
			MapEntitytoVM.ForMember(dest => dest.PrevCcyAmount, opts => opts.MapFrom(x => x.Setup.PrevCcyAmount));

			MapEntitytoVM.ForMember(dest => dest.PrevCcyRegulatedAmount, opts => opts.MapFrom(x => x.RegulatedInterests.PrevCcyAmount));

			// When the transaction is a change of currency, the previous version's currency is
			// shown; otherwise the current one, so the field is never empty for a plain
			// transaction.
			MapEntitytoVM.ForMember(dest => dest.PrevVersionCcy, opts => opts.MapFrom(x => BaseTransactionDIValidator.IsChangeCurrency(x) ? x.PrevVersion.Properties.TrnCcy : x.Properties.TrnCcy));
			MapEntitytoVM.ForMember(dest => dest.ChangeCcyRegulatedCcy, opts => opts.MapFrom(x => BaseTransactionDIValidator.IsChangeCurrency(x) ? x.PrevVersion.Properties.TrnCcy : x.Properties.TrnCcy));
			// The && short-circuits, so PrevVersion is read only for a change of currency; every
			// other transaction maps to false.
			MapEntitytoVM.ForMember(dest => dest.PrevTrnIsPrepaid, opts => opts.MapFrom(x => BaseTransactionDIValidator.IsChangeCurrency(x) && x.PrevVersion.Interests.MaturityDates.Prepaid));
			// The reverse map sets IsDebit only when the text equals SR.Paid, so any other value,
			// including null, becomes IsDebit false.
			MapEntitytoVM.ForMember(dest => dest.RegulatedDirection, opts => opts.MapFrom(x => x.RegulatedInterests.IsDebit ? SR.Paid : SR.Received));

			#endregion

			MapEntitytoVM.ForMember(dest => dest.SideBPartyType, opts => opts.Ignore());

			#region Accounts

			// None of these account currency fields is set anywhere in this profile.
			MapEntitytoVM.ForMember(dest => dest.InitialBnkAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.InitialIntCmpAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.InitialIntCntrAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.InterestBnkAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.InterestIntCmpAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.InterestIntCntrAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.AmortizationBnkAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.AmortizationIntCmpAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.AmortizationIntCntrAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.TaxBnkAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.TaxIntCmpAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.TaxIntCntrAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.FeeBnkAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.FeeIntCmpAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.FeeIntCntrAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.RedemptionBnkAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.RedemptionIntCmpAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.RedemptionIntCntrAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.PenaltyBnkAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.PenaltyIntCmpAccCcy, opts => opts.Ignore());
			MapEntitytoVM.ForMember(dest => dest.PenaltyIntCntrAccCcy, opts => opts.Ignore());

			#endregion

			MapEntitytoVM.AfterMap((e, vm) => {
				// A schedule row counts as an initial flow when Initial is above zero; with no
				// such rows, or no actual cash flow among them, the flag is false.
				var cashFlows = e.Schedule
					.Where(x => x.Initial > 0)
					.SelectMany(x => x.CashFlows);
				vm.InitialFlowIsActual = cashFlows.Any(x => x.Status == CashFlowStatus.Actual);

				var amortFlows = e.Schedule
					.Where(x => x.Amortization > 0)
					.SelectMany(x => x.CashFlows);
				vm.AmortizationFlowIsActual = amortFlows.Any(x => x.Status == CashFlowStatus.Actual);

				// Counterparty validation is asked for only on an early redemption whose setup
				// uses interco accounts.
				vm.ValidateCounterparty = e.RenegotiationType == RenegotiationType.EarlyRedemption
				                          && e.Setup.IntercoAccounts;

				// The repository is resolved from the container and queried once for every entity
				// mapped to a view model.
				var nextVersion = IocContainer.Get<IDITransactionBaseRepository<TTrn>>().GetNextVersion(e);
				vm.HasNextVersion = nextVersion != null;
				// For example, TrnAmount 1000 and RedemptionAmount 200 give 1200.
				vm.TotalRedemptionOP = e.Properties.TrnAmount + e.Setup.RedemptionAmount;

				// A missing financial line gives a null currency Id, while FinLineAmount is still
				// computed below; for example, 1000 at a rate of 0.5 gives 500.
				vm.FinLineCcy = e.FinancialLine?.Currency.Id;
				vm.FinLineAmount = e.Properties.TrnAmount * e.Properties.FinLineRate;

				// Fee conversion data is filled only for a transaction that already has an Id.
				if (e.Id != 0) {
					UpdateFlatFeesConversionData(e.Fees, vm);
				}
			});

			// Audit fields are ignored, so values posted from the screen can't overwrite them.
			MapVMtoEntity.ForMember(x => x.CreationDateTime, opt => opt.Ignore());
			MapVMtoEntity.ForMember(x => x.ModificationDateTime, opt => opt.Ignore());
			MapVMtoEntity.ForMember(x => x.ModifiedBy, opt => opt.Ignore());
			// These collections are ignored so that AfterMap can update the entity's existing
			// child instances rather than replace the collections.
			MapVMtoEntity.ForMember(dest => dest.Schedule, opt => opt.Ignore());
			MapVMtoEntity.ForMember(dest => dest.GlobalSchedule, opt => opt.Ignore());
			MapVMtoEntity.ForMember(dest => dest.Files, opt => opt.Ignore());
			MapVMtoEntity.ForMember(dest => dest.Taxes, opt => opt.Ignore());
			MapVMtoEntity.ForMember(dest => dest.Fees, opt => opt.Ignore());
			MapVMtoEntity.ForMember(dest => dest.Penalties, opt => opt.Ignore());
			// The schedule is mapped before CalcNumberOfPayments at the end so that the count uses
			// the new rows; payments are skipped for transactions without initials and penalties
			// are mapped only for early redemptions.
			MapVMtoEntity.AfterMap((vm, trn) => {
				IMapper mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
				MapVMSchedule(mapper, vm.ScheduleModel, trn);
				if (!BaseTransactionDIValidator.IsWithoutInitials(vm)) {
					MapVMPaymentModel(mapper, vm.PaymentModel, trn);
				}
				MapVMTaxes(mapper, vm.Taxes, trn);
				MapVMFees(mapper, vm.Fees, trn);
				MapVmFiles(mapper, vm.Files, trn.Files);
				if (vm.RenegotiationType == RenegotiationType.EarlyRedemption) {
					MapVMPenalties(mapper, vm.Penalties, trn);
				}
				trn.RegulatedInterests.IsDebit = vm.RegulatedDirection == SR.Paid;
				trn.Setup.PrevCcyAmount = vm.PrevCcyAmount;
				trn.RegulatedInterests.PrevCcyAmount = vm.PrevCcyRegulatedAmount;
				if (vm.RenegotiationType != RenegotiationType.EarlyRedemption) {
					IocContainer.Get<IDITransactionBaseBL<TTrn, TSchedule>>().CalcNumberOfPayments(trn);
				}
			});

			// Payments are left out of the setup copy because MapVMPaymentModel rebuilds them item
			// by item.
			CreateMap<TSetup, TSetup>()
				.ForMember(e => e.Payments, opt => opt.Ignore());

			// Copying one payment onto another keeps the target's Id and Owner.
			CreateMap<TPayment, TPayment>()
				.ForMember(dest => dest.Id, opts => opts.Ignore())
				.ForMember(dest => dest.Owner, opts => opts.Ignore());

			CreateMap<TTax, TTax>()
				.ForMember(dest => dest.Owner, opts => opts.Ignore());

			CreateMap<TPenalty, TPenalty>()
				.ForMember(dest => dest.Owner, opts => opts.Ignore())
				.ForMember(dest => dest.CashFlow, opts => opts.Ignore());

			// IsActual is taken from the source fee's cash flow; a fee with no cash flow, or one
			// whose cash flow is not actual, gives false.
			CreateMap<TFee, TFee>()
				.ForMember(dest => dest.Owner, opts => opts.Ignore())
				.ForMember(dest => dest.RateQuote, opts => opts.Ignore())
				.ForMember(dest => dest.CashFlow, opts => opts.Ignore())
				.AfterMap((from, to) => { to.IsActual = from.CashFlow?.Status == CashFlowStatus.Actual; });
		}

		/// <summary>
		/// Reconciles setup payments with the screen rows; when the model has no rows, every
		/// existing payment is removed.
		/// </summary>
		private static void MapVMPaymentModel(IMapper mapper, TPaymentModel model,
			TTrn transaction) {
			var repo = IocContainer.Get<IRepository<TPayment, long>>();
			var itemsForInsert = new List<TPayment>();
			var toUpdate = new List<long>();

			foreach (var paymentItem in model.Data) {
				// For a transaction with a positive amount, rows of zero or less are skipped;
				// because a skipped row never reaches toUpdate, an existing payment with that Id
				// is removed below.
				if (transaction.Properties.TrnAmount > 0 && paymentItem.Amount <= 0) {
					continue;
				}

				// An Id that doesn't parse leaves id at 0, so the row is treated as new.
				long.TryParse(paymentItem.Id, out var id);
				var payment = transaction.Setup.Payments
					.FirstOrDefault(x => x.Id == id);

				// An Id that matches no existing payment also gets a fresh template, so stale Ids
				// from the screen don't fail.
				if(id == 0 || payment==null) {
					payment = repo.CreateNewTemplate();
					itemsForInsert.Add(payment);
				} else {
					toUpdate.Add(payment.Id);
				}

				mapper.Map(paymentItem, payment);
				// A payment left without a currency after mapping takes the transaction currency.
				if (payment.Ccy == null) {
					payment.Ccy = transaction.Properties.TrnCcy;
				}
			}

			// Deletions are worked out before new templates are added, so new items are never
			// tested against toUpdate and removed.
			var itemsForDelete = transaction.Setup.Payments.Where(x => !toUpdate.Contains(x.Id)).ToList();
			foreach (var item in itemsForDelete) {
				transaction.Setup.Payments.Remove(item);
			}

			foreach (var item in itemsForInsert) {
				transaction.Setup.Payments.Add(item);
			}
		}

		/// <summary>
		/// Same reconcile pattern as the payments, without an amount filter, so every screen row
		/// becomes a schedule item.
		/// </summary>
		private static void MapVMSchedule(IMapper mapper, TScheduleModel scheduleVm, TTrn trn) {
			var repo = IocContainer.Get<IRepository<TSchedule, long>>();
			var itemsForInsert = new List<TSchedule>();
			var toUpdate = new List<long>();

			foreach (var scheduleItem in scheduleVm.Data) {
				long.TryParse(scheduleItem.Id, out var id);
				var schedule = trn.Schedule
					.FirstOrDefault(x => x.Id == id);
				if(id == 0 || schedule == null) {
					schedule = repo.CreateNewTemplate();
					itemsForInsert.Add(schedule);
				} else {
					toUpdate.Add(schedule.Id);
				}

				mapper.Map(scheduleItem, schedule);
				if (schedule.Ccy == null) {
					schedule.Ccy = trn.Properties.TrnCcy;
				}
			}

			var itemsForDelete = trn.Schedule.Where(x => !toUpdate.Contains(x.Id)).ToList();
			foreach(var item in itemsForDelete) {
				// The removed row's Transactions collection is cleared before the row is taken off
				// the schedule.
				item.Transactions.Clear();
				trn.Schedule.Remove(item);
			}

			foreach(var item in itemsForInsert) {
				trn.Schedule.Add(item);
			}
		}

		/// <summary>
		/// Tax Ids are already numbers here, so a 0 or unknown Id becomes a new template mapped
		/// from the screen item.
		/// </summary>
		private static void MapVMTaxes(IMapper mapper, ISet<TTax> taxesVm, TTrn transaction) {
			var repo = IocContainer.Get<IRepository<TTax, long>>();
			var itemsForInsert = new List<TTax>();
			var toUpdate = new List<long>();
			foreach(var item in taxesVm) {
				var tax = transaction.Taxes.FirstOrDefault(x => x.Id == item.Id);
				if(item.Id == 0 || tax == null) {
					tax = repo.CreateNewTemplate();
					itemsForInsert.Add(tax);
				} else {
					toUpdate.Add(tax.Id);
				}

				mapper.Map(item, tax);
			}

			var itemsForDelete = transaction.Taxes.Where(x => !toUpdate.Contains(x.Id)).ToList();
			foreach(var item in itemsForDelete) {
				transaction.Taxes.Remove(item);
			}

			foreach(var item in itemsForInsert) {
				transaction.Taxes.Add(item);
			}
		}

		/// <summary>
		/// Same pattern for flat fees.
		/// </summary>
		private static void MapVMFees(IMapper mapper, ISet<TFee> feesVm, TTrn termTrn) {
			var repo = IocContainer.Get<IRepository<TFee, long>>();
			var itemsForInsert = new List<TFee>();
			var toUpdate = new List<long>();
			foreach(var item in feesVm) {
				var fee = termTrn.Fees.FirstOrDefault(x => x.Id == item.Id);
				if(item.Id == 0 || fee == null) {
					fee = repo.CreateNewTemplate();
					itemsForInsert.Add(fee);
				} else {
					toUpdate.Add(fee.Id);
				}

				mapper.Map(item, fee);
			}

			var itemsForDelete = termTrn.Fees.Where(x => !toUpdate.Contains(x.Id)).ToList();
			foreach(var item in itemsForDelete) {
				termTrn.Fees.Remove(item);
			}

			foreach(var item in itemsForInsert) {
				termTrn.Fees.Add(item);
			}
		}
		
		/// <summary>
		/// Same pattern for penalties; the caller runs it only for early redemptions.
		/// </summary>
		private static void MapVMPenalties(IMapper mapper, ISet<TPenalty> penaltiesVm, TTrn transaction) {
			var repo = IocContainer.Get<IRepository<TPenalty, long>>();
			var itemsForInsert = new List<TPenalty>();
			var toUpdate = new List<long>();
			foreach (var item in penaltiesVm) {
				var penalty = transaction.Penalties.FirstOrDefault(x => x.Id == item.Id);
				if (item.Id == 0 || penalty == null) {
					penalty = repo.CreateNewTemplate();
					itemsForInsert.Add(penalty);
				} else {
					toUpdate.Add(penalty.Id);
				}

				mapper.Map(item, penalty);
			}

			var itemsForDelete = transaction.Penalties.Where(x => !toUpdate.Contains(x.Id)).ToList();
			foreach (var item in itemsForDelete) {
				transaction.Penalties.Remove(item);
			}

			foreach (var item in itemsForInsert) {
				transaction.Penalties.Add(item);
			}
		}

		/// <summary>
		/// Links are matched by the stored file's Id, not by the link's own Id; an unmatched source
		/// link is itself added to the target set, and an existing one only takes the role sent by
		/// the screen.
		/// </summary>
		private static void MapVmFiles(IMapper mapper, ISet<TFileStore> sourceFiles,
			ISet<TFileStore> targetFiles) {
			var itemsForInsert = new List<TFileStore>();
			var toUpdateFiles = new List<long>();
			foreach (var sourceFile in sourceFiles) {
				var fileStore = targetFiles
					.FirstOrDefault(x => x.FileStore.Id == sourceFile.FileStore.Id);
				if (fileStore == null) {
					fileStore = sourceFile;
					itemsForInsert.Add(fileStore);
					mapper.Map(sourceFile, fileStore);
				} else {
					toUpdateFiles.Add(fileStore.FileStore.Id);

					// The link already found by stored file Id takes the role sent by the
					// screen.
					var fileItem = fileStore;
					if (fileItem != null && fileItem.FileStore.Role != sourceFile.FileStore.Role) {
						fileItem.FileStore.Role = sourceFile.FileStore.Role;
					}
				}
			}

			// Any target link whose stored file Id was not sent is removed, so an empty source set
			// removes all attachments.
			foreach(var item in targetFiles.Where(x => !toUpdateFiles.Contains(x.FileStore.Id)).ToList()) {
				targetFiles.Remove(item);
			}

			foreach (var item in itemsForInsert) {
				targetFiles.Add(item);
			}
		}

		/// <summary>
		/// Fills rate display data on the view model's fees from the matching entity fees; a fee
		/// with no QP, or with no view model fee of the same Id, is skipped.
		/// </summary>
		private static void UpdateFlatFeesConversionData(ISet<TFee> feesTrn, TTrnVM vm) {
			foreach (var from in feesTrn) {
				var to = vm.Fees.FirstOrDefault(x => x.Id == from.Id);
				if (to != null && from.QP != null) {

					// A quote is fetched only when no RateDirection is set yet and the fee
					// currency differs from the account's master currency.
					if (string.IsNullOrEmpty(from.RateDirection) && from.Ccy.Id != from.Account.Master.Currency.Id)
					{
						var rateQuote = CurrencyRateQuoteHelper.GetQuote(from.Account.Master, from.Ccy.Id, from.Account.Master.Currency.Id,
							RateDirection.Debit, from.Date, from.QP);

						// The rate date uses the user's short date pattern and culture, and stays
						// null when the quote has no date.
						to.RateDate = rateQuote.CurrRateDate?.ToString(UserCultureLocalizationHelper.GetDateNumberCulture()?.DateTimeFormat.ShortDatePattern, UserCultureLocalizationHelper.GetDateNumberCulture());

						var cr = rateQuote.OriginalDirectRate;

						if (cr != null) {
							// RateDirection shows the direct rate's currency pair, so a second
							// mapping of the same fee skips the lookup above.
							to.RateDirection = $"{cr.CurrFrom.Id}-{cr.CurrTo.Id}";

							// If the direct rate is quoted from the fee's from-currency, the quote
							// direction is kept; otherwise it is flipped. For example, a Debit
							// quote for EUR to USD against a rate quoted USD-EUR becomes Credit,
							// so Ask is used.
							var direction = cr.CurrFrom.Id == rateQuote.CurrFromId ?
								rateQuote.Direction == RateDirection.Debit ?
									RateDirection.Debit :
									RateDirection.Credit :
								rateQuote.Direction == RateDirection.Debit ?
									RateDirection.Credit :
									RateDirection.Debit;

							var rateQuoteValue = direction == RateDirection.Debit ? cr.Bid : cr.Ask;
							// The chosen rate is shown with six decimals.
							to.SpotRate = UserCultureLocalizationHelper.GetDecimalString(rateQuoteValue, 6);
						}
					}

					// Every matched fee with a QP gets a RateQuote holding only the QP code,
					// whether or not a conversion was looked up.
					to.RateQuote = new CurrencyRateQuote { qpCode = from.QP.Code };
				}
			}
		}

	}

}
