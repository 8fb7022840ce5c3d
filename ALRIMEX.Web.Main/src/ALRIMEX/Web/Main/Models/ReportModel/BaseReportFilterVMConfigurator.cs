/*
 * Configures how report filter view models are displayed. InitializeCustomDisplay runs the base
 * setup and then ConfigureDisplay. ConfigureDisplay builds one page group containing Filter,
 * Options and Output pages, and configures each page in turn. A single order counter is passed by
 * reference through every step, so property order keeps rising across all pages. Derived
 * configurators must supply the filter page and may override the options and output steps.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.Web.Mvc;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Models.ReportModel
{
    public abstract class BaseReportFilterVMConfigurator<TFilter, TAccount, TFRContainer> : 
        VMConfigurator<TFilter, long>,
        IFilterModel
        where TFilter : BaseReportFilter<TAccount, TFRContainer>
        where TFRContainer : FunctionalRightsContainer
    {
        #region Protected methods

        /// <summary>
        /// Derived classes add their own filter fields here. The counter arrives after the shared
        /// filter parameters, so their numbering continues from there.
        /// </summary>
        protected abstract void ConfigureFilterPage(ref int i, Page page, PageGroup pageGroup);

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            this.ConfigureDisplay();
        }
        #endregion

        #region Private methods
        protected void ConfigureDisplay()
        {
            // Running property order shared by every configuring step. It is passed by ref so each
            // step's increments carry over to the next.
            var i = 0;
            var pageGroup = new PageGroup(0, true);
            var groupCounter = 0;
            // The prefix increments give the Filter, Options and Output pages the indices 0, 1 and
            // 2.
            var filterPage = new Page(() => SR.Filter, groupCounter);
            var optionsPage = new Page(() => SR.Options, ++groupCounter);
            var outputPage = new Page(() => SR.Output, ++groupCounter);

            // The shared parameters are defined before the derived filter fields, so Code, Profile
            // and IsDefault take orders 0, 1 and 2.
            this.ConfigureFilterParameters(ref i, filterPage, pageGroup);
            this.ConfigureFilterPage(ref i, filterPage, pageGroup);
            this.ConfigureOptionsPage(ref i, optionsPage, pageGroup);
            this.ConfigureOutputPage(ref i, outputPage, pageGroup);

            // Layout and default view are skipped, while the entity path values are kept as hidden
            // inputs so they still travel with the form.
            Define(f => f.LayoutId).SetToSkip();
            Define(f => f.DefaultView).SetToSkip();
            Define(f => f.EntityPath).SetHiddenInput();
            Define(f => f.EntityPathSuffix).SetHiddenInput();
        }

        /// <summary>
        /// By default no options are added, and the counter is left unchanged.
        /// </summary>
        protected virtual void ConfigureOptionsPage(ref int i, Page page, PageGroup pageGroup)
        { }

        protected virtual void ConfigureOutputPage(ref int i, Page page, PageGroup pageGroup)
        {
            // A new Output group is created on each call and handed to the section step, which
            // overrides can extend.
            var outputGroup = new PropertyGroup(() => SR.Output, true);

            this.ConfigureOutputSection(ref i, page, pageGroup, outputGroup);
        }

        protected virtual void ConfigureOutputSection(ref int i, Page page, PageGroup pageGroup, PropertyGroup outputGroup)
        {
            Define(f => f.OutputFormat)
                .SetDisplayName(SR.ReportOutputFormat)
                .SetPropertyOrder(i++)
                .SetGroup(outputGroup)
                .SetPageToGroup(pageGroup, page);
        }

        private void ConfigureFilterParameters(ref int i, Page page, PageGroup pageGroup)
        {
            // Three settings, selected below by the counter modulo 3. Only the third uses wider
            // widths.
            var columnSettings = new ResponsiveColumnSettings[]{
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4)), //defaults
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4)), //defaults
                new ResponsiveColumnSettings(new ColumnBootstrap( //diverging settings, because of having more space for filter settings
                    BootstrapColumnWidth.Col6,
                    BootstrapColumnWidth.Col6,
                    BootstrapColumnWidth.Col12,
                    BootstrapColumnWidth.Col12))
            };

            var filterParameterGroup = new PropertyGroup(() => "Filter Parameters",
                new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, columnSettings),
                string.Empty, false, false, "filter-parameters", true, null);

            // C# evaluates the chain left to right, so i++ runs before i % 3. Code gets order 0
            // and column order 1, Profile gets 1 and 2, and IsDefault gets 2 and 0.
            Define(f => f.Code)
                .SetPropertyOrder(i++)
                .SetResponsiveColumnSettingOrder(i % 3)
                .SetGroup(filterParameterGroup)
                .SetPageToGroup(pageGroup, page);

            Define(f => f.Profile)
                    .SetPropertyOrder(i++)
                    .SetResponsiveColumnSettingOrder(i % 3)
                    .SetLookupDisplayProperty((UserProfile x) => x.Code)
                    .SetLookupPropertyFilters(() => MiroLin.BL.IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters())
                    .SetPageToGroup(pageGroup, page)
                    .SetGroup(filterParameterGroup);

            Define(f => f.IsDefault)
                    .SetPropertyOrder(i++)
                    .SetResponsiveColumnSettingOrder(i % 3)
                    .SetPageToGroup(pageGroup, page)
                    .SetGroup(filterParameterGroup);
        }
        #endregion
    }
}
