/*
 * An AutoMapper self-map for SpotExchange that copies one exchange's business data onto another
 * existing exchange; the repository uses it to refresh a mirror transaction from its parent.
 * Identity, version, files, child links, cash flows and the nested components are kept out of
 * convention mapping, so the target keeps its own objects. AfterMap then copies selected values
 * into those objects.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.Transaction;

namespace BRADEREX.Cash.BL.Data.Exchange
{
	public class SpotExchangeMapper : Profile
	{
		public SpotExchangeMapper()
		{
			CreateMap<SpotExchange, SpotExchange>()
				.ForMember(e => e.Id, opt => opt.Ignore())
				.ForMember(e => e.Ver, opt => opt.Ignore())
				.ForMember(e => e.Files, opt => opt.Ignore())
				.ForMember(e => e.ParentTransaction, opt => opt.Ignore())
				.ForMember(e => e.Transactions, opt => opt.Ignore())
				.ForMember(e => e.CashFlows, opt => opt.Ignore())
				.ForMember(e => e.GenerateCashFlows, opt => opt.Ignore())
				.ForMember(e => e.GeneratorDescription, opt => opt.Ignore())
				.ForMember(e => e.GeneralInfo, opt => opt.Ignore())
				.ForMember(e => e.Participants, opt => opt.Ignore())
				.ForMember(e => e.Properties, opt => opt.Ignore())
				.ForMember(e => e.AdditionalInfo, opt => opt.Ignore())
				.AfterMap((src, dest) =>
				          {
					          // The destination's GeneralInfo and Properties must already exist,
					          // because values are written into them rather than replacing them.
					          // Participants and the four interco account references are not
					          // copied here; the repository sets them afterwards, swapped for the
					          // mirror side.
					          dest.GeneralInfo.Folder = src.GeneralInfo.Folder;
					          dest.GeneralInfo.Portfolio = src.GeneralInfo.Portfolio;
					          dest.GeneralInfo.Description = src.GeneralInfo.Description;
					          dest.GeneralInfo.Reference = src.GeneralInfo.Reference;
					          dest.Properties.TrnAmount = src.Properties.TrnAmount;
					          dest.Properties.TrnCcy = src.Properties.TrnCcy;
					          dest.Properties.CntrvAmount = src.Properties.CntrvAmount;
					          dest.Properties.TrnDate = src.Properties.TrnDate;
					          dest.Properties.DeliveryDate = src.Properties.DeliveryDate;
					          dest.Properties.QP = src.Properties.QP;
					          dest.Properties.RateDate = src.Properties.RateDate;
					          dest.Properties.AppliedRate = src.Properties.AppliedRate;
					          dest.Properties.Margin = src.Properties.Margin;
					          dest.Properties.Mirror = src.Properties.Mirror;
					          dest.Properties.IntercoAccounts = src.Properties.IntercoAccounts;
					          dest.Properties.IntercoFlowsType = src.Properties.IntercoFlowsType;
					          dest.Properties.IntercoCcyType = src.Properties.IntercoCcyType;
				          });
		}
	}
}
