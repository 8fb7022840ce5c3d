/*
 * Edit and details cards for Commission entities register the same card scripts. Each override
 * runs its base script setup and then calls one private helper that adds the configuration and
 * commission card scripts to ViewData.
 */
namespace BRADEREX.Cash.Web.Controllers
{
    using System;
    using BL.Setup;
    using Models.Setup;
    using MiroLin.Web;
    using MiroLin.Web.Models.CardModel;
    using ALRIMEX.Web.Main.Controllers.EditController;

    /// <summary>
    /// Контроллер списка удержаний ПС
    /// </summary>
    public class CommissionController : BaseEditController
        <
            Commission,
            Commission, int,
            CommissionIndexModel,
            ConfiguredCardModel<CommissionViewModelConfigurator>,
            CommissionRights
        >
    {
        /// <summary>
        /// Создает новый экземпляр класса <see cref="CommissionController"/>
        /// </summary>
        /// <param name="controllerHelper">Помошник по конфигурированию поведения</param>
        public CommissionController(Lazy<IBaseEditControllerHelper<Commission, Commission, int>> controllerHelper)
            : base(controllerHelper)
        {
        }

        /// <inheritdoc />
        protected override void InitializeScriptsForEdit()
        {
            // The base scripts are registered first, and the shared component scripts are added
            // after them; details does the same.
            base.InitializeScriptsForEdit();
            this.InitializeScriptsForComponent();
        }

        /// <inheritdoc />
        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            this.InitializeScriptsForComponent();
        }

        /// <summary>
        /// Инициализация скриптов для карточек Commission
        /// </summary>
        private void InitializeScriptsForComponent()
        {
            // The configuration script is registered before the commission script, and both are
            // added for edit and details cards alike.
            JavascriptHelper.AddCardScript(this.ViewData, "configuration");
            JavascriptHelper.AddCardScript(this.ViewData, "commission");
        }
    }
}
