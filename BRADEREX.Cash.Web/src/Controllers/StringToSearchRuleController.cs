/*
 * Serves the card for string-to-search rules. Edit and details modes register the same scripts.
 * The first is a constant object naming the IsSubstring and StartPosition fields. The second is
 * the stringToSearchRuleCard card script that reads that object.
 */
using System;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
    public class StringToSearchRuleController : BaseEditController<StringToSearchRule, StringToSearchRule, long, StringToSearchRuleIndexModel,
        ConfiguredCardModel<StringToSearchRuleViewModelConfigurator>, StringToSearchRuleRights>
    {
        public StringToSearchRuleController(Lazy<IBaseEditControllerHelper<StringToSearchRule, StringToSearchRule, long>> controllerHelper) : base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            InitializeScripts();
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeScripts();
        }

        /// <summary>
        /// The script is rebuilt on each call and is not cached. The property names are literal
        /// strings, so they must stay in step with the field names rendered on the card. The
        /// constant object is registered before the card script.
        /// </summary>
        private void InitializeScripts()
        {
            var sb = PooledStringBuilder.Get();
            sb.Append("window.stringToSearchRuleCard= {").
                AddJsProperty("isSubstring", "IsSubstring").Append(',').
                AddJsProperty("startPosition", "StartPosition").Append("};");
            ViewData.AddCustomCardScript("stringToSearchRuleCardConst", sb.GetStringAndRelease());

            ViewData.AddCardScript("stringToSearchRuleCard");
        }
    }
}
