/*
 * Edits budget code substitution rules, which are keyed by int, through the base edit controller.
 * The edit and details pages both get the same card scripts through one shared method.
 */
using System;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.BL;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web;
using MiroLin.Web.Extenders;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models;
using MiroLin.Tools;
using System.Web;

namespace BRADEREX.Cash.Web.Controllers
{
    public class BudgetCodeSubstitutionRuleController : BaseEditController
        <BudgetCodeSubstitutionRule, BudgetCodeSubstitutionRule, int, BudgetCodeSubstitutionRuleIndexModel,
        ConfiguredCardModel<BudgetCodeSubstitutionRuleViewModelConfigurator>, BudgetCodeSubstitutionRuleRights>
    {
        public BudgetCodeSubstitutionRuleController(Lazy<IBaseEditControllerHelper<BudgetCodeSubstitutionRule, BudgetCodeSubstitutionRule, int>> controllerHelper) : base(controllerHelper)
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
        /// Builds the window.budgetCodeSubstitutionRuleCard object with isSubstring and
        /// startPosition entries from the IsSubstring and StartPosition names, and registers it
        /// before the card script. The builder is taken from a pool with a 512 character starting
        /// size and is released by GetStringAndRelease as its text is taken.
        /// </summary>
        private void InitializeScripts()
        {
            var script = PooledStringBuilder.Get(512);
            script.Append("window.budgetCodeSubstitutionRuleCard= {")
                .AddJsProperty("isSubstring", "IsSubstring").Append(',')
                .AddJsProperty("startPosition", "StartPosition").Append("};");
            JavascriptHelper.AddCustomCardScript(ViewData, "budgetCodeSubstitutionRuleCardCardConst", script.GetStringAndRelease());
            JavascriptHelper.AddCardScript(ViewData, "budgetCodeSubstitutionRuleCard");
        }
    }
}
