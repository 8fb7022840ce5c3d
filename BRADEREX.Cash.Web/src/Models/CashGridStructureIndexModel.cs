/*
 * Read-only index model that lists CashGridStructure records through CashGridStructureVM, with a
 * long key. The suffix and context filters go to the base constructor. One override fills the
 * predefined view with four columns sorted by Code, and the other adds two equality filters on
 * EntityPath and EntityPathSuffix.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models
{
  public class CashGridStructureIndexModel : BaseReadOnlyModel<CashGridStructureVM, long>
  {
    public CashGridStructureIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
    {
    }

    protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
    {
      if (parametersView == null)
        throw new ArgumentNullException(nameof(parametersView));

      parametersView.AddColumn<CashGridStructure, long>(entity => entity.Code);
      parametersView.AddColumn<CashGridStructure, long>(entity => entity.Type);
      parametersView.AddColumn<CashGridStructure, long>(entity => entity.IsDefault);
      // This column reads Code from the related Profile, not from the structure itself.
      parametersView.AddColumn<CashGridStructure, long>(entity => entity.Profile.Code);
      parametersView.AddSorting<CashGridStructure, long>(p => p.Code);
    }

    protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
    {
      if (parameters == null)
        throw new ArgumentNullException(nameof(parameters));

      // The value matched against EntityPath is the registry id of the CashFlow type as a string,
      // not the id of CashGridStructure.
      string entityPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(CashFlow));
      parameters.AddFilter<CashGridStructure, long>(t => t.EntityPath, MiroLin.BL.FilterOperator.Equal, entityPath);
      // EntityPathSuffix is the value given to the constructor, so each suffix yields its own
      // list.
      parameters.AddFilter<CashGridStructure, long>(t => t.EntityPathSuffix, MiroLin.BL.FilterOperator.Equal, EntityPathSuffix);
    }

  }
}
