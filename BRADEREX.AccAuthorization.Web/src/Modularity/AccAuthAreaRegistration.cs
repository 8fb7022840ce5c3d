using MiroLin.Tech.BL.Licenses;
using System.Web.Mvc;
using MiroLin.Web.Modularity;

namespace BRADEREX.AccAuthorization.Web.Modularity
{
    /// <summary>
    /// Base class for an area in an MVC application.
    /// When an application starts, it automatically finds all the types that derive from AreaRegistration
    /// and creates an instance of each. Then it locates the RegisterArea method and calls it.
    /// </summary>
    public class AccAuthAreaRegistration : AreaRegistration
    {
        /// <summary>
        /// The helper resolves the area name from this type, so the name follows the module's
        /// metadata.
        /// </summary>
        private readonly AreaRegistrationHelper _helper;

        public AccAuthAreaRegistration()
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

        /// <summary>
        /// The area registers with a flag from the licence, so the "AccAuthorization" feature
        /// decides whether it is enabled.
        /// </summary>
        public override void RegisterArea(AreaRegistrationContext context)
        {
            // A new licence object is read on each registration.
            var lic = new SXALicense();

            _helper.RegisterArea(context, lic.IsFeatureEnabled("AccAuthorization"));
        }
    }
}
