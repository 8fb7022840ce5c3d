/*
 * Declares the versioned Devis entity with a code, a date, a set of DevisLigne rows and one
 * embedded DevisFrais component. Alongside it are the classes the framework picks up for it: an
 * empty full-text container, CRUD rights under the setup-entities node with their repository
 * binding, the NHibernate mapping and a validator. The entity maintains the owner links itself.
 * The Lignes accessors hand this Devis to the evented-collection helpers, and the Frais accessors
 * set the component's Container, which the component then passes as owner of its own lines.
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
using ALRIMEX.Batigest.BL.Facture;

namespace ALRIMEX.Batigest.BL.Devis
{
    [DisplayResource(typeof(SR), typeof(MiroLin.Tech.BL.SR))]
    [DisplayEntityName("Devis", typeof(SR))]
    [ClassId("F57D05E4-9617-4918-A71C-04C09A1BC8F0")]    
    [EntityCategory(typeof(ManagementCategory), EntityUsage.MainProcess | EntityUsage.BusRuleLogic)]
    [LookupEntity(false)]
    public class Devis : EntityVersioned<long>
    {

        /// <summary>
        /// Raw set and its evented wrapper. Both go to EventedCollectionExtensions by ref so the
        /// helper can create or replace them as a pair, and they should be changed only through
        /// Lignes.
        /// </summary>
        private ISet<DevisLigne> _lignes;
        private EventedSetWrapper<DevisLigne> _wrapedLignes;
        private DevisFrais _frais;

        public virtual string Code { get; set; }

        public virtual DateTime Date { get; set; }

		public virtual ISet<DevisLigne> Lignes
        {
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<DevisLigne, long, Devis>(ref _lignes, ref _wrapedLignes, this); }
            set { EventedCollectionExtensions.SetContainer<DevisLigne, Devis>(ref _lignes, ref _wrapedLignes, value, this); }
        }

        public virtual DevisFrais Frais
        {
            // Never returns null: the first read creates an empty DevisFrais with Container set to
            // this Devis. After Frais = null, the next read makes a fresh component, so
            // Frais.MontantF reads 0.
            get { return _frais ?? (_frais = new DevisFrais { Container = this }); }
            set
            {
                _frais = value;
                // The back-link matters because DevisFrais.Lignes passes Container as the owner of
                // its lines. A component assigned without it would hand its lines a stale or null
                // owner.
                if (_frais != null)
                    _frais.Container = this;
            }
        }
    }

    #region FullText

    public class DevisFTFields : FullTextFieldsContainer<Devis>
    {
    }

    #endregion

    #region Rights

    /// <summary>
    /// Rights node labelled with the localized Devis name and placed under
    /// RightsCategorySetupEntities. BatigestDefSecurityPolicies grants it to the module's policies.
    /// </summary>
    [ClassId("D7B59F70-1952-470F-B9EF-802F456C80FE")]
    public class DevisRights : CrudRights<Devis>
    {
        public override string NodeName
        {
            get
            {
                // With display localization switched on, SR returns the key form "l:Devis" instead
                // of the translated name.
                return SR.Devis;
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

    public class DevisRightDef : RepositoryFunctionalRightDef<Devis, long, IRepositoryExtended<Devis, long>, DevisRights>
    {
    }

    #endregion

    #region NhibernateMaps

    public class DevisNhibMap : ClassMapping<Devis>
    {
        public DevisNhibMap()
        {
            this.TableName("DEVIS");
            // The Lignes collection gets its own table DEVIS_LN. The Frais component is mapped
            // under base name FRS, and its line table is named by DevisFraisNhibMap.
            this.TableName(x => x.Lignes, "DEVIS_LN");
            this.BasePropName(x => x.Frais, "FRS");

            // Devis rows use the NHibernate read-write second-level cache.
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    #endregion

    #region Validation

    public class DevisValidator : ValidationDefEx<Devis>
    {
        public DevisValidator()
        {
            // Code must be non-null and non-empty, so null or "" fails. Date, lines and Frais are
            // not checked here.
            Define(x => x.Code).NotNullableAndNotEmpty();
        }
    }

    #endregion
}
