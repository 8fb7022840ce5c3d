/*
 * Configures how Commission entities with Int32 keys are shown and edited: the caption, where the
 * action panel sits, and the layout of each edited property. InitializeCustomDisplay runs the base
 * setup and then ComplexViewModel, which registers each property through one shared order counter
 * and places it in one of five property groups. Amount columns take their number format and
 * decimal count from the current user's culture, while rates use a fixed six-decimal format. There
 * are three step tables: amount, fixed and unit. Each is defined as a table property, followed by
 * its column definitions in the same counter sequence.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using MiroLin.Web.Models;

namespace BRADEREX.Cash.Web.Models.Setup
{
	public class CommissionViewModelConfigurator : ViewModelConfigurator<Commission, Int32>
    {

        public override string GetCaptionId(object entity)
        {
            // The caption identifier comes from the entity's Code, which is also the first
            // property placed in the Identification group.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        /// <summary>
        /// The base display setup runs before ComplexViewModel adds the Commission property
        /// definitions.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            ComplexViewModel();
        }

        /// <summary>
        /// A null model is rejected before the base call, so the base implementation never receives
        /// null; customAvailability is passed through unchanged.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, Int32 customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            base.InitializeActions(model, customAvailability);

            // Panel placement is set after the base call, so it is the last placement this method
            // applies to the model.
            model.SetPanelPlacement(ActionPanelPlacement.Both);
        } 

        private void ComplexViewModel()
        {
            // The decimal digit count follows the current user's culture number format, so amount
            // columns match how that user writes numbers.
            var amountDecimalDigits = PerUsageOperationCache.CurrentUserCultureInfo.NumberFormat.NumberDecimalDigits;
            // Builds a custom format with thousands grouping and exactly that many fixed decimals.
            // For 2 digits the result is "#,0.00", which shows 1234.5 as 1,234.50 in an en-US
            // style culture.
            var formatAmount = "#,0." + new String('0', amountDecimalDigits);

            var group = new PropertyGroup(
                                           () => SR.Identification,
                                           new FullResponsiveGridLayoutBuilder(
                                                                               new PropertiesLayoutBuilder(
                                                                                                           null,
                                                                                                           true,
                                                                                                           null),
                                                                               true,
                                                                               null,
                                                                               4,
                                                                               0),
                                           null,
                                           true,
                                           true,
                                           null,
                                           true,
                                           null);

            // Shared order counter. Code gets 0, Description 1, Currency 2, FlowSubcategory 3,
            // Fees 4, AmountCalcType 5 and AmountSteps 6. Each table column uses two values, and
            // AccFee ends at 21. Inserting a definition anywhere shifts every later order.
            var po = 0;
            Define(x => x.Entity.Code)
                .SetPropertyOrder(po)
                .SetGroup(group);

            Define(x => x.Entity.Description)
                .SetPropertyOrder(++po)
                .SetGroup(group);

            Define(o => o.Entity.Currency)
                .SetPropertyOrder(++po)
                .SetGroup(group);
            // The returned definition is kept so the lookup filter below can be attached to it;
            // the field spans 4 table columns.
            var field = Define(x => x.Entity.FlowSubcategory)
                        .SetPropertyOrder(++po)
                        .SetTableColspan(4)
                        .SetGroup(group);
            var eventPre = new EntityFilterParametersBuilder<FlowSubcategory, Int32>();
            // The lookup offers only flow subcategories whose Direction equals the integer value
            // of TrxDirection.Debit, passed in its decimal string form.
            eventPre.Add(entity => entity.Direction, FilterOperator.Equal, ((Int32)TrxDirection.Debit).ToString("d"));
            field.SetLookupPropertyFilters(eventPre);

            Define(x => x.Entity.Fees)
                    .SetPropertyOrder(++po)
                    .SetEnumChoice(true, false)
                    .SetGroup(group)
                    .AddCssClasses("padding-fix commission-fees-control");

            // Groups the amount-based fee settings, the calculation type and the AmountSteps
            // table, under the CSS class "commission-fees-amount".
            var frc = new PropertyGroup(
                                    () => BRADEREX.Cash.BL.SR.CommissionAmount,
                                    true,
                                    null,
                                    true,
                                    true,
                                    true,
                                    "commission-fees-amount"
                                   );
            // Shown as an enum choice and labelled with the CalculationType resource instead of
            // its default display name.
            Define(t => t.Entity.AmountCalcType)
                .SetPropertyOrder(++po)
                .SetGroup(frc)
                .SetEnumChoice(true, false)
                .SetDisplayName(BRADEREX.Cash.BL.SR.CalculationType);

            // AmountSteps becomes an editable table whose rows can be added, edited and deleted;
            // its columns come from the DefineTableField calls that follow.
            Define(t => t.Entity.AmountSteps)
                .SetPropertyOrder(++po)
                .SetCustomType(CustomType.Table)
                .SetDisplayName(BRADEREX.Cash.BL.SR.FeeAmount)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete)
                    .SetGroup(frc);

            // Calls in one chain run left to right, so SetPropertyOrder takes the first increment
            // and SetTableField the second: 7 and 8 for Rate. Rate always uses "n6" with 6
            // decimals, whatever the culture.
            DefineTableField(e => e.Entity.AmountSteps, t => t.Rate)
                .SetPropertyOrder(++po)
                .SetTableField(
                               BRADEREX.Cash.BL.SR.Rate,
                               ++po,
                               width: 40,
                               format: "n6",
                               decimals: 6)
                .SetGroup(frc);

            // Amount ceilings use the culture-based format and decimals, unlike the fixed and unit
            // ceilings, which take whole numbers; orders 9 and 10.
            DefineTableField(e => e.Entity.AmountSteps, t => t.Ceiling)
                .SetPropertyOrder(++po)
                .SetTableField(
                               BRADEREX.Cash.BL.SR.Ceiling,
                               ++po,
                               width: 40,
                               format: formatAmount,
                               decimals: amountDecimalDigits)
                .SetGroup(frc);


            // Fixed-cost group; it shares the "commission-fees-number" CSS class with the
            // unit-cost group below.
            var fr = new PropertyGroup(
                                    () => BRADEREX.Cash.BL.SR.FixedCost,
                                    true,
                                    null,
                                    true,
                                    true,
                                    true,
                                    "commission-fees-number");


            // Same table setup and CRUD rights as AmountSteps, here for fixed-cost steps; order
            // 11.
            Define(t => t.Entity.FixedSteps)
                .SetPropertyOrder(++po)
                .SetCustomType(CustomType.Table)
                .SetDisplayName(BRADEREX.Cash.BL.SR.FixedCost)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete)
                .SetGroup(fr);

            // The fee per fixed step is formatted as an amount; orders 12 and 13.
            DefineTableField(e => e.Entity.FixedSteps, t => t.Value)
                .SetPropertyOrder(++po)
                .SetTableField(
                               BRADEREX.Cash.BL.SR.StepFee,
                               ++po,
                               width: 40,
                               format: formatAmount,
                               decimals: amountDecimalDigits)
                .SetGroup(fr);

            // No format string and zero decimals, so this ceiling holds whole numbers; orders 14
            // and 15.
            DefineTableField(e => e.Entity.FixedSteps, t => t.Ceiling)
                .SetPropertyOrder(++po)
                .SetTableField(
                               BRADEREX.Cash.BL.SR.Ceiling,
                               ++po,
                               width: 40,
                               decimals: 0)
                .SetGroup(fr);

                        // Unit-cost group, built with the same arguments and CSS class as the
                        // fixed-cost group.
                        var frcc = new PropertyGroup(
                                                    () => BRADEREX.Cash.BL.SR.UnitCost,
                                                    true,
                                                    null,
                                                    true,
                                                    true,
                                                    true,
                                                    "commission-fees-number");
            // Third editable step table, with the same rights as the other two; order 16.
            Define(t => t.Entity.UnitSteps)
                .SetPropertyOrder(++po)
                .SetCustomType(CustomType.Table)
                .SetDisplayName(BRADEREX.Cash.BL.SR.UnitCost)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete)
                .SetGroup(frcc);

            // The unit step fee uses the culture amount format; orders 17 and 18.
            DefineTableField(e => e.Entity.UnitSteps, t => t.Value)
                .SetPropertyOrder(++po)
                .SetTableField(
                               BRADEREX.Cash.BL.SR.StepFee,
                               ++po,
                               width: 40,
                               format: formatAmount,
                               decimals: amountDecimalDigits)
                .SetGroup(frcc);

            // A whole-number ceiling, as in the fixed steps; orders 19 and 20.
            DefineTableField(e => e.Entity.UnitSteps, t => t.Ceiling)
                .SetPropertyOrder(++po)
                .SetTableField(
                               BRADEREX.Cash.BL.SR.Ceiling,
                               ++po,
                               width: 40,
                               decimals: 0)
                .SetGroup(frcc);
            // Group for the AccFee setting; unlike the three fee groups, it passes no CSS class.
            var fra = new PropertyGroup(
                                   () => SR.AccFeeAnalysis,
                                   true,
                                   null,
                                   true,
                                   true,
                                   true,
                                    null);
            // The last definition, with order 21; it is shown as an enum choice and its own label
            // is suppressed.
            Define(x => x.Entity.AccFee)
                .SetPropertyOrder(++po)
                .SetGroup(fra)
                .SetEnumChoice(true, false)
                .SetLabelSupress();
        }
    }
}
