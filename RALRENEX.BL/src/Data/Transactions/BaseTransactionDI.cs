/*
 * Defines the persisted DI transaction entity with its access-rights definition, NHibernate
 * mapping, validator, editability and comparer bases, plus a term-transaction subclass and its
 * mapping. Component getters build an empty part on first read, so any object read through them is
 * never null, even after a null was assigned. The term subclass adds setup, accounts, interests,
 * regulated interests and a typed link to its previous version, all mapped under a table name that
 * a concrete map supplies. Static extension methods classify a transaction by renegotiation type
 * or interest calculation mode and throw on a null argument.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Transaction;
using System;
using System.Linq.Expressions;

namespace RALRENEX.BL.Data.Transactions
{
    #region BaseTransactionDI

    /// <summary>A DI transaction: general info, participants, properties and additional info of the DI kinds.</summary>
    public interface ITransactionDI : IBaseTransaction<DITransactionGeneralInfo, DITransactionParticipants, DITransactionProperties, TransactionAdditionalInfo, DITransactionType>
    {
    }

    /// <summary>
    /// Joins the cash-flow generator base with the DI transaction interface and the renegotiation
    /// interface; the four component parts below are created on demand, while the renegotiation,
    /// post and credit-line fields start at their defaults.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("8D82A8F5-18B2-4E70-BA1E-42CFF2CB8964")]
    [LookupEntity(false)]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible)]
    public class BaseTransactionDI : CashFlowsGenerator, ITransactionDI, ITrnWithRenegotiations
    {

        /// <summary>
        /// Backing field for GeneralInfo; it stays null until the getter first runs or a value is
        /// assigned.
        /// </summary>
        private DITransactionGeneralInfo _generalInfo;
        public virtual DITransactionGeneralInfo GeneralInfo
        {
            // The null-coalescing assignment stores a new empty object on the first read, so later
            // reads return that same instance; assigning null through the setter only means the
            // next read builds a fresh empty one.
            get { return _generalInfo ?? (_generalInfo = new DITransactionGeneralInfo()); }
            set { _generalInfo = value; }
        }

        private DITransactionParticipants _participants;
        public virtual DITransactionParticipants Participants
        {
            get { return _participants ?? (_participants = new DITransactionParticipants()); }
            set { _participants = value; }
        }

        private DITransactionProperties _properties;
        public virtual DITransactionProperties Properties
        {
            get { return _properties ?? (_properties = new DITransactionProperties()); }
            set { _properties = value; }
        }

        private TransactionAdditionalInfo _additionalInfo;
        public virtual TransactionAdditionalInfo AdditionalInfo
        {
            get { return _additionalInfo ?? (_additionalInfo = new TransactionAdditionalInfo()); }
            set { _additionalInfo = value; }
        }

        #region IRenegotiableTrn

        /// <summary>
        /// Тип перезаключения сделки
        /// </summary>
        public virtual RenegotiationType RenegotiationType { get; set; }

        /// <summary>
        ///  Группа перезаключения сделки
        /// </summary>
        public virtual String RenegotiationGroup { get; set; }

        /// <summary>
        ///  Дата перезаключения сделки
        /// </summary>
        public virtual DateTime? RenegotiationDate { get; set; }

        #endregion

        /// <summary>
        /// The map below passes this flag and the two post maturity dates to NotMapped rather than
        /// giving them column names as it does for RenegotiationGroup and RenegotiationDate.
        /// </summary>
        public virtual Boolean PostCashFlows { get; set; }

        /// <summary>
        /// Срок поставки активов к оформлению ПП и ДП (С)
        /// </summary>
        public virtual DateTime? PostMaturityFrom { get; set; }

        /// <summary>
        /// Срок поставки активов (ПО)
        /// </summary>
        public virtual DateTime? PostMaturityTo { get; set; }

        /// <summary>
        /// Выбранная кредитная линия
        /// </summary>
        public virtual FinancialLineDetail FinancialLine { get; set; }

    }

    #endregion BaseTransactionDI

    #region BaseTransactionDIRights

    /// <summary>
    /// CRUD rights for BaseTransactionDI, shown under the localized AllTransactions node name.
    /// </summary>
    [ClassId("3DEB0387-464D-486B-8D4C-B65D55F3C901")]
    public class BaseTransactionDIRights : CrudRights<BaseTransactionDI>
    {
        public override String NodeName
        {
            get { return SR.AllTransactions ; }
        }
    }

    /// <summary>
    /// Ties those rights to a repository of BaseTransactionDI keyed by Int64; it has no members of
    /// its own.
    /// </summary>
    public class BaseTransactionDIRightDef : RepositoryFunctionalRightDef<BaseTransactionDI, Int64, IRepositoryExtended<BaseTransactionDI, Int64>, BaseTransactionDIRights>
    {

    }

    #endregion BaseTransactionDIRights

    #region BaseTransactionDINhibMap
    public class BaseTransactionDINhibMap : BaseTransactionsCashFlowsGeneratorNHibMap<BaseTransactionDI, DITransactionGeneralInfo, DITransactionType>
    {
        /// <summary>
        /// "TRNB" goes to the base map as the table name; the calls below then name or exclude
        /// individual properties.
        /// </summary>
        public BaseTransactionDINhibMap() : base("TRNB")
        {

            // Only the renegotiation group and date get explicit column names here;
            // RenegotiationType is left to the base map.
            this.BasePropName<BaseTransactionDI, String>(t => t.RenegotiationGroup, "RNGGRP");
            this.BasePropName<BaseTransactionDI, DateTime?>(t => t.RenegotiationDate, "RNGDATE");

            this.NotMapped<BaseTransactionDI, Boolean>(t => t.PostCashFlows);
            this.NotMapped<BaseTransactionDI, DateTime?>(t => t.PostMaturityFrom);
            this.NotMapped<BaseTransactionDI, DateTime?>(t => t.PostMaturityTo);

            // The four component parts are mapped through shared helpers, each given the DI
            // component type that matches this entity's property.
            this.MapGeneralInfo<BaseTransactionDI, DITransactionGeneralInfo, DITransactionType>();
            this.MapParticipants<BaseTransactionDI, DITransactionParticipants>();
            this.MapProperties<BaseTransactionDI, DITransactionProperties>();
            this.MapAdditionalInfo<BaseTransactionDI, TransactionAdditionalInfo>();
        }
    }
    #endregion BaseTransactionDINhibMap

    #region BaseTransactionDIValidator

    /// <summary>
    /// Generic over T so subclasses of BaseTransactionDI reuse the rule and can add their own on
    /// top of the cash-flow generator checks.
    /// </summary>
    public class BaseTransactionDIValidator<T> : CashFlowsGeneratorValidator<T> where T : BaseTransactionDI
    {
        public BaseTransactionDIValidator()
        {
            ValidateInstance.By((trn, ctx) =>
            {
                var result = true;
                // Example: HasFinLine true and FinancialLine null gives false with an error;
                // HasFinLine false passes whatever FinancialLine holds.
                if (trn.Properties.HasFinLine && trn.FinancialLine == null)
                {
                    result = false;

                    // The error is attached to the HasFinLine property path, not to FinancialLine,
                    // so it is reported against that flag.
                    ctx.AddInvalid(
                        SR.ErrorCreditLineMustBeSelectedForTransaction,
                        (T a) => a.Properties.HasFinLine);
                }

                return result;
            });
        }
    }

    #endregion BaseTransactionDIValidator

    #region BaseTransactionDITreeComparer

    /// <summary>
    /// Adds nothing to the cash-flow generator comparer except narrowing TEnt to DI transactions;
    /// the protected constructor limits creation to subclasses.
    /// </summary>
    public abstract class BaseTransactionDITreeComparer<TEnt> : CashFlowsGeneratorTreeComparer<TEnt>
        where TEnt : BaseTransactionDI
    {

        protected BaseTransactionDITreeComparer()
        {
        }
    }
    #endregion BaseTransactionDITreeComparer

    #region BaseTermTransaction

    /// <summary>
    /// TTrn refers back to the concrete subclass so PrevVersion is typed as that class; the new()
    /// constraint on TSetup lets the Setup getter build a default instance.
    /// </summary>
    [NotEntity]
    public class BaseTermTransaction<TTrn, TSetup> : BaseTransactionDI,
        ITrnWithInterests, ITrnWithSetup<TSetup>, ITrnWithPrevVersion<TTrn>
        where TTrn : BaseTermTransaction<TTrn, TSetup>
        where TSetup : TermTransactionSetup, new()
    {
        private TSetup _setup;

        /// <summary>
        /// Условия
        /// </summary>
        public virtual TSetup Setup
        {
            // Same lazy pattern as the base parts: the first read stores a new TSetup, so Setup
            // never returns null.
            get { return _setup ?? (_setup = new TSetup()); }
            set { _setup = value; }
        }

        private TermTransactionAccounts _accounts;
        
        /// <summary>
        /// Участники
        /// </summary>
        public virtual TermTransactionAccounts Accounts
        {
            get { return _accounts ?? (_accounts = new TermTransactionAccounts()); }
            set { _accounts = value; }
        }

        private TransactionInterests _interests;
        public virtual TransactionInterests Interests
        {
            get { return _interests ?? (_interests = new TransactionInterests()); }
            set { _interests = value; }
        }

        /// <summary>
        /// Регулируемые проценты
        /// </summary>
        private RegulatedInterests _regulatedInterests;
        /// <summary>
        /// Created on first read like the other parts and mapped with the "RINT" prefix by the term
        /// map.
        /// </summary>
        public virtual RegulatedInterests RegulatedInterests
        {
            get { return _regulatedInterests ?? (_regulatedInterests = new RegulatedInterests()); }
            set { _regulatedInterests = value; }
        }

        /// <summary>
        /// Unlike the component parts this link is not created on demand, so it stays null until
        /// assigned.
        /// </summary>
        public virtual TTrn PrevVersion { get; set; }

    }
    #endregion

    #region BaseTermTransactionNhibMap
    public  abstract class BaseTermTransactionNhibMap<T, TSetup> : BaseTransactionsCashFlowsGeneratorNHibMap<T, DITransactionGeneralInfo, DITransactionType> 
        where T : BaseTermTransaction<T, TSetup>
    where TSetup : TermTransactionSetup, new()
    {
        /// <summary>
        /// Each concrete map passes its own table name; the prefixes given here name the columns
        /// for accounts, interests, regulated interests, setup and the previous version.
        /// </summary>
        protected BaseTermTransactionNhibMap(String tableName) : base(tableName)
        {
            this.BasePropName<T, TermTransactionAccounts>(t => t.Accounts, "PRTCP");
            this.BasePropName<T, TransactionInterests>(t => t.Interests, "INT");
            this.BasePropName<T, RegulatedInterests>(t => t.RegulatedInterests, "RINT");
            this.BasePropName<T, TSetup>(t => t.Setup, "PRP");
            // Maps the self-reference from a transaction to its earlier version of the same type
            // under "PRV".
            this.BasePropName<T, T>(t => t.PrevVersion, "PRV");
        }
    }
    #endregion BaseTermTransactionNhibMap

    #region BaseTransactionDI_Editability<T>

    /// <summary>
    /// Binds the generic editability rules to the DI component types; T must be both a cash-flow
    /// generator and an ITransactionDI.
    /// </summary>
    public class BaseTransactionDI_Editability<T> :
        TransactionCashFlowsGenerator_Editability<T,
            DITransactionGeneralInfo, DITransactionParticipants, DITransactionProperties,
            TransactionAdditionalInfo, DITransactionType>
        where T : CashFlowsGenerator, ITransactionDI
    {

    }

    #endregion

    /// <summary>
    /// Non-generic static holder of extension methods; it shares its name with the generic
    /// validator class, which differs by its type parameter.
    /// </summary>
    public static class BaseTransactionDIValidator
    {
        /// <summary>
        /// True for five renegotiation kinds: change on date, early redemption, carry forward,
        /// change of participants and change of currency. Example: a type of None gives false, as
        /// does any value outside those five.
        /// </summary>
        public static bool IsWithoutInitials(this ITrnWithRenegotiations trn)
        {
            if (trn == null)
                throw new ArgumentNullException(nameof(trn));

            return
                    trn.RenegotiationType == RenegotiationType.ChangeOnDate
                    || trn.RenegotiationType == RenegotiationType.EarlyRedemption
                    || trn.RenegotiationType == RenegotiationType.CarryForward
                    || trn.RenegotiationType == RenegotiationType.ChangeParticipants
                    || trn.RenegotiationType == RenegotiationType.ChangeCurrency
                    ;
        }

        /// <summary>
        /// Each predicate below checks for null first and throws ArgumentNullException rather than
        /// returning false, then compares RenegotiationType with a single value.
        /// </summary>
        public static bool IsChangeParticipants(this ITrnWithRenegotiations trn)
        {
            if (trn != null)
                return trn.RenegotiationType == RenegotiationType.ChangeParticipants;

            throw new ArgumentNullException(nameof(trn));
        }

        public static bool IsChangeOnDate(this ITrnWithRenegotiations trn)
        {
            if (trn != null)
                return trn.RenegotiationType == RenegotiationType.ChangeOnDate;

            throw new ArgumentNullException(nameof(trn));
        }

        public static bool IsCarryForward(this ITrnWithRenegotiations trn)
        {
            if (trn != null)
                return trn.RenegotiationType == RenegotiationType.CarryForward;

            throw new ArgumentNullException(nameof(trn));
        }

        public static bool IsChangeCurrency(this ITrnWithRenegotiations trn)
        {
            if (trn != null)
                return trn.RenegotiationType == RenegotiationType.ChangeCurrency;

            throw new ArgumentNullException(nameof(trn));
        }

        public static bool IsEarlyRedemption(this ITrnWithRenegotiations trn)
        {
            if (trn != null)
                return trn.RenegotiationType == RenegotiationType.EarlyRedemption;

            throw new ArgumentNullException(nameof(trn));
        }

        /// <summary>
        /// A transaction counts as initial only when its RenegotiationType equals None.
        /// </summary>
        public static bool IsInitialTransaction(this ITrnWithRenegotiations trn)
        {
            if (trn != null)
                return trn.RenegotiationType == RenegotiationType.None;

            throw new ArgumentNullException(nameof(trn));
        }

        /// <summary>
        /// Reads CalculationMode through Interests; on a BaseTermTransaction that getter creates
        /// the interests part on demand, so the lookup finds an object even on a new instance.
        /// </summary>
        public static bool IsZeroCoupon(this ITrnWithInterests trn)
        {
            if (trn != null)
                return trn.Interests.CalculationMode == InterestsCalculationMode.ZeroCoupon;

            throw new ArgumentNullException(nameof(trn));
        }
    }

}
