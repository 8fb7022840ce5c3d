using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.EntityTree;

namespace RALRENEX.BL.Data.Transactions
{
	/// <summary>
	///  База для платежей договора лизинга
	/// </summary>
	[DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
	public class MovableLeasingBasePayment : Cmp
	{
		/// <summary>
		/// От чего рассчитывать сумму платежа
		/// </summary>
		public virtual MovableLeasingCalcBasis CalcBasis { get; set; }

		/// <summary>
		/// Процент от суммы транзакции
		/// </summary>
		public virtual decimal PercentOfTrnAmount { get; set; }

		/// <summary>
		/// Сумма
		/// </summary>
		public virtual decimal Amount { get; set; }

		/// <summary>
		/// Дата оплаты
		/// </summary>
		public virtual DateTime PaymentDate { get; set; }
	}
	/// <summary>
	/// Гарантийный платеж
	/// </summary>
	public class MovableLeasingGuaranteePayment : MovableLeasingBasePayment
	{
		/// <summary>
		/// Дата расчета
		/// </summary>
		public virtual DateTime RepaymentDate { get; set; }

	}

	/// <summary>
	/// Выкупная стоимость
	/// </summary>
	public class MovableLeasingResidualValue : MovableLeasingBasePayment
	{
		/// <summary>
		/// Без дисконта
		/// </summary>
		public virtual bool NotDiscounted { get; set; }
	}
}
