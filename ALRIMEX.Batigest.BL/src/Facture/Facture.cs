/*
 * Declares the versioned Facture entity, built like Devis, with a code, a date, a set of
 * FactureLigne rows and an embedded FactureFrais component. It also holds optional links to a
 * source Devis and to a previous and next Facture. The accompanying classes give it an empty
 * full-text container, CRUD rights under the setup-entities node with their repository binding, a
 * mapping with explicit columns for the two Facture links, and a validator that requires only
 * Code. Owner back-links for lines and Frais are kept exactly as in Devis.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.FullText;
using ALRIMEX.Batigest.BL.Modularity;
using ALRIMEX.Batigest.BL.Devis;

namespace ALRIMEX.Batigest.BL.Facture
{
    [DisplayResource(typeof(SR), typeof(MiroLin.Tech.BL.SR))]
    [DisplayEntityName("Facture", typeof(SR))]
    [ClassId("1242A55A-D7F5-4105-BFF7-359341895077")]    
    [EntityCategory(typeof(ManagementCategory), EntityUsage.MainProcess | EntityUsage.BusRuleLogic)]
    [LookupEntity(false)]
    public class Facture : EntityVersioned<long>
    {

        private ISet<FactureLigne> _lignes;
        private EventedSetWrapper<FactureLigne> _wrapedLignes;
        private FactureFrais _frais;
        
        public virtual string Code { get; set; }

        /// <summary>
        /// Optional reference. FactureNhibMap gives it no explicit column, and the validator does
        /// not require it.
        /// </summary>
        public virtual Devis.Devis DevOrig { get; set; }

        /// <summary>
        /// FacPrec and FacSuiv are independent references. Setting one does not set the opposite
        /// link on the other Facture, so the caller must update both ends of a chain.
        /// </summary>
        public virtual Facture FacPrec { get; set; }

        public virtual Facture FacSuiv { get; set; }

        public virtual DateTime Date { get; set; }

		public virtual ISet<FactureLigne> Lignes
        {
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<FactureLigne, long, Facture>(ref _lignes, ref _wrapedLignes, this); }
            set { EventedCollectionExtensions.SetContainer<FactureLigne, Facture>(ref _lignes, ref _wrapedLignes, value, this); }
        }

		public virtual FactureFrais Frais
        {
            // Lazily creates an empty FactureFrais tied to this Facture, so Frais is never null.
            // After Frais = null, the next read builds a new one.
            get { return _frais ?? (_frais = new FactureFrais { Container = this }); }
            set
            {
                _frais = value;
                // FactureFrais.Lignes passes Container as owner to its lines, so Container must
                // point back to this Facture.
                if (_frais != null)
                    _frais.Container = this;
            }
        }
    }

    #region FullText

    public class FactureFTFields : FullTextFieldsContainer<Facture>
    {
    }

    #endregion

    #region Rights

    [ClassId("38F9EAAC-27DE-453C-B88F-B5BDAD07C689")]
    public class FactureRights : CrudRights<Facture>
    {
        public override string NodeName
        {
            get
            {
                return SR.Facture;
            }
        }

        public override Type ParentNode
        {
            get
            {
                return typeof(RightsCategorySetupEntities);
            }
        }
    }

    public class FactureRightDef : RepositoryFunctionalRightDef<Facture, long, IRepositoryExtended<Facture, long>, FactureRights>
    {
    }

    #endregion

    #region NhibernateMaps

    public class FactureNhibMap : ClassMapping<Facture>
    {
        /// <summary>
        /// Internal constant, visible across the assembly. Changing it renames the table Facture
        /// maps to.
        /// </summary>
        internal const string TABLE_NAME = "FACTURE";
        public FactureNhibMap()
        {
            this.TableName(TABLE_NAME);
            this.TableName(x => x.Lignes, "FACTURE_LN");
            this.BasePropName(x => x.Frais, "FRS");

            // Explicit foreign-key columns for the two self-references. Renaming either needs a
            // matching schema change.
            ManyToOne(e => e.FacPrec, mapping => mapping.Column("PREC_FACTURE_ID"));

            ManyToOne(e => e.FacSuiv, mapping => mapping.Column("SUIV_FACTURE_ID"));

            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    #endregion

    #region Validation

    public class FactureValidator : ValidationDefEx<Facture>
    {
        public FactureValidator()
        {
            // Only Code is required (non-null, non-empty). Lines and links are left unchecked.
            Define(x => x.Code).NotNullableAndNotEmpty();
        }
    }

    #endregion
}
