/*
 * Configures the EmployeeGroup card. Its caption comes from the group's Code, and its fields are
 * spread over two pages inside one primary page group. After the base display setup runs, Code,
 * Description and Notes take property orders 0 to 2 on the general-info page. The Employees lookup
 * takes order 3 on its own page and is filtered to Employee2Auth records whose Delegatee is true.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    public class EmployeeGroupVmConfigurator : ViewModelConfigurator<EmployeeGroup, int>
    {
        /// <summary>
        /// The card caption is read from Entity.Code through GetCaptionIdFromEntity.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            const bool showCardHeaderToolbar = true;
            // Both pages below are attached to this group, which has index 0 and shows the card
            // header toolbar.
            PageGroup pageGroupPrimary = new PageGroup(0, showCardHeaderToolbar);
            var pageOrder = 0;

            bool useEmbeddedTemplates = true;
            Page pageGeneralInfo = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pageOrder, useEmbeddedTemplates);

            // The pre-increment gives this page order 1, so it comes after general info (order 0).
            // Passing false here turns off the embedded-templates option that the first page
            // enables.
            Page pageEmployees = new Page(() => SR.Employees, ++pageOrder, false);
            var propertyOrderCode = 0;
            Define(e => e.Entity.Code).SetPropertyOrder(propertyOrderCode).SetPageToGroup(pageGroupPrimary, pageGeneralInfo);
            Define(e => e.Entity.Description).SetPropertyOrder(++propertyOrderCode).SetPageToGroup(pageGroupPrimary, pageGeneralInfo);
            Define(e => e.Entity.Notes).SetPropertyOrder(++propertyOrderCode).SetPageToGroup(pageGroupPrimary, pageGeneralInfo);

            // After three pre-increments, propertyOrderCode reaches 3 here, so Employees follows
            // Code (0), Description (1) and Notes (2).
            var lookupDescriptorEmployees = Define(e => e.Entity.Employees).SetPropertyOrder(++propertyOrderCode);
            var filterEmployees = new EntityFilterParametersBuilder<Employee2Auth, int>();
            // The filter value is the string "true", so the lookup offers only employees marked as
            // delegatees.
            filterEmployees.Add(entity => entity.Delegatee, MiroLin.BL.FilterOperator.Equal, "true");

            // The filter is attached to the lookup descriptor first, and then the property is
            // placed on the Employees page of the primary group.
            lookupDescriptorEmployees.SetLookupPropertyFilters(filterEmployees).SetPageToGroup(pageGroupPrimary, pageEmployees);
        }
    }
}
