/*
 * Maps balancing transfer templates to and from balancing transfers, and declares the template's
 * full-text container, rights, NHibernate mapping and validation, along with those of its
 * participants component. Turning a template into a transfer rebuilds GeneralInfo and Properties
 * in AfterMap, fills a missing TrnDate with the current UTC time and always sets a fixed automatic
 * balancing origin and ZBA transaction type. Turning a transfer into a template copies the same
 * fields back and takes CntrvCcy from the debit account's master currency. The Code and
 * Description lengths of 10 and 125 appear in both the NHibernate map and the validator, so they
 * have to change together.
 */
using System;
using System.Linq.Expressions;
using System.Xml.Serialization;
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Transaction;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.XEye;
using MiroLin.BL.AutoMapper;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using Newtonsoft.Json;



namespace BRADEREX.Cash.BL.Data.Payment
{
    #region AutoMapper Profile

    /// <summary>
    /// MapDestToSource maps a template onto a BalancingTransfer, and MapSourceToDest maps a
    /// transfer back onto a template, as the AfterMap targets show.
    /// </summary>
    public class BalancingTransferTemplateProfile : EntityProfileWithExtensions<BalancingTransfer, long, BalancingTransferTemplate>
    {
		public BalancingTransferTemplateProfile()
		{
            // The ignored members are transfer identity, banking, lifecycle and audit state that a
            // template must not overwrite, plus GeneralInfo and Properties, which AfterMap
            // rebuilds. Participants is not ignored, so AutoMapper maps it by name through the
            // participant maps at the end of the constructor.
            MapDestToSource
                .ForMember(e => e.Id, opt => opt.Ignore())
                .ForMember(e => e.Ver, opt => opt.Ignore())
                .ForMember(e => e.GeneralInfo, opt => opt.Ignore())
                .ForMember(e => e.Properties, opt => opt.Ignore())
                .ForMember(e => e.AdditionalInfo, opt => opt.Ignore())
                .ForMember(e => e.BankingBatch, opt => opt.Ignore())
                .ForMember(e => e.BankingFile, opt => opt.Ignore())
                .ForMember(e => e.SentBy, opt => opt.Ignore())
                .ForMember(e => e.SendingDateTime, opt => opt.Ignore())
                .ForMember(e => e.BankingStatus, opt => opt.Ignore())
                .ForMember(e => e.Setup, opt => opt.Ignore())
                .ForMember(e => e.LifecycleStatus, opt => opt.Ignore())
                .ForMember(e => e.Warnings, opt => opt.Ignore())
                .ForMember(e => e.IsWithWarnings, opt => opt.Ignore())
                .ForMember(e => e.GeneratorDescription, opt => opt.Ignore())
                .ForMember(e => e.CashFlows, opt => opt.Ignore())
                .ForMember(e => e.GenerateCashFlows, opt => opt.Ignore())
                .ForMember(e => e.SyncCashFlows, opt => opt.Ignore())
                .ForMember(e => e.IsDetailsDirty, opt => opt.Ignore())
                .ForMember(e => e.CreationDateTime, opt => opt.Ignore())
                .ForMember(e => e.ModificationDateTime, opt => opt.Ignore())
                .ForMember(e => e.ModifiedBy, opt => opt.Ignore())
                .ForMember(e => e.XEyeState, opt => opt.Ignore())
                .AfterMap((t, e) =>
                {
                    // A new object replaces the transfer's GeneralInfo, so only Type and
                    // Description come from the template and any other value already held there is
                    // dropped.
                    e.GeneralInfo = new PaymentTransferGeneralInfo
                    {
                        Type = t.GeneralInfo.Type,
                        Description = t.GeneralInfo.Description,
                    };
                    // If a template has a null TrnDate, the transfer gets today's UTC timestamp.
                    // Origin and TransactionType do not depend on the template at all. CntrvCcy is
                    // not set here, even though the template keeps it.
                    e.Properties = new BalancingTransferProperties
                    {
                        TrnAmount = t.Properties.TrnAmount,
                        TrnCcy = t.Properties.TrnCcy,
                        CntrvAmount = t.Properties.CntrvAmount,
                        TrnDate = t.Properties.TrnDate ??  DateTimeHelper.UtcNow, 
                        Purpose = t.Properties.Purpose,
                        Reasons = t.Properties.Reasons,
                        EconomicType = t.Properties.EconomicType,
                        Country = t.Properties.Country,
                        InstructionPriority = t.Properties.InstructionPriority,
                        Origin = new PaymentTransferCashFlowOrigin(new AutomaticBalancingOrigin()),
                        TransactionType = new TreasuryZBAOrigin(new ZBAOrigin())
                    };
                });
            // Id and Ver stay ignored so the template keeps its own identity and version. Code,
            // Description, TemplateUser and IsDefault exist only on templates, so mapping from a
            // transfer leaves them unchanged.
            MapSourceToDest
                .ForMember(t => t.Id, opt => opt.Ignore())
                .ForMember(t => t.Ver, opt => opt.Ignore())
                .ForMember(t => t.GeneralInfo, opt => opt.Ignore())
                .ForMember(t => t.Properties, opt => opt.Ignore())
                .ForMember(t => t.Code, opt => opt.Ignore())
                .ForMember(t => t.Description, opt => opt.Ignore())
                .ForMember(t => t.TemplateUser, opt => opt.Ignore())
                .ForMember(t => t.IsDefault, opt => opt.Ignore())
                .AfterMap((e, t) =>
                {
                    // Only Type and Description are copied, matching what the opposite mapping
                    // reads from a template.
                    t.GeneralInfo = new PaymentTransferTemplateGeneralInfo
                    {
                        Type = e.GeneralInfo.Type,
                        Description = e.GeneralInfo.Description
                    };
                    // The origin and transaction type are not copied back, since the
                    // template-to-transfer mapping always sets them. The countervalue is in the
                    // debit account's currency, which the template keeps as CntrvCcy.
                    t.Properties = new BalancingTransferTemplateProperties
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

            // Both directions are registered because each of the two entity maps above maps the
            // Participants member by convention.
            CreateMap<BalancingTransferTemplateParticipants, BalancingTransferParticipants>();
            CreateMap<BalancingTransferParticipants, BalancingTransferTemplateParticipants>();
        }
    }
    #endregion


    #region FT

    /// <summary>
    /// No template-specific full-text fields are declared; everything comes from the base
    /// container.
    /// </summary>
    public class BalancingTransferTemplateFTFields : FullTextFieldsContainer<BalancingTransferTemplate>
    {
    }
    #endregion


    #region Rights

    [ClassId("67915EB2-0B13-41F7-958F-8054B324C9FC")]
    public class BalancingTransferTemplateRights : CrudRights<BalancingTransferTemplate>
    {
        /// <summary>
        /// The node name is read from the SR resources, so it follows the current localization.
        /// </summary>
        public override string NodeName { get { return SR.BalancingTransferTemplate; } }
    }

    /// <summary>
    /// Ties the CRUD rights above to BalancingTransferTemplateRepository for functional rights
    /// checks.
    /// </summary>
    public class BalancingTransferTemplateRightDef : RepositoryFunctionalRightDef<BalancingTransferTemplate, int, BalancingTransferTemplateRepository, BalancingTransferTemplateRights>
    {
    }

    #endregion


    #region NHibernate

    public class BalancingTransferTemplateNhibMap : ClassMapping<BalancingTransferTemplate>
    {
        public BalancingTransferTemplateNhibMap()
        {
            // The table name comes from TABLE_NAME, so TABLE_PREFIX below stays consistent with
            // it.
            this.TableName(TABLE_NAME);
            // GeneralInfo and Properties get the base names GNRL and PRP, and the participants
            // component gets its own map further down.
            this.BasePropName(f => f.GeneralInfo, "GNRL");
            this.MapParticipants<BalancingTransferTemplate, BalancingTransferTemplateParticipants>();
            this.BasePropName(f => f.Properties, "PRP");
            // These lengths match the MaxLength rules in the validator. Raising one without the
            // other lets validation accept values the column cannot store, or the reverse.
            this.Property(x => x.Code, map => map.Length(10));
            this.Property(x => x.Description, map => map.Length(125));
        }

        public const string TABLE_NAME = "BLTM";
        /// <summary>
        /// Evaluates to "BLTM_".
        /// </summary>
        public const string TABLE_PREFIX = TABLE_NAME + "_";
    }
    #endregion


    #region DefCreation

    #region Validation

    public class BalancingTransferTemplateValidator : ValidationDefEx<BalancingTransferTemplate>
    {
        public BalancingTransferTemplateValidator()
        {
            // Code must be present and at most 10 characters long.
            Define(x => x.Code).NotEmpty().And.MaxLength(10);
            // Code must also be unique, so saving a second template with an existing Code fails
            // validation.
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Description).NotEmpty().And.MaxLength(125);
            ValidateInstance.By((e, ctx) =>
            {
                // The template counts as empty only when every checked field is at its default; a
                // TrnDate of today's UTC date counts as unset because the transfer mapping fills a
                // missing date with the current UTC time. CntrvCcy is checked too; a template
                // made from a transfer takes it from the debit account.
                if (string.IsNullOrWhiteSpace(e.GeneralInfo.Type?.Code)
                    && string.IsNullOrWhiteSpace(e.GeneralInfo.Description)
                    && e.Participants.AccToDb == null
                    && e.Participants.DebID == null
                    && e.Participants.AccToCr == null
                    && e.Participants.CreID == null
                    && e.Properties.TrnAmount == decimal.Zero
                    && e.Properties.CntrvAmount == decimal.Zero
                    && e.Properties.TrnCcy == null
                    && e.Properties.CntrvCcy == null
                    && (e.Properties.TrnDate == null || e.Properties.TrnDate.Value.Date == DateTimeHelper.UtcNow.Date)
                    && e.Properties.Purpose == Setup.Payment.TreasuryPurposeType.None
                    && e.Properties.EconomicType == null
                    && e.Properties.Country == null
                    )
                {
                    // Reasons and InstructionPriority are not part of the emptiness check. For
                    // example, a template with only InstructionPriority set is still rejected as
                    // empty.
                    ctx.AddInvalid(SR.ErrAtLeastOneTemplatePropertyShouldBeSet);
                    return false;
                }
                // A null Type passes; only a Type that is set must be in the Balancing category.
                // The emptiness check returns first, so at most one of these two errors is
                // reported.
                if (e.GeneralInfo.Type != null && e.GeneralInfo.Type.Category != CashTransactionCategory.Balancing)
                {
                    ctx.AddInvalid(SR.ErrWrongTransactionTypeCategory);
                    return false;
                }
                return true;
            });
        }
    }
    #endregion


