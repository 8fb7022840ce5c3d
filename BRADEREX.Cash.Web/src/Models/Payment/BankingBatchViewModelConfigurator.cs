/*
 * Sets how a banking batch view model is captioned, which card actions it offers and how its
 * fields are laid out. InitializeActions runs the base setup first and then adds edit and clone
 * actions. InitializeCustomDisplay puts six header fields in one responsive grid group and the
 * batch's transfers, as a table, in a second group. One counter numbers every property and table
 * column in the order they are defined, so the table columns carry on from the header fields.
 */
namespace BRADEREX.Cash.Web.Models.Payment
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Web.Mvc;

    using MiroLin.Web.Controllers.BaseController;
    using MiroLin.Web.Models;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using MiroLin.Web.ViewModels;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

    using BRADEREX.Cash.BL.Data.Payment;

    using BRADEREX.Cash.BL;

    using ActionDescriptors = MiroLin.Web.Models.UserActionDescriptorExtender;
    using ActionDescriptor = MiroLin.Web.Models.UserActionDescriptor;

    /// <summary>
    /// Конфигуратор для BankingBatchVM
    /// </summary>
    public class BankingBatchViewModelConfigurator : ViewModelConfigurator<BankingBatchVM, long>
    {
        /// <summary>
        /// The card caption comes from the Number property of the given entity.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return this.GetCaptionIdFromEntity(x => x.Entity.Number, entity);
        }

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // A null model is rejected before the base class or the added actions touch it.
            if (model == null) throw new ArgumentNullException(nameof(model));

            // The base actions are set up first; the two card actions below are then added, each
            // available in both the view and edit modes of the card.
            base.InitializeActions(model, customAvailability);
            model.AddCardAction<IBaseEditController<long>>(c => c.Edit(0)).SetAvailabilityMode(UserActionMode.View | UserActionMode.Edit);
            model.AddCardAction<IBaseEditController<long>>(c => c.Clone(0)).SetAvailabilityMode(UserActionMode.View | UserActionMode.Edit);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // This order counter is shared and post-incremented at each definition: Number gets 1,
            // IdServiceJob 2, and so on through ModificationDateTime at 6, then the Trns table 7
            // and its columns TrnNumber 8 through Warnings 12. Inserting a field in the middle
            // shifts every later number.
            var groupdAttributeOrder = 1;
            PropertyGroup main = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(), string.Empty, true);
            this.Define(e => e.Entity.Number)
                .SetPropertyOrder(groupdAttributeOrder++)
                .SetGroup(main);
            this.Define(e => e.Entity.IdServiceJob)
                .SetPropertyOrder(groupdAttributeOrder++)
                .SetGroup(main);
            this.Define(e => e.Entity.Status)
                .SetPropertyOrder(groupdAttributeOrder++)
                .SetGroup(main);
            // Warnings is the only header field given a data type, which makes it display as
            // multiline text.
            this.Define(e => e.Entity.Warnings)
                .SetPropertyOrder(groupdAttributeOrder++)
                .SetDataType(DataType.MultilineText)
                .SetGroup(main);
            this.Define(e => e.Entity.CreationDateTime)
                .SetPropertyOrder(groupdAttributeOrder++)
                .SetGroup(main);
            this.Define(e => e.Entity.ModificationDateTime)
                .SetPropertyOrder(groupdAttributeOrder++)
                .SetGroup(main);
            // A separate group instance with the same settings as main keeps the transfers table
            // apart from the header fields.
            PropertyGroup table = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(), string.Empty, true);
            this.Define(e => e.Entity.Trns)
                .SetPropertyOrder(groupdAttributeOrder++)
                .SetCustomType(CustomType.Table)
                .SetGroup(table);
            // Each column is defined against the Trns collection, with a selector on
            // TreasuryTransferVM and a caption from the SR resources. The percent widths 20, 15,
            // 15, 15 and 35 add up to 100.
            this.DefineTableField(e => e.Entity.Trns, (TreasuryTransferVM s) => s.TrnNumber)
                .SetTableField(BRADEREX.Cash.BL.SR.TrnNumber, groupdAttributeOrder++, width: 20m, widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.PerCent)
                .SetGroup(table);
            this.DefineTableField(e => e.Entity.Trns, (TreasuryTransferVM s) => s.FileId)
                .SetTableField(BRADEREX.Cash.BL.SR.BankingFile, groupdAttributeOrder++, width: 15m, widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.PerCent);
            this.DefineTableField(e => e.Entity.Trns, (TreasuryTransferVM s) => s.LifecycleStatus)
                .SetTableField(BRADEREX.Cash.BL.SR.Status, groupdAttributeOrder++, width: 15m, widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.PerCent);
            this.DefineTableField(e => e.Entity.Trns, (TreasuryTransferVM s) => s.BankingStatus)
                .SetTableField(BRADEREX.Cash.BL.SR.BankingStatus, groupdAttributeOrder++, width: 15m, widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.PerCent)
                .SetGroup(table);
            this.DefineTableField(e => e.Entity.Trns, (TreasuryTransferVM s) => s.Warnings)
                .SetTableField(BRADEREX.Cash.BL.SR.Warnings, groupdAttributeOrder++, width: 35m, widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.PerCent)
                .SetGroup(table);
            // Transfers and TransactionType are left off the card, so the batch's transfers appear
            // only through the Trns table.
            this.Define(e => e.Entity.Transfers).SetToSkip();
            this.Define(e => e.Entity.TransactionType).SetToSkip();
        }
    }
}
