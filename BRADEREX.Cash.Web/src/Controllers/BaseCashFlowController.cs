using System;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Localization;
using MiroLin.Web.Modularity;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.BL.Data;
using FluentSecurity;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.BL;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.Web.Models.CashFlowModels;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Extenders;
using MiroLin.Web;

namespace BRADEREX.Cash.Web.Controllers
{
	/// <summary>
	/// Базовый контроллер движения денег
	/// </summary>
	/// <typeparam name="TCashFlow"> Базовый тип движения денег </typeparam>
	/// <typeparam name="TCashFlowVM"> Вью модель движения денег </typeparam>
	/// <typeparam name="TGridModel"> Модель индекса грида движения денег</typeparam>
	public abstract class BaseCashFlowController<TCashFlow, TCashFlowVM, TGridModel> : BaseEditController<TCashFlow, TCashFlowVM, long, TGridModel, ConfiguredCardModel<CashFlowViewModelConfigurator>, CashFlowRights>
		where TCashFlow : CashFlow, new()
		where TCashFlowVM : TCashFlow, new()
		where TGridModel : CashFlowIndexModel<TCashFlowVM>
	{

		/// <summary>
		/// конструктор
		/// </summary>
		/// <param name="controllerHelper">помощник по созданию и управлению контроллером</param>
		protected BaseCashFlowController(Lazy<IBaseEditControllerHelper<TCashFlow, TCashFlowVM, long>> controllerHelper) : base(controllerHelper)
		{
		}

        /// <summary>
        /// Тип расширенных параметров для представления сущности 
        /// </summary>
        protected override Type EntityViewParametersType => typeof(CashFlowViewParametersVmConfigurator);

        /// <summary>
        /// Получить расширенные параметры для представления сущности 
        /// </summary>
        protected override EntityViewParameters GetEntityViewParameters(EntityViewParameters pars)
        {
            // Wraps the base parameters in the cash flow type that EntityViewParametersType
            // declares, so that both stay in sync.
            var cashFlowPars = new CashFlowEntityViewParametersVM();
            cashFlowPars.Initialize(pars);
            return cashFlowPars;
        }


        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            var directionConverter = IocContainer.Get<ICashDirectionConverter>();
            // Sets the grid's direction labels: true shows the expense symbol and false the income
            // symbol. The symbols are put inside single quotes, so a symbol that contains a quote
            // would break the script.
            JavascriptHelper.AddCustomGridScript(ViewData, "direction", @"
                window.locale = window.locale || { };
                window.locale.direction = window.locale.direction || { };
                window.locale.direction.true = '" + directionConverter.GetDirectionExpenseSymbol() + @"';
                window.locale.direction.false = '" + directionConverter.GetDirectionIncomeSymbol() + @"';
                ");
        }
    }
}
