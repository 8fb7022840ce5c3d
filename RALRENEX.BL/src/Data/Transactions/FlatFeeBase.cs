/*
 * Defines the flat-fee entity owned by an entity of type T. It holds an amount with its currency,
 * an account, flow and budget codes, a cash flow, an optional quotation place and currency-rate
 * display fields. FeeBaseValidator checks it, and FeeBaseNhibMap maps it without the rate display
 * fields and IsActual. A new instance starts with Date set to the current UTC time and AppliedRate
 * set to 1.0, which already passes the greater-than-zero rule.
 */
using MiroLin.BL.Localization;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using SR = RALRENEX.BL.SR;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Every property is virtual so that NHibernate can create proxies for the class. The two
    /// resource types supply the display texts for its fields.
    /// </summary>
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class FlatFeeBase<T>
        :
            MiroLin.BL.CmpPsevdoOwned<long, T>,
            ITransactionFee,
            ICurrencyRateContainer<FlatFeeBase<T>>,
            ICurrencyRateContainer,
            IClassFunctionalExtension<FlatFeeBase<T>>
            where T : IEntity
    {
        #region Amounts

        /// <summary>
        /// Кол-во
        /// </summary>
        [AmountForCurrency(nameof(Ccy))]
        public virtual decimal Amount { get; set; }

        public virtual Folder Folder { get; set; }

        /// <summary>
        /// Валюта
        /// </summary>
        [Display(Name = nameof(BRADEREX.GeneralSetup.BL.SR.Currency), ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual Currency Ccy { get; set; }

        #endregion

        #region Links

        /// <summary>
        /// Описание
        /// </summary>
        public virtual string Description { get; set; }
        /// <summary>
        /// The validator compares Ccy with this account's Master.Currency to decide whether QP must
        /// be set.
        /// </summary>
        public virtual Account2DI Account { get; set; }
        [Display(Name = nameof(BRADEREX.Cash.BL.SR.FlowCode), ResourceType = typeof(BRADEREX.Cash.BL.SR))]
        public virtual FlowCode FlowCode { get; set; }

        public virtual BudgetCode BudgetCode { get; set; }

        /// <summary>
        /// ДДС
        /// </summary>
        [Display(Name = nameof(BRADEREX.Cash.BL.SR.CashFlowEntry), ResourceType = typeof(BRADEREX.Cash.BL.SR))]
        public virtual CashFlow CashFlow { get; set; }

        /// <summary>
        /// Quotation Place
        /// </summary>
        [Display(Name = nameof(RALRENEX.BL.SR.QuotationPlace), ResourceType = typeof(RALRENEX.BL.SR))]
        public virtual QuotationPlace QP { get; set; }

        #endregion

        /// <summary>
        /// FeeBaseNhibMap leaves this property out of the mapping, and the validator binds its
        /// quotation-place message to it.
        /// </summary>
        public virtual CurrencyRateQuote RateQuote { get; set; }

        /// <summary>
        /// Направление котировки
        /// </summary>
        public virtual string RateDirection { get; set; }

        /// <summary>
        /// Дата котировки
        /// </summary>
        public virtual string RateDate { get; set; }

        /// <summary>
        /// Спот-котировка
        /// </summary>
        public virtual string SpotRate { get; set; }
        

        /// <summary>
        /// Операция актуальна?
        /// </summary>
        public virtual bool IsActual { get; set; }
        
        /// <summary>
        /// Дата
        /// </summary>
        public virtual DateTime Date { get; set; } = DateTimeHelper.UtcNow;
        
        /// <summary>
        /// Applied Rate
        /// </summary>
        public virtual decimal AppliedRate { get; set; } = 1.0M;
    }
}
