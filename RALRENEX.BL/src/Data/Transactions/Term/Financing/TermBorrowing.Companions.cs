/*
 * Registers the term borrowing transaction type with the framework's infrastructure:
 * import/export, security rights, NHibernate mapping, validation, tree comparison, repository,
 * business logic, editability and user-defined fields. Most classes are empty and only close a
 * generic base over the TermBorrowing family of schedule, tax, fee, penalty, setup and payment
 * types, so their behavior is inherited. The members that are overridden or added set the table
 * name, the rights node label, the order of tree comparison, whether the transaction is financing,
 * its cash-flow origin and which setup-payment paths are exported.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Criterion;
using NHibernate.Mapping.ByCode;
using NHibernate.Hql.Ast.ANTLR;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using System.Runtime.CompilerServices;
using RALRENEX.BL.Schedule.Term;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.EntityTree;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.ExportImport;

namespace RALRENEX.BL.Data.Transactions.Term.Financing
{
    /// <summary>
    /// JSON import/export comes entirely from the long-term base once it is closed over the seven
    /// term borrowing types.
    /// </summary>
    public class TermBorrowingJSONImportExportProcessor : LongTermJSONImportExportProcessor<TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>
    {
    }

    [ClassId("3DF9D392-B228-4CFC-B014-4AC26ABDB17A")]
    public class TermBorrowingRights : CrudRights<TermBorrowing>
    {
        /// <summary>
        /// Label for this entity's node in the rights tree, read from the SR resource.
        /// </summary>
        public override string NodeName
        {
            get { return SR.TermBorrowing; }
        }
    }

    /// <summary>
    /// Ties the extended TermBorrowing repository to TermBorrowingRights so that repository
    /// functions are checked against these CRUD rights.
    /// </summary>
    public class TermBorrowingRightDef : RepositoryFunctionalRightDef<TermBorrowing, long, IRepositoryExtended<TermBorrowing, long>, TermBorrowingRights>
    {
    }

    public class TermBorrowingNHibMap : TermTransactionNHibMap<TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>
    {
        /// <summary>
        /// Also passed to the tax, fee, penalty and payment maps as their base name, so changing it
        /// renames their tables as well.
        /// </summary>
        public const string TABLE_NAME = "TB";
        /// <summary>
        /// Combined with a suffix for the setup table: "TB_" + "PRP" gives "TB_PRP".
        /// </summary>
        public const string TABLE_PREFIX = "TB_";

        public TermBorrowingNHibMap() : base(TABLE_NAME)
        { }
    }

    public class TermBorrowingValidator : TermTransactionValidator<TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>
    {
    }

    public class TermBorrowingTreeComparer : TermTransactionTreeComparer<TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>
    {
        protected override void Init()
        {
            // base.Init runs first so the inherited sort groups are registered before this one is
            // appended.
            base.Init();
            // The group holds only the Files property and goes in through AddAfterOtherGroup, so
            // attached files are ordered after the other groups when trees are compared.
            var afterTransactionGroup = new EntityTreeSortGroup<TermBorrowing>();
            afterTransactionGroup.AddProperty(t => t.Files);

            AddAfterOtherGroup(afterTransactionGroup);
        }
    }

    public class TermBorrowingRepository : LongTermTransactionRepository<TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>
    {
        public TermBorrowingRepository(Lazy<IInterestRateRepository> interestRateRepo
            , Lazy<IDITransactionBaseBL<TermBorrowing, TermBorrowingSchedule>> dITrnBL
            ) : base(interestRateRepo, dITrnBL)
        {
        }
    }

    public class TermBorrowingBL : LongTermTrnBL<TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>
    {
        /// <summary>
        /// Lazy repositories and the enumerator are only handed on to LongTermTrnBL.
        /// </summary>
        public TermBorrowingBL(Lazy<IRepository<BRADEREX.Cash.BL.Data.CashFlow, long>> cashFlowRepo, Lazy<IRepository<BRADEREX.Cash.BL.Setup.Account2Cash, long>> acc2CashRepo, Lazy<IEntityEnumeratorBL> trnEnumBL) : base(cashFlowRepo, acc2CashRepo, trnEnumBL)
        {
        }
        
        /// <summary>
        /// Always true for this type, which marks term borrowing as financing for the base logic.
        /// </summary>
        public override bool IsFinancing()
        {
            return true;
        }

        protected override MiroLin.Tech.BL.RecEngine.IOriginInstance GetCashFlowOrigin()
        {
            // Cash flows produced by this BL are tagged with the TermBorrowing statement origin.
            return StatementOriginDI.TermBorrowing;
        }
    }

    public class TermBorrowing_Editability : BaseTransactionDI_Editability<TermBorrowing>
    {
    }

    public class TermBorrowingExportImportFields : TermTransactionExportImportFields<TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>
    {
        public TermBorrowingExportImportFields()
        {
            // Setup payments and their currency are both included with ImpExpPropExcuded.Both.
            Include(e => e.Setup.Payments, ImpExpPropExcuded.Both);
            // The currency paths are given as strings, which the compiler does not check, so
            // renaming Payments or Ccy requires updating "Setup.Payments.Ccy" and
            // "Setup.Payments.Ccy.Id" by hand.
            Include(new PropertyPathInfo(typeof(TermBorrowing), "Setup.Payments.Ccy"), ImpExpPropExcuded.Both);
            Include(new PropertyPathInfo(typeof(TermBorrowing), "Setup.Payments.Ccy.Id"), ImpExpPropExcuded.Both);
        }
    }

    /// <summary>
    /// User-defined fields attached to a TermBorrowing with a long key, mapped and validated by the
    /// two classes below.
    /// </summary>
    [ClassId("9DAE8234-4BDF-4DF0-BFFB-F8914B543341")]
    public class TermBorrowingUDF : EntityUDF<TermBorrowing, long>
    {
    }

    public class TermBorrowingUDFNhibMap : EntityUDFNhibMap<TermBorrowingUDF, TermBorrowing, long>
    {
    }

    public class TermBorrowingUDFValidator : EntityUDFValidator<TermBorrowingUDF, TermBorrowing, long>
    {
    }
}
