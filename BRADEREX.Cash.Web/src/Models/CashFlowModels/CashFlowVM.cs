/*
 * View model for a cash flow entry that extends the CashFlow entity with display and intercompany
 * fields. Initialize copies an entity's values onto this instance, and MapToModel copies the
 * edited values back onto Owner, both through the shared ViewModelHelper mapper. Owner must hold
 * the target CashFlow before MapToModel runs.
 */
using AutoMapper;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.Intercompany;
using BRADEREX.GeneralSetup.Web.Models;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Web.ViewModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
    [DisplayEntityName("CashFlowEntry", typeof(SR))]
    public class CashFlowVM : CashFlow, IViewModel<CashFlow>, IIntercoVM
    {
        /// <summary>
        /// Totals the Amount of every tree node not flagged IsNotFee; for example, nodes of 10
        /// (fee) and 5 (not fee) give 10. TreeModel must be set before this is read, because LINQ
        /// throws on a null sequence.
        /// </summary>
        public decimal FeeAmount
        {
            get
            {
                return TreeModel.Where(e => !e.IsNotFee).Sum(e => e.Amount);
            }
        }

        public IEnumerable<CashFlowTreeNodeVM> TreeModel { get; private set; }

        public string CashFlowGeneratorType { get; set; }
        public string CashFlowGeneratorDesc { get; set; }

        public IEntity Owner
        {
            get;
            set;
        }
        public bool UseVMValidationOnModelBind
        {
            get;
            set;
        }


        public decimal AppliedRate { get; set; }

        public int CmpId { get; set; }
        public string CcyId { get; set; }
        /// <summary>
        /// These three flags start as true unless a caller or the mapper sets them.
        /// </summary>
        public bool IsFeeDebit { get; set; } = true;
        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;
        public long? ChartId { get; set; }
        public IntercoPaymentChartModel ChartModel { get; set; }
        public string[] VirtualAccs { get; set; }

        public bool SkipConversionOnEdit { get; set; }

        /// <summary>
        /// The entity is cast to CashFlow and its values are mapped onto this existing instance
        /// rather than into a new one.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            var detail = entity as CashFlow;
            ViewModelHelper.Mapper.Map<CashFlow, CashFlowVM>(detail, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map<CashFlowVM, CashFlow>(this, Owner as CashFlow);
        }
    }
}
