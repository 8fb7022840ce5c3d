/*
 * Registers the Cash area with MVC, delegating both the area name and the route registration to an
 * AreaRegistrationHelper built from this type.
 */
using System.Web.Mvc;
using MiroLin.Web.Modularity;

namespace BRADEREX.Cash.Web.Modularity
{
	public class CashAreaRegistration : AreaRegistration
	{
		private readonly AreaRegistrationHelper _helper;

		public CashAreaRegistration()
		{
			_helper = new AreaRegistrationHelper(GetType());
		}

		public override string AreaName => _helper.AreaName;

		public override void RegisterArea(AreaRegistrationContext context) => _helper.RegisterArea(context, true);
	}
}
