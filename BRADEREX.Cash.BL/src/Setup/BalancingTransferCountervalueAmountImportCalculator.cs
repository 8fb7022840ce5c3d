using System;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Встроенный модуль расчёта контрактной суммы при расчётной загрузке трансфера.
	/// </summary>
	[DisplayEntityName(nameof(SR.CalculateBySystem), typeof(SR))]
	public class BalancingTransferCountervalueAmountImportCalculator : BalancingTransferAmountImportCalculator
	{
		/// <inheritdoc />
		protected override Expression<Func<BalancingTransfer, decimal>> CalculatedAmountField
			=> e => e.Properties.CntrvAmountCre;
	}
}
