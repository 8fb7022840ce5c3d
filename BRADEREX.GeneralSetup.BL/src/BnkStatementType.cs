/*
 * Defines the bank statement type lookup entity, keyed by short, with its full-text container,
 * rights, NHibernate map, validation, configuration, editability and UDF types. Code identifies
 * each type and must be present and unique. Direction classifies it, and
 * BnkUndefinedStatementSettingType uses that to offer only the statement types whose Direction is
 * Undefined as choices for a drop-down setting.
 */
using System.Linq;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using NHibernate.Criterion;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.FullText;
using MiroLin.BL.EntityUsage;
using NHibernate.Linq;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.GeneralSetup.BL
{
    #region BnkStatementType
    [DisplayResource(typeof(SR))]   // localization resource class
    [DisplayEntityName("BnkStatementType", typeof(SR))]  // key in localization resource class
    [ClassId("09119588-43D5-436C-833D-865F815C6381")]
    [LookupEntity()]
    [EntityCategory(typeof(BnkDataCategoryStp), EntityUsage.AllPossible)]
    public class BnkStatementType: EntityVersioned<short>, IEnumDirection, IDirectionConverter<DefaultDirectionConverter>, IHasPredefinedDescription
    {
        public const string SYSTECH_TYPE_CODE = "SYSTECH";

        // auto properties are not required to have documentation, but you can setup additional description in data configuration file in the xml element called description

        #region GroupBase implemenation

        /// <summary> code of entity </summary>
        public virtual string Code { get; set; }

        /// <summary>
        /// This is the filter BnkUndefinedStatementSettingType applies when building its list of
        /// choices.
        /// </summary>
        public virtual TrxDirection Direction { get; set; }

        #endregion


         /// <summary> description which describes what is instantiated </summary>
        public virtual string Description { get; set; }

        /// <summary> notes of instatiated item </summary>
        public virtual string Notes { get; set; }
        /// <summary>
        /// Together with Description this implements IHasPredefinedDescription.
        /// </summary>
        public virtual bool IsPredefined { get; set; }
    }
    #endregion

    #region FullTextSearch

    public class BnkStatementTypeFTFields : FullTextFieldsContainer<BnkStatementType>
    {
    }
    #endregion FullTextSearch

    #region Security

    [ClassId("D383E9E6-9179-4106-B1CD-BF260421C76F")]
    public class BnkStatementTypeRights : CrudRights<BnkStatementType>
    {
        /// <summary> Name of tree node . Hint: use SR </summary>
        public override string NodeName { get { return SR.BnkStatementType; } }
    }

    public class BnkStatementTypeRightDef : RepositoryFunctionalRightDef<BnkStatementType, short, IRepositoryExtended<BnkStatementType, short>, BnkStatementTypeRights>
    {
    }
    #endregion Security

    #region NHibernate

    public class BnkStatementTypeNhibMap : ClassMapping<BnkStatementType>
    {
        public BnkStatementTypeNhibMap() : base()
        {
            this.TableName("BNKSTTP");

            // Entities of this table are kept in the NHibernate second-level cache with read-write
            // usage.
            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }
    #endregion

    #region Validation

    public class BnkStatementTypeValidator : ValidationDefEx<BnkStatementType>
    {
        public BnkStatementTypeValidator()
        {
            Define(x => x.Code).NotNullableAndNotEmpty();
            // Besides being required, Code must be unique among statement types, so two types may
            // not share a code.
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Description).NotNullableAndNotEmpty();
        }
    }
    #endregion

    #region Configuration

    public class BnkStatementTypeConfiguration : EntityConfiguration<BnkStatementType>
    {
        protected override void Initialize()
        {
            // Code is excluded from batch update, so batch edits leave the unique Code of each
            // type untouched.
            Define(c => c.Code).SetExcludeFromBatchUpdate();
        }
    }
    #endregion

    #region Editability
    public class BnkStatementTypeEditability : BaseWithPredefinedDescrEditability<BnkStatementType>
    {
    }
    #endregion

    #region EntityUDF
    [ClassId("492984F4-D9C1-4B2D-8704-114D4FD9AD00")]
    public class BnkStatementTypeUDF : EntityUDF<BnkStatementType, short>
    {
    }

    public class BnkStatementTypeUDFNhibMap : EntityUDFNhibMap<BnkStatementTypeUDF, BnkStatementType, short>
    {
    }

    public class BnkStatementTypeUDFValidator : EntityUDFValidator<BnkStatementTypeUDF, BnkStatementType, short>
    {
    }
    #endregion EntityUDF

    #region BnkUndefinedStatementSettingType
    public class BnkUndefinedStatementSettingType : MiroLin.Tech.BL.Settings.BaseDropDownListSettingType<BnkStatementType>
    {
        /// <summary>
        /// Value and Text both return the selected item's Code, and both are null when no item is
        /// set.
        /// </summary>
        public override string Value
        {
            get
            {
                return Item?.Code;
            }
        }

        public override string Text
        {
            get
            {
                return Item?.Code;
            }
        }

        /// <summary>
        /// Holds the choice list after the first read; it stays null until AllPossibleValues is
        /// first called.
        /// </summary>
        private System.Collections.IEnumerable _allPossibleValues;
        public override System.Collections.IEnumerable AllPossibleValues
        {
            get
            {
                // Queries once per setting instance, taking only the types with Direction
                // Undefined and projecting them to anonymous Value/Text pairs that both hold Code.
                // An empty result is still a non-null list, so it is cached too. An instance that
                // has already loaded its list does not see types added later.
                return _allPossibleValues ?? (_allPossibleValues = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.Where(x => x.Direction == TrxDirection.Undefined)
                                                                                                                                    .Select(b => new { Value = b.Code, Text = b.Code })
                                                                                                                                    .ToList());
            }
        }

        /// <summary>
        /// The item passed in is the selected value that Value and Text read from.
        /// </summary>
        public BnkUndefinedStatementSettingType(BnkStatementType item) : base(item)
        {
        }
    }
    #endregion BnkUndefinedStatementSettingType
}
