/*
 * Carries the text pieces that make up a generated letter. These are the sender block, recipient
 * block, object line, four body phrases, a code phrase and two closing phrases, plus the letter
 * date. Every member is a plain virtual auto-property, so the class holds data and has no logic.
 */
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.Web.Models.Letters;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using System;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
	public class LetterModel
	{
		public virtual string SenderSectionTitle
		{
			get;
			set;
		}

		public virtual string SenderDepartmentName
		{
			get;
			set;
		}

		public virtual string SenderTelephonePhrase
		{
			get;
			set;
		}

		public virtual string SenderTelephone
		{
			get;
			set;
		}

		public virtual string RecipientAttPhrase
		{
			get;
			set;
		}

		public virtual string SenderPlace
		{
			get;
			set;
		}

		/// <summary>
		/// SenderDate is kept as ready-formatted text, while LetterDate holds the date as a
		/// DateTime value.
		/// </summary>
		public virtual string SenderDate
		{
			get;
			set;
		}

		public virtual string ObjectPhrase
		{
			get;
			set;
		}

		public virtual string ObjectTitle
		{
			get;
			set;
		}

		public virtual string BodyPhrase1
		{
			get;
			set;
		}

		public virtual string BSDCodePhrase
		{
			get;
			set;
		}

		public virtual string BodyPhrase2
		{
			get;
			set;
		}

		public virtual string BodyPhrase3
		{
			get;
			set;
		}

		public virtual string BodyPhrase4
		{
			get;
			set;
		}

		public virtual string PolitePhrase1
		{
			get;
			set;
		}

		public virtual string PolitePhrase2
		{
			get;
			set;
		}

		public virtual string RecipientOrgName
		{
			get;
			set;
		}

		public virtual string RecipientAddress
		{
			get;
			set;
		}

		public virtual string RecipientName
		{
			get;
			set;
		}

		public virtual DateTime LetterDate
		{
			get;
			set;
		}
	}
}
