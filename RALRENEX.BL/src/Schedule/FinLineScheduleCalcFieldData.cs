/*
 * Keeps cash flows per schedule id and passes them to PaymentMapperHelper to work out actual and
 * discrepancy amounts. A null dictionary or an unknown id gives 0 rather than an error.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.CalcFields;

namespace RALRENEX.BL.Schedule
{
	public class FinLineScheduleCalcFieldData : ICalcFieldData
	{
		public int Flag { get; set; }
		public IDictionary<long, IEnumerable<(bool IsDisplayActual, CashFlowStatus status, decimal originalAmount)>> CashFlows { get; set; }
		public decimal GetActualAmount(long scheduleId)
		{
			if (CashFlows == null || !CashFlows.TryGetValue(scheduleId, out var cashFlows))
			{
				return 0;
			}

			return PaymentMapperHelper.GetActualAmountOfFinLineSchedule(cashFlows);
		}

		/// <summary>
		/// The unknown-id check runs first, so such an id returns 0 even when a is malformed;
		/// otherwise a must hold exactly five numbers, passed in order.
		/// </summary>
		public decimal GetDiscrepancy(long scheduleId, decimal[] a)
		{
			if (CashFlows == null || !CashFlows.TryGetValue(scheduleId, out var cashFlows))
			{
				return 0;
			}

			if (a != null && a.Length == 5)
			{
				return PaymentMapperHelper.GetDiscrepancyOfFinLineSchedule(a[0], a[1], a[2], a[3], a[4], cashFlows);
			}

			throw new ArgumentException("The argument array must contain 5 numbers");
		}
	}
}
