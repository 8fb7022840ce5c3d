/*
 * Defines the generic identifier entity owned by an organization, its validator and a shared
 * mapping base for the concrete identifier types. The entity carries a Main flag and an Identifier
 * value whose getter creates an empty one when none is held, so a read never yields null. The
 * validator requires Identifier and validates it in turn, and the mapping base takes a table name
 * from each concrete map, names the key column after it and enables read-write caching.
 */
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator;
using NHibernate.Validator.Cfg.Loquacious;
using System;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL
{
    ///<summary>
    ///Класс "идентификатор организации"
    ///</summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("Identifier", typeof(SR))]
    public class OrganizationIdentifier<TId, TOwner> : CmpPsevdoOwned<TId, TOwner>, IOrganizationIdentifier
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// PartyBaseValidator allows at most one identifier with Main set in each owner's
        /// Identifiers set.
        /// </summary>
        public virtual bool Main { get; set; }

        private Identifier _identifier;
        public virtual Identifier Identifier
        {
            // Creates an empty Identifier on the first read, and again on a read after null was
            // assigned, and keeps it in the field.
            get { return _identifier ?? (_identifier = new Identifier()); }
            set { _identifier = value; }
        }
    }

    ///<summary>
    ///Валидатор для <c>OrganizationIdentifier</c>
    ///</summary>
    public class OrganizationIdentifierValidator<T, TId, TOwner> : ValidationDef<T>
        where T : OrganizationIdentifier<TId, TOwner>
        where TId : IEquatable<TId>
    {
        public OrganizationIdentifierValidator()
        {
            Expression<Func<T, object>> identifierGetter = x => x.Identifier;
            // NotNullable is checked first, then IsValid cascades validation into the Identifier
            // object's own rules.
            Define(identifierGetter)
                .NotNullable()
                .And
                .IsValid();
        }
    }

    ///<summary>
    ///Маппинг для <c>OrganizationIdentifier</c>
    ///</summary>
    public class OrganizationIdentifierNhibMap<TIdentifier> : ClassMapping<TIdentifier>
        where TIdentifier : class, IOrganizationIdentifier
    {
        /// <summary>
        /// Protected, so only a derived map supplying its table name can be created; for example
        /// BNK_IDNT gives the key column BNK_IDNT_ID.
        /// </summary>
        protected OrganizationIdentifierNhibMap(string tableName)
        {
            this.TableName(tableName);
            this.TablePKColName($"{tableName}_ID");
            this.Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }
}
