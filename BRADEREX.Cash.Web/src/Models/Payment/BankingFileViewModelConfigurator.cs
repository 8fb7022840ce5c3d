/*
 * Builds the card view setup for BankingFileVM, keyed by long. InitializeActions keeps the base
 * actions and then adds Edit, DeleteSingle and Clone card actions from IBaseEditController<long>.
 * InitializeCustomDisplay runs the base display setup first and then defines the card's
 * properties. A main group holds the file fields, and a second group shows the Trns collection as
 * a table with its own columns. Transfers is left off the card.
 */
using BRADEREX.Cash.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// Class representing view model configurator for <see cref="BankingFileVM"/> entity.
    /// </summary>
    public class BankingFileViewModelConfigurator : ViewModelConfigurator<BankingFileVM, long>
    {
        /// <summary>
        /// Initialize actions with regards to <see cref="BankingFileVM"/> special requirements.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="customAvailability"></param>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // The null check comes before the base call, so a null model fails with
            // ArgumentNullException before any action is registered.
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            //Just call the parent class behavior method
            base.InitializeActions(model, customAvailability);
            // All three added actions get availability mode 0 no matter what customAvailability
            // is, because that parameter is passed only to the base method.
            model.AddCardAction<IBaseEditController<long>>(c => c.Edit(default), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName).SetAvailabilityMode(0);
            model.AddCardAction<IBaseEditController<long>>(
                c => c.DeleteSingle(default),
                ActionsControllerTypeName,
                ActionsControllerNamespace,
                ActionsControllerName,
                false).SetAvailabilityMode(0);
            model.AddCardAction<IBaseEditController<long>>(c => c.Clone(default), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName).SetAvailabilityMode(0);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // One counter sets the order of every property and column, so moving a line renumbers
            // everything after it. FileId gets 1, StateDate 2, FileStatus 3, ErrorMessage 4 and
            // Trns 5. The table columns then get 6 through 10, from TrnNumber to Warnings.
            int pos = 1;
            var mainGroup = new PropertyGroup(null, new ResponsiveGridLayoutBuilder());

            Define(e => e.Entity.FileId).SetPropertyOrder(pos).SetGroup(mainGroup);

            Define(e => e.Entity.StateDate).SetPropertyOrder(++pos).SetGroup(mainGroup);
            Define(e => e.Entity.FileStatus).SetPropertyOrder(++pos).SetGroup(mainGroup);
            // ErrorMessage uses the multiline text type, so long error text gets a multi-line
            // field.
            Define(e => e.Entity.ErrorMessage).SetPropertyOrder(++pos).SetDataType(DataType.MultilineText).SetGroup(mainGroup);

            // The transactions get their own group, so the table is laid out apart from the main
            // file fields.
            var trnGroup = new PropertyGroup(null, new ResponsiveGridLayoutBuilder());

            // Trns is shown as a table, and the DefineTableField calls below give its columns,
            // each with a caption from SR and a width in pixels.
            Define(e => e.Entity.Trns)
            .SetCustomType(MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.Table)
            .SetPropertyOrder(++pos)
            .SetGroup(trnGroup);


            DefineTableField(e => e.Entity.Trns, s => s.TrnNumber)
            .SetTableField(
                BRADEREX.Cash.BL.SR.TrnNumber,
                ++pos,
                width: 20,
                widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.px)
            .SetGroup(trnGroup);

            DefineTableField(e => e.Entity.Trns, s => s.FileId)
            .SetTableField(
                BRADEREX.Cash.BL.SR.BankingFile,
                ++pos,
                width: 15,
                widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.px);

            DefineTableField(e => e.Entity.Trns, s => s.LifecycleStatus)
            .SetTableField(
                BRADEREX.Cash.BL.SR.Status,
                ++pos,
                width: 15,
                widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.px);

            DefineTableField(e => e.Entity.Trns, s => s.BankingStatus)
            .SetTableField(
                BRADEREX.Cash.BL.SR.BankingStatus,
                ++pos,
                width: 15,
                widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.px)
            .SetGroup(trnGroup);


            DefineTableField(e => e.Entity.Trns, s => s.Warnings)
            .SetTableField(
                BRADEREX.Cash.BL.SR.Warnings,
                ++pos,
                width: 35,
                widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.px)
            .SetGroup(trnGroup);

            // Transfers is marked to skip, so it gets no field on the card.
            Define(e => e.Entity.Transfers)
                .SetToSkip();
        }
    }
}
