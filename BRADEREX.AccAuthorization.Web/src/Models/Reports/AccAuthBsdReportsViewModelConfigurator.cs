/*
 * Configures the BSD report card. It adds a delete action on top of the base actions, lays out
 * four entity properties in one untitled table group followed by attachments, and builds the
 * batch-update identifier map.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Reporting;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.ReportModel;

namespace BRADEREX.AccAuthorization.Web.Models.Reports
{
    public class AccAuthBsdReportsViewModelConfigurator : BaseBsdReportViewModelConfigurator<AccAuthBsdReport, long>
    {
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));

            base.InitializeActions(model, customAvailability);
            
            // Added after the base actions; the expression names DeleteSingle on the Guid-keyed
            // edit controller, and default(Guid) only fills the argument so the expression
            // compiles.
            model.AddCardAction<IBaseEditController<Guid>>(e => e.DeleteSingle(default(Guid)));
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // index rises after each Define, giving Code 0, Description 1, MainEntity 2 and
            // ChildEntity 3, and it is 4 when passed to ConfigureAttachment, so attachments are
            // ordered after these four.
            var index = 0;
            // One group with an empty title, laid out as a table, holds all four properties.
            var group = new PropertyGroup(() => string.Empty, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(m => m.Entity.Code).SetPropertyOrder(index++).SetGroup(group);
            Define(m => m.Entity.Description).SetPropertyOrder(index++).SetGroup(group);
            Define(m => m.Entity.MainEntity).SetPropertyOrder(index++).SetGroup(group);
            Define(m => m.Entity.ChildEntity).SetPropertyOrder(index++).SetGroup(group);

            this.ConfigureAttachment(e => e.Entity.Files, index);
            Define(e => e.Entity.Id).SetHiddenInput(false, true);
        }

        public static IDictionary<string, string> GetIdentifierForBatchUpdate()
        {
            var identifierForBatchProperty = new Dictionary<Expression<PropertyFunc>, string>();
            // Id is labelled with the localized SR.Id and Description gets a null label; the base
            // overload turns these expressions into the returned string dictionary.
            identifierForBatchProperty.Add(e => e.Entity.Id, BRADEREX.AccAuthorization.BL.SR.Id);
            identifierForBatchProperty.Add(e => e.Entity.Description, null);
            return GetIdentifierForBatchUpdate(identifierForBatchProperty);
        }
    }
}
