/*
 * Defines the bank correspondence history entity and the classes that plug it into the framework:
 * a full-text field container, CRUD rights, a repository right definition, an NHibernate mapping
 * and a validator. The entity holds reference data (company, branch, account, main contact,
 * correspondence type), a closed flag and two child sets: attached files and correspondence items.
 * Each child set goes through EventedCollectionExtensions, which keeps a raw backing set and an
 * evented wrapper per collection. Validation requires a unique, non-empty code, a valid company
 * and at least one valid letter.
 */
namespace BRADEREX.AccAuthorization.BL.Correspondence
{
    using System.Collections.Generic;
    using System.Linq.Expressions;

    using NHibernate.Mapping.ByCode.Conformist;

    using MiroLin.BL;
    using MiroLin.BL.EntityConfiguration.Attributes;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Validation;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.FullText;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;

    using BRADEREX.AccAuthorization.BL.Modularity;
    using BRADEREX.AccAuthorization.BL.Setup;
    using BRADEREX.GeneralSetup.BL;

    using Newtonsoft.Json;

    using SR = BRADEREX.AccAuthorization.BL.SR;

    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BankCorrespondenceHistory", typeof(SR))]
    [ClassId("AED22A95-6F79-4A97-B2F9-CF08ADA5948D")]
    [EntityCategory(typeof(ManagementCategoryAuth), EntityUsage.AllPossible, false, 30)]
    public class BankCorrespondenceHistory : EntityVersioned<int>, IEntityWithAttachments<BankCorrespondenceFileStore>
    {
        [ExcludePropertyFromBatchUpdate]
        public virtual string Code { get; set; }

        public virtual string Description { get; set; }

        public virtual Company Company { get; set; }

        public virtual BankBranch Branch { get; set; }

        public virtual Account Account { get; set; }

        public virtual BankBranchContact MainContact { get; set; }
        
        public virtual CorrespondenceType CorrespondenceType { get; set; }

        public virtual bool Closed { get; set; }

        private ISet<BankCorrespondenceFileStore> _files;

        private EventedSetWrapper<BankCorrespondenceFileStore> _wrappedFiles;

        /// <summary>
        /// The getter builds or returns the evented wrapper over _files, passing this history as
        /// the master. The setter replaces the backing set through SetContainer. JsonIgnore keeps
        /// the files out of Newtonsoft.Json output.
        /// </summary>
        [JsonIgnore]
        public virtual ISet<BankCorrespondenceFileStore> Files
        {
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<BankCorrespondenceFileStore, long, BankCorrespondenceHistory>(ref _files, ref _wrappedFiles, this);
            set => EventedCollectionExtensions.SetContainer(ref _files, ref _wrappedFiles, value, this);
        }

        private ISet<CorrespondenceItem> _letters;

        private EventedSetWrapper<CorrespondenceItem> _wrappedLetters;

        /// <summary>
        /// Uses the same pattern as Files, except that the items have an int key and this set is
        /// not excluded from JSON.
        /// </summary>
        public virtual ISet<CorrespondenceItem> Letters
        {
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<CorrespondenceItem, int, BankCorrespondenceHistory>(ref _letters, ref _wrappedLetters, this);
            set => EventedCollectionExtensions.SetContainer(ref _letters, ref _wrappedLetters, value, this);
        }
    }
    
    public class BankCorrespondenceHistoryFTFields : FullTextFieldsContainer<BankCorrespondenceHistory>
    {
    }
    [ClassId("70DEBF64-5D2E-41D0-B698-A798E913B146")]
    public class BankCorrespondenceHistoryRights : CrudRights<BankCorrespondenceHistory>
    {
        public override string NodeName => SR.BankCorrespondenceHistory;
    }
    public class BankCorrespondenceHistoryRightDef : RepositoryFunctionalRightDef<BankCorrespondenceHistory, int, IRepositoryExtended<BankCorrespondenceHistory, int>, BankCorrespondenceHistoryRights>
    {
    }
    public class BankCorrespondenceHistoryNhibMap : ClassMapping<BankCorrespondenceHistory>
    {
        public BankCorrespondenceHistoryNhibMap()
        {   
            this.TableName("CORRHST");
            // The Letters collection is mapped to its own table, CORRHST_CORR, apart from the
            // CORRHST table of the entity.
            this.TableName(x => x.Letters, "CORRHST_CORR");
        }
    }
    public class BankCorrespondenceHistoryValidator : ValidationDefEx<BankCorrespondenceHistory>
    {
        public BankCorrespondenceHistoryValidator()
        {
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Code).NotNullableAndNotEmpty();
            Define(x => x.Company).NotNullable().And.IsValid();
            // An empty Letters set fails validation, and each item in it must itself pass
            // validation.
            Define(x => x.Letters).NotEmpty().And.HasValidElements();
        }
    }
}
