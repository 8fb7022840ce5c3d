/*
 * Predefined detailed view of banking batches, selected by its ViewApplicability id and named by a
 * resource string. FillView lists the same columns as the batch index grid, with IdServiceJob
 * added, and shows transfers as a detail.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
namespace BRADEREX.Cash.Web.Models.Payment
{
    [ViewApplicability(Id = "1")]
    public class ViewBankingBatchDeatailed : BasePredefinedView<BankingBatch, EntityViewParameters>
    {
        public ViewBankingBatchDeatailed(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            // The code is read from SR on every access rather than stored in the view.
            get { return SR.BankingBatchDetailedView; }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<BankingBatch, long>(e => e.Number);
            // IdServiceJob is the one column this view adds over the index grid, and it sits
            // second.
            parametersView.AddColumn<BankingBatch, long>(e => e.IdServiceJob);
            parametersView.AddColumn<BankingBatch, long>(e => e.Status);
            parametersView.AddColumn<BankingBatch, long>(e => e.CreationDateTime);
            parametersView.AddColumn<BankingBatch, long>(e => e.ModificationDateTime);
            parametersView.AddColumn<BankingBatch, long>(e => e.Warnings);
            parametersView.AddDetail<BankingBatch, long>(e => e.Transfers, 1);

        }
    }    
}
