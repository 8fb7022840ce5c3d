/*
 * Maps a BalancingTransfer entity, whose data sits in nested GeneralInfo, Participants and
 * Properties parts, to and from a flat TreasuryTransferDTO. The forward map lifts each nested
 * member to a top-level DTO property. The reverse map writes them back but leaves the entity's
 * LifecycleStatus, BankingStatus and Warnings untouched. After the reverse map runs, the credit
 * and debit identifiers are swapped for the matching identifier objects held by each account's
 * master. The DTO itself is marked transient and reports its own type as unproxied.
 */
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.OData.DTO;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;

namespace BRADEREX.Cash.BL.OData.DTO
{
	public class TreasuryTransferDtoProfile : Profile
	{
		public TreasuryTransferDtoProfile()
		{
			// The ForMember calls placed after ReverseMap configure the DTO-to-entity direction,
			// so the three ignored members belong to BalancingTransfer. The AfterMap also runs
			// only in that direction.
			CreateMap<BalancingTransfer, TreasuryTransferDTO>().ForMember(dest => dest.Type, cfg => cfg.MapFrom(src => src.GeneralInfo.Type)).ForMember(
				dest => dest.TrnNumber, cfg => cfg.MapFrom(src => src.GeneralInfo.TrnNumber)).ForMember(
				dest => dest.Description, cfg => cfg.MapFrom(src => src.GeneralInfo.Description)).ForMember(
				dest => dest.AccToCr, cfg => cfg.MapFrom(src => src.Participants.AccToCr)).ForMember(
				dest => dest.CreID, cfg => cfg.MapFrom(src => src.Participants.CreID)).ForMember(
				dest => dest.AccToDb, cfg => cfg.MapFrom(src => src.Participants.AccToDb)).ForMember(
				dest => dest.DebID, cfg => cfg.MapFrom(src => src.Participants.DebID)).ForMember(
				dest => dest.TrnAmount, cfg => cfg.MapFrom(src => src.Properties.TrnAmount)).ForMember(
				dest => dest.TrnCcy, cfg => cfg.MapFrom(src => src.Properties.TrnCcy)).ForMember(
				dest => dest.CntrvAmount, cfg => cfg.MapFrom(src => src.Properties.CntrvAmount)).ForMember(
				dest => dest.TrnDate, cfg => cfg.MapFrom(src => src.Properties.TrnDate)).ForMember(
				dest => dest.Purpose, cfg => cfg.MapFrom(src => src.Properties.Purpose)).ForMember(
				dest => dest.Reasons, cfg => cfg.MapFrom(src => src.Properties.Reasons)).ForMember(
				dest => dest.EconomicType, cfg => cfg.MapFrom(src => src.Properties.EconomicType)).ForMember(
				dest => dest.Country, cfg => cfg.MapFrom(src => src.Properties.Country)).ReverseMap().ForMember(
				dest => dest.LifecycleStatus, cfg => cfg.Ignore()).ForMember(
				dest => dest.BankingStatus, cfg => cfg.Ignore()).ForMember(
				dest => dest.Warnings, cfg => cfg.Ignore()).AfterMap((src, dest) =>
			{
				// The cast throws an InvalidCastException if the master is not an Account.
				var cre = (Account)dest.Participants.AccToCr.Master.GetUnproxied();
				// The identifier is looked up by Id among the account's own Identifiers, so the
				// entity references an instance the account holds. SingleOrDefault gives null when
				// no Id matches and throws when several match. A null src.CreID throws a
				// NullReferenceException.
				dest.Participants.CreID = cre.Identifiers.SingleOrDefault(x => x.Id == src.CreID.Id);

				var deb = (Account)dest.Participants.AccToDb.Master.GetUnproxied();
				// Follows the same lookup for the debit side, using the debit account's master and
				// src.DebID.
				dest.Participants.DebID = deb.Identifiers.SingleOrDefault(x => x.Id == src.DebID.Id);
			});
		}
	}


	[DtoEntity(typeof(BalancingTransfer))]
	[NonMapped]
	[EntityCategory(typeof(MainDataCategoryCash), default(EntityUsage))]
	public class TreasuryTransferDTO: IEntityVersioned, IDtoEntity<long>
	{
		public long Id { get; set; }
		/// <summary>
		/// The explicit interface property unboxes to long. Setting a boxed value of any other
		/// type, such as an int, throws an InvalidCastException.
		/// </summary>
		object IEntity.Id { get => Id; set => Id = (long)value; }

		public int Ver { get; set; }

		public bool IsTransient(ISessionHelper ses = null)
		{
			// Always returns true, whatever the session argument.
			return true;
		}

		public System.Type GetTypeUnproxied()
		{
			// Returns the DTO's own type rather than BalancingTransfer.
			return typeof(TreasuryTransferDTO);
		}

		public CashTransactionType Type { get; set; }

		public string TrnNumber { get; set; }

		public string Description { get; set; }

		public Account2Cash AccToCr { get; set; }
		public BankAccountIdentifierC CreID { get; set; }

		public Account2Cash AccToDb { get; set; }
		public BankAccountIdentifierC DebID { get; set; }

		public decimal TrnAmount { get; set; }

		public Currency TrnCcy { get; set; }

		public decimal CntrvAmount { get; set; }

		public System.DateTime TrnDate { get; set; }

		public TreasuryPurposeType Purpose { get; set; }

		public string Reasons { get; set; }

		public EconomicType EconomicType { get; set; }

		public Country Country { get; set; }

		/// <summary>
		/// Ignored when mapping back to the entity, so the value here never reaches
		/// BalancingTransfer.
		/// </summary>
		public PaymentTransactionStatus LifecycleStatus { get; set; }

		public string BankingStatus { get; set; }

		public string Warnings { get; set; }

	}
}
