/*
 * Declares the validator for OperationTemplate rules held in a BatchCreationTemplate, taking every
 * rule from the generic OperationInfoTemplateValidator base closed over those two types and adding
 * none.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.GeneralSetup.BL;


namespace BRADEREX.AccAuthorization.BL.Setup
{
  public class OperationTemplateValidator : OperationInfoTemplateValidator<OperationTemplate, BatchCreationTemplate>
  {
  }
}
