/*
 * Edit controller for cash transaction types keyed by int. The details and edit views both call
 * InitializeScripts and differ only in the editable flag. That method builds one client script
 * defining window values for the card and registers it along with the cashTransactionTypeCard
 * script.
 */
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Models.Setup.Transaction;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
	public class CashTransactionTypeController : BaseEditController<CashTransactionType, CashTransactionType, int,
			CashTransactionTypeIndexModel, ConfiguredCardModel<CashTransactionTypeViewModelConfigurator>, CashTransactionTypeRights>
	{
		public CashTransactionTypeController(System.Lazy<IBaseEditControllerHelper<CashTransactionType, CashTransactionType, int>> controllerHelper)
				: base(controllerHelper)
		{
		}

		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			InitializeScripts(editable: false);
		}

		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			InitializeScripts(editable: true);
		}

		/// <param name="editable">Флаг режима редактирования</param>
		protected virtual void InitializeScripts(bool editable)
		{
			// The pooled builder is turned into a string and released once, at the end of the
			// method, so it must not be used after GetStringAndRelease.
			var sb = PooledStringBuilder.Get(512);

			// In edit mode the script begins window.editableMode = 1;window.transactionType =
			// {...};window.categories = {}; while details mode starts directly with
			// window.transactionType.
			if (editable)
			{
				sb.Append("window.editableMode = 1;");
			}

			sb.Append("window.transactionType = {")
					.AddJsProperty("categoryId", "Entity_Category")
					.Append(',')
					.AddJsProperty("subCategoryId", "Entity_SubCategory")
					.Append(',')
					.AddJsProperty("deliveryId", "Entity_Delivery")
					.Append(',')
					.AddJsProperty("hasIntercoId", "Entity_HasInterco")
					.Append(',')
					.AddJsProperty("mirrorType", "Entity_MirrorType_SSL_Id")
					.Append(',')
					.AddJsArray("intercoProps", () =>
					{
						// The lambda appends straight to sb inside the array, separating the four
						// interco field ids with commas and putting none after the last one.
						sb.Append("\"Entity_CreditDevA_Flw_SSL_Id\"").Append(',');
						sb.Append("\"Entity_DebitDevA_Flw_SSL_Id\"").Append(',');
						sb.Append("\"Entity_CreditDevB_Flw_SSL_Id\"").Append(',');
						sb.Append("\"Entity_DebitDevB_Flw_SSL_Id\"");
					})
					.Append(',')
					.AddJsProperty("captionFlowCode", BL.SR.FlowCode)
					.Append(',')
					.AddJsProperty("captionDescription", BL.SR.Description)
					.Append(',')
					.AddJsProperty("captionBudgetCode", BL.SR.BudgetCode)
					.Append("};");

			// Client map from category to allowed subcategories: this version's categories
			// (CashTransactionCategory) have no Internal one that limits its subcategories.
			sb.Append("window.categories = {");
			sb.Append("};");

			JavascriptHelper.AddCustomCardScript(ViewData, "cashTransactionTypeCardScript", sb.GetStringAndRelease());
			JavascriptHelper.AddCardScript(ViewData, "cashTransactionTypeCard");
		}
	}
}
