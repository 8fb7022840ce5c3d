/*
 * Declares the common shape of an operation line in a template, generic over its owner type,
 * together with a validator that each derived line reuses. A line names an operation type, a
 * signature kind, a currency and a period, and it holds an amount range that runs from a
 * non-negative lower limit to an optional upper limit.
 */
using System;
using NHibernate.Envers;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.ConditionalValidation;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace BRADEREX.AccAuthorization.BL.Setup
{
	#region Entity

	/// <summary>
	/// Информация по типу операции шаблона создания распоряжений
	/// </summary>
	[DisplayResource(new Type[] { typeof(BRADEREX.AccAuthorization.BL.SR), typeof(BRADEREX.GeneralSetup.BL.SR) })]
	[ClassId("9277A0A6-C63B-4A62-8F85-53CFE404C3A9")]
	public class OperationInfoTemplate<T> : CmpPsevdoOwned<int, T>
	{
		#region Тип операции

		public virtual AccountOperationType OperationType { get; set; }
		#endregion
		#region Вид подписи

		/// <summary>
		/// Вид подписи
		/// </summary>
		public virtual SignatureType Signature { get; set; }

		#endregion
		#region Нижний предел

		public virtual decimal LimitMin { get; set; }
		#endregion
		#region Верхний предел

		public virtual decimal? LimitMax { get; set; }
		#endregion
		#region Период

		public virtual PeriodType Period { get; set; }
		#endregion
		#region Валюта

		public virtual Currency Currency { get; set; }
		#endregion
	}

	#endregion

	#region Validator
	/// <summary>
	/// T is the concrete line type and T1 is its owner, so OperationTemplate is validated with T1
	/// set to BatchCreationTemplate.
	/// </summary>
	public class OperationInfoTemplateValidator<T,T1> : ValidationDefEx<T> where T: OperationInfoTemplate<T1>
	{
		public OperationInfoTemplateValidator()
		{
			Define(x => x.OperationType).NotNullable();
			Define(x => x.Currency).NotNullable().WithMessage(SR.CurrencyRequiredForAmount);
			DefineComparison(x => x.LimitMax).Compare(Relation.NotEqualTo, decimal.Zero);
			// Equal limits are rejected: a minimum of 100 with a maximum of 100 fails, and a
			// minimum of 100 with a maximum of 500 passes.
			DefineRelation(x => x.LimitMax, Relation.NotEqualTo, x => x.LimitMin);
			// The message is built with the invariant culture and inserts the LimitMin label into
			// the negative-amount text.
			Define(x => x.LimitMin).GreaterThanOrEqualTo(0).WithMessage(string.Format(MiroLin.Tools.Cult.Inv(), SR.ValidationErrAmountNegative, SR.LimitMin));
			// Period is validated through an OR of a null test on Period and a null test on
			// LimitMax, which use opposite flags.
			DefineConditional(x => x.Period,
				ConditionalChain.Create()
				.AndCondition(new NullComparisonRule<T, PeriodType>(x => x.Period, true))
				.OrCondition(new NullComparisonRule<T, decimal?>(x => x.LimitMax, false))
			).WithMessage(SR.AmountAndCurrencyForPeriod);
		}
	}
	#endregion
}
