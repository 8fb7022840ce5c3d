/*
 * Defines the signature group setup entity, a record with a short key, a code and a description.
 * Alongside it are its table mapping with read-write caching, its validation, its batch-update
 * configuration, its rights node, a full-text container and a repository rights definition.
 * SignatureType refers to this entity through its Group property.
 */
using System.Diagnostics.CodeAnalysis;
using BRADEREX.AccAuthorization.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL;

namespace BRADEREX.AccAuthorization.BL.Setup
{
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("SignatureGroup", typeof(SR))]
    [ClassId("42F42B16-4D25-49E7-BAC0-8B75197B75CB")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryAuth), EntityUsage.AllPossible, false, 40)]
    public class SignatureGroup : EntityVersioned<short>
    {
        public virtual string Code { get; set; }

        public virtual string Description { get; set; }

    }

    public class SignatureGroupNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<SignatureGroup>
    {
        public SignatureGroupNhibMap()
        {
            this.TableName("SIGNGRP");
            this.Cache(c =>
            {
                c.Usage(CacheUsage.ReadWrite);
            });
        }
    }
    public class SignatureGroupValidator : ValidationDefEx<SignatureGroup>
    {
        public SignatureGroupValidator()
        {
            this.Define(x => x.Code).NotNullableAndNotEmpty();
            this.DefineUniqueIndex(x => x.Code);
        }
    }
    public class SignatureGroupConfiguration : MiroLin.BL.EntityConfiguration.EntityConfiguration<SignatureGroup>
    {
        protected override void Initialize()
        {
            // Excludes the whole entity from batch updates, whereas SignatureType excludes only
            // its Code property.
            this.AddCustomAttribute(new MiroLin.BL.EntityConfiguration.Attributes.ExcludeFromBatchUpdateAttribute());
        }
    }

    [ClassId("{D01B2EB5-BCFC-4568-A4B4-F2CC657545F7}")]
    public class SignatureGroupRights : MiroLin.Tech.BL.Security.Rights.CrudRights<SignatureGroup>
    {
        /// <summary>
        /// The node's display name comes from the localized SR resources; ParentNode keeps the base
        /// value.
        /// </summary>
        public override string NodeName
        {
            get
            {
                return SR.SignatureGroup;
            }
        }
    }

    /// <summary>
    /// Adds no members; it only binds FullTextFieldsContainer to SignatureGroup.
    /// </summary>
    public class SignatureGroupFTFields : FullTextFieldsContainer<SignatureGroup>
    {
    }

    /// <summary>
    /// Ties the entity, its short key, the extended repository interface and SignatureGroupRights
    /// together in one right definition; the body adds nothing.
    /// </summary>
    public class SignatureGroupRightDef : RepositoryFunctionalRightDef<SignatureGroup, short, IRepositoryExtended<SignatureGroup, short>, SignatureGroupRights>
    {
    }
}
