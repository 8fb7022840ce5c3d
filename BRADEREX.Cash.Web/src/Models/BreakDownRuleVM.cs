/*
 * Converts between a BreakdownRule entity and an editable view model: Initialize copies the
 * entity's fields and rolling steps into the view model, and MapTo writes them back.
 * StartReferenceDate, RollingDate, Calendar, WithExtenders and Default exist only on the view
 * model and are not copied back by MapTo. When writing back, MapVMRlSteps matches the entity's
 * step collection against the view model's steps by Id. MapToModel runs MapTo against Owner, so
 * Owner must be set first.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Web.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models
{
    [DisplayEntityName("BreakdownRule", typeof(SR))]
    public class BreakdownRuleVM :  BreakdownRule, IViewModel<BreakdownRule>
    {


        public IEntity Owner { get; set; }
        public bool Default { get; set; } = true;

        public DateTime StartReferenceDate { get; set; }
        public DateTime RollingDate { get; set; }
        public virtual IList<BreakdownRuleRollingStepVM> RlStepsVM { get; set; }

        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public string Calendar { get; set; }


        /// <summary>
        /// The cast throws InvalidCastException if entity is not a BreakdownRule, and the dates are
        /// set to the current UTC day rather than read from the entity.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");


            var process = (BreakdownRule)entity;
            Account = process.Account;
            Bank = process.Bank;
            BankBranch = process.BankBranch;
            Code = process.Code;
            Company = process.Company;
            Description = process.Description;
            FlowCode = process.FlowCode;
            Id = process.Id;
            Ver = process.Ver;

            StartReferenceDate = DateTimeHelper.UtcToday;
            RollingDate = DateTimeHelper.UtcToday;

            RlStepsVM = new List<BreakdownRuleRollingStepVM>();
            foreach (var steps in process.RlSteps)
            {
                var stepsVM = new BreakdownRuleRollingStepVM
                {
                    Description = steps.Description,
                    Formula = steps.Formula,
                    Percentage = steps.Percentage,
                    Id = steps.Id
                };
                RlStepsVM.Add(stepsVM);
            }
        }

        public void MapTo(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            var process = (BreakdownRule)entity;

            process.Account = Account;
            process.Bank = Bank;
            process.BankBranch = BankBranch;
            process.Code = Code;
            process.Company = Company;
            process.Description = Description;
            process.FlowCode = FlowCode;
            process.Id = Id;
            process.Ver = Ver;


            MapVMRlSteps(RlStepsVM, process);
        }

        /// <summary>
        /// Steps are matched by Id. For example, with entity steps 1, 2, 3 and view-model steps 2
        /// and 0: step 2 is updated in place, a new step is created for the 0, and steps 1 and 3
        /// are removed. The entity ends with step 2 plus the new step.
        /// </summary>
        private static void MapVMRlSteps(IList<BreakdownRuleRollingStepVM> RlStepsVM, BreakdownRule process)
        {

            var newstep = new List<BreakdownRuleRollingStep>();
            var toUpdate = new List<int>();

            foreach (var item in RlStepsVM)
            {
                var s = process.RlSteps.FirstOrDefault(x => x.Id == item.Id);
                if (item.Id == 0 || s == null)
                {
                    s = new BreakdownRuleRollingStep();
                    newstep.Add(s);
                }
                else
                {
                    // If two view-model items carry the same existing Id, both write to the same
                    // step and the later item's values remain.
                    toUpdate.Add(s.Id);
                }

                s.Description = item.Description;
                s.Formula = item.Formula;
                s.Percentage = item.Percentage;

            }

            // ToList takes a snapshot so removing items does not change the collection being
            // enumerated. Running this before the additions keeps the removal filter from seeing
            // the new steps.
            foreach (var step in process.RlSteps.Where(x => !toUpdate.Contains(x.Id)).ToList())
            {
                process.RlSteps.Remove(step);
            }
            foreach (var ns in newstep)
            {
                process.RlSteps.Add(ns);
            }
        }

        /// <summary>
        /// Owner must hold a BreakdownRule. A null Owner makes MapTo throw ArgumentNullException.
        /// </summary>
        public void MapToModel()
        {
            MapTo(Owner);
        }
    }

    public class BreakdownRuleRollingStepVM
    {


        public int Id { get; set; }
        public virtual string Description { get; set; }
        public virtual decimal Percentage { get; set; }
        public virtual string Formula { get; set; }

    }
}
