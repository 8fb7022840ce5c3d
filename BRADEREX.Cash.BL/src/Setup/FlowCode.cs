/*
 * Defines the FlowCode entity, a coded flow item tied to one FlowSubcategory, along with its
 * rights node, NHibernate mapping with read-write caching, save validation, configuration, UDF
 * support and JSON import/export. Its repository also answers two lookups from an account and a
 * bank transaction code to flow codes. For each, it loads the account's correspondence rule and
 * then either scans the rule's rows in memory or queries the link tables with SQL. Both lookups
 * keep their results in static caches shared by every repository instance, and each save or delete
 * through the repository empties both caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL.Direction;
using MiroLin.BL.Serialization;
using System.Data;

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(Cash.BL.SR))]
    [DisplayEntityName("FlowCode", typeof(Cash.BL.SR))]
    //Attributes
    [ClassId("6C3732F1-DE84-49AD-8FD8-A3BB621D56E0")]
    [LookupEntity(false)]
    [MiroLin.BL.EntityUsage.EntityCategory(typeof(SetupModuleSpecificCategoryCash), EntityUsage.ImportExport, false, 42)]
    public class FlowCode : EntityVersioned<int>, IListEntity, IEntityWithCode, IHasPredefinedDescription
    {
        public virtual string Code { get; set; }
        /// <summary>
        /// Краткое описание
        /// </summary>
        public virtual string Description { get; set; }

        /// <summary>
        /// Подкатегорий потока денежных средств
        /// </summary>
        public virtual FlowSubcategory FlowSubcategory { get; set; }

        public virtual bool IsPredefined { get; set; }
    }

    public class FlowCodeFTFields : FullTextFieldsContainer<FlowCode>
    {
    }

    //Класс прав на объект
    [ClassId("6E6BBF00-272B-4CF5-BB03-95D4AFF75153")]
    public class FlowCodeRights : CrudRights<FlowCode>
    {
        public override string NodeName
        {
            get { return Cash.BL.SR.FlowCode; }
        }
    }

    public class FlowCodeRightDef : RepositoryFunctionalRightDef<FlowCode, int, IFlowCodeRepository, FlowCodeRights>
    {
    }

    // NH: Маппинг таблицы
    public class FlowCodeNhibMap : ClassMapping<FlowCode>
    {
        public FlowCodeNhibMap()
        {
            // The table name goes through MappingConvention, and entities use a read-write
            // second-level cache.
            MappingConvention.TableName(this, "FLOWCDS");

            Cache(c =>
            {
                c.Usage(CacheUsage.ReadWrite);
            });
        }
    }

    // валидация предусловий сохранения сущности БД
    public class FlowCodeValidator : MiroLin.BL.Validation.ValidationDefEx<FlowCode>
    {
        public FlowCodeValidator()
        {
            // Code must be unique and non-empty, Description must be non-empty, and each flow code
            // must point to a FlowSubcategory, which the JSON import looks up by its Code.
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Code).NotNullableAndNotEmpty();
            Define(x => x.Description).NotNullableAndNotEmpty();
            Define(x => x.FlowSubcategory).NotNullable();
        }
    }

    public class FlowCodeEditability : BaseWithPredefinedDescrEditability<FlowCode>
    {
    }

    // конфигурация сущности
    public class FlowCodeConfiguration : EntityConfiguration<FlowCode>
    {
        protected override void Initialize()
        {
            AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
        }
    }

    //Объект UDF
    [ClassId("AA44C95E-3BBF-4812-9086-39B6417A81F0")]
    public class FlowCodeUDF : EntityUDF<FlowCode, int>
    {
    }

    //Маппинг UDF
    public class FlowCodeUDFNhibMap : EntityUDFNhibMap<FlowCodeUDF, FlowCode, int>
    {
    }

    //Валидация UDF
    public class FlowCodeUDFValidator : EntityUDFValidator<FlowCodeUDF, FlowCode, int>
    {
    }

    #region Export/Import

    public class FlowCodeJSONImportExportProcessor : JSONImportExportProcessor<FlowCode, int>
    {
        protected override void ResolveOrCreateReferencedEntitiesForImport(
            EntityWithExtenders<FlowCode, int> entityWithExtenders,
            JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel,
            ImportContext importContext)
        {
            // A missing import context is a caller error, while a missing entity is skipped with
            // nothing resolved.
            if (importContext == null)
                throw new ArgumentNullException(nameof(importContext));

            var entity = entityWithExtenders?.Entity;
            if (entity == null)
                return;

            // Replaces the imported subcategory reference with the one the import context finds by
            // matching Code.
            entity.FlowSubcategory = importContext.ResolveEntity(entity.FlowSubcategory, f => f.Code, true);
        }
    }

    public class FlowCodeJSONExportImportConfiguration : JSONExportImportConfiguration<FlowCode>
    {
        public override void Init()
        {
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }

    #endregion

    public class FlowCodeRepository : RepositorySecured<FlowCode, int>, IFlowCodeRepository
    {
        /// <summary>
        /// Maps (account Id, bank transaction code Id) to one flow code Id, or to -1 when none is
        /// found. The cache is static, so every repository instance shares it until
        /// ClearBTC2FlowDictionary runs.
        /// </summary>
        private static readonly SimpleCache<(long, short), int> _btc2FlowCorrespondenceDict
            = new SimpleCache<(long, short), int>(nameof(FlowCodeRepository) + "#" + nameof(_btc2FlowCorrespondenceDict), useLockOnGet: true);
        /// <summary>
        /// Maps (account Id, bank transaction code Code) to the comma-separated flow codes built by
        /// GetFlowCodesById.
        /// </summary>
        private static readonly SimpleCache<(long, string), string> _btc2FlowCodesDict
            = new SimpleCache<(long, string), string>(nameof(FlowCodeRepository) + "#" + nameof(_btc2FlowCodesDict), useLockOnGet: true);

        /// <summary>
        /// The dependencies are held as Lazy values and resolved only on first access through the
        /// properties below, so constructing the repository does not create them.
        /// </summary>
        private readonly Lazy<IBtc2FlowCorrespondenceIdentificRuleRepository> _lazyBtc2FlowCorrRuleRepo;
        private readonly Lazy<IRepository<Account2Cash, long>> _lazyAcc2CashRepo;
        private readonly Lazy<IRepository<BankTransaction, long>> _lazyTransRepo;


        private IBtc2FlowCorrespondenceIdentificRuleRepository _btc2FlowCorrRuleRepo => _lazyBtc2FlowCorrRuleRepo.Value;
        private IRepository<Account2Cash, long> _acc2CashRepo => _lazyAcc2CashRepo.Value;
        private IRepository<BankTransaction, long> _transRepo => _lazyTransRepo.Value;
        public FlowCodeRepository(Lazy<IRepository<Account2Cash, long>> acc2CashRepo,
            Lazy<IBtc2FlowCorrespondenceIdentificRuleRepository> btc2FlowCorrRuleRepo,
            Lazy<IRepository<BankTransaction, long>> transRepo)
        {
            _lazyAcc2CashRepo = acc2CashRepo;
            _lazyBtc2FlowCorrRuleRepo = btc2FlowCorrRuleRepo;
            _lazyTransRepo = transRepo;
        }


        /// <summary>
        /// The first Generation row whose left side contains btcId decides the result, and its
        /// right side must hold exactly one flow code, otherwise the result is -1. For example, a
        /// row mapping btcId 7 to codes 12 and 15 yields -1, while a row mapping it to 12 alone
        /// yields 12. A missing rule also yields -1, and -1 results are cached too, so the rule is
        /// not reloaded until the cache is cleared.
        /// </summary>
        public int GetFlowCodeIdByBTC(long accountId, short btcId)
        {
            var key = (accountId, btcId);
            if (_btc2FlowCorrespondenceDict.TryGetValue(key, out var result))
            {
                return result;
            }
            result = -1;
            var acc = _acc2CashRepo.Get(accountId);
            var rule = _btc2FlowCorrRuleRepo.GetCorrespondenceRule(acc, null);
            var row = rule?
                .Correspondence
                .Correspondences
                .FirstOrDefault(t => t.LeftMap.Any(u => u.Id == btcId)
                    && t.CorrespondenceType == CorrespondenceType.Generation);
            if (row != null
                    && row.RightMap.Count == 1)
            {
                result = row.RightMap.First().Id;
            }
            _btc2FlowCorrespondenceDict.TryAdd(key, result);
            return result;
        }
        /// <summary>
        /// Returns the distinct flow codes that the account's correspondence rule links to the
        /// transaction's code, joined with ", ", such as "F01, F07". When the account has no rule,
        /// it returns an empty string without caching it, so the next call checks again. An empty
        /// list found through a rule is cached as an empty string.
        /// </summary>
        public string GetFlowCodesById(long entryId)
        {
            var entry = _transRepo.Get(entryId);
            var key = (entry.Account.Id, entry.BTC.Code);
            if (_btc2FlowCodesDict.TryGetValue(key, out var result))
                return result;

            var acc = _acc2CashRepo.Get(entry.Account.Id);
            var rule = _btc2FlowCorrRuleRepo.GetCorrespondenceRule(acc, null);
            if (rule == null)
                return string.Empty;
            // Unlike GetFlowCodeIdByBTC, this path queries the database and accepts rows marked
            // AutomaticRec as well as Generation rows.
            var codes = SelectListOfCodes(rule, entry.BTC.Id);
            result = string.Join(", ", codes);

            _btc2FlowCodesDict.TryAdd(key, result);
            return result;
        }

        /// <summary>
        /// Получить список кодов (целевые статьи) в таблице соответствий
        /// </summary>
        private static IReadOnlyList<string> SelectListOfCodes(Btc2FlowCorrespondenceIdentificRule rule, short codeId)
        {
            // Table and key column names come from entity metadata, so the query follows the
            // mapped names. The two link tables are named by adding fixed suffixes to the row
            // table name.
            var ruleMetaData = EntityMetaDataManager
                .EntityMetaData(typeof(Btc2FlowCorrespondenceIdentificRule));
            var corrMetaData = EntityMetaDataManager
                .EntityMetaData(typeof(Btc2FlowCorrespondence));
            var correspondenseRowMetaData = EntityMetaDataManager
                .EntityMetaData(typeof(Btc2FlowCorrespondenceRow));
            var codeMetaData = EntityMetaDataManager.EntityMetaData(typeof(FlowCode));
            // Joins the rule to its correspondence, then to its rows, then through each row's
            // links to bank transaction codes and to flow codes, and finally to the flow codes
            // themselves. It keeps only rows that belong to this rule, are Generation rows or
            // marked AutomaticRec, and link to codeId. DISTINCT returns a code reached through
            // several rows only once.
            var querySelect = @"SELECT DISTINCT C.CODE FROM " + ruleMetaData.TableName + " RUL " + @"
INNER JOIN " + corrMetaData.TableName + " COR ON RUL." + corrMetaData.PKName + @" = COR." + corrMetaData.PKName + @"
INNER JOIN " + correspondenseRowMetaData.TableName + " CROW ON CROW." + corrMetaData.PKName + @" = COR." + corrMetaData.PKName + @"
INNER JOIN " + correspondenseRowMetaData.TableName + "_2_BNKSTTP TP ON TP." + correspondenseRowMetaData.PKName + @" = CROW." + correspondenseRowMetaData.PKName + @"
INNER JOIN " + correspondenseRowMetaData.TableName + "_2_FLOWCDS CODES ON CODES." + correspondenseRowMetaData.PKName + @" = CROW." + correspondenseRowMetaData.PKName + @"
INNER JOIN " + codeMetaData.TableName + " C ON C." + codeMetaData.PKName + @" = CODES." + codeMetaData.PKName + @"
WHERE RUL." + ruleMetaData.PKName + @" = " + rule.Id.ToStringInvariant() + " AND (CROW.CORRESPONDENCETYPE = " + CorrespondenceType.Generation.ToStringEnumVal() +
                @" OR CROW.APPLICABLEINREC = " + CorrespondenceApplicabilityRec.AutomaticRec.ToStringEnumVal() + @")
AND TP.BNKSTTP_ID = " + codeId.ToStringInvariant() + @"
";
            var q = IocContainer.Get<ISessionHelper>().CreateCommand(querySelect);

            var resultList = new List<string>();
            using (var dr = q.ExecuteReader())
            {
                while (dr.Read())
                {
                    var code = dr.GetString(0);
                    resultList.Add(code);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Empties both static caches. Results derived from correspondence rules that change
        /// elsewhere stay cached until this runs.
        /// </summary>
        public void ClearBTC2FlowDictionary()
        {
            _btc2FlowCorrespondenceDict.Clear();
            _btc2FlowCodesDict.Clear();
        }

        protected override FlowCode SaveOrUpdateImpl(FlowCode entity)
        {
            // The finally block clears the caches even when the save throws, so lookups reread the
            // rules after any attempted change.
            try
            {
                return base.SaveOrUpdateImpl(entity);
            }
            finally
            {
                ClearBTC2FlowDictionary();
            }
        }

        protected override void DoDelete(FlowCode entity)
        {
            // As with saving, the caches are cleared whether or not the delete succeeds.
            try
            {
                base.DoDelete(entity);
            }
            finally
            {
                ClearBTC2FlowDictionary();
            }
        }
    }
}
