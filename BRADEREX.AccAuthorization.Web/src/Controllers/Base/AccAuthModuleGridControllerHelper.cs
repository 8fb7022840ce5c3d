/*
 * Read-only grid helper for the account-authorization module. Unlike the edit helpers it takes
 * only session dependencies, and it appends "accAuthGrid" after the base index scripts.
 */
using System;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tools;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.AccAuthorization.Web.Controllers.Base
{
	public class AccAuthModuleGridControllerHelper<TEntity, TId>: BaseGridControllerHelper<TEntity, TId>
		where TEntity : Entity<TId>
		where TId : IEquatable<TId>
	{
		public AccAuthModuleGridControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage)
			: base(sessionHelper, mvcSessionStorage)
		{
		}
		
		public override void InitializeScriptsForIndex(ViewDataDictionary viewData)
		{
			base.InitializeScriptsForIndex(viewData);
			viewData.AddGridScript("accAuthGrid");
		}

	}
}
