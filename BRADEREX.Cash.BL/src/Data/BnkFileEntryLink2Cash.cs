/*
 * Extends a bank file statement entry with its cash import outcome: an import state, run,
 * timestamps, the BankTransaction it produced, and a set of import errors. Errors enter through
 * AddError, which copies the raw description, property name and level into child rows stored in
 * their own table. The NHibernate maps register the link and its errors for auditing and cap the
 * error text columns. A calculated-field config shows the stored error text localized, falling
 * back to the raw text.
 */
using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL.BankArea;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    ////////////////////////////////////////////////////////////////////////////////

    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BnkFileEntryLink2Cash", typeof(SR))]
    [ClassId("30E9000A-8448-47A3-A8B4-E536B013DD53")]
    [LookupEntity(false)]
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible, false, 21)]
    // 21 is order in nhib map
    public class BnkFileEntryLink2Cash : EntityExtender<BnkFileStatementEntry, long>, IFileEntryLink<BankTransaction>
    {
        /// <summary>
        /// Import state of this file entry.
        /// </summary>
        public virtual FileEntryImportState State { get; set; }

        public virtual OperationRegistry Run { get; set; }

        public virtual DateTime CreationDateTime { get; set; }
        public virtual DateTime ModificationDateTime { get; set; }

        /// <summary>
        /// The bank transaction created from this file entry.
        /// </summary>
        public virtual BankTransaction ImportedEntry { get; set; }

        #region ImportErrors Member

        /// <summary>
        /// Backing set for ImportErrors, used together with the wrapper below.
        /// </summary>
        ISet<BnkFileEntryLink2CashImportError> _importErrors;
        EventedSetWrapper<BnkFileEntryLink2CashImportError> _wrappedImportErrors;

        public virtual ISet<BnkFileEntryLink2CashImportError> ImportErrors
        {
            get
            {
                // The master-detail relation is configured through both backing fields on read.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<BnkFileEntryLink2CashImportError, long, BnkFileEntryLink2Cash>(ref _importErrors, ref _wrappedImportErrors, this);
            }
            set
            {
                // Assigning a new set goes through SetContainer with both backing fields rather
                // than being stored directly.
                EventedCollectionExtensions.SetContainer(ref _importErrors, ref _wrappedImportErrors, value, this);
            }
        }

        #endregion //ImportErrors Member

        /// <summary>
        /// Removes every error recorded for this entry.
        /// </summary>
        public virtual void ClearErrors()
        {
            ImportErrors.Clear();
        }

        public virtual void AddError(IImportError error)
        {
            if (error == null)
                throw new ArgumentNullException(nameof(error));
            // Stores the raw, unlocalized description and property name. Localization happens only
            // at display time in the calc config.
            ImportErrors.Add(new BnkFileEntryLink2CashImportError
            {
                Level = error.Level,
                Description = error.GetRawDescription(),
                PropertyName = error.GetRawPropertyName()
            });
        }

        /// <summary>
        /// Returns the live error set typed as IImportError.
        /// </summary>
        public virtual IEnumerable<IImportError> GetErrors()
        {
            return ImportErrors;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////

    public class BnkFileEntryLink2CashRightDef : RepositoryFunctionalRightDef<BnkFileEntryLink2Cash, long, RepositorySecured<BnkFileEntryLink2Cash, long>, BnkFileStatementRights>
    {
    }

    ////////////////////////////////////////////////////////////////////////////////

    public class BnkFileEntryLink2CashNhibMap : EntityExtenderNhibMap<BnkFileEntryLink2Cash, BnkFileStatementEntry, long>
    {
        public BnkFileEntryLink2CashNhibMap()
        {
            // Link rows go in BNKFLENTLNK and their errors in BNKFLENTLNK_ERRS.
            this.TableName("BNKFLENTLNK");
            this.TableName<BnkFileEntryLink2Cash, ISet<BnkFileEntryLink2CashImportError>>(t => t.ImportErrors, "BNKFLENTLNK_ERRS");
            // Registers the link for auditing.
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkFileEntryLink2Cash), true);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////

    [DisplayResource(typeof(SR))]
    [ClassId("819E3F0E-2DB9-4321-8F42-80B42D7CDFD2")]
    public class BnkFileEntryLink2CashImportError : ImportError<BnkFileEntryLink2Cash>
    {
    }

    ////////////////////////////////////////////////////////////////////////////////

    public class BnkFileEntryLink2CashImportErrorNhibMap : ClassMapping<BnkFileEntryLink2CashImportError>
    {
        public BnkFileEntryLink2CashImportErrorNhibMap()
        {
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkFileEntryLink2CashImportError), true);
            //Map the text to a 8000 char nvarchar. Big enough for our use.
            this.Property(ie => ie.Description, map => { map.Length(8000); });
            // PropertyName gets the same 8000 length as Description.
            this.Property(ie => ie.PropertyName, map => { map.Length(8000); });
        }
    }

    ////////////////////////////////////////////////////////////////////////////////

    public class BnkFileEntryLink2CashImportErrorCalcConfig : BaseCalcFieldsConfig<BnkFileEntryLink2CashImportError, long, object>
    {
        /// <summary>
        /// Cached column list, built on the first read of AllConfigs.
        /// </summary>
        IEnumerable<IEntityViewColumnConfig> _allConfigs;

        public IEntityViewColumnConfig Description { get; private set; }
        public IEntityViewColumnConfig PropertyName { get; private set; }

        public BnkFileEntryLink2CashImportErrorCalcConfig()
        {
            // Both column configs are created here, so AllConfigs never caches nulls.
            InitFields();
        }

        private void InitFields()

        {
            // DescriptionDisplay column: shows the stored description after trying to localize it,
            // and is sortable.
            Description = CalculatedColumnConfig<BnkFileEntryLink2CashImportError, long, object>.Create(
                    new[] { new SubPropertyConfig<BnkFileEntryLink2CashImportError>(t => t.Description, true) },
                    (p, _) =>
                    {
                        // A value that is not a string becomes null here before localization is
                        // tried.
                        var s = p[0] as string;
                        try
                        {
                            return LocalizationHelper.CalculatedLocalizedString.TryLocalize(s);
                        }
                        catch (Exception)
                        {
                            // Any exception from localization shows the raw stored text instead.
                            return s;
                        }
                    },
                    "DescriptionDisplay",
                    SR.Description,
                    typeof(string),
                    null,
                    null,
                    null,
                    0,
                    false,
                    false,
                    0)
                .SetIsSortable();
            // PropertyNameDisplay column: same localization and fallback as Description, but the
            // result is wrapped as a JSON value.
            PropertyName = CalculatedColumnConfig<BnkFileEntryLink2CashImportError, long, object>.Create(
                    new[] { new SubPropertyConfig<BnkFileEntryLink2CashImportError>(t => t.PropertyName, true) },
                    (p, _) =>
                    {
                        var s = p[0] as string;
                        string localized;
                        try
                        {
                            localized = LocalizationHelper.CalculatedLocalizedString.TryLocalize(s);
                        }
                        catch
                        {
                            localized = s;
                        }
                        // The localized text is passed both as the value and as its only
                        // parameter.
                        return EntityViewParameters.GetJsonValue(localized, new[] { localized });
                    },
                    "PropertyNameDisplay",
                    SR.PropertyName,
                    typeof(string),
                    null,
                    null,
                    null,
                    0,
                    false,
                    false,
                    0)
                .SetIsSortable();
        }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs
        {
            // The list is built once, in the order Description then PropertyName, and reused on
            // later reads.
            get => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
            {
                Description,
                PropertyName
            });
        }
    }
}
