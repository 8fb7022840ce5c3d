/*
 * Defines the signature type setup entity, which has a short key, a code, a description, notes and
 * a reference to a SignatureGroup. Alongside it are its table mapping with read-write caching, its
 * validation, its batch-update configuration, its rights node, a full-text container and a
 * repository rights definition. The companion types mirror SignatureGroup's. They differ in the
 * extra Notes and Group properties, a required Description and a batch-update exclusion set on a
 * single property rather than the whole entity.
 */
using System.Diagnostics.CodeAnalysis;
using BRADEREX.AccAuthorization.BL.Modularity;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Setup
{
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("SignatureType", typeof(SR))]
    [ClassId("E7452BD7-49B5-40F5-99DC-C8F6E98CBB65")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryAuth), EntityUsage.AllPossible, false, 41)]
    public class SignatureType : EntityVersioned<short>
    {
        public virtual string Code { get; set; }

        public virtual string Description { get; set; }

        public virtual string Notes { get; set; }

        /// <summary>
        /// The validator below sets no rule on Group, unlike Code and Description.
        /// </summary>
        public virtual SignatureGroup Group { get; set; }
    }

    public class SignatureTypeNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<SignatureType>
    {
        public SignatureTypeNhibMap()
        {
            this.TableName("SIGNTP");
            this.Cache(c =>
            {
                c.Usage(CacheUsage.ReadWrite);
            });
        }
    }
    public class SignatureTypeValidator : ValidationDefEx<SignatureType>
    {
        public SignatureTypeValidator()
        {
            this.Define(x => x.Code).NotNullableAndNotEmpty();
            this.DefineUniqueIndex(x => x.Code);
            // Unlike SignatureGroup, Description is required here as well as Code.
            this.Define(x => x.Description).NotNullableAndNotEmpty();
        }
    }
    public class SignatureTypeConfiguration : MiroLin.BL.EntityConfiguration.EntityConfiguration<SignatureType>
    {
        protected override void Initialize()
        {
            // Only Code is marked for exclusion from batch updates; this configuration sets
            // nothing for Description, Notes or Group.
            this.Define(c => c.Code).SetExcludeFromBatchUpdate();
        }
    }

    [ClassId("85C44867-7156-4782-821A-D78733BE26CD")]
    public class SignatureTypeRights : MiroLin.Tech.BL.Security.Rights.CrudRights<SignatureType>
    {
        public override string NodeName
        {
            get
            {
                return SR.SignatureType;
            }
        }
    }

    public class SignatureTypeFTFields : FullTextFieldsContainer<SignatureType>
    {
    }

    /// <summary>
    /// Follows the same pattern as SignatureGroupRightDef, bound to SignatureType, its short key
    /// and SignatureTypeRights.
    /// </summary>
    public class SignatureTypeRightDef : RepositoryFunctionalRightDef<SignatureType, short, IRepositoryExtended<SignatureType, short>, SignatureTypeRights>
    {
    }
}
