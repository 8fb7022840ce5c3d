namespace BRADEREX.Cash.Web.Controllers
{
    using System;
    using BL.Setup;
    using Models;
    using MiroLin.Web;
    using MiroLin.Web.Models.CardModel;
    using ALRIMEX.Web.Main.Controllers.EditController;

    /// <summary>
    /// Контроллер списка удержаний ПС
    /// </summary>
    public class GeneralFeeController : BaseEditController
        <
            GeneralFee,
            GeneralFee, int,
            GeneralFeeIndexModel,
            ConfiguredCardModel<GeneralFeeViewModelConfigurator>,
            GeneralFeeRights
        >
    {
        /// <summary>
        /// Создает новый экземпляр класса <see cref="GeneralFeeController"/>
        /// </summary>
        /// <param name="controllerHelper">Помошник по конфигурированию поведения</param>
        public GeneralFeeController(Lazy<IBaseEditControllerHelper<GeneralFee, GeneralFee, int>> controllerHelper)
            : base(controllerHelper)
        {
        }

        /// <inheritdoc />
        protected override void InitializeScriptsForEdit()
        {
            // Edit and details cards load the same component scripts, always after the base
            // scripts.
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
        /// Инициализация скриптов для карточки списка удержаний ПС
        /// </summary>
        private void InitializeScriptsForComponent()
        {
            // Only the generic configuration script is needed; this card adds no script of its
            // own.
            JavascriptHelper.AddCardScript(this.ViewData, "configuration");
        }
    }
}
