/*
 * Configures the FlowSubcategory view model, captioning each entity by its Code and ordering its
 * fields Code, Description, FlowCategory, Direction and IsPredefined as 0 to 4 through
 * post-increments of propOrder.
 */
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Direction;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Models
{
    public class FlowSubcategoryViewModelConfigurator : PredefinedContainerVMconfigurator<FlowSubcategory, int>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // The converter is resolved from the container once per call and wrapped in a helper
            // whose methods the Direction lambdas capture, so they run against this instance when
            // the framework builds the dropdown.
            var cashDirConverter = IocContainer.Get<ICashDirectionConverter>();
            var directionEnumHelper = new DirectionEnumHelper(cashDirConverter);
            int propOrder = 0;

            Define(e => e.Entity.Code).SetPropertyOrder(propOrder++);
            Define(e => e.Entity.Description).SetPropertyOrder(propOrder++);

            Define(e => e.Entity.FlowCategory).SetPropertyOrder(propOrder++)
                    .SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.FlowCategory>("{0} - {1}", e => e.Code, e => e.Description);

            // Direction is a drop-down over TrxDirection; the list is built per HTML helper and
            // property name, and a separate callback supplies the data source.
            Define(e => e.Entity.Direction).SetPropertyOrder(propOrder++)
               .SetDropDownListEntity(typeof(TrxDirection), true, (html, propName) => directionEnumHelper.GetDirectionEnumList(html, propName),
                   "cashDirectionEnum", html => directionEnumHelper.GetDirectionAsDataSource());

            Define(e => e.Entity.IsPredefined).SetPropertyOrder(propOrder);
        }
    }
}
