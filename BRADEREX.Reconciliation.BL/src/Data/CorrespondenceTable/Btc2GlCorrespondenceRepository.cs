/*
 * Resolves the GL type codes that an account's correspondence rule maps to a bank statement
 * entry's statement type, and returns them joined with commas. GetGlTypesById loads the entry and
 * its account through lazily resolved repositories and asks the rule repository for the
 * manual-reconciliation rule. SelectListOfTypes then runs a raw SQL query for that rule and type.
 * Results sit in a static cache shared by every instance, and saving or deleting a correspondence
 * through this repository empties the whole cache.
 */
using System;
using System.Collections.Generic;
using System.Data;

using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;

using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    public class Btc2GlCorrespondenceRepository : RepositoryExtended<Btc2GlCorrespondence, long>, IBtc2GlCorrespondenceRepository
    {
        /// <summary>
        /// Each repository is held in a Lazy and read through a property, so it is resolved on
        /// first access rather than when this repository is constructed.
        /// </summary>
        private readonly Lazy<IBtc2GlCorrespondenceIdentificRuleRepository> _lazyBtc2GlCorrRuleRepo;
        private IBtc2GlCorrespondenceIdentificRuleRepository _btc2GlCorrRuleRepo => _lazyBtc2GlCorrRuleRepo.Value;

        private readonly Lazy<IRepository<Account2Rec, long>> _lazyAcc2RecRepo;
        private IRepository<Account2Rec, long> _acc2RecRepo => _lazyAcc2RecRepo.Value;

        private readonly Lazy<IRepository<BnkStatement, long>> _lazyStmtRepo;
        private IRepository<BnkStatement, long> _stmtRepo => _lazyStmtRepo.Value;

        public Btc2GlCorrespondenceRepository(Lazy<IRepository<Account2Rec, long>> acc2RecRepo
            , Lazy<IBtc2GlCorrespondenceIdentificRuleRepository> btc2GlCorrRuleRepo
            , Lazy<IRepository<BnkStatement, long>> stmtRepo)
        {
            _lazyAcc2RecRepo = acc2RecRepo;
            _lazyBtc2GlCorrRuleRepo = btc2GlCorrRuleRepo;
            _lazyStmtRepo = stmtRepo;
        }

        /// <summary>
        /// A cache hit returns at once; otherwise the rule is looked up and queried, so two
        /// matching codes X and Y come back as "X, Y".
        /// </summary>
        public string GetGlTypesById(long entryId)
        {
            var entry = _stmtRepo.Get(entryId, EagerLoadingMode.None);
            // The cache key uses the statement type Code while the query below filters on its Id,
            // so both must identify the same type.
            var key = (entry.Account.Id, entry.StatementTp.Code);
            if (_btc2GlTypesDict.TryGetValue(key, out var types))
            {
                return types;
            }

            var acc = _acc2RecRepo.Get(entry.Account.Id, EagerLoadingMode.None);
            var rule = _btc2GlCorrRuleRepo.GetCorrespondenceRule(acc, isForManualRcn: true);
            // This empty result is not cached, so an account with no rule repeats the account and
            // rule lookups on every call.
            if (rule == null)
            {
                return string.Empty;
            }

            // A rule with no matching rows gives an empty list, and String.Join turns it into an
            // empty string that is cached like any other result.
            var typesLst = SelectListOfTypes(rule, entry.StatementTp.Id);
            var typesStr = String.Join(", ", typesLst);
            // The computed string is returned whether or not TryAdd stored it.
            _btc2GlTypesDict.TryAdd(key, typesStr);
            return typesStr;
        }

        /// <summary>
        /// Static, so every repository instance shares one cache keyed by account id and statement
        /// type code.
        /// </summary>
        private static readonly SimpleCache<(long accId, string codeId), string> _btc2GlTypesDict 
            = new SimpleCache<(long, string), string>($"{nameof(Btc2GlCorrespondenceRepository)}#_btc2GlTypesDict", true);

        /// <summary>
        /// The query joins the rule to its correspondence by the correspondence key, then to the
        /// correspondence rows, then to two link tables per row, one for bank statement types and
        /// one for GL types, and finally to the GL type table, keeping the distinct codes.
        /// </summary>
        private static IReadOnlyList<string> SelectListOfTypes(Btc2GlCorrespondenceIdentificRule rule, short codeId)
        {

            var ruleProps = EntityMetaDataManager.EntityMetaData(typeof(Btc2GlCorrespondenceIdentificRule));
            var currencyCorTableProps = EntityMetaDataManager.EntityMetaData(typeof(Btc2GlCorrespondence));
            var currencyCorRowTableProps = EntityMetaDataManager.EntityMetaData(typeof(Btc2GlCorrespondenceRow));
            var currencyPropertyHolderTableProps = EntityMetaDataManager.EntityMetaData(typeof(GlType));

            // Table and key column names come from entity metadata; each link table name is the
            // row table name plus "_2_" and a suffix. With no ORDER BY, the codes arrive in
            // whatever order the database returns them.
            var query = @"SELECT DISTINCT C.CODE FROM " + ruleProps.TableName + @" RUL 
INNER JOIN " + currencyCorTableProps.TableName + @" COR ON RUL." + currencyCorTableProps.PKName + @" = COR." + currencyCorTableProps.PKName + @"
INNER JOIN " + currencyCorRowTableProps.TableName + @" CROW ON CROW." + currencyCorTableProps.PKName + @" = COR." + currencyCorTableProps.PKName + @"
INNER JOIN " + currencyCorRowTableProps.TableName + "_2_" + "BNKSTTP" +  @" TP ON TP." + currencyCorRowTableProps.PKName + @" = CROW." + currencyCorRowTableProps.PKName + @"
INNER JOIN " + currencyCorRowTableProps.TableName + "_2_" + "GLSTTP" + @" CODES ON CODES." + currencyCorRowTableProps.PKName + @" = CROW." + currencyCorRowTableProps.PKName + @"
INNER JOIN " + currencyPropertyHolderTableProps.TableName + @" C ON C." + currencyPropertyHolderTableProps.PKName + @" = CODES." + currencyPropertyHolderTableProps.PKName + @"
WHERE RUL." + ruleProps.PKName + @" = " + rule.Id.ToStringInvariant() + @" AND TP.BNKSTTP_ID = " + codeId.ToStringInvariant() + @"
";

            var databaseCommand = IocContainer.Get<ISessionHelper>().CreateCommand(query);
            var list = new List<string>();

            // The using block disposes the reader even if reading a row throws.
            using (var dr = databaseCommand.ExecuteReader())
            {
                while (dr.Read())
                {
                    var typeCode = dr.GetString(0);
                    list.Add(typeCode);
                }
            }

            return list;
        }

        /// <summary>
        /// Drops every cached entry for all accounts, not only the ones the changed correspondence
        /// affects.
        /// </summary>
        public void ClearBTC2GlDictionary()
        {
            _btc2GlTypesDict.Clear();
        }

        /// <summary>
        /// The finally block clears the cache even when the save throws, so no entry computed
        /// before the change is served afterwards.
        /// </summary>
        protected override Btc2GlCorrespondence SaveOrUpdateImpl(Btc2GlCorrespondence entity)
        {
            try
            {
                return base.SaveOrUpdateImpl(entity);
            }
            finally
            {
                ClearBTC2GlDictionary();
            }
        }

        /// <summary>
        /// Like the save path, the cache is cleared whether or not the delete succeeds.
        /// </summary>
        protected override void DoDelete(Btc2GlCorrespondence entity)
        {
            try
            {
                base.DoDelete(entity);
            }
            finally
            {
                ClearBTC2GlDictionary();
            }
        }
    }
}
