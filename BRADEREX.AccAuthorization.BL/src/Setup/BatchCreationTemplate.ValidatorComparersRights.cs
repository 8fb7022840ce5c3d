/*
 * Sets up validation, tree-comparison ordering and CRUD rights for BatchCreationTemplate and the
 * OperationTemplate rules it holds in Types. The validator first declares property rules: a
 * required description and a non-empty Types collection whose elements are valid. It then runs one
 * instance check that records a message for each clashing rule and each inactive account,
 * returning false if any were found. Each comparer adds one group of properties to its base
 * through AddBeforeOtherGroup. The two rights classes join the entity's CRUD rights to its
 * long-keyed extended repository.
 */
using System;
using System.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.GeneralSetup.BL;


namespace BRADEREX.AccAuthorization.BL.Setup
{
  public class BatchCreationTemplateValidator : ValidationDefEx<BatchCreationTemplate>
  {
    public BatchCreationTemplateValidator()
    {
      Define(x => x.Description).NotNullable();
      Define<OperationTemplate>(x => x.Types).NotEmpty().And.HasValidElements();
      // Both loops always run to the end, so the context collects every problem instead of
      // stopping at the first one; isValid only ever moves from true to false.
      ValidateInstance.By((template, validationContext) =>
                          {
                            var isValid = true;

                            // Each rule is compared with every rule in Types, so a clashing pair
                            // is found from both sides and adds SR.DelegationIntersection twice:
                            // for rules A and B, A's count and B's count are each 1.
                            template.Types.ToList().ForEach(operType =>
                                                            {
                                                              if (template.Types.Count(type =>
                                                                                       {
                                                                                         // Two rules can only clash if they are distinct rules but
                                                                                         // share currency and operation type; rules of other
                                                                                         // currencies never clash.
                                                                                         if (!ReferenceEquals(operType, type) && (operType.Currency == type.Currency) &&
                                                                                             (operType.OperationType == type.OperationType))
                                                                                         {
                                                                                           // If the outer rule has no signature, neither branch
                                                                                           // below can return true, so rules without a
                                                                                           // signature never clash. Two rules with the same
                                                                                           // non-null signature clash whatever their limits
                                                                                           // are.
                                                                                           if ((operType.Signature != null) && (operType.Signature == type.Signature))
                                                                                             return true;

                                                                                           // Different signatures clash only when both limits
                                                                                           // match exactly: signatures X and Y on 0..1000 and
                                                                                           // 0..1000 clash, but 0..1000 and 0..500 do not, even
                                                                                           // though the ranges overlap.
                                                                                           if ((operType.Signature != null) && (type.Signature != null) &&
                                                                                               (operType.Signature != type.Signature) &&
                                                                                               (operType.LimitMin == type.LimitMin) && (type.LimitMax == operType.LimitMax))
                                                                                             return true;
                                                                                         }

                                                                                         return false;
                                                                                       }) > 0)
                                                              {
                                                                isValid = false;
                                                                validationContext.AddInvalid(SR.DelegationIntersection);
                                                              }
                                                            });

                            // Each account whose master is inactive adds its own message, so two
                            // inactive accounts add the message twice.
                            template.Accounts.ToList().ForEach(acc =>
                                                               {
                                                                 if (acc.Master.Active)
                                                                   return;

                                                                 isValid = false;
                                                                 validationContext.AddInvalid(SR.CannotCreateDelegationTemplateForNotActiveAcc);
                                                               });

                            return isValid;
                          });
    }
  }

  public class BatchCreationTemplateTreeComparer : EntityTreeComparer<BatchCreationTemplate>
  {
    protected override void Init()
    {
      // The properties go into one group in the order listed.
      var group = new EntityTreeSortGroup<BatchCreationTemplate>();
      group.AddProperty(e => e.Notes);
      group.AddProperty(e => e.Document);

      group.AddProperty(e => e.Accounts);
      group.AddProperty(e => e.Delegators);
      group.AddProperty(e => e.Types);

      base.AddBeforeOtherGroup(group);
    }
  }

  public class OperationTemplateTreeComparer : EntityTreeComparer<OperationTemplate>
  {
    protected override void Init()
    {
      var group = new EntityTreeSortGroup<OperationTemplate>();
      group.AddProperty(e => e.OperationType);
      group.AddProperty(e => e.Signature);
      group.AddProperty(e => e.LimitMin);
      group.AddProperty(e => e.LimitMax);
      group.AddProperty(e => e.Currency);
      group.AddProperty(e => e.Period);

      base.AddBeforeOtherGroup(group);
    }
  }

  /// <summary>
  /// The node name shown for these rights comes from the localized SR.BatchCreationTemplate
  /// resource.
  /// </summary>
  [ClassId("264EEE10-DF3F-488D-BE58-09B82A3FA632")]
  public class BatchCreationTemplateRights : CrudRights<BatchCreationTemplate>
  {
    public override string NodeName { get { return SR.BatchCreationTemplate; } }
  }

  public class BatchCreationTemplateRightsDef : RepositoryFunctionalRightDef<BatchCreationTemplate, long,
    IRepositoryExtended<BatchCreationTemplate, long>, BatchCreationTemplateRights>
  {
  }
}
