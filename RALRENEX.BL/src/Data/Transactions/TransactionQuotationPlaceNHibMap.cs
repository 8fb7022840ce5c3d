/*
 * Defines a component holding one quotation place per deal kind, plus three empty subclasses for
 * the bank, intercompany company and intercompany counterparty copies. It also defines a generic
 * NHibernate component map that names each column as prefix, fixed code and postfix.
 */
using System.Linq.Expressions;

using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Localization;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Holds only QuotationPlace references. As an NHibernate component it has no identity of its
    /// own and is stored in its owner's table through BaseQPsNHibMap.
    /// </summary>
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class CommonQuotationPlacesStructure : MiroLin.BL.Cmp
    {
        /// <summary>
        /// Доходность-расходность по сделкам первого инвестирования
        /// </summary>
        public virtual QuotationPlace Initial { get; set; }

        /// <summary>
        /// Доходность-расходность по сделкам Амортизации
        /// </summary>
        public virtual QuotationPlace Amortization { get; set; }

        /// <summary>
        /// Доходность-расходность по сделкам Начисления Процентов
        /// </summary>
        public virtual QuotationPlace Interest { get; set; }

        /// <summary>
        /// Доходность-расходность по сделкам Налогообложения
        /// </summary>
        public virtual QuotationPlace Tax { get; set; }

        /// <summary>
        /// Доходность-расходность по сделкам Комиссии
        /// </summary>
        public virtual QuotationPlace Fee { get; set; }

        /// <summary>
        /// Доходность-расходность по сделкам Погашения
        /// </summary>
        public virtual QuotationPlace Redemption { get; set; }

        /// <summary>
        /// Доходность-расходность по сделкам Начисления Пеней
        /// </summary>
        public virtual QuotationPlace Penalty { get; set; }
    }

    /// <summary>
    /// Each empty subclass is a separate type, so a separate map with its own column affixes can
    /// target it.
    /// </summary>
    public class TrnBankQPs : CommonQuotationPlacesStructure
    {
    }

    public class TrnIntercoCmpQPs : CommonQuotationPlacesStructure
    {
    }

    public class TrnIntercoCntrpQPs : CommonQuotationPlacesStructure
    {
    }

    public class BaseQPsNHibMap<TTrnQPs>
        :
            ComponentMapping<TTrnQPs> where TTrnQPs : CommonQuotationPlacesStructure
    {
        /// <summary>
        /// With the empty defaults the columns are QP_INIT, QP_MTRY and so on. Amortization uses
        /// the code QP_MTRY, so its name does not match the ACC_AMRT pattern of the accounts map.
        /// </summary>
        protected BaseQPsNHibMap(string prefix = "", string postfix = "")
        {
            this.BasePropName((TTrnQPs t) => t.Initial, prefix + "QP_INIT" + postfix);
            this.BasePropName((TTrnQPs t) => t.Amortization, prefix + "QP_MTRY" + postfix);
            this.BasePropName((TTrnQPs t) => t.Interest, prefix + "QP_INTR" + postfix);
            this.BasePropName((TTrnQPs t) => t.Tax, prefix + "QP_TAX" + postfix);
            this.BasePropName((TTrnQPs t) => t.Fee, prefix + "QP_FEE" + postfix);
            this.BasePropName((TTrnQPs t) => t.Redemption, prefix + "QP_RDMN" + postfix);
            this.BasePropName((TTrnQPs t) => t.Penalty, prefix + "QP_PNLT" + postfix);
        }
    }
}
