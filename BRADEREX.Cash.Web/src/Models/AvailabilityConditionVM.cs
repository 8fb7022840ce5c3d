/*
 * A view model for availability conditions copies an entity's scalar fields and rolling steps into
 * editable properties and writes them back. Initialize fills the properties and builds a
 * RollingStepVM list from the entity's steps. MapTo writes the scalars back and reconciles the
 * entity's step collection by id: matching steps are updated, unmatched ones removed and new ones
 * appended. MapToModel runs MapTo against Owner, so Owner must be set first.
 */
namespace BRADEREX.Cash.Web.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Setup;
    using MiroLin.BL;
    using System.ComponentModel.DataAnnotations;
    using MiroLin.BL.Localization;
    using MiroLin.Web.ViewModels;

    [DisplayEntityName("AvailabilityCondition", typeof(BRADEREX.Cash.BL.SR))]
    public class AvailabilityConditionVM : AvailabilityCondition, IViewModel<AvailabilityCondition>
    {
        public new IEntity Owner { get; set; }
        public bool Default { get; set; } = true;

        public DateTime StartReferenceDate { get; set; }

        public DateTime RollingDate { get; set; }

        public virtual IList<RollingStepVM> RlStepsVM
        {
            get; set;
        }

        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public string Calendar { get; set; }

        public void Initialize(IEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // The cast throws InvalidCastException when the entity is not an
            // AvailabilityCondition.
            var entity_ = (AvailabilityCondition)entity;
            this.Account = entity_.Account;
            this.Bank = entity_.Bank;
            this.BankBranch = entity_.BankBranch;
            this.Code = entity_.Code;
            this.Company = entity_.Company;
            this.Description = entity_.Description;
            this.FlowCode = entity_.FlowCode;
            this.Id = entity_.Id;
            this.Ver = entity_.Ver;

            // Both dates are set to the current UTC day on every initialization rather than read
            // from the entity.
            this.StartReferenceDate = DateTimeHelper.UtcToday;
            this.RollingDate = DateTimeHelper.UtcToday;
            this.RlStepsVM = new List<RollingStepVM>();
            
            // Only Description, Formula and Id are copied for each step, and the entity's RlSteps
            // must not be null.
            foreach (var step in entity_.RlSteps)
            {
                var rs = new RollingStepVM()
                {
                    Description = step.Description,
                    Formula = step.Formula,
                    Id = step.Id
                };

                this.RlStepsVM.Add(rs);
            }
        }

        public void MapTo(IEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            var entity_ = (AvailabilityCondition)entity;
            entity_.Account = this.Account;
            entity_.Bank = this.Bank;
            entity_.BankBranch = this.BankBranch;
            entity_.Code = this.Code;
            entity_.Company = this.Company;
            entity_.Description = this.Description;
            entity_.FlowCode = this.FlowCode;
            entity_.Id = this.Id;
            entity_.Ver = this.Ver;

            MapVMRlSteps(this.RlStepsVM, entity_);
        }

        static private void MapVMRlSteps(IList<RollingStepVM> RlStepsVM,
            AvailabilityCondition process)
        {
            //update
            var toUpdate = new List<int>();
            var toAdd = new List<AvailabCondRollingStep>();
            foreach (var item in RlStepsVM)
            {
                var step = process.RlSteps.FirstOrDefault(x =>
                   x.Id == item.Id);

                // Id 0 always means a new step, even if the entity holds a step with Id 0. For
                // example, with view model ids {5, 0} and entity ids {5, 7}, step 5 is updated, a
                // new step is queued and step 7 is deleted below.
                if (item.Id == 0 || step == null)
                {
                    step = new AvailabCondRollingStep();
                    toAdd.Add(step);
                }
                else
                {
                    // Only ids recorded here survive the delete pass.
                    toUpdate.Add(step.Id);
                }

                step.Description = item.Description;
                step.Formula = item.Formula;
            }

            //delete
            foreach (var step in process.RlSteps.Where(x => !toUpdate.Contains(x.Id)).ToList())
            {
                // The query was copied with ToList, so removing here does not change the sequence
                // being enumerated.
                process.RlSteps.Remove(step);
            }

            // add
            foreach (var step in toAdd)
            {
                // New steps are appended after the delete pass, so they are not removed for being
                // absent from toUpdate.
                process.RlSteps.Add(step);
            }
        }

        public void MapToModel()
        {
            // A null Owner makes MapTo throw ArgumentNullException.
            MapTo(this.Owner);
        }
    }

    public class RollingStepVM
    {
        public int Id { get; set; }

        public virtual string Description { get; set; }

        public virtual string Formula { get; set; }
    }
}
