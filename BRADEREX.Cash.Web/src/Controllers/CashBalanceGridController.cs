/*
 * Provides the cash balance analysis grid, a portlet built on the shared cash grid controller,
 * with filters stored through the filter projection repository. Its only behavior of its own is in
 * spreadsheet export: after the base prepares the workbook, formulas are cleared from every cell
 * of any sheet with at least 260 rows.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Telerik.Web.Spreadsheet;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using MiroLin.Web.Modularity;
using BRADEREX.Cash.Web.Models;
using ALRIMEX.Web.Main.Localization;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Extenders;
using MiroLin.Web.Controllers;
using MiroLin.BL.Localization;
using MiroLin.BL.Direction;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.Balances;

namespace BRADEREX.Cash.Web.Controllers
{
	/// <summary>
	/// Контроллер грида баланса
	/// </summary>
    [DisplayEntityName("BalanceAnalysisGrid", typeof(SR))]
	[ControllerTaskCategory(typeof(PortletCategoryCash), EntityUsage.AllPossible, false, null, "CASH_BALANCE_GRID", 1)]
    public class CashBalanceGridController : BaseCashGridController<CashBalanceQFModel, CashBalanceLedgerModel, CashBalanceGridModel>
	{
		/// <summary>
		/// конструктор
		/// </summary>
		/// <param name="filterControllerHelper">помощник по созданию и управлению контроллером</param>
		/// <param name="filterRepo">репозиторий фильтров</param>
		public CashBalanceGridController(Lazy<IBaseFilterControllerHelper<CashFlow, long, CashGridFilter, CashBalanceQFModel>> filterControllerHelper, Lazy<IEntityProjectionSettingsRepository<CashGridFilter>> filterRepo) : base(filterControllerHelper, filterRepo)
		{
            
		}

        /// <summary>
        /// A null workbook throws before the base runs. The threshold is per sheet: a sheet with
        /// 259 rows keeps all its formulas, while one with 260 rows loses every non-empty formula,
        /// and cells with empty formulas are left as they are. Clearing comes after the base call,
        /// so any formulas the base adds to large sheets are removed too.
        /// </summary>
        protected override void PrepareWorkbookToExport(Workbook workbook, string caption)
        {
            // удаление формул из ячеек документа
            if (workbook == null) throw new ArgumentNullException(nameof(workbook));

            base.PrepareWorkbookToExport(workbook, caption);

            foreach (var sheet in workbook.Sheets)
            {
                if (sheet.Rows.Count >= 260
                   )
                {
                    for (var index = 0; index < sheet.Rows.Count; index++)
                    {
                        var row = sheet.Rows[index];
                        for (var cellIndex = 0; cellIndex < sheet.Rows[index].Cells.Count; cellIndex++)
                        {
                            var cell = row.Cells[cellIndex];
                            if (!string.IsNullOrEmpty(cell.Formula))
                            {
                                cell.Formula = null;
                            }
                        }
                    }

                }
            }

        }
    }
}
