/*
 * Shows how a user's or a role's security policies grant each declared functional right. Index
 * writes the viewer's client configuration. SecurityViewerTree renders a grid whose data comes
 * from Data_Read, and Excel exports the same rows as a workbook. GetColumns turns the filter into
 * one column per role-and-policy pair and indexes each policy's rights by code. GetData walks the
 * flattened rights tree and emits a node row plus one row per right, with a cell per column and a
 * summary permission. Every action runs GetColumns again, so each request reloads the user or
 * role.
 */
#region usings

#region global
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models.CardModel;
#endregion

using BRADEREX.Administration.Web.Models.SecurityPolicyModels;

#endregion

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	///     FunctionalRightsViewerController
	/// </summary>
	[DisplayResource(typeof(SR))]
	[ControllerTaskCategory(typeof(UserCategory), EntityUsage.AllPossible)]
	[DisplayEntityName("FunctionalRightsViewer", typeof(SR))]
	public class FunctionalRightsViewerController : CustomTaskController, IRightsViewerController
	{
		/// <summary>
		///     Index view.
		/// </summary>
		/// <returns></returns>
		[MenuEntry]
		public ActionResult Index()
		{
			JavascriptHelper.AddCardScript(ViewData, "vue");
			JavascriptHelper.AddCardScript(ViewData, "conditionsPairs");
			JavascriptHelper.AddCardScript(ViewData, "securityViewer");

			// The text opens a JavaScript object literal that the schema helper calls append
			// entries to, so any new hint has to go before the closing "};".
			var builder = PooledStringBuilder.Get(512);
			builder.Append("window.condsPairTmplCls = '").Append("conditions-pair-template").AppendLine("';");
			builder.AppendLine("window.condsPairsConfig = {");

			var schemaHelper = IocContainer.Get<IPolicyControllerHelper<MiroLin.Tech.BL.Condition.EntityCondition,
				MiroLin.Tech.BL.Condition.EntityCondition, int>>();

			schemaHelper.AddApplicabilityHint(builder);
			schemaHelper.AddAvailabilityHint(builder);
			schemaHelper.AddCheckTypeHints<CheckType>(builder);
			schemaHelper.AddAdvancedConditionTypes(builder);

			builder.Append("};");

			JavascriptHelper.AddCustomCardScript(ViewData, "functionalRightsViewer",
				PooledStringBuilder.GetStringAndRelease(builder));

			return View("SecurityViewer", new SecurityViewerModel(GetType(), false));
		}


		/// <summary>
		///     Initializes data and renders a view with security viewer.
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		public ActionResult SecurityViewerTree(int? userId, long? roleId)
		{
			var columns = GetColumns(userId, roleId, out var _, out var __);

			// The grid fetches its rows from this controller's Data_Read with both filters passed
			// on, so GetData resolves the same columns that head the grid.
			var requestParams = new RouteValueDictionary()
			{
                {"controller", MiroLin.Web.Extenders.TypeExtension.UnsuffixControllerName(GetType().Name)},
				{"action", "Data_Read"},
				{"userId", userId},
				{"roleId", roleId}
			};

			var model = new SecurityViewerTreeModel(requestParams, columns);
			return View("SecurityViewerTree", model);
		}


		/// <summary>
		///     Data source loader from HTTP POST.
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		public JsonResult Data_Read(int? userId, long? roleId)
		{
			var data = GetData(userId, roleId);
			// Total is the row count, since every row is returned in one response.
			return Json(new {Data = data, Total = data.Count}, JsonRequestBehavior.AllowGet);
		}


		/// <summary>
		///     Экспорт в Excel.
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		public ActionResult Excel(int? userId, int? roleId)
		{
			// The int? roleId widens to long? here. GetColumns supplies the headers and the user
			// or role code, and GetData loads the policies a second time for the cells.
			var columns = GetColumns(userId, roleId, out var _, out var resultIdentifier);
			var data = GetData(userId, roleId);

			var stream = ExcelImportHelper.ExportFunctionalRightsToExcel(columns, data);
			stream.Seek(0, SeekOrigin.Begin);

			Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
			// If both filters are given, the name says by_user, e.g. user code "ADM01" gives
			// Func_rights_by_user_ADM01.xlsx.
			var fileNameSufix = userId.HasValue ? "by_user" : "by_role";

			return File(stream, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
				"Func_rights_" + fileNameSufix + "_" + resultIdentifier + ".xlsx");
		}


		/// <summary>
		///     Получить столбцы из политик.
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="userPolicies"></param>
		/// <returns></returns>
		private static List<TreeColumn> GetColumns(int? userId, long? roleId, out Dictionary<long, Dictionary<string, FunctionalRightForPolicy>> userPolicies, out string resultIdentifier)
		{
			// Either filter alone is enough; with neither there is nothing to resolve.
			if (!userId.HasValue && !roleId.HasValue)
				throw new ArgumentException("No filter criteria supplied.");

			IEnumerable<MiroLin.Tech.BL.Users.UserRole> userRoles;

			if (userId.HasValue)
			{
				// Roles, their policies and the policies' rights are fetched eagerly in one query;
				// an id with no match makes the [0] index throw.
				var user = IocContainer.Get<MiroLin.BL.IRepository<MiroLin.Tech.BL.Users.User, int>>().Queryable
						.Where(t => t.Id == userId)
						.FetchMany(t => t.UserRoles)
						.ThenFetchMany(t => t.SecurityPolicies)
						.ThenFetchMany(t => t.FunctionalRights)
						.ToList()[0];

				resultIdentifier = user.Code;
				userRoles = user.UserRoles;

				// With both filters only that role of the user remains, so a role the user does
				// not hold gives no columns; the identifier stays the user's code.
				if (roleId.HasValue)
					userRoles = userRoles.Where(t => t.Id == roleId);
			}
			else
			{
				var userRole = IocContainer.Get<MiroLin.BL.IRepository<MiroLin.Tech.BL.Users.UserRole, int>>().Queryable
						.Where(t => t.Id == roleId)
						.FetchMany(t => t.SecurityPolicies)
						.ThenFetchMany(t => t.FunctionalRights)
						.ToList()[0];

				resultIdentifier = userRole.Code;
				userRoles = new List<MiroLin.Tech.BL.Users.UserRole>() { userRole };
			}

			// Columns follow role order, then policy order. A policy held by two roles gets two
			// columns but only one rights dictionary, filled on its first occurrence.
			var columns = new List<TreeColumn>();
			userPolicies = new Dictionary<long, Dictionary<string, FunctionalRightForPolicy>>();

			// Get from all user roles all policies.
			foreach (var userRole in userRoles)
			{
				foreach (var policy in userRole.SecurityPolicies)
				{
					columns.Add(new TreeColumn(userRole.Id, userRole.Code, policy.Id, policy.Code));

					var rightsDictiononary = new Dictionary<string, FunctionalRightForPolicy>();
					if (!userPolicies.ContainsKey(policy.Id))
					{
						userPolicies.Add(policy.Id, rightsDictiononary);

						// Prepare rights for easy getting for policy.
						foreach (var policyRight in policy.Rights)
						{
							// If a policy holds two rights with the same code, the first one is
							// kept.
							if (!rightsDictiononary.ContainsKey(policyRight.Code))
								rightsDictiononary.Add(policyRight.Code, policyRight);
						}
					}
				}
			}

			return columns;
		}


		/// <summary>
		///  Получить данные для дерева.
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		private static List<TreeRow> GetData(int? userId, long? roleId)
		{
			var columns = GetColumns(userId, roleId, out var userPolicies, out var _);

			// Append all functional rights.
			var nodes = IocContainer.Get<IDeclaredFunctionalRightManager>().GetFunctionalRightsTree().Flatten().ToList();
			var rows = new List<TreeRow>(nodes.Count * 5);
			var dummyCell = TreeCell.EMPTY_OBJ;
			// All node rows share this one dictionary of empty cells; only right rows get their
			// own cells.
			var dummyCellsDictionary = columns.ToDictionary(_ => _.Name, _ => dummyCell);
			var generalRightsNodeIds = new List<int>();
			foreach (var node in nodes)
			{
				// Попробуем найти все пути.
				var parentPath = new List<string>();
				// Parent names are collected upward and then reversed, so the path runs from the
				// root down.
				for (var parentMenu = node?.Parent; parentMenu != null; parentMenu = parentMenu.Parent)
					parentPath.Add(parentMenu.NodeName);

				parentPath.Reverse();

				var joinedParentPath = string.Join("_", parentPath);
				// A node "Edit" under "Admin" > "Users" gets parent key "Admin_Users" and own key
				// "Admin_Users_Edit". A root node has an empty parent key, so "_Edit" is trimmed
				// to "Edit" and its parent id is 0.
				var joinedAll = (joinedParentPath + "_" + node.NodeName).TrimStart('_');
				// A child's parent id equals its parent's own id, because the parent's own key is
				// exactly the child's parent key.
				var idParent = joinedParentPath.Length == 0 ? 0 : joinedParentPath.GetHashCode();
				var idSelf = joinedAll.GetHashCode();

				// Once the node's own name is added, a root row has depth 0, and its rights sit
				// one level deeper.
				parentPath.Add(node.NodeName);

				// Добавим ветку.
				rows.Add(new TreeRow()
				{
					Id = idSelf,
					Depth = parentPath.Count - 1,
					ParentId = idParent,
					Path = string.Join("+", parentPath),
					Name = node.NodeName,
					Cells = dummyCellsDictionary
				});

				// Добавим права.
				if (node.Rights != null)
				{
					if (node.IsGeneral)
						generalRightsNodeIds.Add(idSelf);

					// Each right's name is appended to a copy of the node path, joined, then
					// removed, so the copy can be reused for the next right.
					var bonusParentPath = new List<string>(parentPath);
					var declaredRights = node.Rights.GetDeclaredRights();
					var rightsComparer = ((IFunctionalRightsContainerOrdered)node.Rights).GetRightsComparer();
					foreach (var right in declaredRights.OrderBy(x => x, rightsComparer))
					{
						var cells = new Dictionary<string, TreeCell>();
						bonusParentPath.Add(right.Name);
						rows.Add(new TreeRow()
						{
							Id = right.Id.GetHashCode(),
							Depth = parentPath.Count,
							ParentId = idSelf,
							Name = right.Name,
							Path = string.Join("+", bonusParentPath),
							Cells = cells
						});
						bonusParentPath.RemoveAt(bonusParentPath.Count - 1);

						// Top security resolution related to right.
						SecurityPermission? topPermission = null;

						IDictionary<string, IReadOnlyCollection<SecPolCondsPair>> policiesCondsPairs = null;

						foreach (var column in columns)
						{
							// A policy missing from the map, or a right missing from its policy,
							// leaves ownRight null, which counts as no permission for this column.
							userPolicies.TryGetValue(column.PolicyId, out var rights);
							FunctionalRightForPolicy ownRight = null;
							rights?.TryGetValue(right.Id, out ownRight);

							topPermission = SecurityViewerHelper.ExecOverallPermissionStateMachineStep(topPermission, ownRight?.Permission);

							var hasConditions = ownRight != null && ownRight.Conds.Count != 0;
							// The summary conditions map is created only when some column has
							// conditions.
							if (hasConditions && policiesCondsPairs == null)
								policiesCondsPairs = new Dictionary<string, IReadOnlyCollection<SecPolCondsPair>>();

							// It is keyed by policy name, so a policy shown under two roles keeps
							// only its first column's pairs.
							if (hasConditions && !policiesCondsPairs.ContainsKey(column.PolicyName))
								policiesCondsPairs.Add(column.PolicyName, ownRight.GetConditionsPairs());

							// Undefined is shown as an empty cell, the same as a missing right.
							var hasPermission = ownRight != null && ownRight.Permission != SecurityPermission.Undefined;
							cells.Add(
								column.Name,
								new TreeCell(hasPermission ? ownRight.Permission : (SecurityPermission?)null,
								hasConditions ? new Dictionary<string, IReadOnlyCollection<SecPolCondsPair>>() { { column.PolicyName, ownRight.GetConditionsPairs() } } : null));
						}

						// The last row is this right's row, since nothing else is appended while
						// its cells are filled.
						rows.Last().SummaryRight = topPermission;

						// Unless the result is Deny, a right that has conditions in any policy
						// shows its condition pairs instead of a summary permission.
						if (topPermission != SecurityPermission.Deny && policiesCondsPairs != null)
						{
							var backdoorRow = rows.Last();
							backdoorRow.SummaryRight = null;
							backdoorRow.PoliciesCondsPairs = policiesCondsPairs;
						}
					}
				}
			}

			// These are the names of rights denied directly under a general node.
			var generalRightDenyRows = rows.Where(x => generalRightsNodeIds.Contains(x.ParentId) && x.SummaryRight == SecurityPermission.Deny).Select(y => y.Name).ToList();
			if (generalRightDenyRows.Count == 0)
				return rows;

			// Every other row with a matching name that is not already Deny is marked GeneralDeny,
			// including rows whose summary was cleared for conditions. For example, a denied
			// general "Delete" marks every other "Delete" row.
			foreach (var row in rows.Where(x => generalRightDenyRows.Contains(x.Name) && x.SummaryRight != SecurityPermission.Deny))
				row.SummaryRight = SecurityPermission.GeneralDeny;

			return rows;
		}
	}
}
