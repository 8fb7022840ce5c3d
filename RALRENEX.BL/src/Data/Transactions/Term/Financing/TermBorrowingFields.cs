/*
 * Declares the term borrowing child entities (tax, flat fee, penalty, file store, payment and
 * setup), each with its NHibernate map, its validator and, for some, a tree comparer. All of them
 * inherit their behavior from generic bases closed over TermBorrowing. Table names come from
 * TermBorrowingNHibMap: the tax, fee, penalty and payment maps pass its TABLE_NAME to their base,
 * and the setup map builds its name from TABLE_PREFIX. The file store is the one map that sets its
 * table and key column names itself.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using NHibernate.Hql.Ast.ANTLR;
using NHibernate.Criterion;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.BL.Data.Transactions.Term.Financing
{
    [ClassId("9211A9E5-1E1F-4747-B634-2BE1D1C82FB2")]
    [DisplayResource(typeof(SR))]
    public class TermBorrowingTax : TaxBase<TermBorrowing>
    {
    }

    /// <summary>
    /// Passes "TB" so the base map derives the tax table name from the parent transaction's table.
    /// </summary>
    public class TermBorrowingTaxNhibMap : TaxBaseNhibMap<TermBorrowingTax, TermBorrowing>
    {
        public TermBorrowingTaxNhibMap() : base(TermBorrowingNHibMap.TABLE_NAME)
        { }
    }

    public class TermBorrowingTaxValidator : TermTrnTaxValidator<TermBorrowingTax, TermBorrowing>
    {
    }

    [ClassId("9845FAE6-86AF-4C69-9357-F15C7658E456")]
    [DisplayResource(typeof(SR))]
    public class TermBorrowingFee : FlatFeeBase<TermBorrowing>
    {
    }

    /// <summary>
    /// Fee table naming follows the same "TB" base name as taxes and penalties.
    /// </summary>
    public class TermBorrowingFeeNhibMap : FeeBaseNhibMap<TermBorrowingFee, TermBorrowing>
    {
        public TermBorrowingFeeNhibMap() : base(TermBorrowingNHibMap.TABLE_NAME)
        { }
    }

    public class TermBorrowingFeeValidator : FeeBaseValidator<TermBorrowingFee, TermBorrowing>
    {
    }

    /// <summary>
    /// Fee comparison in entity trees is fully inherited from the flat-fee comparer.
    /// </summary>
    public class TermBorrowingFeeTreeComparer : FlatFeeBaseTreeComparer<TermBorrowingFee, TermBorrowing>
    {
    }

    [ClassId("5A54C14C-999A-4F52-BDE1-7EED16438281")]
    [DisplayResource(typeof(SR))]
    public class TermBorrowingPenalty : PenaltyBase<TermBorrowing>
    {
    }

    /// <summary>
    /// Penalty table derives from "TB" like the tax and fee maps.
    /// </summary>
    public class TermBorrowingPenaltyNhibMap : PenaltyBaseNhibMap<TermBorrowingPenalty, TermBorrowing>
    {
        public TermBorrowingPenaltyNhibMap() : base(TermBorrowingNHibMap.TABLE_NAME)
        { }
    }

    public class TermBorrowingPenaltyValidator : PenaltyBaseValidator<TermBorrowingPenalty, TermBorrowing>
    {
    }

    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR))]
    [DisplayEntityName("TermBorrowingFileStore", typeof(SR))]
    [ClassId("0D53DC08-CADD-400D-8282-A95F86257FB5")]
    public class TermBorrowingFileStore : BaseFileStore<TermBorrowing>
    {
    }

    public class TermBorrowingFileStoreNhibMap : BaseFileStoreNhibMap<TermBorrowingFileStore, TermBorrowing>
    {
        /// <summary>
        /// Table and primary-key column are set literally here instead of from TermBorrowingNHibMap
        /// constants, so changing TABLE_NAME or TABLE_PREFIX leaves "TB_FILESTORE" and
        /// "TB_FILES_ID" as they are.
        /// </summary>
        public TermBorrowingFileStoreNhibMap()
        {
            this.TableName("TB_FILESTORE");
            this.TablePKColName("TB_FILES_ID");
        }
    }

    public class TermBorrowingFileStoreValidator : BaseFileStoreValidator<TermBorrowingFileStore>
    {
    }

    /// <summary>
    /// Payment rows belong to a TermBorrowing, and the setup below is typed over this class.
    /// </summary>
    [ClassId("ABB7E9D5-4E82-4A13-86C5-0B4E2A4CA5A0")]
    public class TermBorrowingPayment : TermTrnPayment<TermBorrowing>
    {
    }

    public class TermBorrowingPaymentNhibMap : TermTrnPaymentNhibMap<TermBorrowingPayment, TermBorrowing>
    {
        /// <summary>
        /// Payment table derives from the same "TB" base name.
        /// </summary>
        public TermBorrowingPaymentNhibMap() : base(TermBorrowingNHibMap.TABLE_NAME)
        { }
    }

    public class TermBorrowingPaymentValidator : TermTrnPaymentValidator<TermBorrowingPayment, TermBorrowing>
    {
    }

    [DisplayResource(typeof(SR))]
    [ClassId("D2B8C0F1-275C-4BAA-9BF9-44C6B7839145")]
    public class TermBorrowingSetup : LongTermTransactionSetup<TermBorrowing, TermBorrowingPayment>
    {
    }

    public class TermBorrowingSetupValidator : LongTermTransactionSetupValidator<TermBorrowingSetup, TermBorrowing, TermBorrowingPayment>
    {
    }

    public class TermBorrowingSetupNhibMap : LongTermTransactionSetupNHibMap<TermBorrowingSetup, TermBorrowing, TermBorrowingPayment>
    {
        /// <summary>
        /// The setup table name is "TB_" + "PRP", giving "TB_PRP".
        /// </summary>
        public TermBorrowingSetupNhibMap() : base(TermBorrowingNHibMap.TABLE_PREFIX + "PRP")
        {            
        }
    }

    /// <summary>
    /// Setup tree comparison is fully inherited from the long-term setup comparer.
    /// </summary>
    public class TermBorrowingSetupTreeComparer : LongTermTransactionSetupTreeComparer<TermBorrowingSetup, TermBorrowing, TermBorrowingPayment>
    {
    }

    /// <summary>
    /// Field configuration for the whole TermBorrowing family comes from the term transaction base
    /// with no overrides.
    /// </summary>
    public class TermBorrowingFieldsConfig : TermTrnFieldsConfig<TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>
    {
    }
}
