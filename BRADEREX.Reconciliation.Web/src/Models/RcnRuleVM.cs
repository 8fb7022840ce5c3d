/*
 * Holds the edit-card view model for a reconciliation rule, its mapping profile, its validator and
 * the rules index model. Initialize fills the card from a stored rule through the shared mapper,
 * and MapToModel writes the edited card back into Owner. The profile keeps the Grouping flag out
 * of both mapping directions. The validator checks the bound card: required statement types per
 * rule type, a lock on the statement relation once processes hold parameter values, forbidden
 * words in free scripts, and property paths on structured criteria and filters. The index model
 * only fixes the generic arguments of its base for this rule type.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using Kendo.Mvc.UI;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Models.Validation;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.AutomaticReconciliation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;

namespace BRADEREX.Reconciliation.Web.Models
{
    /// <summary>
    /// Card view of a reconciliation rule: the rule itself plus its elements split per side (1 =
    /// bank, 2 = GL) and the statement types each side takes. Owner is the stored rule being edited.
    /// </summary>
    [MiroLin.BL.NonMapped]
    public class RcnRuleVM : RcnRule, IViewModel<RcnRule>
    {
        /// <summary>
        /// MapToModel writes into this instance, and the validator reads Owner.Processes, so Owner
        /// must be set before either runs or a NullReferenceException follows.
        /// </summary>
        public virtual RcnRule Owner { get; set; }
        /// <summary>
        /// The setter casts, so assigning an entity that is not an RcnRule throws
        /// InvalidCastException.
        /// </summary>
        MiroLin.BL.IEntity IViewModel.Owner { get => Owner; set => Owner = (RcnRule)value; }
        public virtual bool UseVMValidationOnModelBind { get; set; }
        public void Initialize(MiroLin.BL.IEntity entity) => ViewModelHelper.Mapper.Map((RcnRule)entity, this);
        /// <summary>
        /// Maps onto the existing Owner object rather than creating a new rule.
        /// </summary>
        public void MapToModel() => ViewModelHelper.Mapper.Map(this, Owner);
        /// <summary>
        /// Every set starts empty, so the validator can enumerate the sets without null checks on a
        /// freshly built card.
        /// </summary>
        public virtual ISet<RcnPrm> ParamsV { get; set; } = new HashSet<RcnPrm>();
        public virtual bool Default { get; set; }
        public virtual bool WithExtenders { get; set; }
        public virtual bool Grouping { get; set; }
        /// <summary>
        /// Per the validator, criteria that are free carry a Script that is scanned for forbidden
        /// words, while the others must name a property path.
        /// </summary>
        public virtual ISet<CriteriaV> Criterias1 { get; set; } = new HashSet<CriteriaV>();
        public virtual ISet<CriteriaV> Criterias2 { get; set; } = new HashSet<CriteriaV>();
        public virtual ISet<FilterV> Filters1 { get; set; } = new HashSet<FilterV>();
        public virtual ISet<FilterV> Filters2 { get; set; } = new HashSet<FilterV>();
        public virtual ISet<SortingCriteriaV> Sortings1 { get; set; } = new HashSet<SortingCriteriaV>();
        public virtual ISet<SortingCriteriaV> Sortings2 { get; set; } = new HashSet<SortingCriteriaV>();
        public virtual ISet<CriteriaDependencies> CriteriaDependencies { get; set; } = new HashSet<CriteriaDependencies>();
        /// <summary>
        /// Used for Reconciliation rules with an explicit statement relation, together with
        /// GlStatementsTp.
        /// </summary>
        public virtual ISet<BnkStatementType> BankStatementsTp { get; set; } = new HashSet<BnkStatementType>();
        /// <summary>
        /// The numbered bank sets are both required for Ent1Cancellation with an explicit relation,
        /// and the numbered GL sets for Ent2Cancellation.
        /// </summary>
        public virtual ISet<BnkStatementType> BankStatementsTp1 { get; set; } = new HashSet<BnkStatementType>();
        public virtual ISet<BnkStatementType> BankStatementsTp2 { get; set; } = new HashSet<BnkStatementType>();
        public virtual ISet<GlType> GlStatementsTp { get; set; } = new HashSet<GlType>();
        public virtual ISet<GlType> GlStatementsTp1 { get; set; } = new HashSet<GlType>();
        public virtual ISet<GlType> GlStatementsTp2 { get; set; } = new HashSet<GlType>();
    }

    public class RcnRuleVMProfile : BaseViewModelProfile<RcnRule, RcnRuleVM>
    {
        public RcnRuleVMProfile()
        {
            // The card's Grouping flag hides the rule's grouping elements of the same name.
            MapEntitytoVM.ForMember(v => v.Grouping, o => o.Ignore());
            // Ignoring the flag on the way back as well stops the card value from overwriting the
            // entity's Grouping elements.
            MapVMtoEntity.ForMember(e => e.Grouping, o => o.Ignore());
        }
    }

    public class RcnRuleVMValidator : ValidationDefEx<RcnRuleVM>
    {
        public RcnRuleVMValidator()
        {
            // A single instance check adds every failure to the context instead of stopping at the
            // first one, so the user sees all errors at once. The check is tagged so that it runs
            // only in view-model validation.
            ValidateInstance
                .By((RcnRuleVM rule, IConstraintValidatorContext validationContext) =>
                {
                    bool valid = true;
                    // Under an explicit relation, a Reconciliation rule needs statement types on
                    // both sides.
                    if (rule.RuleType == RuleType.Reconciliation && rule.StatementRelation == StatementRelation.Explicit)
                    {
                        if (rule.BankStatementsTp.IsNullOrEmpty())
                        {
                            valid = false;
                            validationContext.AddInvalid<RcnRuleVM, ISet<BnkStatementType>>(SR.Val_BnkStmTypesMandatory, r => r.BankStatementsTp);
                        }
                        if (rule.GlStatementsTp.IsNullOrEmpty())
                        {
                            valid = false;
                            validationContext.AddInvalid<RcnRuleVM, ISet<GlType>>(SR.Val_GlTypesMandatory, r => r.GlStatementsTp);
                        }
                    }
                    // Ent1Cancellation has bank statement types on both sides, so both numbered
                    // bank sets must be non-empty. For example, an explicit Ent1Cancellation rule
                    // with only BankStatementsTp1 filled gets one error, on BankStatementsTp2.
                    if (rule.RuleType == RuleType.Ent1Cancellation && rule.StatementRelation == StatementRelation.Explicit)
                    {
                        if (rule.BankStatementsTp1.IsNullOrEmpty())
                        {
                            valid = false;
                            validationContext.AddInvalid<RcnRuleVM, ISet<BnkStatementType>>(SR.Val_BnkStmTypesMandatory, r => r.BankStatementsTp1);
                        }
                        if (rule.BankStatementsTp2.IsNullOrEmpty())
                        {
                            valid = false;
                            validationContext.AddInvalid<RcnRuleVM, ISet<BnkStatementType>>(SR.Val_BnkStmTypesMandatory, r => r.BankStatementsTp2);
                        }
                    }
                    if (rule.RuleType == RuleType.Ent2Cancellation && rule.StatementRelation == StatementRelation.Explicit)
                    {
                        if (rule.GlStatementsTp1.IsNullOrEmpty())
                        {
                            valid = false;
                            validationContext.AddInvalid<RcnRuleVM, ISet<GlType>>(SR.Val_GlTypesMandatory, r => r.GlStatementsTp1);
                        }
                        if (rule.GlStatementsTp2.IsNullOrEmpty())
                        {
                            valid = false;
                            validationContext.AddInvalid<RcnRuleVM, ISet<GlType>>(SR.Val_GlTypesMandatory, r => r.GlStatementsTp2);
                        }
                    }
                    // A linked process that has a Process and non-empty ActualParamValues locks
                    // the relation to Paramaters. Any other value is rejected, and the error is
                    // attached to the StatementRelation member of RcnRule.
                    if (rule.StatementRelation != StatementRelation.Paramaters && rule.Owner.Processes.Any(p => p.Process != null && !p.ActualParamValues.IsNullOrEmpty()))
                    {
                        valid = false;
                        validationContext.AddInvalid<RcnRule, StatementRelation>(SR.Val_ChangeParStatementRelation, r => r.StatementRelation);
                    }

                    // Reused as the out target of each scan. It holds the matched words for the
                    // error message.
                    string s;
                    // Only free criteria have their Script scanned. Structured criteria are
                    // skipped here and checked for a path below.
                    if (RcnRuleValidatorSqlWordsHelper.ISqlDangerousWordsExists(rule.Criterias1.Where(flt => flt.IsFree).Select(f => f.Script), out s))
                    {
                        valid = false;
                        validationContext.AddInvalid<RcnRuleVM, ISet<CriteriaV>>(SR.Val_DangWordsForbidden(s), r => r.Criterias1);
                    }
                    if (RcnRuleValidatorSqlWordsHelper.ISqlDangerousWordsExists(rule.Criterias2.Where(flt => flt.IsFree).Select(f => f.Script), out s))
                    {
                        valid = false;
                        validationContext.AddInvalid<RcnRuleVM, ISet<CriteriaV>>(SR.Val_DangWordsForbidden(s), r => r.Criterias2);
                    }

                    // Because && binds tighter than ||, this reads as two alternatives. Side 1
                    // normally needs Ent1PropertyPath, but an Ent2Cancellation rule has the second
                    // kind on both sides, so it needs Ent2PropertyPath instead. A criterion whose
                    // Func is free is exempt. For example, an Ent2Cancellation rule with a
                    // criterion whose Func is null and whose Ent2PropertyPath is empty fails, even
                    // if Ent1PropertyPath is set.
                    if (rule.RuleType != RuleType.Ent2Cancellation && rule.Criterias1.Any(cr => string.IsNullOrEmpty(cr.Ent1PropertyPath) && (cr.Func == null || !cr.Func.IsFree))
                                          || rule.RuleType == RuleType.Ent2Cancellation && rule.Criterias1.Any(cr => string.IsNullOrEmpty(cr.Ent2PropertyPath) && (cr.Func == null || !cr.Func.IsFree)))
                    {
                        valid = false;
                        validationContext.AddInvalid<RcnRuleVM, ISet<CriteriaV>>(SR.Val_PropPathRequired, r => r.Criterias1);
                    }

                    // This mirrors the side-1 check. Side 2 normally needs Ent2PropertyPath, but
                    // Ent1Cancellation rules need Ent1PropertyPath.
                    if (rule.RuleType != RuleType.Ent1Cancellation && rule.Criterias2.Any(cr => string.IsNullOrEmpty(cr.Ent2PropertyPath) && (cr.Func == null || !cr.Func.IsFree))
                                          || rule.RuleType == RuleType.Ent1Cancellation && rule.Criterias2.Any(cr => string.IsNullOrEmpty(cr.Ent1PropertyPath) && (cr.Func == null || !cr.Func.IsFree)))
                    {
                        valid = false;
                        validationContext.AddInvalid<RcnRuleVM, ISet<CriteriaV>>(SR.Val_PropPathRequired, r => r.Criterias2);
                    }

                    // Filters get the same forbidden-word scan as criteria, limited to free
                    // filters.
                    if (RcnRuleValidatorSqlWordsHelper.ISqlDangerousWordsExists(rule.Filters1.Where(flt => flt.IsFree).Select(f => f.Script), out s))
                    {
                        valid = false;
                        validationContext.AddInvalid<RcnRuleVM, ISet<FilterV>>(SR.Val_DangWordsForbidden(s), r => r.Filters1);
                    }
                    if (RcnRuleValidatorSqlWordsHelper.ISqlDangerousWordsExists(rule.Filters2.Where(flt => flt.IsFree).Select(f => f.Script), out s))
                    {
                        valid = false;
                        validationContext.AddInvalid<RcnRuleVM, ISet<FilterV>>(SR.Val_DangWordsForbidden(s), r => r.Filters2);
                    }

                    // Filters follow the same side and rule-type path rules as criteria, with the
                    // same exemption for free functions.
                    if (rule.RuleType != RuleType.Ent2Cancellation && rule.Filters1.Any(flt => string.IsNullOrEmpty(flt.Ent1PropertyPath) && (flt.Func == null || !flt.Func.IsFree))
                                          || rule.RuleType == RuleType.Ent2Cancellation && rule.Filters1.Any(flt => string.IsNullOrEmpty(flt.Ent2PropertyPath) && (flt.Func == null || !flt.Func.IsFree)))
                    {
                        valid = false;
                        validationContext.AddInvalid<RcnRuleVM, ISet<FilterV>>(SR.Val_PropPathRequired, r => r.Filters1);
                    }

                    if (rule.RuleType != RuleType.Ent1Cancellation && rule.Filters2.Any(flt => string.IsNullOrEmpty(flt.Ent2PropertyPath) && (flt.Func == null || !flt.Func.IsFree))
                                          || rule.RuleType == RuleType.Ent1Cancellation && rule.Filters2.Any(flt => string.IsNullOrEmpty(flt.Ent1PropertyPath) && (flt.Func == null || !flt.Func.IsFree)))
                    {
                        valid = false;
                        validationContext.AddInvalid<RcnRuleVM, ISet<FilterV>>(SR.Val_PropPathRequired, r => r.Filters2);
                    }

                    // False if any check failed. The messages were already added to the context
                    // along the way.
                    return valid;
                })
                .WithTags(VMvalidation.VM_VALIDATION_ONLY_ARR);
        }
    }

    /// <summary>
    /// Closes the generic base over this rule's entity, view model, key, parameter, element and
    /// process types. The constructor only passes its arguments through.
    /// </summary>
    public class ReconciliationRuleIndexModel : ReconciliationRuleBaseIndexModel<RcnRuleVM, RcnRule, long, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule>
    {
        public ReconciliationRuleIndexModel(String entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }
}
