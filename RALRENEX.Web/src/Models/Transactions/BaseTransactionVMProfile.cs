/*
 * Configures AutoMapper for transactions and provides static helpers that derived profiles call to
 * merge posted view-model collections back into a transaction. The constructor maps the
 * transaction to its view model and adds self-maps for taxes, penalties, fees and attachments that
 * leave owner and cash-flow links untouched. The schedule and file helpers reconcile by id:
 * matching items are updated in place, target items missing from the source are removed, and new
 * items are appended only after that removal pass. The fee helper fills display-only rate fields
 * on view-model fees from a currency quote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web.Automapper;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Schedule;

namespace RALRENEX.Web.Models.Transactions
{
	public class BaseTransactionVMProfile<TTransaction,TTransactionVM,TTax,TFee,TPenalty,TSchedule,TFileStore> : CashFlowsGeneratorProfile<TTransaction,TTransactionVM>
		where TTransaction : BaseTransactionDI, ITrnWithTaxes<TTransaction,TTax>, ITrnWithFlatFees<TTransaction, TFee>, ITrnWithPenalties<TTransaction, TPenalty>, ITrnWithSchedule<TSchedule>, ITrnWithGlobalSchedule<TSchedule>, IEntityWithAttachments<TFileStore>, new()
		where TTransactionVM : TTransaction, IBaseTransactionVM, ICashFlowsGeneratorVM<TTransactionVM>
		where TTax : TaxBase<TTransaction>
		where TFee : FlatFeeBase<TTransaction>
		where TPenalty : PenaltyBase<TTransaction>
		where TSchedule : PaymentScheduleBase<TSchedule,TTransaction>, new()
		where TFileStore : BaseFileStore<TTransaction>
	{
		public BaseTransactionVMProfile()
		{
			// The view model's GenerateFlows flag is copied from the transaction's general-info
			// type.
			MapEntitytoVM
				.ForMember(dest => dest.GenerateFlows, opts => opts.MapFrom(src => src.GeneralInfo.Type.GenerateFlows));
			// Ignoring Owner leaves the destination's existing owner reference as it was.
			CreateMap<TFileStore, TFileStore>()
				.ForMember(x => x.Owner, o => o.Ignore());

			CreateMap<TTax, TTax>()
				.ForMember(dest => dest.Owner, opts => opts.Ignore());

			CreateMap<TPenalty, TPenalty>()
				.ForMember(dest => dest.Owner, opts => opts.Ignore())
				.ForMember(dest => dest.CashFlow, opts => opts.Ignore());

			// IsActual is true only when the source fee has a cash flow with Actual status; a null
			// CashFlow yields false.
			CreateMap<TFee,TFee>()
				.ForMember(dest => dest.Owner, opts => opts.Ignore())
				.ForMember(dest => dest.RateQuote, opts => opts.Ignore())
				.ForMember(dest => dest.CashFlow, opts => opts.Ignore())
				.AfterMap((from, to) => to.IsActual = from.CashFlow?.Status == CashFlowStatus.Actual);
		}

		protected static void MapVmSchedule<TScheduleModel, TScheduleItem>(IMapper mapper, TScheduleModel scheduleVm, TTransaction trn)
			where TScheduleModel : BaseScheduleModel<TScheduleItem> where TScheduleItem : BasePaymentScheduleItem
		{
			var scheduleRepo = IocContainer.Get<IRepository<TSchedule, long>>();
			var toAdd = new List<TSchedule>();
			var toUpdate=new List<long>();
			foreach (var schedule in scheduleVm.Data)
			{
				// An empty or unparsable id leaves id at 0, so the row is treated as new.
				long.TryParse(schedule.Id, out var id);
				var search = trn.Schedule.FirstOrDefault(x => x.Id == id);
				// An id such as "15" with no schedule 15 on the transaction also gets a fresh
				// template.
				if (id==0 || search==null)
				{
					search = scheduleRepo.CreateNewTemplate();
					toAdd.Add(search);
				}
				else
				{
					toUpdate.Add(search.Id);
				}

				mapper.Map(schedule, search);

				// Rows that arrive without a currency fall back to the transaction currency.
				if (search.Ccy == null) search.Ccy = trn.Properties.TrnCcy;
			}

			// ToList snapshots the rows to remove so the set is not changed while being
			// enumerated; new rows are added only after this pass, so they are not caught by it.
			foreach (var model in trn.Schedule.Where(x=>!toUpdate.Contains(x.Id)).ToList())
			{
				// The removed row's Transactions collection is emptied before it leaves the
				// schedule.
				model.Transactions.Clear();
				trn.Schedule.Remove(model);
			}

			foreach (var tSchedule in toAdd)
			{
					trn.Schedule.Add(tSchedule);
			}

		}

		protected static void MapVMTaxes(IMapper mapper, ISet<TTax> taxesVm, TTransaction transaction)
			=> mapper.MapCmpPseudoOwned<TTax, long, TTransaction>(taxesVm, transaction.Taxes);

		protected static void MapVMFees(IMapper mapper, ISet<TFee> feesVm, TTransaction transaction) =>
			mapper.MapCmpPseudoOwned<TFee, long, TTransaction>(feesVm, transaction.Fees);

		protected static void MapVMPenalties(IMapper mapper, ISet<TPenalty> penaltiesVm, TTransaction transaction) =>
			mapper.MapCmpPseudoOwned<TPenalty, long, TTransaction>(penaltiesVm, transaction.Penalties);

		/// <summary>
		/// Source entries are matched to target entries by the id of their FileStore, not by the
		/// entry's own Id.
		/// </summary>
		protected static void MapVmFiles(IMapper mapper, ISet<TFileStore> sourceFiles, ISet<TFileStore> targetFiles)
		{
			var toAdd = new List<TFileStore>();
			var toUpdateFiles = new List<long>();
			foreach (var sourceFile in sourceFiles)
			{
				var replicateFile = targetFiles.FirstOrDefault(x => x.FileStore.Id == sourceFile.FileStore.Id);
				if (replicateFile == null)
				{
					// An unmatched source entry is itself added to the target set and mapped onto
					// itself.
					replicateFile = sourceFile;
					toAdd.Add(replicateFile);
					mapper.Map(sourceFile,replicateFile);
				} else
				{
					toUpdateFiles.Add(replicateFile.FileStore.Id);
					// The role update looks the entry up by entry Id, separately from the
					// FileStore match above.
					var update = targetFiles.FirstOrDefault(x => x.Id == sourceFile.Id);
					if (update != null && update.FileStore.Role != sourceFile.FileStore.Role)
					{
						update.FileStore.Role = sourceFile.FileStore.Role;
					}
				}

			}

			foreach (var deleted in targetFiles.Where(x=>!toUpdateFiles.Contains(x.FileStore.Id)).ToList())
			{
				targetFiles.Remove(deleted);
			}

			foreach (var tFileStore in toAdd)
			{
				targetFiles.Add(tFileStore);
			}
		}


		protected static void UpdateFlatFeesConversionData(ISet<TFee> feesTrn, TTransactionVM vm)
		{
			foreach (var from in feesTrn)
			{
				var to = vm.Fees.FirstOrDefault(x => x.Id == from.Id);
				if(to!=null && from.QP!=null){
					// Rate fields are derived only when no direction is stored and the fee
					// currency differs from the account's master currency.
					if (string.IsNullOrEmpty(from.RateDirection) && from.Ccy.Id != from.Account.Master.Currency.Id)
					{
						var quote = CurrencyRateQuoteHelper.GetQuote(from.Account.Master, from.Ccy.Id, from.Account.Master.Currency.Id, RateDirection.Debit, from.Date, from.QP);
						var dateCulture = UserCultureLocalizationHelper.GetDateNumberCulture();
						var dateFormat = dateCulture?.DateTimeFormat.ShortDatePattern;
						to.RateDate = quote.CurrRateDate?.ToString(dateFormat, dateCulture);
						var rate = quote.OriginalDirectRate;
						if (rate != null)
						{
							to.RateDirection = $"{rate.CurrFrom.Id}-{rate.CurrTo.Id}";
							// If the stored rate is quoted in the reverse pair from the quote, the
							// direction is flipped; a Debit quote against a reversed rate shows
							// Ask instead of Bid.
							var rateDir = rate.CurrFrom.Id == quote.CurrFromId ? quote.Direction : (quote.Direction == RateDirection.Credit ? RateDirection.Debit : RateDirection.Credit);
							var rateToShow = rateDir == RateDirection.Debit ? rate.Bid : rate.Ask;
							to.SpotRate = rateToShow.ToStringInvariant("F6");
						}
					}
					// RateQuote is set whenever QP exists, even when no rate fields were derived.
					to.RateQuote = new CurrencyRateQuote{ qpCode = from.QP.Code };
				}
			}
		}
	}
}
