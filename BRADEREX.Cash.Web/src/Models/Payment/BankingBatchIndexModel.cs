/*
 * Read-only grid model for banking batches that defines predefined columns, a transfers detail and
 * quick filters for the base read-only model. Both fill methods write into the parameter objects
 * passed to them and throw ArgumentNullException when given null. The dynamic edit command
 * override has an empty body, so it adds nothing to the column factory.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.Cash.BL.Data;
using Kendo.Mvc.UI.Fluent;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BankingBatchIndexModel : BaseReadOnlyModel<BankingBatchVM, long>
    {        
        public BankingBatchIndexModel(
           string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            // Every column, including status, dates and warnings, is registered with long as the
            // second type argument.
            parametersView.AddColumn<BankingBatch, long>(e => e.Number);
            parametersView.AddColumn<BankingBatch, long>(e => e.Status);
            parametersView.AddColumn<BankingBatch, long>(e => e.CreationDateTime);
            parametersView.AddColumn<BankingBatch, long>(e => e.ModificationDateTime);
            parametersView.AddColumn<BankingBatch, long>(e => e.Warnings);
            // Transfers are added as a detail collection rather than as a column.
            parametersView.AddDetail<BankingBatch, long>(e => e.Transfers, 1);
        }
        
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // The quick filter offers only equality on number and on status.
            parametersFilter.AddFilter<BankingBatch, long>(e => e.Number, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<BankingBatch, long>(e => e.Status, MiroLin.BL.FilterOperator.Equal, "");
        }

        public override void ConfigureEditCommandDynamic(GridColumnFactory<object> columnFactory)
        {
        }
    }
}
