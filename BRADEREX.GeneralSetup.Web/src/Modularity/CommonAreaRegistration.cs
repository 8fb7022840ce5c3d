/*
 * Registers an MVC area, with its name and route setup both delegated to one
 * AreaRegistrationHelper.
 */
using MiroLin.Web.Modularity;
using System.Web.Mvc;

namespace BRADEREX.GeneralSetup.Web.Modularity {
	public class CommonAreaRegistration : AreaRegistration {
		readonly AreaRegistrationHelper _helper;

		/// <summary>
		/// GetType() yields the runtime type, so a subclass hands the helper its own type.
		/// </summary>
		public CommonAreaRegistration() => _helper = new AreaRegistrationHelper(GetType());
		public override string AreaName => _helper.AreaName;

		public override void RegisterArea(AreaRegistrationContext context) => _helper.RegisterArea(context, true);
	}
}
