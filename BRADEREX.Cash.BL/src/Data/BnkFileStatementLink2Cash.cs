/*
 * Extends a bank file statement with its cash import outcome: state, a referenced account id, run,
 * timestamps, and a set of import errors. AddError stores raw error text as child rows, and
 * GetErrors exposes them. The NHibernate map puts links and errors in separate tables and
 * registers the link for auditing.
 */
using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL.BankArea;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    ////////////////////////////////////////////////////////////////////////////////

    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BnkFileStatementLink2Cash", typeof(SR))]
    [ClassId("D867683F-0982-4622-979D-9AD73D33E44A")]
    [LookupEntity(false)]
    [EntityCategory(typeof(ImpExpCategoryCash), EntityUsage.None, order: 100)]
    // 100 is order in nhib map
    public class BnkFileStatementLink2Cash : EntityExtender<BnkFileStatement, long>, IFileStatementLink
    {
        /// <summary>
        /// Import state of the whole statement, separate from the per-entry states.
        /// </summary>
        public virtual FileStatementImportState State { get; set; }

        /// <summary>
        /// Holds the account as a plain long id, not as a mapped entity reference.
        /// </summary>
        public virtual long AccountRef { get; set; }

        public virtual OperationRegistry Run { get; set; }

        public virtual DateTime CreationDateTime { get; set; }

        public virtual DateTime ModificationDateTime { get; set; }

        #region ImportErrors Member

        /// <summary>
        /// Backing set and wrapper for ImportErrors.
        /// </summary>
        ISet<BnkFileStatementLink2CashImportError> _importErrors;
        EventedSetWrapper<BnkFileStatementLink2CashImportError> _wrappedImportErrors;

        public virtual ISet<BnkFileStatementLink2CashImportError> ImportErrors
        {
            get
            {
                // The master-detail relation is configured on read, as with the entry-level link.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<BnkFileStatementLink2CashImportError, long, BnkFileStatementLink2Cash>(ref _importErrors, ref _wrappedImportErrors, this);
            }
            set
            {
                // Assigning a new set goes through SetContainer with both backing fields rather
                // than being stored directly.
                EventedCollectionExtensions.SetContainer(ref _importErrors, ref _wrappedImportErrors, value, this);
            }
        }

        #endregion ImportErrors Member

        /// <summary>
        /// Removes every error recorded for this statement.
        /// </summary>
        public virtual void ClearErrors()
        {
            ImportErrors.Clear();
        }

        public virtual void AddError(IImportError error)
        {
            if (error == null)
                throw new ArgumentNullException(nameof(error));
            // Copies the level and the raw, unlocalized description and property name into a new
            // error row owned by this link.
            ImportErrors.Add(new BnkFileStatementLink2CashImportError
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

    public class BnkFileStatementLink2CashRightDef : RepositoryFunctionalRightDef<BnkFileStatementLink2Cash, long, RepositorySecured<BnkFileStatementLink2Cash, long>, BnkFileStatementRights>
    {
    }

    ////////////////////////////////////////////////////////////////////////////////

    public class BnkFileStatementLink2CashNhibMap : EntityExtenderNhibMap<BnkFileStatementLink2Cash, BnkFileStatement, long>
    {
        public BnkFileStatementLink2CashNhibMap()
        {
            // Link rows go in BNKFLSTLNK and their errors in BNKFLSTLNK_ERRS.
            this.TableName("BNKFLSTLNK");
            this.TableName<BnkFileStatementLink2Cash, ISet<BnkFileStatementLink2CashImportError>>(t => t.ImportErrors, "BNKFLSTLNK_ERRS");
            // Registers the statement link for auditing.
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkFileStatementLink2Cash), true);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////

    [DisplayResource(typeof(SR))]
    [ClassId("1F894CD5-3554-484A-930B-CFA0DED4AB15")]
    public class BnkFileStatementLink2CashImportError : ImportError<BnkFileStatementLink2Cash>
    {
    }

    ////////////////////////////////////////////////////////////////////////////////
}
