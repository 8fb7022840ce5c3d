using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.UDF
{
    /// <summary>Id of a user-defined field value: its definition and its owner entity.</summary>
    [Serializable]
    [CompositeId]
    public class UdfId<TDef, TOwner> : IEquatable<UdfId<TDef, TOwner>>
    {
        protected UdfId() { }

        public UdfId(TDef def, TOwner owner)
        {
            UDFDef = def;
            UDFOwnr = owner;
        }

        public virtual TDef UDFDef { get; set; }
        /// <summary>The owner entity, as the queries name it (Id.UDFOwnr).</summary>
        public virtual TOwner UDFOwnr { get; set; }
        /// <summary>UDFOwnr under the name the modules' own code reads (the Cash manual reconciliation, the statements' UDF editability).</summary>
        [SkipPropertyInMapping] public virtual TOwner Owner { get => UDFOwnr; set => UDFOwnr = value; }

        [SkipPropertyInMapping] private object OwnerId => (UDFOwnr as IEntity)?.Id;
        [SkipPropertyInMapping] private object DefId => (UDFDef as IEntity)?.Id;

        public virtual bool EqualsById(object ownerId, object defId) => Equals(OwnerId, ownerId) && Equals(DefId, defId);
        public virtual bool Equals(UdfId<TDef, TOwner> other) => other != null && EqualsById(other.OwnerId, other.DefId);
        public override bool Equals(object obj) => Equals(obj as UdfId<TDef, TOwner>);
        public override int GetHashCode() => (OwnerId?.GetHashCode() ?? 0) * 31 ^ (DefId?.GetHashCode() ?? 0);
    }

    public interface IUDFDef : IUDFDefBase
    {
    }

    /// <summary>A user-defined field value with its definition.</summary>
    public interface IEntityUDF : IEntityUDFBase
    {
        UDFDef Def { get; }
    }

    public interface IUDFDictionaryRepository : IRepository<UDFDictionary, long>
    {
    }

    public class UDFDictionaryRepository : Repository<UDFDictionary, long>, IUDFDictionaryRepository
    {
    }

    /// <summary>A value of a dictionary-based field type.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("E4A7C2B9-1F36-4D85-9B0A-6C3E8D1F5A27")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class UDFDictionary : EntityVersioned<long>
    {
        public virtual UDFType UdfTp { get; set; }
        public virtual string Value { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        /// <summary>Length of the value, kept hidden on the card.</summary>
        public virtual int Length { get; set; }
    }

    /// <summary>The value of one user-defined field of a TEntity, in the column of its data type (table "{entity table}_U").</summary>
    public abstract class EntityUDF<TEntity, TId> : EntityVersioned<UdfId<UDFDef, TEntity>>, IEntityUDFBase<TEntity, TId>, IEntityUDF<TEntity>
        where TEntity : class, IEntity<TId>
    {
        public virtual string ValueStr { get; set; }
        public virtual decimal? ValueNum { get; set; }
        public virtual DateTime? ValueDate { get; set; }
        public virtual bool? ValueBool { get; set; }
        public virtual UDFDictionary ValueDict { get; set; }

        public virtual UDFDef Def => Id?.UDFDef;
        public virtual string Code => Def?.UDFTp?.Code;
        public virtual UDFDataType DataType => Def.UDFTp.DType;

        /// <summary>The owner entity (Id.UDFOwnr), by the name the validation's link checks read (read-only: the container injects no entity into it).</summary>
        [SkipPropertyInMapping]
        public virtual IEntity Owner => Id?.UDFOwnr;

        IEntity IEntityUDFBase.Owner
        {
            get => Owner;
            set => (Id ?? (Id = new UdfId<UDFDef, TEntity>(null, null))).UDFOwnr = (TEntity)value;
        }

        /// <summary>The value in the column of the field's type (the dictionary entry for dictionary types).</summary>
        [SkipPropertyInMapping]
        public virtual object Value
        {
            get
            {
                if (Def.UDFTp.ByDictionary) return ValueDict;
                switch (DataType)
                {
                    case UDFDataType.Number: return ValueNum;
                    case UDFDataType.DateTime: return ValueDate;
                    case UDFDataType.Bool: return ValueBool;
                    default: return ValueStr;
                }
            }
            set
            {
                if (Def.UDFTp.ByDictionary) { ValueDict = (UDFDictionary)value; return; }
                switch (DataType)
                {
                    case UDFDataType.Number: ValueNum = value == null ? null : Convert.ToDecimal(value, CultureInfo.InvariantCulture); break;
                    case UDFDataType.DateTime: ValueDate = (DateTime?)value; break;
                    case UDFDataType.Bool: ValueBool = (bool?)value; break;
                    default: ValueStr = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture); break;
                }
            }
        }
    }

    public class EntityUDFNhibMap<TUdf, TEntity, TId> : ClassMapping<TUdf>
        where TUdf : EntityUDF<TEntity, TId> where TEntity : class, IEntity<TId>
    {
        public EntityUDFNhibMap()
        {
            Table(MappingConvention.TableNameByEntity(typeof(TEntity)) + "_U");
            ComponentAsId(x => x.Id, id =>
            {
                id.ManyToOne(i => i.UDFDef, m => m.Column("UDFDEF_ID"));
                id.ManyToOne(i => i.UDFOwnr, m => m.Column(MappingConvention.TableNameByEntityNoPrefix(typeof(TEntity)) + MappingConvention.PK_COL_SUFFIX));
            });
            Property(x => x.ValueStr, m => m.Column("VALUESTR"));
            Property(x => x.ValueNum, m => m.Column("VALUENUM"));
            Property(x => x.ValueDate, m => m.Column("VALUEDATE"));
            Property(x => x.ValueBool, m => m.Column("VALUEBOOL"));
            ManyToOne(x => x.ValueDict, m => m.Column("UDFDICT_ID"));
        }
    }
}
