/*
 * Gives the template edit controller its card script setup and a way to build a new transfer from
 * a template. For both the edit and details cards, it registers the balancingTransferCard script
 * before the base setup runs. It also emits a window.balancingTransferCard object whose
 * getBnkAccIdentifier property holds the link to the controller's GetBankAccountIdentifier action.
 * GetNewByTemplate relies on TrnVmRepository, a settable property that must be assigned before
 * that method is called.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Models.Payment;
using MiroLin.BL;
using MiroLin.BL.EntityTemplates;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.EntityTemplates;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
    public class BalancingTransferTemplateControllerHelper
        : BaseEditControllerHelper<BalancingTransferTemplate, BalancingTransferEntityTemplateVm, int>, ITemplateControllerHelperBase<BalancingTransferVM>
    {
        /// <summary>
        /// Lazy repository of transfer view models that is assigned through this property; the
        /// constructor does not set it.
        /// </summary>
        public Lazy<IViewRepository<BalancingTransferVM, long>> TrnVmRepository { get; set; }

        public BalancingTransferTemplateControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage,
            Lazy<IRepository<BalancingTransferTemplate, int>> repo,
            Lazy<IViewRepository<BalancingTransferEntityTemplateVm, int>> viewRepository)
            : base(sessionHelper, mvcSessionStorage, repo, viewRepository)
        {
        }

        public override void Dispose()
        {
            // The reference is cleared only when its lazy value was actually created, and base
            // disposal runs in every case.
            if (TrnVmRepository?.IsValueCreated == true)
            {
                TrnVmRepository = null;
            }
            base.Dispose();
        }

        protected static string GetBankAccountIdentifierActionName()
        {
            // Builds the action link from an expression naming GetBankAccountIdentifier, passing
            // default(long?) for its accountId parameter.
            return ControllerTools.GetControllerActionLink<BalancingTransferTemplateController>(
                 f => f.GetBankAccountIdentifier(default(long?)));
        }

        public override void InitializeScriptsForEdit(ViewDataDictionary viewData)
        {
            this.InitializeScripts(viewData);
            base.InitializeScriptsForEdit(viewData);
        }

        public override void InitializeScriptsForDetails(ViewDataDictionary viewData)
        {
            this.InitializeScripts(viewData);
            base.InitializeScriptsForDetails(viewData);
        }

        protected virtual void InitializeScripts(ViewDataDictionary ViewData)
        {
            JavascriptHelper.AddCardScript(ViewData, "balancingTransferCard");

            // Pooled builder with an initial capacity of 512. GetStringAndRelease returns it to
            // the pool, so sb must not be used after that call.
            var sb = PooledStringBuilder.Get(512);
            sb.Append("window.balancingTransferCard = {")
                .AddJsProperty("getBnkAccIdentifier", GetBankAccountIdentifierActionName())
                .Append("};");

            JavascriptHelper.AddCustomCardScript(ViewData, "bnkAccIdentifier", sb.GetStringAndRelease());
        }

        public EntityWithExtenders<BalancingTransferVM, long> GetNewByTemplate(int id)
        {
            // Creates a new transfer view model with all extenders from the template with this id.
            // TrnVmRepository must already be assigned.
            return TrnVmRepository.Value.CreateNewByTemplateWithAllExtenders(id);
        }
    }
}