    #region Core


    /// <summary>
    /// Holds the debit and credit sides as an account plus bank account identifier pair each, and
    /// every one of the four may be left null on a template.
    /// </summary>
    public class BalancingTransferTemplateParticipants : TransactionParticipants,
        IParticapants<BRADEREX.GeneralSetup.BL.AccountBaseCompany, Account2Cash, BRADEREX.GeneralSetup.BL.BankAccountIdentifierC>
    {
        public virtual Account2Cash AccToDb { get; set; }

        public virtual BRADEREX.GeneralSetup.BL.BankAccountIdentifierC DebID { get; set; }

        public virtual Account2Cash AccToCr { get; set; }

        public virtual BRADEREX.GeneralSetup.BL.BankAccountIdentifierC CreID { get; set; }
    }
    #endregion


    #region NHibernate

    public class BalancingTransferTemplateParticipantsNHibMap : ComponentMapping<BalancingTransferTemplateParticipants>
    {
        public BalancingTransferTemplateParticipantsNHibMap()
        {
            // Each reference gets its own base name, ACDB, DBID, ACCR and CI, so the debit and
            // credit sides of the same type do not collide.
            this.BasePropName(x => x.AccToDb, "ACDB");
            this.BasePropName(x => x.DebID, "DBID");
            this.BasePropName(x => x.AccToCr, "ACCR");
            this.BasePropName(x => x.CreID, "CI");
        }
    }

