/*
 * Extends Company with a set of Employee2Auth entries held in PresidentList. The set is mapped as
 * a many-to-many owned by this side, stored with table AU2CMP and cached read-write. A validator
 * requires the set and its elements to be valid. On JSON import, each president is swapped for the
 * entity the import context resolves by the employee's master code.
 */
using System;
using System.Collections.Generic;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.AccAuthorization.BL.Setup
{
  [DisplayResource(typeof(SR))]
  [DisplayEntityName("Company2Auth", typeof(SR))]
  [ClassId("97D52944-A0AB-4FBA-9ACF-80113B055E3B")]
  [LookupEntity(false)]
  [EntityCategory(typeof(SetupModuleSpecificCategoryAuth), EntityUsage.AllPossible, false, 10)]
  public class Company2Auth : EntityExtender<Company, int>
  {
    private ISet<Employee2Auth> _presidentList;

    public virtual ISet<Employee2Auth> PresidentList
    {
      // The getter never returns null: a missing or null-assigned set is replaced by a new empty
      // HashSet on the next read.
      get { return _presidentList ?? (_presidentList = new HashSet<Employee2Auth>()); }
      set { _presidentList = value; }
    }
  }

  /// <summary>
  /// Access to this extender is governed by the existing CompanyRights, not by a separate rights
  /// class.
  /// </summary>
  public class Company2AuthRightDef: RepositoryFunctionalRightDef<Company2Auth, int, IRepositoryExtended<Company2Auth, int>, CompanyRights>
  {
  }

  public class Company2AuthNhibMap : EntityExtenderNhibMap<Company2Auth, Company, int>
  {
    public Company2AuthNhibMap()
    {
      this.TableName("AU2CMP");

      Set(
        x => x.PresidentList,
        colmap => { colmap.Inverse(false); },
        map => { map.ManyToMany(); });

      Cache(c => c.Usage(CacheUsage.ReadWrite));
    }
  }

  public class Company2AuthValidator : ValidationDef<Company2Auth>
  {
    public Company2AuthValidator()
    {
      Define(x => x.PresidentList).HasValidElements().And.NotNullable();
    }
  }
  public class Company2AuthJSONImportExportProcessor : JSONImportExportProcessor<Company2Auth, int>
  {
    #region Property override methods

    protected override void ResolveOrCreateReferencedEntitiesForImportEntity(Company2Auth entity, ImportContext importContext)
    {
      if (entity == null)
        throw new ArgumentNullException("entity");

      // The resolved list is built before the set is cleared because ConvertAll reads the current
      // members. Clearing first would leave nothing to resolve.
      var presidentList = entity.PresidentList.AsList().ConvertAll(p => importContext.ResolveEntity(p, e => e.Master.Code, e=>e.MasterCode))
        ?? new List<Employee2Auth>();
      
      // The set is emptied and refilled in place rather than replaced, so the instance held by the
      // entity stays the same.
      entity.PresidentList.Clear();
      presidentList.ForEach(p => entity.PresidentList.Add(p));
    }
    #endregion
  }
}
