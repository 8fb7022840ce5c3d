/*
 * Holds the data for the letter-to-bank report identified by REPORT_CODE: account, sending
 * company, receiving bank, employee and period fields. Callers set most of these, and read-only
 * properties are derived from them. The company and bank address properties return fixed strings
 * and are virtual, so a subclass can supply other values.
 */
using System;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters
{
	#region "Template Letter To Bank"
	public class LetterToBankModelMaster : ReportModelMaster
	{
		public const string REPORT_CODE = "LETTER_TO_BANK";

		public Guid Id { get; set; }

		// Account Section
		public string AccCode { get; set; }
		public string AccDescription { get; set; }
		public string AccIban { get; set; }

		// Letter Sent From Company
		public string CompanyCode { get; set; }
		public string CompanyDescription { get; set; }
		public virtual string CompanyZip { get { return "45639"; } }
		public virtual string CompanyCountry { get { return "Germany"; } }
		public virtual string CompanyCity { get { return "Berlin"; } }
		public virtual string CompanyStreet { get { return "Schulstrasse"; } }
		public virtual string CompanyBuilding { get { return "54"; } }
		public string CompanySignatorFirstName { get; set; }
		public string CompanySignatorLastName { get; set; }
		/// <summary>
		/// Joins first and last name with a space. A null part becomes empty, so a missing last
		/// name leaves a trailing space, and the bank contact name behaves the same way.
		/// </summary>
		public string CompanySignatorName { get { return CompanySignatorFirstName + " " + CompanySignatorLastName; } }
		public string CompanySignatorPosition { get; set; }

		// Letter Sent To Bank
		public string BankCode { get; set; }
		public string BankDescription { get; set; }
		public virtual string BankZip { get { return "34567"; } }
		public virtual string BankCountry { get { return "France"; } }
		public virtual string BankCity { get { return "Paris"; } }
		public virtual string BankStreet { get { return "Rue Pasteur"; } }
		public virtual string BankBuilding { get { return "26"; } }
		public string BankContactCivilStatus { get; set; }
		public string BankContactFirstName { get; set; }
		public string BankContactLastName { get; set; }
		public string BankContactPersonName { get { return BankContactFirstName + " " + BankContactLastName; } }

		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string EmployeeName => FirstName + " " + LastName;
		public string EmployeePosition { get; set; }

		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		/// <summary>
		/// Drops the time part and formats the date with the base class's date format in the
		/// current culture.
		/// </summary>
		public string StartDateToReport => StartDate.Date.ToString(base._dateFormat, Cult.Cur());
		/// <summary>
		/// DateTime.MinValue, the default of an unset EndDate, is treated as an open period and
		/// shown as text instead of a date.
		/// </summary>
		public string FinishDateToReport => EndDate == DateTime.MinValue ? "No End Date" : EndDate.Date.ToString(_dateFormat, Cult.Cur());
		public string Operation { get; set; }
	}
    #endregion
}
