/*
 * Extends the single-date report filter setup for the by-account report with output options: a
 * subtotal field, an editable table of sort criteria, and a comments mode choice. Both overrides
 * take the display-order counter i by ref and call the base first. The new properties are
 * therefore numbered after whatever the base has placed, and the advanced counter flows back to
 * the caller. Every property defined here is tied to the given page and page group.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.ReportModel;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class RptByAccountFilterViewModelConfigurator : BaseSingleDateReportFilterVMConfigurator<RcnByAccountRptFilter, Account2Rec, RcnByAccountRptRights>
    {

        /// <summary>
        /// Adds two property groups after the base output page. SubTotalField goes under Subtotal,
        /// and SortingCriterias becomes a table whose rows can be added, edited and deleted.
        /// </summary>
        protected override void ConfigureOutputPage(ref int i, Page page, PageGroup pageGroup)
        {
            base.ConfigureOutputPage(ref i, page, pageGroup);

            var subtotalPropertyGroup = new PropertyGroup(() => SR.Subtotal);
            Define(f => f.SubTotalField).SetGroup(subtotalPropertyGroup)
                 .SetPropertyOrder(i++)
                 .SetPageToGroup(pageGroup, page)
                 .SetDisplayName(SR.SubtotalBy);

            var sortingPropertyGroup = new PropertyGroup(() => SR.SortCriteria);
            Define<ISet<RcnSortingCriteria>>(e => e.SortingCriterias).SetGroup(sortingPropertyGroup)
                 .SetPropertyOrder(i++)
                 .SetPageToGroup(pageGroup, page)
                 .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete);
            // The three sort columns take widths of 5, 30 and 30 per cent, 65 in all. A new row's
            // order default is given as a script reference string, not as a literal number.
            DefineTableField(e => e.SortingCriterias, s => s.Order)
                 .SetTableField(SR.Order, i++, width: 5, widthType: WidthType.PerCent, fieldType: DetailFieldType.Combobox, defaultValue: "braderex.moduleData['braderex.reportsByAccountFilter'].instance.getSortCriteriaOrderValue");

            // A new sort row has no default field (this version's RcnSortingFields has no account number).
            DefineTableField(e => e.SortingCriterias, s => s.SortingField)
                .SetTableField(SR.Field, i++, width: 30, widthType: WidthType.PerCent);

            // New sort rows start as Ascending, and the enum is passed as its string value.
            DefineTableField(e => e.SortingCriterias, s => s.SortingType)
                .SetTableField(SR.SortType, i++, width: 30, defaultValue: ListSortDirection.Ascending.ToStringEnumVal(), widthType: WidthType.PerCent);
        }

        /// <summary>
        /// Places CommentsMode in the shared output group, numbered after the base's output fields
        /// and offered as an enum choice.
        /// </summary>
        protected override void ConfigureOutputSection(ref int i, Page page, PageGroup pageGroup, PropertyGroup outputGroup)
        {
            base.ConfigureOutputSection(ref i, page, pageGroup, outputGroup);

            Define(r => r.CommentsMode)
                .SetPropertyOrder(i++)
                .SetEnumChoice(false, false, null)
                .SetGroup(outputGroup)
                .SetPageToGroup(pageGroup, page);
        }
    }
}
