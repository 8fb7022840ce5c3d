/*
 * Core web category with code "hidden", a fixed static identifier and display text taken from the
 * HideViewSettings localized string.
 */
using System;
using System.Linq.Expressions;

namespace MiroLin.Web.Modularity
{
	public class HiddenCategory : CoreWebCategory
	{
		public override Expression<Func<string>> LocalizationExpr()
		{
			return () => Tech.BL.SR.HideViewSettings;
		}

		private static readonly Guid _categoryUid = new Guid("B123E5B5-9A92-4125-A053-8833F973F40B");

		public override Guid CategoryUID
		{
			get { return _categoryUid; }
		}

		public override string CategoryCode
		{
			get { return "hidden"; }
		}
	}
}
