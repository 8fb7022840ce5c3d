/*
 * Imports counterparty accounts whose owning counterparty is found or created through an
 * account-identifier lookup. Before each record is read, the account gets a fresh counterparty
 * template as its owner, and the owner-code path is excluded from reference handling. Once a
 * record is ready for import, the account and its owner are evicted from the session. Account and
 * owner values are then packed into a dictionary keyed by the lookup's field names and passed to
 * BankAccountIdentifierCPLookupWithCTPCreation, whose result either replaces the imported entity
 * or rejects the record.
 */
using static MiroLin.Tech.BL.ExportImport.EngineConfigurator;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.BL;
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class CounterPartyAccountWithCTPImportHelper : ImportHelperBase<CounterPartyAccount>
    {
        public override string Description => SR.CTPAccWithCTPImport;

        public override bool IsDefault => false;

        public override void BeforeEntityImport(IEntityWithExtenders<CounterPartyAccount> entity)
        {
            base.BeforeEntityImport(entity);
            if (entity?.Entity != null)
            {
                // Gives each incoming account a new CounterParty template, so owner fields read
                // from the file have an object to land on before the lookup runs.
                entity.Entity.AccOwner = IocContainer.Get<IRepository<CounterParty, int>>().CreateNewTemplate();
            }
        }

        /// <summary>
        /// Builds a new list on every access, holding only the AccOwner.Code path.
        /// </summary>
        private static IEnumerable<PropertyPathInfo> _refPropsToIgnore {
            get
            {
                List<PropertyPathInfo> toRet = new List<PropertyPathInfo>();
                toRet.Add(PropertyPathInfo.New<CounterPartyAccount>(c => c.AccOwner.Code));
                return toRet;
            }
        }

        public override IEnumerable<PropertyPathInfo> RefPropsToIgnore => _refPropsToIgnore;

        public override void AfterEntityImport(StructImportMetadataContainer importContainer, StructImportContext importContext)
        {
            // Returns null when the file gave no value for the path, which lets the ?? operators
            // below fall back to the value already on the entity.
            object TryGetValue(Dictionary<string, string> dic, System.Linq.Expressions.Expression<Func<CounterPartyAccount, object>> keyExpr)
            {
                var key = new PropertyPathInfo(keyExpr);
                if (!dic.ContainsKey(key))
                {
                    return null;
                }
                return dic[key];
            }
            // Records with any other result skip the lookup and go straight to the base handling.
            if (importContainer?.ImportResult == StructImportResult.ReadyForImport)
            {

                var cpAccount = importContainer.ImportedEntityWithExtenders.MasterEntity as CounterPartyAccount;
                var lookup = new BankAccountIdentifierCPLookupWithCTPCreation();
                // Counts up through GeneratedFields, so the order of the ++i assignments must
                // match the lookup's field order: 0 currency, 1 owner code, 2 non-resident, 3
                // owner description, 4 country, 5 notes, 6 branch code, 7 branch country, 8
                // account description.
                int i = 0;
                var procDic = new Dictionary<string, object>();

                IocContainer.Get<ISessionHelper>().Evict(cpAccount.AccOwner); //избавиться от утечки сырых данных из CTPImport
                IocContainer.Get<ISessionHelper>().Evict(cpAccount); //избавиться от утечки сырых данных из CounterPartyAccountImport
                procDic[lookup.UsedEntityFields[0].Name] = cpAccount.AccountIdValue;
                procDic[lookup.GeneratedFields[i].Name] = 
                    TryGetValue(importContainer.FieldValues, e => e.Currency.Id) ??
                    cpAccount.Currency?.Id;
                procDic[lookup.GeneratedFields[++i].Name] =
                    TryGetValue(importContainer.FieldValues, e => e.AccOwner.Code) ??
                    cpAccount.AccOwner?.Code;
                // A file value that is missing or not parsable as a boolean, such as "yes", falls
                // back to the owner's NonResident, which may itself be null.
                procDic[lookup.GeneratedFields[++i].Name] =
                    (bool?)(bool.TryParse(TryGetValue(importContainer.FieldValues, e => e.AccOwner.NonResident)?.ToString(), out bool x) ? x : cpAccount.AccOwner?.NonResident);
                procDic[lookup.GeneratedFields[++i].Name] =
                    TryGetValue(importContainer.FieldValues, e => e.AccOwner.Description) ??
                    cpAccount.AccOwner?.Description;
                procDic[lookup.GeneratedFields[++i].Name] =
                    TryGetValue(importContainer.FieldValues, e => e.AccOwner.Country.Id) ??
                    cpAccount.AccOwner?.Country?.Id;
                procDic[lookup.GeneratedFields[++i].Name] =
                    TryGetValue(importContainer.FieldValues, e => e.AccOwner.Notes) ??
                    cpAccount.AccOwner?.Notes;
                procDic[lookup.GeneratedFields[++i].Name] = cpAccount.BranchCode;
                procDic[lookup.GeneratedFields[++i].Name] = cpAccount.BranchCountry?.Id;
                procDic[lookup.GeneratedFields[++i].Name] = cpAccount.Description;

                // A null result or a result without an Owner rejects the record, copying the
                // lookup's errors into the container.
                if (lookup.GetProcessedValue(
                    procDic,
                    AccountIdLookupConsts.Parameters.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.DefaultValue),
                    new PropertyPathInfo(typeof(CounterPartyAccount)),
                    cpAccount,
                    out var errors)?.Owner == null)
                {
                    foreach (var err in errors)
                        importContainer.Errors.Add(err);
                    importContainer.ImportResult = StructImportResult.Rejected;
                    return;
                }

                // Runs the lookup a second time with the same inputs and keeps the Owner of its
                // result as the master entity; errors from this call are not copied.
                importContainer.ImportedEntityWithExtenders.MasterEntity = (IEntity)lookup.GetProcessedValue(
                    procDic,
                    AccountIdLookupConsts.Parameters.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.DefaultValue),
                    new PropertyPathInfo(typeof(CounterPartyAccount)),
                    cpAccount,
                    out errors)?.Owner;
            }
            // Reached on every path except the lookup rejection above, which returns early.
            base.AfterEntityImport(importContainer, importContext);
        }
    }
}
