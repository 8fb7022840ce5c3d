using BRADEREX.Administration.Web.Models.SecurityPolicyModels;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	/// La classe SbyRightsViewerController permette la gestione del security viewer.
	/// </summary>
	[DisplayResource(typeof(SR))]
	[DisplayEntityName(nameof(SR.SByRightsViewer), typeof(SR))]
	[ControllerTaskCategory(typeof(UserCategory), EntityUsage.AllPossible)]
	public class SbyRightsViewerController : CustomTaskController, IRightsViewerController
	{
		[MenuEntry]
		public ActionResult Index()
		{
			JavascriptHelper.AddCardScript(ViewData, "vue");
			JavascriptHelper.AddCardScript(ViewData, "securityViewer");

			return View("SecurityViewer", new SecurityViewerModel(GetType(), true));
		}

		public ActionResult SecurityViewerTree(string sByDefCode, int? userId, long? roleId)
		{
			//  riprede dal database le colonne
			// Only the columns are needed here; the grid then calls Data_Read with the same
			// filters to fill the rows.
			var columns = GetColumns(sByDefCode, userId, roleId, out _, out _, out _);

			var routeData = new System.Web.Routing.RouteValueDictionary
			{
				{"controller", MiroLin.Web.Extenders.TypeExtension.UnsuffixControllerName(GetType().Name)},
				{"action", "Data_Read"},
				{"userId", userId},
				{"roleId", roleId},
				{"sByDefCode", sByDefCode},
			};
			return View("SecurityViewerTree", new SecurityViewerTreeModel(routeData, columns));
		}

		public JsonResult Data_Read(string sByDefCode, int? userId, long? roleId)
		{
			var result = GetData(sByDefCode, userId, roleId);

			return Json(new {Data = result, Total = result.Count}, JsonRequestBehavior.AllowGet);
		}

		public ActionResult Excel(string sByDefCode, int? userId, int? roleId)
		{
			var columns = GetColumns(sByDefCode, userId, roleId, out _, out var resultIdentifier, out _);
			var data = GetData(sByDefCode, userId, roleId);
			var stream = ExcelImportHelper.ExportFunctionalRightsToExcel(columns, data);

			// The export stream is rewound to the start before it is returned, so the whole
			// workbook is sent.
			stream.Seek(0, System.IO.SeekOrigin.Begin);
			Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
			string modeWord = userId.HasValue ? "by_user" : "by_role";
			return File(stream, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
				$"SBy_rights_{modeWord}_{resultIdentifier}.xlsx");
		}

		private static List<TreeColumn> GetColumns(
			string sByDefCode,
			int? userId,
			long? roleId,
			out Dictionary<long, Dictionary<string, ISByDef>> userPolicies,
			out string resultIdentifier,
			out Dictionary<long, SecurityPermission> supervisorRights)
		{
			//  per ogni politica c'è una colonna
			//  e per ogni colonna ci sono eventualmente degli ISByDef da visualizzare (permessi da il paragrafo) -- li ricerco fino alla riga da caricare
			//  predispongo 2 dizionari con le colonne e gli utenti + ciascuno con il proprio dizionario di ISByDef
			if ((!userId.HasValue && !roleId.HasValue) || string.IsNullOrEmpty(sByDefCode))
			{
				//  senza riferimento allo user non è prevedibile nessun risultato leggibile
				throw new ArgumentException("No filter criteria supplied.");
			}

			IEnumerable<UserRole> roles;

			List<TreeColumn> columns;
			if (userId.HasValue)
			{
				//  META-WORKAROUND 2020-02-11: uso EagerFetch perché non c'è caricamento lazy in questo frangente
				var user = IocContainer.Get<IRepository<User, int>>().Queryable
					.Where(t => t.Id == userId)
					.FetchMany(t => t.UserRoles)
					.ThenFetchMany(t => t.SecurityPolicies)
					.ToList().First();
				// This version has no security-by supervisor right: no policy grants one.
				supervisorRights = new Dictionary<long, SecurityPermission>();

				resultIdentifier = user.Code;
				roles = user.UserRoles.AsEnumerable();

				if (roleId.HasValue)
				{
					// With both a user and a role, only that role of the user is shown; a role the
					// user does not have yields no columns.
					roles = roles.Where(t => t.Id == roleId);
				}
			}
			else
			{
				//  META-WORKAROUND 2020-02-11: uso EagerFetch perché non c'è caricamento lazy in questo frangente
				var role = IocContainer.Get<IRepository<UserRole, int>>().Queryable
					.Where(t => t.Id == roleId)
					.FetchMany(t => t.SecurityPolicies)
					.ToList().First();
				supervisorRights = new Dictionary<long, SecurityPermission>();

				resultIdentifier = role.Code;
				roles = new[] {role};
			}

			columns = new List<TreeColumn>();
			userPolicies = new Dictionary<long, Dictionary<string, ISByDef>>();

			// One column is added for each role and policy pair; the column names come from
			// TreeColumn.
			foreach (var role in roles)
			{
				foreach (var policy in role.SecurityPolicies)
				{
					columns.Add(new TreeColumn(role.Id, role.Code, policy.Id, policy.Code));

					var policyDictionary = new Dictionary<string, ISByDef>();
					// The per-policy dictionary is filled only the first time a policy id is seen;
					// a policy shared by several roles still gets one column per role, and all
					// those columns read the same entry.
					if (!userPolicies.ContainsKey(policy.Id))
					{
						userPolicies.Add(policy.Id, policyDictionary);

						//  recupero i permessi legati a sbypolicyname = sByDefCode
						//  per tutte le colonne
						//      cerco il permesso legato a sbypolicyname per l'id superiore o uguale all'id della riga
						//      e se è presente lo aggiungo alla cella della riga
						var defs = policy.SecuritiesBy.FirstOrDefault(t => string.Equals(t.Name, sByDefCode, StringComparison.InvariantCulture));
						if (defs != null)
						{
							foreach (var isByDef in defs.Defs)
							{
								// Keys are the entity id as a string so that rows of any id type
								// can look up their cell with Id.ToString(); a duplicate entity in
								// one def list throws here.
								policyDictionary.Add(isByDef.Ent.Id.ToString(), isByDef);
							}
						}
					}
				}
			}

			return columns;
		}

		private static List<TreeRow> GetData(string sByDefCode, int? userId, long? roleId)
		{
			var columns = GetColumns(sByDefCode, userId, roleId, out var userPolicies, out var resultIdentifier, out var supervisorRights);
			// Throws if sByDefCode is not a known def; the second item of the tuple is the entity
			// type whose records become rows.
			var entType = SecurityManagerEx.GetDefs().First(t => string.Equals(t.Item1, sByDefCode, StringComparison.InvariantCulture));
			var rows = ((IRepository) IocContainer.Get(typeof(IRepository<,>).MakeGenericType(entType.Item2, MappingConvention.GetIdType(entType.Item2)))).GetAll();

			var result = new List<TreeRow>();
			var dummyCell = TreeCell.EMPTY_OBJ;
			var blankCells = columns.ToDictionary(t => t.Name, _ => dummyCell);
			// The root row has no permissions; every column gets the same shared empty cell so the
			// grid has a value under each column name.
			result.Add(new TreeRow {Id = "Root".GetHashCode(), Depth = 0, ParentId = 0, Path = "Root", Name = "Root", Cells = blankCells});

			//  aggiungo riga ulteriore per segnalare i diritti di supervisore
			SecurityPermission? summaryRight = null;
			var supervisorRow = new Dictionary<string, TreeCell>();
			foreach (var column in columns)
			{
				SecurityPermission? right = null;
				if (supervisorRights.TryGetValue(column.PolicyId, out var value))
				{
					right = value;
				}

				supervisorRow.Add(column.Name, new TreeCell(right, null));
				// The supervisor summary folds column by column, starting from null, in column
				// order.
				summaryRight = SecurityViewerHelper.ExecOverallPermissionStateMachineStep(summaryRight, right);
			}

			result.Add(new TreeRow {Id = "IsSupervisor".GetHashCode(), Depth = 1, ParentId = "Root".GetHashCode(), Name = "Is supervisor", Path = "Root+Is supervisor", SummaryRight = summaryRight, Cells = supervisorRow});

			foreach (var row in rows)
			{
				// Rows that do not expose a code cannot be named in the tree and are left out.
				if (!(row is IEntityWithCode typedRow)) continue;
				var cells = new Dictionary<string, TreeCell>();
				// Row ids are hash codes of the entity id, so distinct entities whose ids hash
				// alike would share an id in the tree.
				var treeRow = new TreeRow {Id = typedRow.Id.GetHashCode(), Depth = 1, ParentId = "Root".GetHashCode(), Name = typedRow.Code, Path = "Root+" + typedRow.Code, Cells = cells};

				SecurityPermission? summary = null;
				foreach (var column in columns)
				{
					//  prendo il permesso per questa colonna e questa riga
					userPolicies.TryGetValue(column.PolicyId, out var defs);
					ISByDef def = null;
					defs?.TryGetValue(typedRow.Id.ToString(), out def);

					//  applico il risultato su questa cella la stato generale
					var inputState = summary;
					SecurityPermission? currentState = def == null
						? (SecurityPermission?) null
						: def.Permission;
					// The row summary is folded left to right over the columns, so the column
					// order from GetColumns decides the order of the steps.
					summary = SecurityViewerHelper.ExecOverallPermissionStateMachineStep(inputState, currentState);

					// A permission equal to the enum default is shown as an empty cell, but it
					// still took part in the summary step above.
					var isDefaultCell = def == null || def.Permission == default(SecurityPermission);
					cells.Add(column.Name, new TreeCell(isDefaultCell ? (SecurityPermission?) null : def.Permission, null));
					treeRow.SummaryRight = summary;
				}

				result.Add(treeRow);
			}

			return result;
		}
	}
}
