/*
 * Edits a reconciliation process setup by copying an entity's fields and process entries into this
 * view model and writing them back later. Initialize copies entries into ProcessesO, sorted by
 * Order and then by process Code. MapTo merges ProcessesO back by Id: it removes missing entries,
 * updates persisted ones and adds new ones linked to the setup. MapToModel writes into Owner, so
 * Owner must be set first. The validator rejects an empty process list.
 */
using NHibernate.Validator.Cfg.Loquacious;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Web.ViewModels;
using MiroLin.Web.Models.Validation;
using System;
using MiroLin.BL.Security;
using System.Collections.Generic;
using System.Linq;


namespace BRADEREX.Reconciliation.Web.Models
{
    [DisplayResource(typeof(SR))]
	[DisplayEntityName("ReconciliationProcessParams", typeof(SR))]
    public class RcnProcessParamsVM : RcnProcessParams, IViewModel<RcnProcessParams>, IViewModel
    {
        /// <summary>
        /// Detached copies of the setup's process entries, which MapTo matches back to the entity
        /// by Id.
        /// </summary>
        public virtual List<RcnProcess2Params> ProcessesO { get; set; }

        public void Initialize(IEntity entity)
        {
            if (entity == null) {
                throw new ArgumentNullException("entity");
            }

            var o = (RcnProcessParams)entity;
            Id = o.Id;
            Ver = o.Ver;
            Code = o.Code;
            Description = o.Description;
            Notes = o.Notes;
            Accounts = o.Accounts;
            
            Companies = o.Companies;
            BankBranches = o.BankBranches;
            Banks = o.Banks;

            ProcessesO = new List<RcnProcess2Params>();
            ReconciliationDateFormula = o.ReconciliationDateFormula;

            // Entries with equal Order appear in process Code order. Editing these copies leaves
            // the entity's collection unchanged until MapTo.
            foreach (var prs in o.Processes.OrderBy(x => x.Order).ThenBy(x => x.Process.Code))
            {
                var np = new RcnProcess2Params();
                np.Id = prs.Id;
                np.Process = prs.Process;
                np.Order = prs.Order;
                np.ActualParamValues = prs.ActualParamValues;
                ProcessesO.Add(np);
            }
        }

        public void MapTo(IEntity entity)
        {
            if (entity == null) {
                throw new ArgumentNullException("entity");
            }

            var o = (RcnProcessParams)entity;
            o.Id = Id;
            o.Ver = Ver;
            o.Code = Code;
            o.Description = Description;
            o.Notes = Notes;
            o.Accounts = Accounts;
            o.Companies = Companies;
            o.Banks = Banks;
            o.BankBranches = BankBranches;
            o.ReconciliationDateFormula = ReconciliationDateFormula;
            

            var pIds = ProcessesO.ConvertAll(x => x.Id);

            // Removes entries absent from the edited list and any with Id 0. ToList snapshots the
            // matches so the collection isn't changed while it is being enumerated.
            foreach (var prs in o.Processes.Where(x => !pIds.Contains(x.Id) || x.Id == 0).ToList())
            {
                o.Processes.Remove(prs);
            }

            foreach (var x in ProcessesO)
            {
                var prs = o.Processes.FirstOrDefault(e => e.Id == x.Id);
                
                // Only persisted matches are updated in place. For example, edited Ids {5, 0}
                // against entity Ids {5, 7}: 7 was removed above, 5 is updated and the 0 item
                // becomes a new entry.
                if (prs != null && !prs.IsTransient())
                {
                    prs.Process = x.Process;
                    prs.Order = x.Order;
                    prs.ActualParamValues = x.ActualParamValues;
                }
                else
                {
                    prs = new RcnProcess2Params();
                    prs.Owner = o; // the setup's Processes is inverse: the entry stores the link
                    prs.Process = x.Process;
                    prs.Order = x.Order;
                    prs.ActualParamValues = x.ActualParamValues;
                    o.Processes.Add(prs);
                }
            }
        }

        public IEntity Owner { get; set; }
        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;
        public bool UseVMValidationOnModelBind { get; set; } = true;

        /// <summary>
        /// A null Owner makes MapTo throw ArgumentNullException.
        /// </summary>
        public void MapToModel()
        {
            MapTo(Owner);
        }
    }

    public class RcnProcessParamsVMValidator : ValidationDefEx<RcnProcessParamsVM>
    {
        public RcnProcessParamsVMValidator()
        {
            // Requires at least one process entry and tags the rule with the view-model-only tag
            // set.
            Define(x => x.ProcessesO).NotEmpty().WithTags((object[])VMvalidation.VM_VALIDATION_ONLY_ARR);
        }
    }
}
