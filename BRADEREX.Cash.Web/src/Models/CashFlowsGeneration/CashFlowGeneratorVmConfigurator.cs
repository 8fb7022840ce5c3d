/*
 * Sets up how a cash flow generator's TrnCashFlows collection is shown: as a disabled property
 * holding a table, with each column's label, order and percentage width set. ConfigureFlowsTable
 * and ConfigureFormattedFlowsTable are two layouts of that table. The first shows a single Amount
 * column with a number format taken from the user's culture. The second shows formatted
 * transaction and countervalue amounts and an optional rate column. Both take a shared counter by
 * reference and advance it for the collection and for each column, so later configuration keeps
 * numbering where they stop. Virtual hooks at the end let subclasses drop columns or resize some
 * of them.
 */
#region using directives

using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using MiroLin.BL;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using Newtonsoft.Json;

#endregion

namespace BRADEREX.Cash.Web.Models.CashFlowsGeneration
{
    public class CashFlowGeneratorVmConfigurator<T> : BaseCashFlowGeneratorVmConfigurator<T>
       where T : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator, IEntity<long>, ICashFlowsGeneratorVM<T>
    {

        /// <summary>
        /// The caller owns the counter i: the collection gets the current value, then each defined
        /// column takes the next one, and i is left one past the last order used.
        /// </summary>
        protected void ConfigureFlowsTable(ref int i, PageGroup pageGroup = null, Page page = null)
        {
            var flowsCollProp = Define(e => e.Entity.TrnCashFlows).SetDisabled();
            PropertyOrderPropertyDescriptor.SetPropertyOrder(flowsCollProp, i++);
            // The collection is placed on a page only when both the group and the page are given;
            // passing just one of them places it nowhere.
            if (pageGroup != null && page != null)
            {
                PageGroupPropertyDescriptor.SetPageToGroup(Define(e => e.Entity.TrnCashFlows), pageGroup, page);
            }



            // The digit count comes from the current user's culture, so the amount column shows as
            // many decimals as that culture uses by default.
            int amountNumberDigits = PerUsageOperationCache.CurrentUserCultureInfo.NumberFormat.NumberDecimalDigits;
            // For example, a culture with 2 decimal digits gives "#,0.00", so 1234.5 is shown as
            // 1,234.50.
            string amountFormattingPattren = "#,0." + new string('0', amountNumberDigits);

            DefineTableField(e => e.Entity.TrnCashFlows, s => s.Account)
               .SetTableField(SR.Account, order: i++, width: 10M, widthType: WidthType.PerCent);
            DefineTableField(e => e.Entity.TrnCashFlows, s => s.FlowCode)
               .SetTableField(SR.FlowCode, order: i++, width: 10M, widthType: WidthType.PerCent);
            DefineTableField(e => e.Entity.TrnCashFlows, d => d.Status)
                .SetTableField(SR.Status, order: i++, width: 10M, widthType: WidthType.PerCent,
               fieldType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.DetailFieldType.Combobox);
            DefineTableField(e => e.Entity.TrnCashFlows, d => d.BudgetCode)
                .SetTableField(SR.BudgetCode, order: i++, width: 10M, widthType: WidthType.PerCent);
            DefineTableField(e => e.Entity.TrnCashFlows, d => d.Amount)
               .SetTableField(SR.CntrvAmount, order: i++, width: 15M, widthType: WidthType.PerCent, format: amountFormattingPattren);


            DefineTableField(e => e.Entity.TrnCashFlows, d => d.ValueDate)
               .SetTableField(SR.ValueDate, order: i++, width: 15M, widthType: WidthType.PerCent, fieldType: DetailFieldType.Date);
            DefineTableField(e => e.Entity.TrnCashFlows, d => d.Description)
               .SetTableField(SR.Description, order: i++, width: 15M, widthType: WidthType.PerCent);
            // The counter advances only when the column is actually defined, so excluding
            // Reference leaves no gap in the ordering.
            if (!ExcludeReferenceColumn())
                DefineTableField(e => e.Entity.TrnCashFlows, d => d.Reference)
                   .SetTableField(SR.Reference, order: i++, width: 15M, widthType: WidthType.PerCent);
        }

        /// <summary>
        /// This layout differs from ConfigureFlowsTable: Status comes first, amounts appear as
        /// preformatted left-aligned text for both transaction and countervalue, and an optional
        /// rate column is added. Several widths come from overridable properties.
        /// </summary>
        protected virtual void ConfigureFormattedFlowsTable(ref int i, PageGroup pageGroup = null, Page page = null)
        {
            var flowsCollProp = Define(e => e.Entity.TrnCashFlows).SetDisabled();
            PropertyOrderPropertyDescriptor.SetPropertyOrder(flowsCollProp, i++);
            if (pageGroup != null && page != null)
            {
                PageGroupPropertyDescriptor.SetPageToGroup(Define(e => e.Entity.TrnCashFlows), pageGroup, page);
            }
            DefineTableField(e => e.Entity.TrnCashFlows, d => d.Status)
                .SetTableField(SR.Status, order: i++, width: 10M, widthType: WidthType.PerCent,
               fieldType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.DetailFieldType.Combobox);
            DefineTableField(e => e.Entity.TrnCashFlows, s => s.Account)
               .SetTableField(SR.Account, order: i++, width: 10M, widthType: WidthType.PerCent);
            DefineTableField(e => e.Entity.TrnCashFlows, s => s.FlowCode)
               .SetTableField(SR.FlowCode, order: i++, width: FlowCodeColWidth, widthType: WidthType.PerCent);
            DefineTableField(e => e.Entity.TrnCashFlows, d => d.BudgetCode)
                .SetTableField(SR.BudgetCode, order: i++, width: BudgetCodeColWidth, widthType: WidthType.PerCent);

            DefineTableField(e => e.Entity.TrnCashFlows, d => d.FormattedTrnAmount)
               .SetTableField(SR.TrnAmount, order: i++, width: 10M, widthType: WidthType.PerCent, align: HorizontalAlignment.Left);
            DefineTableField(e => e.Entity.TrnCashFlows, d => d.FormattedCntrvAmount)
               .SetTableField(SR.CntrvAmount, order: i++, width: 10M, widthType: WidthType.PerCent, align: HorizontalAlignment.Left);



            // A subclass that overrides ExcludeRateColumn to return true drops the rate column and
            // does not consume an order number for it.
            if (!ExcludeRateColumn())
                DefineTableField(e => e.Entity.TrnCashFlows, d => d.CcyRate)
                   .SetTableField(BRADEREX.GeneralSetup.BL.SR.CalcRate, order: i++, width: 8M, widthType: WidthType.PerCent);


            DefineTableField(e => e.Entity.TrnCashFlows, d => d.ValueDate)
               .SetTableField(SR.ValueDate, order: i++, width: 10M, widthType: WidthType.PerCent, fieldType: DetailFieldType.Date);
            DefineTableField(e => e.Entity.TrnCashFlows, d => d.Description)
               .SetTableField(SR.Description, order: i++, width: DescriptionColWidth, widthType: WidthType.PerCent);
            if (!ExcludeReferenceColumn())
                DefineTableField(e => e.Entity.TrnCashFlows, d => d.Reference)
                   .SetTableField(SR.Reference, order: i++, width: ReferenceColWidth, widthType: WidthType.PerCent);
        }

        /// <summary>
        /// Returning true removes the Reference column from both table layouts.
        /// </summary>
        protected virtual bool ExcludeReferenceColumn()
        {
            return false;
        }

        /// <summary>
        /// Read only by ConfigureFormattedFlowsTable.
        /// </summary>
        protected virtual bool ExcludeRateColumn()
        {
            return false;
        }
       

        /// <summary>
        /// This and the three width properties below are percentages of the table width. They are
        /// used only by ConfigureFormattedFlowsTable; ConfigureFlowsTable uses fixed widths.
        /// </summary>
        protected virtual decimal FlowCodeColWidth
        {
            get
            {
               return 5M;
            }
        }

        protected virtual decimal BudgetCodeColWidth
        {
            get
            {
              return 5M;
            }
        }

        protected virtual decimal DescriptionColWidth
        {
            get
            {
               return 15M;
            }
        }

        protected virtual decimal ReferenceColWidth
        {
            get
            {
               return 15M;
            }
        }

    }

}
