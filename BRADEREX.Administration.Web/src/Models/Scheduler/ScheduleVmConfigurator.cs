/*
 * Sets up how the schedule view model is shown and edited. Its caption comes from the entity's
 * Code. Fields appear in a general group, a schedule group holding a full-width scheduler editor,
 * and a rules group holding an editable table of date conditions. One counter, shared by every
 * definition, fixes the order of fields and table columns, so the order of the definition lines is
 * the display order.
 */
using System.Web.Mvc;
using System;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Tech.BL;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;


namespace BRADEREX.Administration.Web.Models.Scheduler
{
	public class ScheduleVmConfigurator : ViewModelConfigurator<ScheduleVM, int>
	{
		public override string GetCaptionId(object entity)
		{
			// The caption id is read from the entity's Code.
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeCustomDisplay()
		{
			// The base defaults run first, so the definitions below are applied on top of them.
			base.InitializeCustomDisplay();
			// Each definition pre-increments the counter, so Code gets 1, Description 2, Notes 3,
			// IsActivatedByDefault 4, KendoSchedulerInput 5, DateConditions 6 and the first table
			// column, Title, 7.
			int propertyOrder = 0;

	        PropertyGroup generalPGrp = new PropertyGroup(() => SR.General);
			Define(e => e.Entity.Code).SetGroup(generalPGrp).SetPropertyOrder(++propertyOrder);
			Define(e => e.Entity.Description).SetGroup(generalPGrp).SetPropertyOrder(++propertyOrder);
			Define(e => e.Entity.Notes).SetKendoEditor().SetGroup(generalPGrp).SetPropertyOrder(++propertyOrder);
			Define(e => e.Entity.IsActivatedByDefault).SetGroup(generalPGrp).SetPropertyOrder(++propertyOrder);
			
            // A single setting with Col12 at all four widths makes a column span the full row at
            // every breakpoint.
            ResponsiveColumnSettings[] rules = { new ResponsiveColumnSettings(
                new ColumnBootstrap(BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)) };

            PropertyGroup ruleGrp = new PropertyGroup(() => MiroLin.Tech.BL.SR.Schedule, new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, rules));
			// Order 0 selects the only entry of the settings array above, so the scheduler editor
			// takes the full width.
			Define(e => e.Entity.KendoSchedulerInput).SetPropertyOrder(++propertyOrder).SetGroup(ruleGrp).SetResponsiveColumnSettingOrder(0).SetDataType("CutOfTimeScheduler").SetLabelSupress(true, false);

		    PropertyGroup conditionGrp = new PropertyGroup(() => MiroLin.Tech.BL.SR.Rules);
		    // The rights flags are combined with bitwise OR, so the table allows editing, adding
		    // and deleting rows.
		    Define(e => e.Entity.DateConditions).SetCustomType(CustomType.Table).SetGroup(conditionGrp).SetPropertyOrder(++propertyOrder).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanDelete);


		    // The Title column takes 30 percent of the width, and its "required: true" rule makes
		    // it mandatory.
		    DefineTableField(e => e.Entity.DateConditions, r => r.Title).SetTableField(MiroLin.Tech.BL.SR.Title, ++propertyOrder, null, 30, WidthType.PerCent, null, null, null, null, "required: true").SetGroup(conditionGrp);
			DefineTableField(e => e.Entity.DateConditions, r => r.Description).SetTableField(MiroLin.Tech.BL.SR.Description, ++propertyOrder, width: 30, widthType: WidthType.PerCent).SetGroup(conditionGrp);
			// Formula is a free-form field and is also marked required.
			DefineTableField(e => e.Entity.DateConditions, r => r.Formula).SetTableField(MiroLin.BL.SR.Formula, ++propertyOrder, null, 25, WidthType.PerCent, null, DetailFieldType.FreeForm, null, null, "required: true").SetGroup(conditionGrp);
            
            // The from-date carries the client-side dateFromTo rule and defaults to the client
            // expression for today with the time cleared. The message lambda supplies the text
            // shown when the range check fails.
            DefineTableField(e => e.Entity.DateConditions, r => r.DatePeriod.FromDate).SetTableField(MiroLin.Web.SR.From, ++propertyOrder, null, 15, WidthType.PerCent, null, DetailFieldType.Date, null, null,
                    "dateFromTo: braderex.moduleData['braderex.schedule'].instance.dateFromTo", null, "new Date().clearTime()", null, null, false, () => MiroLin.Tech.BL.SR.FromDateLessThanToErrMsg)
                .SetGroup(conditionGrp);

            // The from-time pairs with its to-time through the timeFromTo rule, in the same way as
            // the dates.
            DefineTableField(e => e.Entity.DateConditions, r => r.TimePeriod.FromTime).SetTableField(MiroLin.Web.SR.From, ++propertyOrder, null, 15, WidthType.PerCent, null, DetailFieldType.Time, null, null,
                    "timeFromTo: braderex.moduleData['braderex.schedule'].instance.timeFromTo", null, "new Date().clearTime()", null, null, false, () => MiroLin.Tech.BL.SR.FromTimeLessThanToErrMsg)
                .SetGroup(conditionGrp);
            // Because of the counter, the columns run from-date, from-time, to-time and then
            // to-date.
            DefineTableField(e => e.Entity.DateConditions, r => r.TimePeriod.ToTime).SetTableField(MiroLin.Web.SR.To, ++propertyOrder, null, 15, WidthType.PerCent, null, DetailFieldType.Time, null, null,
                    null, null, "new Date().clearTime()", null, null, false, () => MiroLin.Tech.BL.SR.FromTimeGreaterThenToErrMsg)
                .SetGroup(conditionGrp);

            DefineTableField(e => e.Entity.DateConditions, r => r.DatePeriod.ToDate).SetTableField(MiroLin.Web.SR.To, ++propertyOrder, null, 15, WidthType.PerCent, null, DetailFieldType.Date, null, null,
                    null, null, "new Date().clearTime()", null, null, false, () => MiroLin.Tech.BL.SR.FromDateGreaterThenToErrMsg)
                .SetGroup(conditionGrp);

            // The IsActivated column is a boolean whose default is true.
            DefineTableField(e => e.Entity.DateConditions, r => r.IsActivated).SetTableField(MiroLin.Tech.BL.SR.IsAllowed, ++propertyOrder, null, 15, WidthType.PerCent, null, DetailFieldType.Boolean, null, null,
                    null, null, "true").SetGroup(conditionGrp);


            // The Owner of each row is left off the table, and the entity-level members below are
            // skipped in the card.
            DefineChildItem(e => e.Entity.DateConditions, r => r.Owner).SetToSkip();
			Define(e => e.Entity.Owner).SetToSkip();
			Define(e => e.Entity.Default).SetToSkip();
			Define(e => e.Entity.WithExtenders).SetToSkip();
			Define(e => e.Entity.UseVMValidationOnModelBind).SetToSkip();
		}
	}
}
