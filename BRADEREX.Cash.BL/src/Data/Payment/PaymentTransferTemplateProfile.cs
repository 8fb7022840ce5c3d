/*
 * Configures AutoMapper in both directions between payment transfers and their templates. From
 * template to transfer, the transfer's identity, audit, banking and lifecycle members are ignored,
 * and AfterMap rebuilds its general info and properties from the template. From transfer to
 * template, identity and the template's own members (code, description, user and default flag) are
 * ignored, and the two parts are rebuilt the same way. Participants are not ignored in either
 * direction, so they are carried through the two participant maps registered at the end.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Payment;
using System;
using MiroLin.BL;
using MiroLin.BL.AutoMapper;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Security;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class PaymentTransferTemplateProfile : EntityProfileWithExtensions<PaymentTransfer, long, PaymentTransferTemplate>
	{
		#region constructors
		public PaymentTransferTemplateProfile() : base()
		{
			#region Mapping Template (Dest) -> Transaction (Source)
			// Builds a transfer from a template. Ignored members keep whatever the destination
			// transfer already holds, so the template cannot overwrite the transfer's identity,
			// version, banking state, cash flows, audit fields or workflow state.
			MapDestToSource
				.ForMember(e => e.Id, opt => { opt.Ignore(); })
				.ForMember(e => e.Ver, opt => { opt.Ignore(); })
				.ForMember(e => e.GeneralInfo, opt => { opt.Ignore(); })
				.ForMember(e => e.Properties, opt => { opt.Ignore(); })
				.ForMember(e => e.AdditionalInfo, opt => { opt.Ignore(); })
				.ForMember(e => e.BankingBatch, opt => { opt.Ignore(); })
				.ForMember(e => e.BankingFile, opt => { opt.Ignore(); })
				.ForMember(e => e.SentBy, opt => { opt.Ignore(); })
				.ForMember(e => e.SendingDateTime, opt => { opt.Ignore(); })
				.ForMember(e => e.BankingStatus, opt => { opt.Ignore(); })
				.ForMember(e => e.Setup, opt => { opt.Ignore(); })
				.ForMember(e => e.LifecycleStatus, opt => { opt.Ignore(); })
				.ForMember(e => e.Warnings, opt => { opt.Ignore(); })
				.ForMember(e => e.IsWithWarnings, opt => { opt.Ignore(); })
				.ForMember(e => e.GeneratorDescription, opt => { opt.Ignore(); })
				.ForMember(e => e.CashFlows, opt => { opt.Ignore(); })
				.ForMember(e => e.GenerateCashFlows, opt => { opt.Ignore(); })
				.ForMember(e => e.SyncCashFlows, opt => { opt.Ignore(); })
				.ForMember(e => e.IsDetailsDirty, opt => { opt.Ignore(); })
				.ForMember(e => e.CreationDateTime, opt => { opt.Ignore(); })
				.ForMember(e => e.ModificationDateTime, opt => { opt.Ignore(); })
				.ForMember(e => e.ModifiedBy, opt => { opt.Ignore(); })
				.ForMember(e => e.XEyeState, opt => { opt.Ignore(); })
				.ForMember(x => x.IsCreOccPrty, opt => opt.Ignore())
				.ForMember(x => x.CreOccPrty, opt => opt.Ignore())
				.AfterMap((t, e) =>
				{
					// GeneralInfo and Properties are ignored above and replaced here with new
					// objects, so only the listed members cross over and any earlier values on the
					// transfer are dropped.
					e.GeneralInfo = new PaymentTransferGeneralInfo
					{
						Type = t.GeneralInfo.Type,
						Description = t.GeneralInfo.Description,
					};
					// When the template leaves TrnDate null, the transfer is dated with the
					// current UTC time. Origin and TransactionType are always set to the values 3
					// and 10, whatever the template holds, and the template's CntrvCcy is not
					// copied.
					e.Properties = new PaymentTransferProperties
					{
						TrnAmount = t.Properties.TrnAmount,
						TrnCcy = t.Properties.TrnCcy,
						CntrvAmount = t.Properties.CntrvAmount,
						TrnDate = t.Properties.TrnDate ?? MiroLin.BL.Localization.DateTimeHelper.UtcNow,
                        Purpose = t.Properties.Purpose,
						Reasons = t.Properties.Reasons,
						EconomicType = t.Properties.EconomicType,
						Country = t.Properties.Country,
						InstructionPriority = t.Properties.InstructionPriority,
						Origin = new PaymentTransferCashFlowOrigin(3),
						TransactionType = new PaymentTransferOrigin(10),
					};

				});
			#endregion

			#region Mapping Transaction (Source) -> Template (Dest)
			// Builds or updates a template from a transfer. Code, Description, TemplateUser and
			// IsDefault are ignored, so on an update they keep the values the template already
			// has.
			MapSourceToDest
				.ForMember(t => t.Id, opt => { opt.Ignore(); })
				.ForMember(t => t.Ver, opt => { opt.Ignore(); })
				.ForMember(t => t.GeneralInfo, opt => { opt.Ignore(); })
				.ForMember(t => t.Properties, opt => { opt.Ignore(); })
				.ForMember(t => t.Code, opt => { opt.Ignore(); })
				.ForMember(t => t.Description, opt => { opt.Ignore(); })
				.ForMember(t => t.TemplateUser, opt => { opt.Ignore(); })
				.ForMember(t => t.IsDefault, opt => { opt.Ignore(); })
				.AfterMap((e, t) =>
				{
					// If the transfer has no debit account, the ?. operator leaves CntrvCcy null
					// instead of throwing.
					t.GeneralInfo = new PaymentTransferTemplateGeneralInfo
					{
						Type = e.GeneralInfo.Type,
						Description = e.GeneralInfo.Description,
					};
					// TrnDate is copied as it is, with no default. Origin and TransactionType are
					// not copied back. The transfer's countervalue is in its debit account's
					// currency, which the template keeps as CntrvCcy.
					t.Properties = new PaymentTransferTemplateProperties
					{
						TrnAmount = e.Properties.TrnAmount,
						TrnCcy = e.Properties.TrnCcy,
						CntrvAmount = e.Properties.CntrvAmount,
						CntrvCcy = e.Participants.AccToDb?.Master.Currency,
						TrnDate = e.Properties.TrnDate,
						Purpose = e.Properties.Purpose,
						Reasons = e.Properties.Reasons,
						InstructionPriority = e.Properties.InstructionPriority,
						EconomicType = e.Properties.EconomicType,
						Country = e.Properties.Country,
					};
				});
			#endregion
			// Both directions are registered so that the Participants member of either root map
			// can be resolved; AutoMapper pairs the participant members by name.
			CreateMap<PaymentTransferTemplateParticipants, PaymentTransferParticipants>();
			CreateMap<PaymentTransferParticipants, PaymentTransferTemplateParticipants>();
		}
		#endregion
	}
}
