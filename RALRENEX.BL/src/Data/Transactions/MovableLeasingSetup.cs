/*
 * Holds the setup values of a movable leasing transaction: the guarantee payment and residual
 * value as nested payment objects, plus the currency-change values (previous amount, quotation
 * place, rate date and rate). MovableLeasingSetupNHibMap maps it as an NHibernate component, pairs
 * four members with short name strings and stores the rate at six decimal places.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.EntityTree;

namespace RALRENEX.BL.Data.Transactions
{
	public class MovableLeasingSetup : TransactionSetup, IChangeCurrency
	{
		/// <summary>
		/// Неотзывываемый период
		/// </summary>
		public virtual int IrrevocablePeriods { get; set; }

		/// <summary>
		/// Сколько дней до окончания договора лизинга должно пройти до наступления даты когда ДИ может
		/// исполнить опцион на покупку предмета лизинга 
		/// </summary>
		public virtual int BuyOptionExercise { get; set; }

		public virtual decimal PrevCcyAmount { get; set; }

		private MovableLeasingGuaranteePayment _guaranty;
		private MovableLeasingResidualValue _residual;

		public virtual QuotationPlace ChangeCcyQP { get; set; }

		public virtual DateTime? ChangeCcyRateDate { get; set; }

		/// <summary>
		/// New setups start with a rate of 1 rather than the decimal default of 0.
		/// </summary>
		public virtual decimal ChangeCcyRate { get; set; } = 1;

		/// <summary>
		/// Гарантийный платеж
		/// </summary>
		public virtual MovableLeasingGuaranteePayment Guaranty
		{
			// Never returns null: an unset or null field gets a new, empty guarantee payment on
			// first read, so assigning null only resets it.
			get { return _guaranty ?? (_guaranty = new MovableLeasingGuaranteePayment()); }
			set { _guaranty = value; }
		}

		/// <summary>
		/// Выкупная стоимость
		/// </summary>
		public virtual MovableLeasingResidualValue Residual
		{
			// Created lazily like Guaranty, so reads never see null.
			get { return _residual ?? (_residual = new MovableLeasingResidualValue()); }
			set { _residual = value; }
		}
	}

	public class MovableLeasingSetupNHibMap : ComponentMapping<MovableLeasingSetup>
	{
		public MovableLeasingSetupNHibMap()
		{
			this.BasePropName(t => t.ChangeCcyQP, "CHCCY_QP");
			this.BasePropName(t => t.ChangeCcyRateDate, "CHCCY_RATEDATE");
			this.BasePropName(t => t.Guaranty, "GRNT");
			this.BasePropName(t => t.Residual, "RSDL");
			Property(entity => entity.ChangeCcyRate, map => map.Scale(6));
		}
	}
}
