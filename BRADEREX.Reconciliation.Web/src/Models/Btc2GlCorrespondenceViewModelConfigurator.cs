/*
 * Sets up how a Btc2GlCorrespondence and its correspondence rows appear in the generated card
 * view. The caption comes from the entity's Code. InitializeCustomDisplay first runs the base
 * setup. It then declares one page group holding a general tab and a correspondence page, and
 * registers properties one after another. Code, description and a checkbox go on the general tab.
 * The Correspondences set is shown as a table on the correspondence page. Each row field is either
 * placed in one of two grid-layout property groups or marked to skip.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using Newtonsoft.Json;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class Btc2GlCorrespondenceViewModelConfigurator : ViewModelConfigurator<Btc2GlCorrespondence, long>
    {
        #region Base overrides

        /// <summary>
        /// The caption id is read from the entity's Code through the base helper, which receives
        /// both the selector and the entity.
        /// </summary>
        public override string GetCaptionId(object entity) => GetCaptionIdFromEntity((x => x.Entity.Code), entity);

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            #region Page Declarations
            // pageOrder starts at 0, so generalTab gets order 0 and the pre-increment gives
            // correspondencePage order 1.
            int pageOrder = 0;
            // Both pages belong to this single group, and every property below is attached to one
            // of them through SetPageToGroup.
            var generalTabGroup = new PageGroup(0, true);
            var generalTab = new Page(() => SR.GeneralTab, pageOrder, false);
            var correspondencePage = new Page(() => Reconciliation.BL.SR.Correspondence, ++pageOrder, false);
            #endregion

            var propertyGroup =
                new PropertyGroup();

            // Code and Description share the default-constructed propertyGroup on the general tab.
            DefineOrdered<string>(e => e.Entity.Code).SetGroup(propertyGroup).SetPageToGroup(generalTabGroup, generalTab);

            DefineOrdered<string>(e => e.Entity.Description).SetGroup(propertyGroup).SetPageToGroup(generalTabGroup, generalTab);

            // The help text is formatted with the localized Yes and No strings, and the "simpleCb"
            // class is added to the checkbox's HTML.
            DefineOrdered<bool>(e => e.Entity.IsForArAndMr)
                .SetGroup(propertyGroup)
                .SetPageToGroup(generalTabGroup, generalTab)
                .SetAdditionalHtmlAttributes(new { @class = "simpleCb" })
                .SetHelpText(MiroLin.Tech.BL.SR.Help_IsForArAndMr(MiroLin.Web.SR.Yes, MiroLin.Web.SR.No));

            // This grid layout backs manyChildrenGroup, which holds the main row fields: Id, both
            // maps and both grouping types.
            var responsiveLayoutBuilderManyChildren =
                new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0);

            var manyChildrenGroup = new PropertyGroup(null, responsiveLayoutBuilderManyChildren, string.Empty,
                                                      false, false, "bottom-0", true);

            // One setting object is reused for both array entries below, so the two smart-grouping
            // fields get identical widths: Col2 for the first argument and Col12 for the other
            // three.
            var smartGroupColumnSettings = new ResponsiveColumnSettings(
                new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12,
                                    BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));

            var responsiveLayoutBuilderSmartGroups =
                new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null,
                                                    new[] { smartGroupColumnSettings, smartGroupColumnSettings });

            // Unlike manyChildrenGroup, which uses "bottom-0", this group carries the "smartGroup"
            // class and the per-column layout built above.
            var smartGroupsGroup = new PropertyGroup(null, responsiveLayoutBuilderSmartGroups, string.Empty,
                                                     false, false, "smartGroup", true);

            // The row collection itself is rendered as a table. The DefineOrderedChildItem calls
            // that follow use the same e.Entity.Correspondences selector to describe each row's
            // fields.
            DefineOrdered<ISet<BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondenceRow>>(e => e.Entity.Correspondences)
                .SetPageToGroup(generalTabGroup, correspondencePage)
                .SetCustomType(CustomType.Table);

            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, long>
                (e => e.Entity.Correspondences, r => r.Id)
                .SetGroup(manyChildrenGroup)
                .SetPageToGroup(generalTabGroup, correspondencePage);

            // The row's Owner points back to the parent correspondence and is marked to skip, so
            // it gets no editor in the row grid.
            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, Btc2GlCorrespondence>
                (e => e.Entity.Correspondences, r => r.Owner)
                .SetToSkip();

            // LeftMap holds bank statement types and RightMap holds GL types, pairing the two
            // sides of one correspondence row.
            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, ISet<BnkStatementType>>
                (e => e.Entity.Correspondences, r => r.LeftMap)
                .SetGroup(manyChildrenGroup)
                .SetPageToGroup(generalTabGroup, correspondencePage);

            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, ISet<GlType>>
                (e => e.Entity.Correspondences, r => r.RightMap)
                .SetGroup(manyChildrenGroup)
                .SetPageToGroup(generalTabGroup, correspondencePage);

            // Each side's grouping choice uses the same enum. The shared CSS class lets client script target both selects together.
            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, CorrespondenceGroupingType>
                (e => e.Entity.Correspondences, r => r.LeftGroupingType)
                .SetGroup(manyChildrenGroup)
                .SetDisplayName(BL.SR.BankEntry)
                .SetEnumChoice()
                .SetAdditionalHtmlAttributes(new { @class = "statementRelationEnum" })
                .SetPageToGroup(generalTabGroup, correspondencePage);

            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, CorrespondenceGroupingType>
                (e => e.Entity.Correspondences, r => r.RightGroupingType)
                .SetGroup(manyChildrenGroup)
                .SetDisplayName(BL.SR.GlEntry)
                .SetEnumChoice()
                .SetAdditionalHtmlAttributes(new { @class = "statementRelationEnum" })
                .SetPageToGroup(generalTabGroup, correspondencePage);

            // orderToSet gives UseSmartGrouping order 0 and MaxGroupCapacity order 1, matching the
            // two entries of the smart-group column settings array.
            int orderToSet = 0;
            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, bool>
                (e => e.Entity.Correspondences, r => r.UseSmartGrouping)
                .SetGroup(smartGroupsGroup)
                .SetResponsiveColumnSettingOrder(orderToSet)
                .SetPageToGroup(generalTabGroup, correspondencePage);

            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, byte>
                (e => e.Entity.Correspondences, r => r.MaxGroupCapacity)
                .SetGroup(smartGroupsGroup)
                .SetResponsiveColumnSettingOrder(++orderToSet)
                .SetPageToGroup(generalTabGroup, correspondencePage);

            // DiscrAmount, DiscrCurrency and DiscrIsPercentage are all set to skip, so none of
            // them appears in the row grid.
            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, decimal>
                (e => e.Entity.Correspondences, r => r.DiscrAmount)
                .SetToSkip();

            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, Currency>
                (e => e.Entity.Correspondences, r => r.DiscrCurrency)
                .SetToSkip();

            DefineOrderedChildItem
                <Btc2GlCorrespondenceRow, bool>
                (e => e.Entity.Correspondences, r => r.DiscrIsPercentage)
                .SetToSkip();
        }

        #endregion
    }
}
