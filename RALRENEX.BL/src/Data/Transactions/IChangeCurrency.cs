using MiroLin.BL.Localization;
using System;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
	/// <summary>
	/// Сущность с настройками при смене валюты
	/// </summary>
	public interface IChangeCurrency
	{
		/// <summary>
		/// Amount held before the currency change, kept alongside the rate and quotation used to
		/// convert it.
		/// </summary>
		decimal PrevCcyAmount { get; set; }

		decimal ChangeCcyRate { get; set; }

		BRADEREX.GeneralSetup.BL.QuotationPlace ChangeCcyQP { get; set; }

		DateTime? ChangeCcyRateDate { get; set; }
	}
}
