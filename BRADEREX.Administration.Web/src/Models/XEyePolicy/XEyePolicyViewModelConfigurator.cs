/*
 * Lays out the XEyePolicy edit card. After the base setup, the plain fields go on a General
 * Information page, and the Rights set is shown as a tree on a second Security page; both pages
 * sit in one page group. The card caption comes from the policy Code.
 */
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using ALRIMEX.Web.Main;
using System.Collections.Generic;
using System.Web;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Administration.Web.Models.XEyePolicy
{
    public class XEyePolicyViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<XEyePolicyVM, long>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            PageGroup MainPageGroup = new PageGroup(0);
            // Page index 0 is the main page, which opens selected; the pre-increment then gives
            // the Security page index 1.
            int pageIndex = 0;
            var MainPage = new Page(() => SR.GeneralInformation, pageIndex, selected: true);
            var Security = new Page(() => ALRIMEX.Web.Main.SR.Security, ++pageIndex);
            // Each following Define uses ++i, so the fields get orders 0 (Id) through 5 (Rights)
            // in the sequence written.
            int i = 0;

            Define(e => e.Entity.Id)
                .SetPropertyOrder(i)
                .SetPageToGroup(MainPageGroup, MainPage);

            Define(e => e.Entity.Code)
                .SetPropertyOrder(++i)
                .SetPageToGroup(MainPageGroup, MainPage);

            Define(e => e.Entity.Description)
                .SetPropertyOrder(++i)
                .SetPageToGroup(MainPageGroup, MainPage);

            // Notes is the only field set up with a Kendo editor.
            Define(e => e.Entity.Notes)
                .SetPropertyOrder(++i)
                .SetKendoEditor()
                .SetPageToGroup(MainPageGroup, MainPage);

            Define(e => e.Entity.IsGlobal)
                .SetPropertyOrder(++i)
                .SetPageToGroup(MainPageGroup, MainPage);

            // Rights alone goes to the Security page, shown as an XEyePolicy-type tree over
            // functional rights.
            Define(e => e.Entity.Rights)
                .SetTreeView(typeof(ISet<FunctionalRight>), TreeViewType.XEyePolicy)
                .SetPropertyOrder(++i)
                .SetPageToGroup(MainPageGroup, Security);
        }
    }
}
