/*
 * Configures the card for user roles. The caption comes from Code. Fields are spread over three
 * pages of one page group: general information (Code, Description, Notes with a Kendo editor),
 * access permissions, and users. Security policies and the XEye policy share a Policies group on
 * the access-permissions page. Both of their lookups are limited to global policies, and the XEye
 * lookup shows each entry as Code and Description. The action panel is placed in Both positions.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using ALRIMEX.Web.Main;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Administration.Web.Models.UserRole
{
    using XEyePolicy = global::MiroLin.Tech.BL.XEye.XEyePolicy;
    public class UserRoleViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<MiroLin.Tech.BL.Users.UserRole, int>
    {
        public override string GetCaptionId(object entity)
        {
            // The role's Code serves as its caption.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            var groupGeneral = new PageGroup(0, true);
            // The counter first numbers the pages 0, 1 and 2, since pageUsers takes index without
            // incrementing. It is then reset so the properties run 0 through 5, from Code up to
            // Users.
            var index = 0;

            var pageMain = new Page(() => ALRIMEX.Web.Main.SR.GeneralInformation, index++, true);
            var pageAccessPermissions = new Page(() => ALRIMEX.Web.Main.SR.AccessPermissions, index++);
            var pageUsers = new Page(() => ALRIMEX.Web.Main.SR.Users, index);

            index = 0;

            Define(e => e.Entity.Code)
                .SetPropertyOrder(index++)
                .SetPageToGroup(groupGeneral, pageMain);

            Define(e => e.Entity.Description)
                .SetPropertyOrder(index++)
                .SetPageToGroup(groupGeneral, pageMain);

            Define(e => e.Entity.Notes)
                .SetPropertyOrder(index++)
                .SetPageToGroup(groupGeneral, pageMain)
                .SetKendoEditor();

            // Security policies and the XEye policy appear together under this Policies group on
            // the access-permissions page.
            var groupPolices = new PropertyGroup(() => SR.Policies);

            var securityPoliciesProperty = Define(e => e.Entity.SecurityPolicies)
                .SetPropertyOrder(index++)
                .SetGroup(groupPolices)
                .SetPageToGroup(groupGeneral, pageAccessPermissions);

            var filterSecPolAccessLogging = new EntityFilterParametersBuilder<SecurityPolicy, long>();
            // Only policies whose IsGlobal equals true are offered, with the value passed as the
            // string "True" from true.ToString().
            filterSecPolAccessLogging.Add(entity => entity.IsGlobal, FilterOperator.Equal, true.ToString(), true);

            securityPoliciesProperty.SetLookupPropertyFilters(filterSecPolAccessLogging);

            // The single-select lookup over XEyePolicy formats each entry as "{0} - {1}", so a
            // policy with Code A1 and Description Audit shows as "A1 - Audit".
            var xEyePolicyProperty = Define(e => e.Entity.XEyePolicy)
                .SetPropertyOrder(index++)
                .SetGroup(groupPolices)
                .SetPageToGroup(groupGeneral, pageAccessPermissions)
                .SetSingleSelectLookup(typeof(XEyePolicy), true)
                .SetLookupDisplayProperty(
                    "{0} - {1}",
                    new[]
                    {
                        new PropertyPathInfo((Expression<Func<XEyePolicy, string>>)(e => e.Code)),
                        new PropertyPathInfo((Expression<Func<XEyePolicy, string>>)(e => e.Description))
                    }
                );

            var filterXEyePolicy = new EntityFilterParametersBuilder<XEyePolicy, long>();
            // As with security policies, the XEye lookup lists only global policies.
            filterXEyePolicy.Add(entity => entity.IsGlobal, FilterOperator.Equal, true.ToString(), true);

            xEyePolicyProperty.SetLookupPropertyFilters(filterXEyePolicy);

            // Users takes the final order value, 5, without incrementing, and sits alone on the
            // third page.
            Define(e => e.Entity.Users)
                .SetPropertyOrder(index)
                .SetPageToGroup(groupGeneral, pageUsers);
        }

        protected override void InitializeActions(MiroLin.Web.Models.UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // The placement is set after the base call, so Both is the value that remains.
            base.InitializeActions(model, customAvailability);

            model.SetPanelPlacement(MiroLin.Web.Models.ActionPanelPlacement.Both);
        }
    }
}
