/*
 * Supplies the balancing transfer controller with template operations and card scripts, building
 * on the generic payment-transfer helper that holds the session, repository and view-repository
 * dependencies. Template lookups go through a lazily resolved template repository. New documents
 * are built by the view-model repository from a given template id, from the default template, or
 * as a blank template when none is default. InitializeScripts writes one script block that links
 * the card's intercompany-payment client code to element ids and controller URLs. Saving as a
 * template is handed to a shared generic helper.
 */
namespace BRADEREX.Cash.Web.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Web.Mvc;
    using System.Web.UI.WebControls;
    using MiroLin.BL;
    using MiroLin.BL.EntityTemplates;
    using MiroLin.BL.WindsorTools;
    using MiroLin.Tools;
    using MiroLin.Web.Controllers.Tools;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.Models;
    using MiroLin.Web.ViewModels;
    using MiroLin.Web;
    using SR = MiroLin.Web.SR;
    using BL.Data.Payment;
    using Models.Payment;
using ValidationException = MiroLin.BL.ValidationException;

    /// <summary>
    /// Помощник контроллера платежного поручения.
    /// </summary>
    public class BalancingTransferControllerHelper :
        PaymentTransferBaseControllerHelper<BalancingTransfer, BalancingTransferVM>,
        ITemplateControllerHelper<BalancingTransfer, BalancingTransferVM>
    {
        /// <summary>
        /// The constructor does not set this property, so it must be assigned before any template
        /// method runs, and its Value is resolved on first use.
        /// </summary>
        public Lazy<IRepository<BalancingTransferTemplate, int>> TemplRepository { get; set; }

        protected IRepository<BalancingTransferTemplate, int> TemplateRepository { get { return TemplRepository.Value; } }

        public BalancingTransferControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage, Lazy<IRepository<BalancingTransfer, long>> repository,
                                                                     Lazy<IViewRepository<BalancingTransferVM, long>> viewRepository) : base(sessionHelper, mvcSessionStorage, repository, viewRepository){ }

        protected override string GetBankAccountIdentifierActionName()
        {
            // The null argument only selects the action inside the expression, and the method
            // returns its URL.
            return ControllerTools.GetControllerActionLink<BalancingTransferController>(x => x.GetBankAccountIdentifier(null));
        }

        protected override void InitializeScripts(ViewDataDictionary viewData)
        {
            base.InitializeScripts(viewData);
            // The builder comes from a pool and goes back to it at the GetStringAndRelease call
            // below. The transactionId entry turns the property path of Entity.GeneralInfo.Type
            // into an HTML id, so dots become underscores (for example "Entity_GeneralInfo_Type"),
            // and then appends "_SSL_Id".
            StringBuilder js = MiroLin.Tools.PooledStringBuilder.Get(512).Append("window.intercoPayment = {")
                .AddJsProperty("createIntercoId", "Entity_CreateInterco").Append(',')
                .AddJsProperty("getModelUrl", ControllerTools.GetControllerActionLink<BalancingTransferController>(x => x.GetChartModel(null, null, null))).Append(',')
                .AddJsProperty("fromId", "Entity_Participants_AccToCr_SSL_Id").Append(',')
                .AddJsProperty("toId", "Entity_Participants_AccToDb_SSL_Id").Append(',')
                .AddJsProperty("chartModelId", "Entity_ChartModel").Append(',')
                .AddJsProperty("virtualRoteId", "Entity_VirtualRoute").Append(',')
                .AddJsProperty("virtualAccsName", "Entity.VirtualAccs").Append(',')
                .AddJsProperty("transactionId", HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath<EntityWithExtenders<BalancingTransferVM, long>>
                    (ent => ent.Entity.GeneralInfo.Type)) + "_SSL_Id").Append(',')
                .AddJsProperty("getBudgetCodeByTransactionUrl", ControllerTools.GetControllerActionLink<IntercoPaymentController>(c => "GetBudgetCodesByTransaction", true)).Append("};");
            // An existing window.flowsGrid object is kept, and only its recalcUrl is set, so other
            // scripts' settings on it survive.
            js.Append("window.flowsGrid = window.flowsGrid || {};");
            js.Append("window.flowsGrid.recalcUrl = '").Append(ControllerTools.GetControllerActionLink<BalancingTransferController>
                                                                    (x => x.RecalculateFlows(null))).Append("';");
            // GetStringAndRelease returns the builder to the pool, so js must not be used after
            // this call.
            JavascriptHelper.AddCustomCardScript(viewData, "treTrnintercoPayment", MiroLin.Tools.PooledStringBuilder.GetStringAndRelease(js));
        }

        /// <summary>
        /// Получет новый экземпляр документа из шаблона.
        /// </summary>
        /// <param name="id">Идентификатор шаблона</param>
        /// <returns>Платежное поручение на перемещение (Внутреннее производственная операция))</returns>
        public EntityWithExtenders<BalancingTransferVM, long> GetNewByTemplate(int id)
        {
            // The new document and all its extenders are filled from the template with this id.
            return ViewModelRepository.CreateNewByTemplateWithAllExtenders(id);
        }

        /// <summary>
        /// Получает новый экземпляр документа из шаблона, установленного по умолчанию.
        /// </summary>
        /// <returns>Платежное поручение на перемещение (Внутренняя производственная операция)</returns>
        public EntityWithExtenders<BalancingTransferVM, long> GetNewByDefaultTemplate()
        {
            // The repository is unwrapped from its Castle DynamicProxy so the concrete object can
            // be cast to IEntityTemplateRepositoryBase for GetDefaultTemplate. The result is then
            // cast to IEntity<int> to read its Id, and either cast throws if the types do not
            // match.
            var defaultTemplate = (IEntity<int>)(object)((IEntityTemplateRepositoryBase)Castle.DynamicProxy.ProxyUtil.GetUnproxiedInstance(TemplateRepository)).GetDefaultTemplate();
            // With no default template, a blank template-based document is created instead.
            return defaultTemplate == null ? ViewModelRepository.CreateNewTemplateWithAllExtenders(true) : ViewModelRepository.CreateNewByTemplateWithAllExtenders(defaultTemplate.Id);
        }

        /// <summary>
        /// Получает список моделей шаблонов документа
        /// </summary>
        /// <param name="actionName">Назначаемое для создания документа действие</param>
        /// <returns>Список моделей шаблонов документа</returns>
        public List<TemplateList> GetTemplatesModelList(string actionName)
        {
            // OrderBy on TemplateUser == null puts false before true, so templates with a user
            // come first and public ones after, and default templates lead within each group. For
            // example, if SR.Default were "Default" and SR.Public were "Public", a default public
            // template "Monthly" would be listed as "Monthly (Default Public)".
            return TemplateRepository.GetAll().OrderBy(t => t.TemplateUser == null).ThenByDescending(t => t.IsDefault).
                Select(t => new TemplateList
                {
                    Id = t.Id,
                    Description = t.Description + " (" + (t.IsDefault ? SR.Default + " " : "") + (t.TemplateUser == null ? SR.Public : SR.Private) + ")",
                    Action = actionName,
                }).ToList();
        }

        /// <summary>
        /// Сохранения документа в качестве шаблона
        /// </summary>
        /// <param name="entity">Экземпляр документа</param>
        /// <param name="templateCode">Код шаблона</param>
        /// <param name="templateDescription">Описание шаблона</param>
        /// <param name="isPublic">Признак публичности шаблона</param>
        /// <param name="isDefault">Признак умолчанию</param>
        /// <param name="isOverwriteExistingTemplate">Призник перезаписи существующего шаблона</param>
        /// <param name="isReadOnly">Признак "Только просмотр"</param>
        public void SaveAsTemplate(EntityWithExtenders<BalancingTransfer, long> entity, string templateCode, string templateDescription, bool isPublic, bool isDefault, bool isOverwriteExistingTemplate, bool isReadOnly)
        {
            // The generic arguments tie the document (long key) to its template type (int key),
            // and the shared helper performs the save.
            EntityCreatedByTemplateControllerHelper.SaveAsTemplate<BalancingTransfer, long, BalancingTransferTemplate, int>(entity, templateCode, templateDescription, isPublic, isDefault, isOverwriteExistingTemplate, isReadOnly);
        }
    }
}
