/*
 * Filter helper for cash balance that binds CashFlow entities with long keys to CashGridFilter and
 * CashBalanceFilterModel, passing the lazily resolved session helper and MVC session storage to
 * the base.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashBalancePortlet;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Cash.Web.Controllers
{
	public class CashBalanceControllerHelper :
		BaseFilterControllerHelper<CashFlow, long, CashGridFilter, CashBalanceFilterModel>
	{
		public CashBalanceControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage)
				: base(sessionHelper, mvcSessionStorage)
		{
		}
	}
}
