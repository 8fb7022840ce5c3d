/*
 * Holds the hidden filter value and the chosen letter category for the letter parameters form.
 */
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.Web.Models.Letters;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
	public class LetterParametersViewModel
	{
		public virtual int FilterName
		{
			get;
			set;
		}

		public virtual LetterCategory LetterCategories
		{
			get;
			set;
		}
	}
}
