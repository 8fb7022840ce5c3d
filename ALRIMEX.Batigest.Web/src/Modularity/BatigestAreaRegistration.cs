/*
 * Registers the MVC area by delegating to an AreaRegistrationHelper built from the runtime type,
 * so both the name and the registration follow the concrete class.
 */
using System.Web.Mvc;
using MiroLin.Web.Modularity;

namespace ALRIMEX.Batigest.Web.Modularity
{
	public class BatigestAreaRegistration : AreaRegistration
	{
		private readonly AreaRegistrationHelper _helper;
		public BatigestAreaRegistration()
		{
			_helper = new AreaRegistrationHelper(GetType());
		}
		public override string AreaName
		{
			get
			{
				return _helper.AreaName;
			}
		}
		public override void RegisterArea(AreaRegistrationContext context)
		{
			_helper.RegisterArea(context, true);
		}
	}
}
