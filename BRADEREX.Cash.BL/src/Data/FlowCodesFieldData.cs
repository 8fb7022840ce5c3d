/*
 * Carries calculated-field data: an integer flag and a dictionary from long keys to flow-code
 * strings.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Cash.BL.Data
{
	public class FlowCodesFieldData : ICalcFieldData
	{
		public int Flag { get; set; }

		public IDictionary<Int64, String> FlowCodes { get; internal set; }
	}
}
