/*
 * Defines the read-only list screens for reconciliation processes and their parameter setups,
 * along with the edit view model and validator for a parameter setup. The two index models fill
 * their column, sorting and quick-filter settings when the base model asks for them. Initialize
 * copies a setup entity into the view model and rebuilds its process rows as a fresh list. MapTo
 * writes the edited values back, deleting, updating or adding the entity's process rows to match
 * that list. MapToModel only works once Owner holds the entity to write into.
 */
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models.Validation;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Web.ViewModels;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models
{
    public class CashRcnProcessIndexModel : BaseReadOnlyModel<CashRcnProcessVM, long>
    {
        public CashRcnProcessIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        /// <summary>
        /// Each row shows the process code, its description and a count of its linked rules, and
        /// the list is sorted by code.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<CashRcnProcess, long>(entity => entity.Code);
            parametersView.AddColumn<CashRcnProcess, long>(entity => entity.Description);
            // The count runs over the Id of each rule link, so a process with no rules shows 0.
            parametersView.AddColumnDetailAggregate<CashRcnProcess, long, CashRcnProcess2Rule, long>(entity => entity.Rules, detail => detail.Id, SR.Rules, AggregateFunction.Count);
            parametersView.AddSorting<CashRcnProcess, long>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            parametersFilter.AddFilter<CashRcnProcess, long>(entity => entity.Code);
            parametersFilter.AddFilter<CashRcnProcess, long>(entity => entity.Description);
        }
    }

    public class CashRcnProcessParamsIndexModel : BaseReadOnlyModel<CashRcnProcessParamsVM, long>
    {
        public CashRcnProcessParamsIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<CashRcnProcessParams, long>(entity => entity.Description);
            // Adds the ProcessPms member of the CashRcnProcess2Job detail entity to each setup
            // row.
            parametersView.AddDetailMember<CashRcnProcessParams, long, CashRcnProcess2Job, long>((_, detailEntity) => detailEntity.ProcessPms);
        }
    }

    [DisplayResource(typeof(SR))]
    [DisplayEntityName("ReconciliationProcessParams", typeof(SR))]
    public class CashRcnProcessParamsVM : CashRcnProcessParams, IViewModel<CashRcnProcessParams>
    {
        public virtual List<CashRcnProcess2Params> ProcessesO { get; set; }

        /// <summary>
        /// The cast below throws InvalidCastException for any entity that is not a
        /// CashRcnProcessParams.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            var x = (CashRcnProcessParams)entity;

            Id = x.Id;
            Ver = x.Ver;
            Code = x.Code;
            Description = x.Description;
            Notes = x.Notes;
            Accounts = x.Accounts;
            Companies = x.Companies;
            BankBranches = x.BankBranches;
            Banks = x.Banks;
            // ProcessesO is always replaced by a new list, and MapTo needs it to be non-null, so
            // Initialize (or a model binder) must fill it first.
            ProcessesO = new List<CashRcnProcess2Params>();
            ReconciliationDateFormula = x.ReconciliationDateFormula;
            // Rows are ordered by priority, and ties go by process code. For example, rows with
            // Order 2/"B", 1/"Z" and 2/"A" come out as 1/"Z", 2/"A", 2/"B".
            foreach (var process in x.Processes.OrderBy(e => e.Order).ThenBy(e => e.Process.Code))
            {
                // Each view row is a new object holding the entity row's values, so edits to
                // ProcessesO reach the entity only through MapTo.
                var p = new CashRcnProcess2Params
                {
                    Id = process.Id,
                    Process = process.Process,
                    Order = process.Order,
                    ActualParamValues = process.ActualParamValues,
                };
                this.ProcessesO.Add(p);
            }
        }

        public void MapTo(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            var x = (CashRcnProcessParams)entity;

            x.Id = Id;
            x.Ver = Ver;
            x.Code = Code;
            x.Description = Description;
            x.Notes = Notes;
            x.Accounts = Accounts;
            x.Companies = Companies;
            x.Banks = Banks;
            x.BankBranches = BankBranches;
            x.ReconciliationDateFormula = ReconciliationDateFormula;
            var pIds = ProcessesO.ConvertAll(e => e.Id);
            // Entity rows whose Id is missing from ProcessesO are removed, and so is every row
            // with Id 0. ToList takes a snapshot first, so the collection is not changed while it
            // is being enumerated.
            foreach (var process in x.Processes.Where(e => !pIds.Contains(e.Id) || e.Id == 0).ToList())
            {
                x.Processes.Remove(process);
            }
            // Example: the entity has rows 5 and 7, and the view has rows 5 and 0. Row 7 is
            // removed. Row 5 is updated in place. The row with Id 0 finds no match and is added as
            // new. Two view rows with Id 0 would each add their own new row.
            foreach (var p in ProcessesO)
            {
                var process = x.Processes.FirstOrDefault(e => e.Id == p.Id);
                if (process is null || process.IsTransient())
                {
                    // A new row takes the setup as its owner (the setup's Processes is inverse, so
                    // the row stores the link) and copies the process, priority and parameter values. Id and Ver
                    // stay at their defaults so the row is stored as new.
                    process = new CashRcnProcess2Params
                    {
                        Owner = x,
                        Process = p.Process,
                        Order = p.Order,
                        ActualParamValues = p.ActualParamValues,
                    };
                    x.Processes.Add(process);
                }
                else
                {
                    process.Process = p.Process;
                    process.Order = p.Order;
                    process.ActualParamValues = p.ActualParamValues;
                }
            }
        }

        public IEntity Owner { get; set; }
        /// <summary>
        /// A null Owner makes MapTo throw ArgumentNullException.
        /// </summary>
        public void MapToModel() { MapTo(Owner); }

        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;
        public bool UseVMValidationOnModelBind { get; set; } = true;
    }

    public class CashRcnProcessParamsVMValidator : ValidationDefEx<CashRcnProcessParamsVM>
    {
        public CashRcnProcessParamsVMValidator()
        {
            // A setup needs at least one process row. The rule carries the VM_VALIDATION_ONLY_ARR
            // tags, so it applies to the view model's ProcessesO list.
            Define<CashRcnProcess2Params>(x => x.ProcessesO)
                .NotEmpty().WithTags(VMvalidation.VM_VALIDATION_ONLY_ARR);
        }
    }
}
