/*
 * Declares, for an import-status grid, which ImportStatusDto properties each
 * ImportStatusPortletModel property is drawn from. The class adds no state of its own. Its single
 * override builds and returns a dictionary whose keys are lambdas selecting a model property and
 * whose values are arrays of lambdas selecting DTO properties. The generic base class receives
 * this map through the InitDependencyMap override.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using MiroLin.Tech.BL.Dashboards;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Administration.Web.Controllers {
	/// <summary>
	/// The first generic argument is the grid model and the second the DTO, matching the key and
	/// value lambda types of the dictionary below.
	/// </summary>
	public class ImportStatusPortletGridBuilder : BaseCustomCellIndexModel<ImportStatusPortletModel, ImportStatusDto> {

		/// <summary>
		/// Most entries pair a model property with the DTO property of the same name. Model
		/// properties with no same-named DTO property point instead at the DTO properties they
		/// depend on. HandlerController uses ImportedEntityPath, StatusLocalized uses Status, and
		/// each of the three controller columns uses its matching path. ImpUpdCount lists
		/// ImportedCount and UpdatedCount, and ImpUpdRejCount lists those two plus RejectedCount. A
		/// new model column should list every DTO property it reads.
		/// </summary>
		protected override Dictionary<Expression<Func<ImportStatusPortletModel, object>>, Expression<Func<ImportStatusDto, object>>[]>
			InitDependencyMap()
		{
			// Keys are expression objects, which compare by reference, so two lambdas naming the
			// same model property count as different keys. A repeated entry here would not make
			// the collection initializer throw. Looking an entry up with a newly written lambda
			// will not find it by plain dictionary equality. A fresh dictionary and fresh arrays
			// are built on every call.
			return new Dictionary<Expression<Func<ImportStatusPortletModel, object>>, Expression<Func<ImportStatusDto, object>>[]> {
				{ t => t.FileId, new Expression<Func<ImportStatusDto, object>>[] { t => t.FileId } },
				{ t => t.FilePath, new Expression<Func<ImportStatusDto, object>>[] { t => t.FilePath } },
				{ t => t.ImportedEntityPath, new Expression<Func<ImportStatusDto, object>>[] { t => t.ImportedEntityPath } },
				{ t => t.HandlerController, new Expression<Func<ImportStatusDto, object>>[] { t => t.ImportedEntityPath } },
				{ t => t.CreationDateTime, new Expression<Func<ImportStatusDto, object>>[] { t => t.CreationDateTime } },
				{ t => t.ModificationDateTime, new Expression<Func<ImportStatusDto, object>>[] { t => t.ModificationDateTime } },
				{ t => t.ErrorCode, new Expression<Func<ImportStatusDto, object>>[] { t => t.ErrorCode } },
				{ t => t.ErrorMessage, new Expression<Func<ImportStatusDto, object>>[] { t => t.ErrorMessage } },
				{ t => t.ImportedCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.ImportedCount } },
				{ t => t.RejectedCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.RejectedCount } },
				{ t => t.UpdatedCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.UpdatedCount } },
				{ t => t.IgnoredCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.IgnoredCount } },
				{ t => t.ImpUpdCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.ImportedCount, t => t.UpdatedCount } },
				{ t => t.ImpUpdRejCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.ImportedCount, t => t.UpdatedCount, t => t.RejectedCount } },
				{ t => t.Status, new Expression<Func<ImportStatusDto, object>>[] { t => t.Status } },
				{ t => t.StatusLocalized, new Expression<Func<ImportStatusDto, object>>[] { t => t.Status } },
				{ t => t.ImportedBankEntryPath, new Expression<Func<ImportStatusDto, object>>[] { t => t.ImportedBankEntryPath } },
				{ t => t.ImportedBankEntryController, new Expression<Func<ImportStatusDto, object>>[] { t => t.ImportedBankEntryPath } },
				{ t => t.ImportedBankEntry2FilePath, new Expression<Func<ImportStatusDto, object>>[] { t => t.ImportedBankEntry2FilePath } },
				{ t => t.ImportedBankEntryCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.ImportedBankEntryCount } },
				{ t => t.PostedToCashEntryPath, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToCashEntryPath } },
				{ t => t.PostedToCashController, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToCashEntryPath } },
				{ t => t.PostedToCashEntry2FilePath, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToCashEntry2FilePath } },
				{ t => t.PostedToCashCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToCashCount } },
				{ t => t.PostedToCashStmntLink2StatePath, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToCashStmntLink2StatePath } },
				{ t => t.PostedToCashRejectedStmntsCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToCashRejectedStmntsCount } },
				{ t => t.PostedToCashIgnoredStmntsCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToCashIgnoredStmntsCount } },
				{ t => t.PostedToCashEntryLink2StatePath, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToCashEntryLink2StatePath } },
				{ t => t.PostedToCashRejectedEntriesCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToCashRejectedEntriesCount } },
				{ t => t.PostedToRecEntryPath, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToRecEntryPath } },
				{ t => t.PostedToRecController, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToRecEntryPath } },
				{ t => t.PostedToRecEntry2FilePath, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToRecEntry2FilePath } },
				{ t => t.PostedToRecCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToRecCount } },
				{ t => t.PostedToRecStmntLink2StatePath, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToRecStmntLink2StatePath } },
				{ t => t.PostedToRecRejectedStmntsCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToRecRejectedStmntsCount } },
				{ t => t.PostedToRecIgnoredStmntsCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToRecIgnoredStmntsCount } },
				{ t => t.PostedToRecEntryLink2StatePath, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToRecEntryLink2StatePath } },
				{ t => t.PostedToRecRejectedEntriesCount, new Expression<Func<ImportStatusDto, object>>[] { t => t.PostedToRecRejectedEntriesCount } },
			};
		}
	}
}
