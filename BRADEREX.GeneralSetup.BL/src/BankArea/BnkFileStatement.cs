/*
 * Defines a bank file statement entity whose opening and closing balances are held as nullable
 * fields, with wrapper properties that present each balance as a plain amount, a debit flag and a
 * Currency entity. The NHibernate mapping stores the entity in BNKFLST and keeps the wrappers out
 * of the table. The AutoMapper profile fills the entity from a DTSStatement or an IFileStatement
 * and leaves identity, audit times and wrappers alone. The rights, right definition, validator and
 * tree comparer types attach the entity to posting rights, repository rights, validation and
 * entity-tree comparison.
 */
using System;
using System.Linq.Expressions;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Security;
using NHibernate.Envers.Entities.Mapper.Relation;
using BRADEREX.GeneralSetup.BL.Modularity;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
  [DisplayResource(typeof(SR))]
  [DisplayEntityName("BnkFileStatement", typeof(SR))]
  [ClassId("7B97EB76-C720-4C8C-95ED-24D1AB212754")]
  [LookupEntity(false)]
  [EntityCategory(typeof(BankAreaCategoryStp))]
  public class BnkFileStatement : FileStatementBase<BnkFileStatement, BnkFileStatementEntry, BnkFileStatementEntryDetails>, IBnkFileStatement
  {
    /// <summary>
    /// Reads 0 when OpeningBalanceAmount is null, so a missing balance and a zero balance look the
    /// same through this property; setting it always stores a non-null value.
    /// </summary>
    public virtual decimal _OpeningBalanceAmount { get { return this.OpeningBalanceAmount.GetValueOrDefault(); } set { this.OpeningBalanceAmount = value; } }
    /// <summary>
    /// Debit is the inverse of the credit indicator. A null indicator reads as debit, because
    /// GetValueOrDefault gives false and the getter negates it. Setting true stores a credit
    /// indicator of false.
    /// </summary>
    public virtual bool _IsOpeningBalanceDebit { get { return !this.OpeningBalanceCreditIndicator.GetValueOrDefault(); } set { this.OpeningBalanceCreditIndicator = !value; } }
    /// <summary>
    /// Only the currency id string is stored. Each read resolves it through the Currency repository
    /// taken from IocContainer, and a null id returns null without a lookup. Assigning null clears
    /// the id.
    /// </summary>
    public virtual Currency _OpeningBalanceCurrency { get { return this.OpeningBalanceCurrency == null ? null : IocContainer.Get<IRepository<Currency, string>>().Get(this.OpeningBalanceCurrency); } set { this.OpeningBalanceCurrency = value == null ? null : value.Id; } }

    public virtual decimal _ClosingBalanceAmount { get { return this.ClosingBalanceAmount.GetValueOrDefault(); } set { this.ClosingBalanceAmount = value; } }
    /// <summary>
    /// Same inversion as the opening flag: a null ClosingBalanceCreditIndicator reads as debit.
    /// </summary>
    public virtual bool _IsClosingBalanceDebit { get { return !this.ClosingBalanceCreditIndicator.GetValueOrDefault(); } set { this.ClosingBalanceCreditIndicator = !value; } }
    /// <summary>
    /// Resolved the same way as the opening currency, with one repository lookup per read of a
    /// non-null id.
    /// </summary>
    public virtual Currency _ClosingBalanceCurrency { get { return this.ClosingBalanceCurrency == null ? null : IocContainer.Get<IRepository<Currency, string>>().Get(this.ClosingBalanceCurrency); } set { this.ClosingBalanceCurrency = value == null ? null : value.Id; } }

    /// <summary>
    /// Statement entry source position
    /// </summary>
    public virtual long? SourcePosition { get; set; }

    #region Swift properties

    public virtual string SourceStatementId { get; set; }
    public virtual string IBANAccountId { get; set; }
    public virtual string BankId { get; set; }
    public virtual string BranchId { get; set; }
    public virtual string AccountCurrency { get; set; }

    public virtual decimal? OpeningBalanceAmount { get; set; }
    public virtual string OpeningBalanceCurrency { get; set; }
    public virtual bool? OpeningBalanceCreditIndicator { get; set; }
    public virtual DateTime? OpeningBalanceDateTime { get; set; }

    public virtual decimal? ClosingBalanceAmount { get; set; }
    public virtual string ClosingBalanceCurrency { get; set; }
    public virtual bool? ClosingBalanceCreditIndicator { get; set; }
    public virtual DateTime? ClosingBalanceDateTime { get; set; }

    #endregion
  }

  public class BnkFileStatementNhibMap : ClassMapping<BnkFileStatement>
  {
    public BnkFileStatementNhibMap()
    {
      // The entity's columns live in the BNKFLST table; members not listed here keep the
      // conventions of the base mapping.
      this.TableName("BNKFLST");

      // Caps the ImportLog column at 8000 characters.
      this.Property(bfs => bfs.ImportLog, map =>
      {
        map.Length(8000);
      });

      // The wrappers hold no state of their own. They only read and write the nullable balance
      // properties, which carry the persisted values.
      this.NotMapped(bfs => bfs._OpeningBalanceAmount);
      this.NotMapped(bfs => bfs._IsOpeningBalanceDebit);
      this.NotMapped(bfs => bfs._OpeningBalanceCurrency);

      this.NotMapped(bfs => bfs._ClosingBalanceAmount);
      this.NotMapped(bfs => bfs._IsClosingBalanceDebit);
      this.NotMapped(bfs => bfs._ClosingBalanceCurrency);
    }
  }

  [ClassId("2F1EFFC6-8CCF-4A52-919C-D29565279463")]
  public class BnkFileStatementRights : PostingRights<BnkFileStatement>
  {
    public override string NodeName
    {
      get
      {
        return SR.BnkFileStatement;
      }
    }
  }

  /// <summary>
  /// Ties repository functional rights to this entity, with its long-keyed extended repository and
  /// the posting rights class above.
  /// </summary>
  public class BnkFileStatementRightDef : RepositoryFunctionalRightDef<BnkFileStatement, long, IRepositoryExtended<BnkFileStatement, long>, BnkFileStatementRights>
  {
  }

  /// <summary>
  /// Declares no rules of its own beyond what ValidationDefEx supplies.
  /// </summary>
  public class BnkFileStatementValidator : ValidationDefEx<BnkFileStatement>
  {
  }

  public class BnkFileStatementTreeComparer : EntityTreeComparer<BnkFileStatement>
  {
    protected override void Init()
    {
      // Every header property goes into one sort group, and that group is placed before the other
      // groups when statement trees are compared.
      var headGroup = new EntityTreeSortGroup<BnkFileStatement>();

      headGroup.AddProperty(e => e.IBANAccountId);
      headGroup.AddProperty(e => e.AccountId);
      headGroup.AddProperty(e => e.BankId);
      headGroup.AddProperty(e => e.BranchId);
      headGroup.AddProperty(e => e.AccountOwner);
      headGroup.AddProperty(e => e.AccountName);
      headGroup.AddProperty(e => e.AccountCurrency);
      headGroup.AddProperty(e => e.OpeningBalanceCurrency);
      headGroup.AddProperty(e => e.OpeningBalanceCreditIndicator);
      headGroup.AddProperty(e => e.OpeningBalanceAmount);
      headGroup.AddProperty(e => e.OpeningBalanceDateTime);
      headGroup.AddProperty(e => e.ClosingBalanceCurrency);
      headGroup.AddProperty(e => e.ClosingBalanceCreditIndicator);
      headGroup.AddProperty(e => e.ClosingBalanceAmount);
      headGroup.AddProperty(e => e.ClosingBalanceDateTime);
      headGroup.AddProperty(e => e.ElectronicSequenceNumber);
      headGroup.AddProperty(e => e.StmntCreationDateTime);
      headGroup.AddProperty(e => e.StatementId);
      headGroup.AddProperty(e => e.SourceStatementId);
      headGroup.AddProperty(e => e.GenericType);
      headGroup.AddProperty(e => e.SourceType);
      headGroup.AddProperty(e => e.ParentFile);
      headGroup.AddProperty(e => e.SourcePosition);
      headGroup.AddProperty(e => e.ImportLog);
      headGroup.AddProperty(e => e.NbofEntries);
      headGroup.AddProperty(e => e.Account);
      headGroup.AddProperty(e => e.Company);
      headGroup.AddProperty(e => e.CreationDateTime);
      headGroup.AddProperty(e => e.ModificationDateTime);

      this.AddBeforeOtherGroup(headGroup);
    }
  }

  public class BnkFileStatemenProfile : Profile
  {
    public BnkFileStatemenProfile()
    {
      // Id and Ver are ignored so that mapping onto an existing entity keeps its identity and
      // version. The source CreationDateTime goes to StmntCreationDateTime, and the entity's own
      // CreationDateTime and ModificationDateTime are left untouched.
      this.CreateMap<DTSStatement, BnkFileStatement>()
        .ForMember(m => m.Id, o => o.Ignore())
        .ForMember(m => m.Ver, o => o.Ignore())
        .ForMember(m => m.StmntCreationDateTime, o => o.MapFrom(s => s.CreationDateTime))

        .ForMember(m => m.CreationDateTime, o => o.Ignore())
        .ForMember(m => m.ModificationDateTime, o => o.Ignore())

        ;
      // Ignored members are never set by this map, so import-specific fields such as ImportLog and
      // NbofEntries keep their values. The wrappers are skipped as well, since setting them would
      // write through to the nullable balance fields.
      this.CreateMap<IFileStatement, BnkFileStatement>()
        .ForMember(m => m.GenericType, o => o.Ignore())
        .ForMember(m => m.SourceType, o => o.Ignore())
        .ForMember(m => m.ParentFile, o => o.Ignore())
        .ForMember(m => m.ImportLog, o => o.Ignore())
        .ForMember(m => m.NbofEntries, o => o.Ignore())
        .ForMember(m => m._OpeningBalanceAmount, o => o.Ignore())
        .ForMember(m => m._IsOpeningBalanceDebit, o => o.Ignore())
        .ForMember(m => m._OpeningBalanceCurrency, o => o.Ignore())
        .ForMember(m => m._ClosingBalanceAmount, o => o.Ignore())
        .ForMember(m => m._IsClosingBalanceDebit, o => o.Ignore())
        .ForMember(m => m._ClosingBalanceCurrency, o => o.Ignore())
        ;
    }
  }
}
