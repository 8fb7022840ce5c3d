/*
 * AutoMapper profile that turns business-layer statements, commission results and bank account
 * analysis models into web DTOs. Members not configured here map by matching names. Amounts become
 * text formatted for the current user's culture, and the three fees change sign. The base analysis
 * map holds the shared rules, and the entity and total maps inherit them through IncludeBase,
 * supplying only the entity fields.
 */
using AutoMapper;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using MiroLin.BL;

namespace BRADEREX.Cash.Web.Models.BankAccountAnalysis
{
    public class BankAccountAnalysisMapper : Profile
    {
        public BankAccountAnalysisMapper()
        {

            // Only the date needs an explicit rule, because the DTO calls it BalanceDate.
            CreateMap<BaseStatement, StatementDTO>()
                .ForMember(dest => dest.BalanceDate, conf =>
                {
                    conf.MapFrom(source => source.Date);
                });

            CreateMap<CommissionResult, CommissionResultDTO>()
                .ForMember(dest => dest.CommissionCode, conf =>
                {
                    conf.MapFrom(source => source.Commission.Code);
                })
                .ForMember(dest => dest.Value, conf =>
                {
                    // The culture is looked up inside the lambda, so it is read on each map call.
                    // With "n2" in en-US, 1234.5 becomes "1,234.50".
                    conf.MapFrom(source => source.Value.ToString("n2", IocContainer.GetUserLocalization().CultureInfo));
                })
                .ForMember(dest => dest.Basis, conf =>
                {
                    conf.MapFrom(source => source.GetFormattedBasis("n2", IocContainer.GetUserLocalization().CultureInfo));
                });

            CreateMap<BankAccountAnalysisModelBase, BankAccountAnalysisDTO>()
                .ForMember(dest => dest.HighestOverdraftFee, conf =>
                {
                    // Flips the sign, so a fee of 15 reaches the DTO as -15; the next two fees
                    // follow the same rule.
                    conf.MapFrom(source => -source.HighestOverdraftFee);
                })
                .ForMember(dest => dest.NotUsedFee, conf =>
                {
                    conf.MapFrom(source => -source.NotUsedFee);
                })
                .ForMember(dest => dest.AccountManagementFee, conf =>
                {
                    conf.MapFrom(source => -source.AccountManagementFee);
                })
                .ForMember(dest => dest.Details, conf =>
                {
                    conf.MapFrom(source => source.Statements.Rows);
                })
                .ForMember(dest => dest.IsCapitalized, conf =>
                {
                    conf.MapFrom(source => source.Statements.IsCapitalized);
                })
                .ForMember(dest => dest.CommissionsSum, conf =>
                {
                    conf.MapFrom(source => source.Commissions.GetSum());
                })
                .ForMember(dest => dest.TotalBankAccountAnalysis, conf =>
                {
                    conf.MapFrom(source => source.GetTotalBankAccountAnalysis());
                })
                .ForMember(dest => dest.EntityName, conf =>
                {
                    // The base model has no entity to read from, so both entity fields are left
                    // unset here and filled by the derived maps below.
                    conf.Ignore();
                })
                .ForMember(dest => dest.EntityId, conf =>
                {
                    conf.Ignore();
                });

            CreateMap<BankAccountAnalysisModel, BankAccountAnalysisDTO>()
                .IncludeBase<BankAccountAnalysisModelBase, BankAccountAnalysisDTO>()
                .ForMember(dest => dest.EntityId, conf =>
                {
                    conf.MapFrom(source => source.Entity.Id);
                })
                .ForMember(dest => dest.EntityName, conf =>
                {
                    conf.MapFrom(source => source.Entity.Name);
                });

            CreateMap<BankAccountAnalysisTotalizedModel, BankAccountAnalysisDTO>()
                .IncludeBase<BankAccountAnalysisModelBase, BankAccountAnalysisDTO>()
                .ForMember(dest => dest.EntityId, conf => conf.MapFrom(_ => SR.Total))
                .ForMember(dest => dest.EntityName, conf => conf.MapFrom(_ => SR.Total));
        }
    }
}
