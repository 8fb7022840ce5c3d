/*
 * Extends Employee with authorization flags, notes, a close date and an Active flag that starts
 * true. Activation checks depend only on Active. Deactivation runs through the repository, which
 * uses a cancellation helper from the IoC container in two steps separated by a session flush: it
 * first cancels delegations and deactivates the employee, then creates authorizations with the new
 * delegators from the model. Activation in the repository does nothing and reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Cfg.Loquacious;

using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using BRADEREX.AccAuthorization.BL.Modularity;

using BRADEREX.GeneralSetup.BL;
using BRADEREX.AccAuthorization.BL.Delegation;



namespace BRADEREX.AccAuthorization.BL.Setup
{
  [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
  [DisplayEntityName("Employee2Auth", typeof(SR))]
  [ClassId("EE8D40EE-B28F-4142-B0DE-E68AB3E13229")]
  [LookupEntity(false)]
  [EntityCategory(typeof(SetupModuleSpecificCategoryAuth), EntityUsage.AllPossible, false, 30)]
  public class Employee2Auth : EntityExtender<Employee, int>, IEntityActivable, IEntityActivableModel
  {
    public virtual bool Delegator { get; set; }
    public virtual bool Delegatee { get; set; }
    public virtual string Notes { get; set; }
    public virtual DateTime? CloseDate { get; set; }

    /// <summary>
    /// Defaults to true, so a new extender starts out active.
    /// </summary>
    public virtual bool Active { get; set; } = true;

    /// <summary>
    /// The message list is filled whether or not activation is allowed; its text applies only when
    /// false is returned because the employee is already active.
    /// </summary>
    public virtual bool CanActivate(out IList<string> reasonMessages)
    {
      reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyActivated };

      return !Active;
    }

    /// <summary>
    /// Mirrors CanActivate: allowed only while Active is true, with the already-deactivated message
    /// always supplied.
    /// </summary>
    public virtual bool CanDeactivate(out IList<string> reasonMessages)
    {
      reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyDeactivated };

      return Active;
    }
  }

  /// <summary>
  /// Carries the options for deactivation: whether draft letters and delegations are deleted, and
  /// whether authorizations are recreated with the given NewDelegators.
  /// </summary>
  public class Employee2AuthDeactivationModel : BaseDeativationModel<Employee2Auth, int>
  {
    public Boolean DeleteDraftLetters { get; set; }
    public Boolean DeleteDelegation { get; set; }
    public Boolean IsRecreatedWithNewDelegators { get; set; }
    public ISet<Employee2Auth> NewDelegators { get; set; }
  }


  public class Employee2AuthRepository: RepositorySecured<Employee2Auth, int>, IDeactivationRepository<Employee2AuthDeactivationModel, Employee2Auth, int>
  {
    /// <summary>
    /// Performs no work and always reports success.
    /// </summary>
    public bool Activate(Employee2AuthDeactivationModel model, Employee2Auth entity)
    {
      return true;
    }

    public bool Deactivate(Employee2AuthDeactivationModel model, Employee2Auth entity)
    {
      // The helper is resolved from the container and used only inside this callback; both steps
      // work from model.Id rather than from the passed entity.
      IocContainer.UseObjectOfType<IEmployeeCancelationHelper>(cancelHelper =>
      {
        var sesHelper = IocContainer.Get<ISessionHelper>();
        cancelHelper.CancelDelegationsAndDeactivateEntity(sesHelper, model.Id, model.DeleteDraftLetters, model.DeleteDelegation, false);

        // Flushing writes the cancellations and the deactivation to the database before new
        // authorizations are created, so the second step works against the flushed state.
        sesHelper.Flush(); 

        cancelHelper.CreateAuthWithNewDelegators(sesHelper, model.Id, model.IsRecreatedWithNewDelegators, model.NewDelegators);
      });

      // Returns true whatever the helper calls did; failures surface only as exceptions.
      return true;
    }
  }

  /// <summary>
  /// Uses the custom repository above, so its deactivation logic applies, and reuses the general
  /// EmployeeRights.
  /// </summary>
  public class Employee2AuthRightDef : RepositoryFunctionalRightDef<Employee2Auth, int, Employee2AuthRepository, GeneralSetup.BL.EmployeeRights>
  {
  }



  public class Employee2AuthNhibMap : EntityExtenderNhibMap<Employee2Auth, Employee, int>
  {
    public Employee2AuthNhibMap()
    {
      this.TableName("AU2EMP");

      Cache(c => c.Usage(CacheUsage.ReadWrite));
    }
  }
  
  /// <summary>
  /// Adds no rules of its own; validation comes entirely from the EntityExtenderValidator base.
  /// </summary>
  public class Employee2AuthValidator : EntityExtenderValidator<Employee2Auth, Employee, int>
  {
    public Employee2AuthValidator() { }
  }
}
