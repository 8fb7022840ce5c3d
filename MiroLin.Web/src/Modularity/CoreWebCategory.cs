/*
 * Base for core web entity categories; ModuleCode is an empty string for all of them.
 */
using System;
using MiroLin.BL.EntityUsage;

namespace MiroLin.Web.Modularity
{
	public abstract class CoreWebCategory : BaseEntityCategory
	{
		public override string ModuleCode
		{
			get { return String.Empty; }
		}
	}
}
