using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL.Localization;
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using System;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.CreditLines
{
   /// <summary>
   /// CreditLine ViewModel
   /// </summary>
   [DisplayEntityName("CreditLine", typeof(RALRENEX.BL.SR))]
   public class CreditLineVM : CreditLine, IViewModel<CreditLine>, IFinLineVM<CreditLineDetailVM, CreditLineScheduleModel>, ICashFlowsGeneratorVM<CreditLineVM>
   {
      /// <summary>Schedule</summary>
      public CreditLineScheduleModel ScheduleModel { get; set; }
      /// <summary>WithExtenders</summary>
      public bool WithExtenders { get; set; }

      /// <summary>Entity object</summary>
      public IEntity Owner { get; set; }

      /// <summary>TrnFlows</summary>
      public HashSet<TrnCashFlowVM<CreditLineVM>> TrnCashFlows { get; set; }

      /// <summary>Transaction type All/Multiple switch</summary>
      public AllOrMultipleSwitch TrnTypesSwitch { get; set; }

      /// <summary>Company All/Multiple switch</summary>
      public AllOrMultipleSwitch CompaniesSwitch { get; set; }

      /// <summary>Counterparty All/Multiple switch</summary>
      public AllOrMultipleSwitch CounterpartiesSwitch { get; set; }

      /// <summary>Account All/Multiple switch</summary>
      public AllOrMultipleSwitch AccountsSwitch { get; set; }

      /// <summary>
      /// Credit Line Details
      /// </summary>
      public HashSet<CreditLineDetailVM> GlobalLimits { get; set; }

      /// <summary>
      /// Credit Line Details 4 Limits on Company
      /// </summary>
      public HashSet<CreditLineDetailVM> CompanyDetails { get; set; }

      /// <summary>
      /// Credit Line Details 4 Limits on Counterparty
      /// </summary>
      public HashSet<CreditLineDetailVM> CounterpartyDetails { get; set; }

      /// <summary>
      /// Credit Line Details 4 Limits on TransactionType
      /// </summary>
      public HashSet<CreditLineDetailVM> TrnTypeDetails { get; set; }

      /// <summary>
      /// Copies a CreditLine into this instance. Any other entity type is cast to null.
      /// </summary>
      public void Initialize(IEntity entity)
      {
         ViewModelHelper.Mapper
             .Map<CreditLine, CreditLineVM>(entity as CreditLine, this);
      }

      /// <summary>
      /// Writes the edited values back into Owner, so Owner must be set to the CreditLine being
      /// edited.
      /// </summary>
      public void MapToModel()
      {
         ViewModelHelper.Mapper.Map(this, Owner as CreditLine);
      }

      /// <summary>Is Default</summary>
      public Boolean Default { get; set; } = true;

      /// <summary>
      /// When true, the view-model validator runs during model binding, so detail-limit errors come
      /// up before the entity is saved.
      /// </summary>
      public bool UseVMValidationOnModelBind { get; set; } = true;

   }
}
