/*
 * Sets up the edit form for a bank statement type. Code supplies the caption, and five fields are
 * laid out in a fixed order, with Direction shown as an enum drop-down.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Modularity;

namespace BRADEREX.GeneralSetup.Web.Models.BankStatementType
{
    public class BnkStatementTypeViewModelConfigurator : MiroLin.Web.ViewModelConfiguration.PredefinedContainerVMconfigurator<BRADEREX.GeneralSetup.BL.BnkStatementType, short>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            
            // The direction helper is built once per initialization from an
            // IDefaultDirectionConverter resolved from the IoC container, and both drop-down
            // lambdas below use it.
            var directionEnumHelper = new Direction.DirectionEnumHelper(MiroLin.BL.IocContainer.Get<IDefaultDirectionConverter>());

            // Property orders are offsets from this base: Code 0, Description 1, Direction 2,
            // Notes 3, IsPredefined 4.
            var index_property = 0;

            Define(e => e.Entity.Code).SetPropertyOrder(index_property);
            Define(e => e.Entity.Description).SetPropertyOrder(index_property+1);
            Define(e => e.Entity.Direction).SetPropertyOrder(index_property+2).SetDropDownListEntity(typeof(BRADEREX.GeneralSetup.BL.TrxDirection), true,
                (System.Web.Mvc.HtmlHelper html, string propName) => directionEnumHelper.GetDirectionEnumList(html, propName),
                "bnkStatementDirectionEnum", (System.Web.Mvc.HtmlHelper _) => directionEnumHelper.GetDirectionAsDataSource()
                );
            Define(e => e.Entity.Notes).SetPropertyOrder(index_property+3);
            Define(e => e.Entity.IsPredefined).SetPropertyOrder(index_property+4);
        }
    }
}
