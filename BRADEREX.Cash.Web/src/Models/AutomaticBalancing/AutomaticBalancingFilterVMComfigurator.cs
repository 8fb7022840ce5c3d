/*
 * Configures how the AutomaticBalancingFilter view model is rendered. InitializeCustomDisplay
 * places the filter's properties on two tabs, Filter and Options, that share one page group, and
 * puts them in layout groups that each have their own responsive column settings. A single counter
 * gives each property its display order in declaration sequence, so moving a Define call changes
 * where that property appears. The account and bank pool lookups are narrowed by the currency
 * chosen on the same form, and the transaction type and profile lookups carry fixed or per-user
 * filters. The remaining properties are either hidden inputs or skipped.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;


namespace BRADEREX.Cash.Web.Models.AutomaticBalancing{
    public class AutomaticBalancingFilterVMComfigurator : BaseViewModelConfigurator<AutomaticBalancingFilter>, IFilterModel{

        protected override void InitializeCustomDisplay(){
        	// Running display-order counter: each Define takes the current value through
        	// property++, so Accounts gets 0, Banks 1 and so on up to IsDefault at 14. The last
        	// three properties also reuse the incremented value to choose a responsive column
        	// slot.
        	var property = 0;
    		
            // Both tabs share tab2Group, and the second constructor argument orders them, so the
            // Filter tab (0) comes before the Options tab (1).
            var tab2Group = new PageGroup(0); 
            var tab2 = new Page((() => SR.Filter), 0);
            var tab3 = new Page((() => SR.Options), 1);
              
            Func<string> group_0_col_1 = () => "Entities";
            // The Entities group uses a grid layout with no responsive column settings, unlike the
            // two filter groups below, so its properties never call
            // SetResponsiveColumnSettingOrder.
            var layout_group_0_col_3 = new PropertyGroup(group_0_col_1, new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null,true), true, null));

            // The Account lookup lists only accounts whose Branch.Code is not null. It is further
            // narrowed to rows whose Master.Currency.Id equals the filter's selected Currency.Id,
            // and the same Account2Cash path is passed as both the second and third arguments.
            Define(e => e.Accounts).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_group_0_col_3).SetKendoMultiSelect().AddCssClasses("entity-input accounts-input")
                                   .SetLookupPropertyFilters(new EntityFilterParametersBuilder<Account, long>().Add(entity => entity.Branch.Code, FilterOperator.NotNull, "", true))
                                   .SetPropertyFilteredBy(PropertyPathInfo.Create<AutomaticBalancingFilter, string>(e => e.Currency.Id),
                                                          PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                                                          PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                                                          nameof(FilterOperator.Equal));
                
           Define(e => e.Banks).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_group_0_col_3).SetKendoMultiSelect().AddCssClasses("entity-input");

            Define(e => e.Companies).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_group_0_col_3).SetKendoMultiSelect().AddCssClasses("entity-input");

            // Pools are narrowed in the same way as accounts, but the currency is read through the
            // pivot account's master currency.
            Define(e => e.BankAccPools).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_group_0_col_3)
                                       .AddCssClasses("entity-input")
                                       .SetKendoMultiSelect()
                                       .SetPropertyFilteredBy(PropertyPathInfo.Create<AutomaticBalancingFilter, string>(e => e.Currency.Id),
                                                                            PropertyPathInfo.Create<BankAccountsPool, string>(e => e.PivotAccount.Master.Currency.Id),
                                                                            PropertyPathInfo.Create<BankAccountsPool, string>(e => e.PivotAccount.Master.Currency.Id),
                                                                            nameof(FilterOperator.Equal));

            //For Responsiveness
            var responsiveColumnSettings = new[]{new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)), 
                                                 new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12), 
                                                                              new EmptyColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col0, BootstrapColumnWidth.Col0, BootstrapColumnWidth.Col0))};


            // Slot 0 of responsiveColumnSettings is a plain Col3/Col6/Col12/Col12 column. Slot 1
            // is a Col6/Col6/Col12/Col12 column paired with an EmptyColumnBootstrap of
            // Col3/Col0/Col0/Col0. Currency and the three date-related properties use slot 0, and
            // Statuses uses slot 1.
            Func<string> group_1_col_0 = () => "Filter";
            var layout_properties_group_1_col_0 = new PropertyGroup(group_1_col_0, 
                                                                new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null,true), true, null, responsiveColumnSettings), 
                                                                "", false, false);            

            Define(e => e.Currency).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_properties_group_1_col_0).SetResponsiveColumnSettingOrder(0);
                            
            Define(e => e.Statuses).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_properties_group_1_col_0).SetKendoMultiSelect().SetResponsiveColumnSettingOrder(1);


            // FromDateFormula and ToDateFormula are edited as SlidingDate custom types, while
            // FromDate and ToDate are skipped at the end, so only the formula fields show on the
            // form.
            Define(e => e.FromDateFormula).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_properties_group_1_col_0).AddCssClasses("from-date-input")
                                                   .SetCustomType(CustomType.SlidingDate)
                                                   .SetResponsiveColumnSettingOrder(0);

            Define(e => e.ToDateFormula).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_properties_group_1_col_0).AddCssClasses("to-date-input")
                                                 .SetCustomType(CustomType.SlidingDate)
                                                 .SetResponsiveColumnSettingOrder(0);


            Define(e => e.DateType).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_properties_group_1_col_0).SetResponsiveColumnSettingOrder(0);


            #region Options
            Func<string> group_1_col_2 = () => "Options";
            var layout_properties_group_1_col_2 = new PropertyGroup(group_1_col_2, new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true), true, null)); 


            // These three properties go on tab3, the Options tab. The TransactionType lookup is
            // limited to types whose Category equals the string form of
            // CashTransactionCategory.Balancing.
            Define(e => e.TransactionType).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab3).SetGroup(layout_properties_group_1_col_2).AddCssClasses("option-input")
                                          .SetLookupPropertyFilters(new EntityFilterParametersBuilder<CashTransactionType, int>().Add(x => x.Category, FilterOperator.Equal, 
                                                                                                                         (CashTransactionCategory.Balancing).ToStringEnumVal()));
                                          

            Define(e => e.Status).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab3).SetGroup(layout_properties_group_1_col_2).AddCssClasses("option-input");

            Define(e => e.CreateInterco).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab3).SetGroup(layout_properties_group_1_col_2).AddCssClasses("option-input");
            #endregion

            //For Responsiveness
            var filtertResponsiveColumnSettings = new[] { new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                                                          new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                                                          new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12))};

            // In filtertResponsiveColumnSettings, slots 0 and 1 are Col3/Col3/Col12/Col12 and slot
            // 2 is Col6/Col6/Col12/Col12.
            Func<string> group_1_col_3 = () => "Filter Parameters";
            var layout_properties_group_1_col_3 = new PropertyGroup(group_1_col_3, 
                                                                new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null,true), true, null, filtertResponsiveColumnSettings),
                                                                "", false, false, "filter-parameters", true);

            // Although declared after the Options region, these three properties sit on the Filter
            // tab. Because property++ runs before property % 3 in the chain, the slot comes from
            // the already incremented counter. Code takes order 12 and slot 13 % 3 = 1, Profile
            // takes order 13 and slot 14 % 3 = 2 (the Col6 column), and IsDefault takes order 14
            // and slot 15 % 3 = 0.
            Define(e => e.Code).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_properties_group_1_col_3).SetResponsiveColumnSettingOrder(property % 3);


            // The profile lookup displays each profile's Code. Its filter is passed as a lambda,
            // so the repository is resolved from IocContainer and the current user's profiles are
            // fetched when the filter is evaluated, not while this configuration runs.
            Define(e => e.Profile)
                .SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_properties_group_1_col_3).SetLookupDisplayProperty<UserProfile>(x => x.Code)
                .SetResponsiveColumnSettingOrder( property%3)
                .SetLookupPropertyFilters(() => MiroLin.BL.IocContainer.Get<MiroLin.Tech.BL.Users.IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());

            Define(e => e.IsDefault).SetPropertyOrder(property++).SetPageToGroup(tab2Group, tab2).SetGroup(layout_properties_group_1_col_3).SetResponsiveColumnSettingOrder(property % 3);


            //Skip Beans from rendering
            Define(e => e.EntityPath).SetHiddenInput();
            // Like EntityPath, EntityPathSuffix is rendered as a hidden input, whereas the
            // properties after it are skipped entirely.
            Define(e => e.EntityPathSuffix).SetHiddenInput();
            // FromDate and ToDate are skipped, and the form shows FromDateFormula and
            // ToDateFormula in their place.
            Define(e => e.FromDate).SetToSkip();
            Define(e => e.ToDate).SetToSkip();
            // LayoutId and DefaultView are skipped without calling SetPropertyOrder, so they leave
            // the counter unchanged.
            Define(e => e.LayoutId).SetToSkip();
            Define(e => e.DefaultView).SetToSkip();

        }
    }
}
