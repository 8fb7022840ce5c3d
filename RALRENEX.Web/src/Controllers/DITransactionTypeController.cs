/*
 * Builds, for the transaction type card, an inline JavaScript snippet and registers it with the
 * card script. The snippet puts on window the category-to-subcategory map, the term subcategories,
 * the HTML ids of the bank and interco flow fields, three subcategory codes and three captions.
 * The details hook and the edit hook each run the base setup first and then InitializeScripts, and
 * they differ only in the editable flag. Only the edit path writes window.editableMode = 1. The
 * text is assembled in a pooled StringBuilder, turned into a string and released, and then stored
 * in ViewData.
 */
using System.Text;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models.CardModel;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Transactions;
using ALRIMEX.Web.Main.Controllers.EditController;
using FastEnumUtility;

namespace RALRENEX.Web.Controllers
{
    public class DITransactionTypeController : BaseEditController<DITransactionType, DITransactionTypeVM, int, DITransactionTypeIndexModel,
        ConfiguredCardModel<DITransactionTypeViewModelConfigurator>, BL.Setup.Transaction.DITransactionTypeRights>
    {
        /// <summary>
        /// Resolved on the first read of Helper, which in this class happens only while
        /// InitializeScripts builds the flow-field id selectors.
        /// </summary>
        private readonly System.Lazy<ITransactionControllerHelper> _helper;
        protected ITransactionControllerHelper Helper => _helper.Value;

        /// <summary>
        /// The base receives the edit helper, and the transaction helper is kept only for the
        /// selectors in the script.
        /// </summary>
        public DITransactionTypeController(System.Lazy<IBaseEditControllerHelper<DITransactionType, DITransactionTypeVM, int>> controllerHelper, System.Lazy<ITransactionControllerHelper> helper)
            : base(controllerHelper)
        {
            _helper = helper;
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeScripts(false);
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            InitializeScripts(true);
        }

        /// <summary>
        /// Virtual, so a subclass can change the published script; when the two hooks above call
        /// it, the base details or edit setup has already run.
        /// </summary>
        protected virtual void InitializeScripts(bool editable)
        {
            // One separator variable serves all three lists. It is empty before the first item and
            // a comma after it, so no leading or trailing comma is written.
            string separator = string.Empty;

            // Taken from a pool with a size hint of 512 characters; it has to be handed back
            // through GetStringAndRelease below.
            StringBuilder categories = PooledStringBuilder.Get(512);
            if (editable)
            {
                categories.Append("window.editableMode = 1;");
            }

            categories.Append("window.categories = {");
            // Writes one key per category with its subcategories as an array. For category A with
            // x and y and category B with z, the output is window.categories = { "A" : ["x","y"],
            // "B" : ["z"]};. An empty category gives "A" : [] and an empty map gives {}.
            foreach (var category in DITransactionCategoryHelper.SubCategoriesByCategories)
            {
                categories.Append(separator).Append(" \"").Append(category.Key.ToStringEnum()).Append("\" : [");
                // Cleared so the first subcategory of this category gets no comma, even though the
                // previous category left a comma in separator.
                separator = "";
                foreach (var subcategory in category.Value)
                {
                    categories.Append(separator).Append('"').Append(subcategory.ToStringEnum()).Append('"');
                    separator = ",";
                }
                categories.Append(']');
                // Set after the closing bracket so the next category key is preceded by a comma.
                separator = ",";
            }
            categories.Append("};");

            // Reset because the category loop left a comma behind, which would otherwise open the
            // term list with a stray comma.
            separator = string.Empty;
            categories.Append("window.termSubcats = [");
            foreach (var subcategory in DITransactionCategoryHelper.SubCategoriesByDurability[DITransactionDurability.Term])
            {
                categories.Append(separator).Append('"').Append(subcategory.ToStringEnum()).Append('"');
                separator = ",";
            }
            categories.Append("];");

            // Properties are chained with explicit commas and closed with }; after the last one.
            // The flow entries are element ids that Helper computes from property paths on the
            // entity, so they follow the shape of BankFlows and IntercoFlows.
            categories.Append("window.transactionType = {")
                .AddJsProperty("categoryId", "Entity_Category").Append(',')
                .AddJsProperty("subCategoryId", "Entity_SubCategory").Append(',')
                .AddJsProperty("initialFlowDirection", "Entity_InitialFlow").Append(',')
                .AddJsProperty("maturityFlowDirection", "Entity_MaturityFlow").Append(',')
                .AddJsProperty("intercoFlows", "Entity_HasInterco").Append(',')
                .AddJsProperty("initialFlow", Helper.HtmlIdSelector<DITransactionType>(e => e.BankFlows.Initial.Flw)).Append(',')
                .AddJsProperty("maturityFlow", Helper.HtmlIdSelector<DITransactionType>(e => e.BankFlows.Amortization.Flw)).Append(',')
                .AddJsProperty("initialIntercoCreditFlow", Helper.HtmlIdSelector<DITransactionType>(e => e.IntercoFlows.InitialCredit.Flw)).Append(',')
                .AddJsProperty("initialIntercoDebitFlow", Helper.HtmlIdSelector<DITransactionType>(e => e.IntercoFlows.InitialDebit.Flw)).Append(',')
                .AddJsProperty("maturityIntercoCreditFlow", Helper.HtmlIdSelector<DITransactionType>(e => e.IntercoFlows.AmortizationCredit.Flw)).Append(',')
                .AddJsProperty("maturityIntercoDebitFlow", Helper.HtmlIdSelector<DITransactionType>(e => e.IntercoFlows.AmortizationDebit.Flw)).Append(',')
                .AddJsProperty("bondCredit", DITransactionSubCategory.BondCredit.ToStringEnum()).Append(',')
                .AddJsProperty("discount", DITransactionSubCategory.Discount.ToStringEnum()).Append(',')
                .AddJsProperty("movableLeasing", DITransactionSubCategory.MovableLeasing.ToStringEnum()).Append(',')
                .AddJsProperty("captionFlowCode", BRADEREX.Cash.BL.SR.FlowCode).Append(',')
                .AddJsProperty("captionDescription", BRADEREX.Cash.BL.SR.Description).Append(',')
                .AddJsProperty("captionBudgetCode", BRADEREX.Cash.BL.SR.BudgetCode).Append("};");

            // Produces the finished script and returns the builder to the pool, so categories must
            // not be used after this line.
            var customScript = categories.GetStringAndRelease();

            // The generated snippet is added to ViewData before the diTransactionTypeCard script
            // file.
            JavascriptHelper.AddCustomCardScript(ViewData, "diTransactionTypeCardScript", customScript);
            JavascriptHelper.AddCardScript(ViewData, "diTransactionTypeCard");
        }
    }
}
