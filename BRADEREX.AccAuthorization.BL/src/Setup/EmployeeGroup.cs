/*
 * Defines an employee group entity holding a code, description, notes and a set of Employee2Auth
 * records, along with its full-text field container and the CRUD rights that guard it.
 * EmployeeGroupRightDef ties those rights to the generic extended repository for EmployeeGroup, so
 * access to groups is checked through EmployeeGroupRights.
 */
using System.Collections.Generic;
using System.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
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
  /// <summary>
  /// Texts are looked up in the general setup resources first and then in this module's own.
  /// </summary>
  [DisplayResource(typeof (BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
  [DisplayEntityName("EmployeeGroup", typeof (SR))]
  [ClassId("319563A5-89CF-40E0-9A31-63D6D209FFDF")]
  [LookupEntity(false)]
  [EntityCategory(typeof(SetupModuleSpecificCategoryAuth), EntityUsage.AllPossible, false, 31)]
  public class EmployeeGroup : EntityVersioned<int>, IListEntity
  {
    /// <summary>
    /// Backing field for Employees; it stays null until the getter first runs or a set is assigned.
    /// </summary>
    private ISet<Employee2Auth> _employees;

    public virtual string Code { get; set; }
    public virtual string Description { get; set; }
    public virtual string Notes { get; set; }
    /// <summary>
    /// Created lazily, so Employees is never null.
    /// </summary>
    public virtual ISet<Employee2Auth> Employees { get { return _employees ?? (_employees = new HashSet<Employee2Auth>()); } set { _employees = value; } }
  }

  /// <summary>
  /// Представляет полнотекстовый индекс по полям EmployeeGroup.
  /// </summary>
  public class EmployeeGroupFTFields : FullTextFieldsContainer<EmployeeGroup>
  {
  }

  [ClassId("304F4060-B952-4170-8A94-0E145E15D09E")]
  public class EmployeeGroupRights : CrudRights<EmployeeGroup>
  {
    #region Properties

    public override string NodeName
    {
      // A fixed name, not a resource string, so it is not translated like the other rights nodes.
      get { return "EmployeeGroup"; }
    }

    #endregion Properties
  }

  /// <summary>
  /// Groups have no repository of their own, so access goes through the generic extended repository
  /// with int keys.
  /// </summary>
  public class EmployeeGroupRightDef : RepositoryFunctionalRightDef<EmployeeGroup, int, IRepositoryExtended<EmployeeGroup, int>, EmployeeGroupRights>
  {
  }
}
