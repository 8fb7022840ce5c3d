/*
 * Configures the read-only list of billing statement groups. FillPredefinedSettingsView adds six
 * columns, attaches billing statements as a detail level linked back through their
 * ParentStatementGroup, and sets a two-key sort. The constructor passes the path suffix and the
 * context filters to the base model unchanged.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    public class BillingStatementGroupIndexModel : BaseReadOnlyModel<BillingStatementGroup, long>
    {
        public BillingStatementGroupIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            // Columns appear in the order they are added; this first one walks
            // ParentFile.FileStore to show the name of the store behind each group's file.
            parametersView.AddColumn<BillingStatementGroup>(entity => entity.ParentFile.FileStore.Name);
            parametersView.AddColumn<BillingStatementGroup>(entity => entity.CreationDateTime);
            parametersView.AddColumn<BillingStatementGroup>(entity => entity.ReceiverIdentification);
            parametersView.AddColumn<BillingStatementGroup>(entity => entity.SenderIdentification);
            parametersView.AddColumn<BillingStatementGroup>(entity => entity.GroupIdentification);
            parametersView.AddColumn<BillingStatementGroup>(entity => entity.ReportIdentification);

            // Statement
            parametersView.AddDetailMember<BillingStatementGroup, long, BillingStatement, long>((@_, detailEntity) => detailEntity.ParentStatementGroup, 0);

            // Rows sort by file store name first and then by SenderName, which is sorted on even
            // though it is not one of the columns.
            parametersView.AddSorting<BillingStatementGroup>(entity => entity.ParentFile.FileStore.Name);
            parametersView.AddSorting<BillingStatementGroup>(entity => entity.SenderName);
        }
    }
}