    #endregion

    #region Validation

    public class BalancingTransferTemplateParticipantsValidator : ValidationDefEx<BalancingTransferTemplateParticipants>
    {
        public BalancingTransferTemplateParticipantsValidator()
        {
            // Unlike the template validator, this rule runs every check and reports all failures
            // together instead of stopping at the first.
            ValidateInstance.By((balTrnfr, validationContext) =>
            {
                var isValid = true;
                // The null-conditional makes an unset identifier yield null rather than false, so
                // only a set identifier whose Main is false fails.
                if (balTrnfr.DebID?.Main == false)
                {
                    validationContext.AddInvalid(SR.ValidationErrDebitAccountIDMain);
                    isValid = false;
                }
                if (balTrnfr.CreID?.Main == false)
                {
                    validationContext.AddInvalid(SR.ValidationErrCreditAccountIDMain);
                    isValid = false;
                }
                // The accounts are compared by Id, and only when both are set. For example, debit
                // and credit both pointing at an account with Id 7 fail, even as separate
                // instances.
                if (balTrnfr.AccToDb != null && balTrnfr.AccToCr != null && balTrnfr.AccToCr.Id == balTrnfr.AccToDb.Id)
                {
                    validationContext.AddInvalid(SR.ValidationErrDebitAndCreaditAccountShouldNotBeEqual);
                    isValid = false;
                }
                return isValid;
            });
        }
    }
    #endregion
    #endregion
}
