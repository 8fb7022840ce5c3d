/*
 * Serves the pages and posts for creating a batch of double-signature delegations, either from
 * scratch or from a saved template. GET actions hand an initializer and an entity factory to the
 * inherited card builders, and the factories ask Helper for a fresh or template-filled entity.
 * POST actions send a valid model to Helper.BatchCreate; an invalid one redisplays the card with
 * its errors. SaveTemplateDouble turns the entered batch into a BatchCreationTemplate.
 * ConfigSecurity gives the listed actions the same rights as the repository method
 * CreateNewTemplate.
 */
using System.Web.Mvc;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using MiroLin.Web.FunctionalRights;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;
using System.ComponentModel.DataAnnotations;

using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
  [DisplayEntityName("Delegations", typeof(SR))]
  [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible)]
  public class AccAuthDoubleSignatureBatchCreateController : BaseAccAuthSignatureBatchCreateController<AccAuthBatchDoubleSignature>
  {

    public AccAuthDoubleSignatureBatchCreateController(Lazy<IBaseEditControllerHelper<AccAuth, AccAuth, long>> controllerHelper, Lazy<IAccAuthSignatureBatchCreateHelper<AccAuthBatchDoubleSignature>> batchHelper)
      : base(controllerHelper, batchHelper)
    {
    }

    #region For double signatures

    [DisplayEntityName("BatchCreateDouble", typeof(SR))]
    public ActionResult GetBatchTemplatesDouble()
    {
      // The first name is the action used to open a chosen template and the second the action for
      // an empty batch; both are defined below.
      return GetBatchTemplates("BatchCreateByTemplateDouble", "BatchCreateDouble");
    }

    [HttpGet]
    public ActionResult BatchCreateDouble()
    {
      var mi = System.Reflection.MethodInfo.GetCurrentMethod();
      // The initializer and the entity factory are passed as delegates rather than called here,
      // and isForInsert marks the card as a new entity.
      return CardCreateActionBuilder(mi, InitializeBatchCreateDouble, GetEntityForBatchCreateDouble, isForInsert: true, vmConfiguratorType: typeof(AccAuthBatchDoubleViewModel),
        cardName: "DefaultCard");
    }

    [HttpPost]
    public virtual ActionResult BatchCreateDouble(EntityWithExtenders<AccAuthBatchDoubleSignature, long> entity)
    {
      // When the model is invalid, the title and save-template URL are set again, because ViewData
      // does not carry over from the GET request and the initializer is not run on this path.
      if (ModelState.IsValid)
      {
        var status = Helper.BatchCreate(entity);
        return GenerateBatchResult(status);
      }

      ViewData["Title"] = SR.BatchCreateDouble;
      ViewData["SaveTemplateAction"] = Url.Action("SaveTemplate");
      return GetValidatedView<AccAuthBatchDoubleSignature, AccAuthCardModel>(entity, "DefaultCard", typeof(AccAuthBatchDoubleViewModel));
    }

    void InitializeBatchCreateDouble()
    {
      ViewData["Title"] = SR.BatchCreateDouble;
      base.InitializeScriptsForDetails();
    }

    object GetEntityForBatchCreateDouble()
    {
      return Helper.GetEntityForBatchCreate(UserName);
    }

    [HttpGet]
    [Display(Name = "BatchCreate", ResourceType = typeof(SR))]
    public ActionResult BatchCreateByTemplateDouble(long id)
    {
      ViewData["Title"] = SR.BatchCreateDouble;
      var mi = System.Reflection.MethodInfo.GetCurrentMethod();
      return CardHandledActionBuilder(mi, InitializeBatchCreateDouble, GetEntityForBatchCreateByTemplateDouble, id, isForInsert: true, vmConfiguratorType: typeof(AccAuthBatchDoubleViewModel),
        cardName: "DefaultCard");
    }

    [HttpPost]
    public virtual ActionResult BatchCreateByTemplateDouble(EntityWithExtenders<AccAuthBatchDoubleSignature, long> entity)
    {
      // A posted template-based batch goes through exactly the same validation, creation and
      // redisplay path as a plain batch.
      return BatchCreateDouble(entity);
    }

    object GetEntityForBatchCreateByTemplateDouble(long id)
    {
      return Helper.GetEntityForBatchCreateByTemplate(id, UserName);
    }

    [HttpPost]
    public virtual ActionResult SaveTemplateDouble(EntityWithExtenders<AccAuthBatchDoubleSignature, long> entity)
    {
      // Only the wrapper is checked here; a null entity.Entity still fails below when Description
      // is read.
      if (entity == null)
        throw new ArgumentNullException(nameof(entity));

      var template = new EntityWithExtenders<BatchCreationTemplate, long>
      {
        Entity = new BatchCreationTemplate()
        {
          Description = entity.Entity.Description,
          Notes = entity.Entity.Notes
        }
      };
      // UnionWith merges the chosen accounts and delegators into the template's own sets, so
      // duplicates collapse instead of being added twice.
      template.Entity.Accounts.UnionWith(entity.Entity.Accounts);
      template.Entity.Delegators.UnionWith(entity.Entity.Delegators);

      // Each operation row is copied field by field into a new OperationTemplate; only these six
      // values are carried into the template.
      foreach (var t in entity.Entity.Types)
      {
        template.Entity.Types.Add(new OperationTemplate()
        {
          Currency = t.Currency,
          LimitMax = t.LimitMax,
          LimitMin = t.LimitMin,
          OperationType = t.OperationType,
          Period = t.Period,
          Signature = t.Signature,
        });
      }

      return SaveTemplate(template);
    }

    #endregion

    public override void ConfigSecurity(ConfigurationExpression configurator)
    {
      if (configurator == null) throw new ArgumentNullException(nameof(configurator));
      // The base rules are applied first, so the entries below are added after them for the listed
      // actions.
      base.ConfigSecurity(configurator);

      // The arguments 0L and null only pick the overload in each expression and are never used as
      // values; every listed action gets the rights of the repository's CreateNewTemplate.
      foreach (var container in new []
      {
        configurator.For<AccAuthDoubleSignatureBatchCreateController>(x => x.BatchCreateByTemplateDouble(0L)),
        configurator.For<AccAuthDoubleSignatureBatchCreateController>(x => x.BatchCreateByTemplateDouble(null)),
        configurator.For<AccAuthDoubleSignatureBatchCreateController>(x => x.BatchCreateDouble(null)),
        configurator.For<AccAuthDoubleSignatureBatchCreateController>(x => x.BatchCreateDouble()),
        configurator.For<AccAuthDoubleSignatureBatchCreateController>(x => x.GetBatchTemplatesDouble()),
        configurator.For<AccAuthDoubleSignatureBatchCreateController>(x => x.Create()),
      })
        container.TheSameAsRepositoryMethod((MiroLin.BL.IRepository<BRADEREX.AccAuthorization.BL.Delegation.AccAuth, long> x) => x.CreateNewTemplate());
    }
  }
}
