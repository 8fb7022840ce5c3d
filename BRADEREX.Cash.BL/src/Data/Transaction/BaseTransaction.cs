/*
 * Defines a generic abstract transaction built from four component objects (general info,
 * participants, properties, additional info), each created lazily on first read so it is never
 * null. A matching abstract NHibernate mapping class maps those four components by calling
 * extension methods in a fixed order after its base mapping runs with the table name. Each
 * extension method passes one component property and a short name string to BasePropName, with one
 * overload for ClassMapping and one for JoinedSubclassMapping, so both root and joined-subclass
 * maps can reuse them. The generic constraints tie the mapping class, the transaction and its
 * component types together.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;

namespace BRADEREX.Cash.BL.Data.Transaction
{
    /// <summary>
    /// Abstract base for transactions; each component type needs a parameterless constructor (the
    /// new() constraint) so the getters below can create it on demand.
    /// </summary>
    [NotEntity]
    public abstract class BaseTransaction<TGeneralInfo, TParticipants, TProperties, TAdditionalInfo, TTransType> : CashFlowsGenerator, IBaseTransaction<TGeneralInfo, TParticipants, TProperties, TAdditionalInfo, TTransType>
        where TGeneralInfo : TransactionGeneralInfo<TTransType>, new()
        where TParticipants : TransactionParticipants, new()
        where TProperties : TransactionProperties, new()
        where TAdditionalInfo : TransactionAdditionalInfo, new()
        where TTransType : BaseTransactionType
    {
        /// <summary>
        /// Backing field; stays null until the getter first runs or a value is assigned.
        /// </summary>
        TGeneralInfo _generalInfo;

        public virtual TGeneralInfo GeneralInfo
        {
            get
            {
                // The field is copied to a local and, if null, replaced by a new empty instance,
                // so reading never returns null; assigning null makes the next read create a fresh
                // one. The same pattern is used for all four components.
                var result = _generalInfo;
                if (result == null) { _generalInfo = result = new TGeneralInfo(); }
                return result;
            }
            set { _generalInfo = value; }
        }

        TParticipants _participants;

        public virtual TParticipants Participants
        {
            get
            {
                var result = _participants;
                if (result == null) { _participants = result = new TParticipants(); }
                return result;
            }
            set { _participants = value; }
        }

        TProperties _properties;

        public virtual TProperties Properties
        {
            get
            {
                var result = _properties;
                if (result == null) { _properties = result = new TProperties(); }
                return result;
            }
            set { _properties = value; }
        }

        TAdditionalInfo _additionalInfo;

        public virtual TAdditionalInfo AdditionalInfo
        {
            get
            {
                var result = _additionalInfo;
                if (result == null) { _additionalInfo = result = new TAdditionalInfo(); }
                return result;
            }
            set { _additionalInfo = value; }
        }

    }

    /// <summary>
    /// Maps a concrete transaction type to its table; T must be a BaseTransaction with the same
    /// five type arguments.
    /// </summary>
    public abstract class BaseTransactionNHibMap<T, TGeneralInfo, TParticipants, TProperties, TAdditionalInfo, TTransType> : BaseTransactionsCashFlowsGeneratorNHibMap<T, TGeneralInfo, TTransType>
        where T : BaseTransaction<TGeneralInfo, TParticipants, TProperties, TAdditionalInfo, TTransType>
        where TGeneralInfo : TransactionGeneralInfo<TTransType>, new()
        where TParticipants : TransactionParticipants, new()
        where TProperties : TransactionProperties, new()
        where TAdditionalInfo : TransactionAdditionalInfo, new()
        where TTransType : BaseTransactionType
    {
        /// <summary>
        /// The base constructor runs first with the table name, then the four components are mapped
        /// in the order general info, participants, properties, additional info.
        /// </summary>
        protected BaseTransactionNHibMap(string tableName) : base(tableName)
        {
            this.MapGeneralInfo<T, TGeneralInfo, TTransType>();
            this.MapParticipants<T, TParticipants>();
            this.MapProperties<T, TProperties>();
            this.MapAdditionalInfo<T, TAdditionalInfo>();
        }
    }

    public static class BaseTransactionExt
    {
        /// <summary>
        /// Constrained on the IBaseTransactionGeneralInfo interface rather than BaseTransaction, so
        /// any mapped type exposing GeneralInfo can use it; "GNRL" is the name string passed with
        /// the component.
        /// </summary>
        public static void MapGeneralInfo<T, TGeneralInfo, TTransType>(this NHibernate.Mapping.ByCode.Conformist.ClassMapping<T> mapping)
            where T : class, IBaseTransactionGeneralInfo<TGeneralInfo, TTransType>
            where TGeneralInfo : TransactionGeneralInfo<TTransType>, new()
            where TTransType : BaseTransactionType
        {
            mapping.BasePropName<T, TGeneralInfo>(t => t.GeneralInfo, "GNRL");
        }

        /// <summary>
        /// Same mapping as the ClassMapping overload, for types mapped as joined subclasses.
        /// </summary>
        public static void MapGeneralInfo<T, TGeneralInfo, TTransType>(this NHibernate.Mapping.ByCode.Conformist.JoinedSubclassMapping<T> mapping)
            where T : class, IBaseTransactionGeneralInfo<TGeneralInfo, TTransType>
            where TGeneralInfo : TransactionGeneralInfo<TTransType>, new()
            where TTransType : BaseTransactionType
        {
            mapping.BasePropName<T, TGeneralInfo>(t => t.GeneralInfo, "GNRL");
        }

        /// <summary>
        /// Maps the Participants component with the name string "PRTCP"; a twin overload below
        /// serves joined subclasses.
        /// </summary>
        public static void MapParticipants<T, TParticipants>(this NHibernate.Mapping.ByCode.Conformist.ClassMapping<T> mapping)
            where T : class, IBaseTransactionParticipants<TParticipants>
            where TParticipants : TransactionParticipants, new()
        {
            mapping.BasePropName<T, TParticipants>(t => t.Participants, "PRTCP");
        }

        public static void MapParticipants<T, TParticipants>(this NHibernate.Mapping.ByCode.Conformist.JoinedSubclassMapping<T> mapping)
            where T : class, IBaseTransactionParticipants<TParticipants>
            where TParticipants : TransactionParticipants, new()
        {
            mapping.BasePropName<T, TParticipants>(t => t.Participants, "PRTCP");
        }

        /// <summary>
        /// Maps the Properties component with the name string "PRP"; a twin overload below serves
        /// joined subclasses.
        /// </summary>
        public static void MapProperties<T, TProperties>(this NHibernate.Mapping.ByCode.Conformist.ClassMapping<T> mapping)
            where T : class, IBaseTransactionProperties<TProperties>
            where TProperties : TransactionProperties, new()
        {
            mapping.BasePropName<T, TProperties>(t => t.Properties, "PRP");
        }

        public static void MapProperties<T, TProperties>(this NHibernate.Mapping.ByCode.Conformist.JoinedSubclassMapping<T> mapping)
            where T : class, IBaseTransactionProperties<TProperties>
            where TProperties : TransactionProperties, new()
        {
            mapping.BasePropName<T, TProperties>(t => t.Properties, "PRP");
        }

        /// <summary>
        /// Maps the AdditionalInfo component with the name string "ADDTN"; a twin overload below
        /// serves joined subclasses.
        /// </summary>
        public static void MapAdditionalInfo<T, TAdditionalInfo>(this NHibernate.Mapping.ByCode.Conformist.ClassMapping<T> mapping)
            where T : class, IBaseTransactionAdditionalInfo<TAdditionalInfo>
            where TAdditionalInfo : TransactionAdditionalInfo, new()
        {
            mapping.BasePropName<T, TAdditionalInfo>(t => t.AdditionalInfo, "ADDTN");
        }

        public static void MapAdditionalInfo<T, TAdditionalInfo>(this NHibernate.Mapping.ByCode.Conformist.JoinedSubclassMapping<T> mapping)
            where T : class, IBaseTransactionAdditionalInfo<TAdditionalInfo>
            where TAdditionalInfo : TransactionAdditionalInfo, new()
        {
            mapping.BasePropName<T, TAdditionalInfo>(t => t.AdditionalInfo, "ADDTN");
        }
    }
}
