/*
 * Loads the dashboards a signed-in user may see, keeps them in two process-wide caches, ranks them
 * for display, checks edit rights, and builds the task tree for the dashboard editor.
 * GetDashboardsForCurrentUser and GetDashboardById read through the caches and fall back to
 * GetDashboardsByWhere, which batches NHibernate queries. Results are stored both by dashboard id
 * and as an id list per user. ClearCache empties both caches, so each list is rebuilt on the next
 * call. GetTasksDropDown walks the user's menu entries by module and hangs entity leaves under
 * category nodes found or created by InsertIntoBestPlaceInTree and TryFindNode.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using System;
using System.Collections.Generic;
using System.Linq;
using TickType = MiroLin.Tech.BL.Tickets.EntityClassId;

namespace ALRIMEX.Web.Main.Models.DashboardModels {
	public class DashboardHelper : IDashboardHelper, IDisposable {
		public const string DEFAULT_MODULE_NAME = "homem";
		public const string DEFAULT_AREA_NAME = "";
		public const string DEFAULT_CONTROLLER_NAME = "home";
		public const string DEFAULT_ACTION_NAME = "index";
		public const string DASHBOARD_ID = "DashboardId";
		/// <summary>
		/// Static, so every instance shares it: dashboards keyed by id. Both caches are guarded by
		/// locking this one object.
		/// </summary>
		private static readonly SimpleCache<long, Dashboard> _dashboardsCash = new SimpleCache<long, Dashboard>(nameof(DashboardJSONHelper) + '#' + nameof(_dashboardsCash), true);
		/// <summary>
		/// Maps a user entity id to the ids of that user's dashboards; the dashboards themselves
		/// are then read from the id cache.
		/// </summary>
		private static readonly SimpleCache<int, List<long>> _dashboardForUserCash = new SimpleCache<int, List<long>>(nameof(DashboardJSONHelper) + '#' + nameof(_dashboardForUserCash), true);

		private Lazy<IRepository<Dashboard, long>> _dashboardRepo;
		private Lazy<IUserSession> _userSession;

		protected IRepository<Dashboard, long> DashboardRepo => _dashboardRepo.Value;
		protected IUserSession UserSession => _userSession.Value;
		/// <summary>
		/// Both dependencies are lazy, so the repository and session are resolved only when
		/// DashboardRepo or UserSession is first read.
		/// </summary>
		public DashboardHelper(Lazy<IRepository<Dashboard, long>> dashboardRepository, Lazy<IUserSession> userSes) {
			_dashboardRepo = dashboardRepository;
			_userSession = userSes;
		}
		#region public methods

		/// <summary>
		/// Only drops the lazy references; the static caches outlive disposal, and DashboardRepo
		/// and UserSession can't be used afterwards.
		/// </summary>
		public void Dispose() {
			_dashboardRepo = null;
			_userSession = null;
		}

		/// <summary>
		/// Both caches are cleared under the same lock the readers take, so a reader never sees one
		/// cleared and the other not.
		/// </summary>
		public void ClearCache() {
			lock (_dashboardsCash) {
				_dashboardsCash.Clear();
				_dashboardForUserCash.Clear();
			}
		}

		/// <summary>
		/// A blank moduleName or the default module name returns all of the user's dashboards; any
		/// other name keeps only dashboards whose ModuleName matches it ignoring case.
		/// </summary>
		public IOrderedEnumerable<Dashboard> GetDashboardsForCurrentUser(string moduleName = null) {
			#region Check current user

			// The user comes from the container, not the injected UserSession; with no signed-in
			// user an empty ordered sequence comes back and nothing is cached.
			var user = IocContainer.Get<IUserSession>().CurrentUser;
			if (user == null)
				return new List<Dashboard>().OrderBy(d => d, new DashboardComparer());

			#endregion

			List<Dashboard> dsbrds;
			lock (_dashboardsCash) {
				// On a hit the list is rebuilt from the id cache; an id whose dashboard is not in
				// that cache is left out.
				if (_dashboardForUserCash.TryGetValue(user.Entity.Id, out var dshbs)) {
					dsbrds = _dashboardsCash.Where(x => dshbs.Contains(x.Key)).Select(x => x.Value).ToList();
				} else {
					// Rights are read only when a user's list is first built, so a change in
					// rights shows only after ClearCache.
					var canViewPublic = IXNEDORHelper.IsRightGranted<DashboardManagementRights, ManagePublicDashboardRight>();
					var canViewGroup = IXNEDORHelper.IsRightGranted<DashboardManagementRights, ManageGroupDashboardRight>();
					var canViewPrivate = IXNEDORHelper.IsRightGranted<DashboardManagementRights, ManagePrivateDashboardRight>();

					// Builds an HQL condition: predefined dashboards always, plus each profile
					// whose right is granted. Example: only the group right granted and group
					// profile 12 gives x.IsPredefined or x.Profile.Id = '12'.
					var whr = PooledStringBuilder.Get(512);
					// A missing right or a null profile adds no condition.
					void addWhere(bool canView, UserProfile profile) {
						if (canView && profile != null) {
							whr.Append(" or x.Profile.Id = '").Append(profile.Id.ToStringInvariant()).Append('\'');
						}
					}
					whr.Append("x.IsPredefined");
					addWhere(canViewPrivate, user.Entity.PrivateProfile);
					addWhere(canViewGroup, user.Entity.GroupProfile);
					addWhere(canViewPublic, user.Entity.PublicProfile);

					dsbrds = GetDashboardsByWhere(whr.GetStringAndRelease()).ToList();
					_dashboardForUserCash.TryAdd(user.Entity.Id, dsbrds.ConvertAll(x => x.Id));
					foreach (var dsbr in dsbrds) {
						// A dashboard already cached under its id is left as it is, while this
						// call still returns the freshly loaded instance.
						if (!_dashboardsCash.ContainsKey(dsbr.Id)) {
							_dashboardsCash.TryAdd(dsbr.Id, dsbr);
						}
					}
				}
			}
			// The default-name check compares moduleName case-sensitively, while the module filter
			// below ignores case.
			if (!string.IsNullOrWhiteSpace(moduleName) && moduleName != DEFAULT_MODULE_NAME.ToLowerInvariant()) {
				dsbrds = dsbrds.Where(x => string.Equals(x.ModuleName, moduleName, StringComparison.InvariantCultureIgnoreCase)).ToList();
			}

			// Higher rank first, as defined in DashboardComparer; OrderBy is deferred, so the sort
			// runs when the caller enumerates.
			return dsbrds.OrderBy(d => d, new DashboardComparer());
		}
		/// <summary>
		/// Reads the cache first, otherwise loads by id and caches the result.
		/// </summary>
		public Dashboard GetDashboardById(long id) {
			lock (_dashboardsCash) {
				if (_dashboardsCash.TryGetValue(id, out var d)) {
					return d;
				}

				// First() throws InvalidOperationException when no dashboard has this id, and
				// nothing is cached then.
				d = GetDashboardsByWhere("x.Id = '" + id.ToStringInvariant() + "'").First();
				_dashboardsCash.TryAdd(d.Id, d);
				return d;
			}
		}

		/// <summary>
		/// The four queries are batched as futures and run in one round trip when dashboards is
		/// enumerated; the later three only fill the portlets, links, groups and params of the same
		/// dashboards in the session, so dashboards comes back with them loaded.
		/// </summary>
		private static IEnumerable<Dashboard> GetDashboardsByWhere(string where) {
			var sessionHelper = IocContainer.Get<ISessionHelper>();
			// where is pasted into all four queries, so it must be valid HQL over the alias x.
			var dashboards = sessionHelper.CreateQuery("from Dashboard x where " + where).SetCacheMode(global::NHibernate.CacheMode.Normal).Future<Dashboard>();
			// Each query fetches one branch of collections, so no single result multiplies
			// portlets by links by groups.
			sessionHelper.CreateQuery("from Dashboard x left join fetch x.Portlets y left join fetch y.Params where " + where).SetCacheMode(global::NHibernate.CacheMode.Normal).Future<Dashboard>();
			sessionHelper.CreateQuery("from Dashboard x left join fetch x.Portlets y left join fetch y.Links z left join fetch z.Params where " + where).SetCacheMode(global::NHibernate.CacheMode.Normal).Future<Dashboard>();
			sessionHelper.CreateQuery("from Dashboard x left join fetch x.Portlets y left join fetch y.Groups z left join fetch z.Links i left join fetch i.Params where " + where).SetCacheMode(global::NHibernate.CacheMode.Normal).Future<Dashboard>();
			return dashboards;
		}

		public DashboardModel CreateDashboardModel(Dashboard dashboard, bool withId, bool loadPortlets) {
			// Uses the injected UserSession; the last constructor argument is always false here.
			return new DashboardModel(UserSession, dashboard, loadPortlets, false) {
				WithId = withId,
			};
		}

		/// <summary>
		/// False when handler is null, no controller instance is obtained, or the controller is not
		/// an IDashboardModelController; true even when the returned model is null.
		/// </summary>
		public static bool TryGetPortletConfigModel(ControllerTypeComponentNamePair handler, string refTaskId, out GridPortletConfigModel gridPortletConfigModel) {
			gridPortletConfigModel = null;
			if (handler == null)
				return false;
			var controller = ControllerTools.GetControllerInstance(handler.ControllerType);
			if (controller == null)
				return false;
			try {
				if (controller is IDashboardModelController c) {
					gridPortletConfigModel = c.GetGridPortletPredefinedConfigModel(refTaskId);
					return true;
				}
			} finally {
				// Once obtained, the controller is released to the container on every path,
				// including when the config call throws.
				IocContainer.Release(controller);
			}
			return false;
		}

		/// <summary>
		/// Reports failure by throwing: null, predefined, a missing right, or a profile other than
		/// the user's own each raise its own error. A public dashboard needs only the right; any
		/// other profile type passes unchecked.
		/// </summary>
		public void CheckDashboardModificationRights(Dashboard dashboard) {
			if (dashboard == null)
				throw new ArgumentNullException(nameof(dashboard));
			if (dashboard.IsPredefined)
				throw new BLException(SR.ErrorPredefinedDashEdit);
			switch (dashboard.Profile.Type) {
				case UserProfileType.Group:
					if (!IXNEDORHelper.IsRightGranted<DashboardManagementRights, ManageGroupDashboardRight>(dashboard))
						throw new NoFunctionalRightException(SR.ErrorGroupDashEditRight);
					// A group dashboard also has to belong to the current user's own group
					// profile, not just to some group (the same profile: the signed-in user's was loaded by an earlier request).
					if (!Equals(IocContainer.Get<IUserSession>().CurrentUser.Entity.GroupProfile, dashboard.Profile))
						throw new BLException(SR.ErrorGroupDashEdit);
					break;
				case UserProfileType.Public:
					if (!IXNEDORHelper.IsRightGranted<DashboardManagementRights, ManagePublicDashboardRight>(dashboard))
						throw new NoFunctionalRightException(SR.ErrorPublicDashEditRight);
					break;
				case UserProfileType.Personal:
					if (!IXNEDORHelper.IsRightGranted<DashboardManagementRights, ManagePrivateDashboardRight>(dashboard))
						throw new NoFunctionalRightException(SR.ErrorPrivateDashEditRight);
					// As for group dashboards, a personal one must be the current user's own
					// private profile.
					if (!Equals(IocContainer.Get<IUserSession>().CurrentUser.Entity.PrivateProfile, dashboard.Profile))
						throw new BLException(SR.ErrorPrivateDashEdit);
					break;
			}
		}
	
		#endregion
		#region fill task tree for dashboard editor

		/// <summary>
		/// Builds one root, a module node per module with menu entries, category nodes under each
		/// module and entity leaves under the categories, then sorts every level by Order.
		/// </summary>
		public static IEnumerable<DropDownTreeData> GetTasksDropDown() {
			var modules = IocContainer.GetAll<MiroLin.Tech.BL.Modularity.IModuleDescriptor>();
			var root = new DropDownTreeData(TickType.Any.Id.ToString(), TickType.Any.Code, 0, DropDownTreeData.TreeItemTypeEnum.Root, new List<DropDownTreeData>());
			var pairs = CacheOfMenuItems.GetUserMenuEntriesByModule();
			foreach (var module in pairs) {
				if (module.Value.Count == 0) continue;
				DashboardModuleInfo located = new DashboardModuleInfo(module.Key);

				// Only entries whose action is an EntityControllerActionMd count; entries without
				// a category are dropped, and of entries with the same localized name only the
				// first is kept.
				var query = (from action in module.Value.Values
							 let myAct = action.SubMenu.ActionMd as EntityControllerActionMd
							 where myAct != null
							 select new {
								 EntityId = ClassesByIdRegistry.GetIdByTypeAsStr(myAct.EntityType),
								 Localization = myAct.Localization.GetLocalizedName("lk:action"),
								 Module = modules.FirstOrDefault(x => myAct.EntityType.Namespace.StartsWith(x.NameSpaceBase, StringComparison.InvariantCulture)),
								 EntityType = myAct.EntityType,
								 Category = EntityCategoryHelper.GetEntityCategory(myAct.EntityType) ?? myAct.TaskControl.Category,
							 })
					.Where(x => x.Category != null)
					.GroupBy(x => x.Localization)
					.Select(g => g.First()); // Remove duplicates

				// Categories are searched only under this module node, so one category can appear
				// under several modules.
				var moduleNode = new DropDownTreeData(TickType.Any.ToString(), located.NameLocalized, 0, DropDownTreeData.TreeItemTypeEnum.Module, new List<DropDownTreeData>());
				root.AddItem(moduleNode);

				var nodes = query.GroupBy(x => x.Category.CategoryCode);
				foreach (var grouping in nodes) {
					// Every item in a group shares the CategoryCode, so the first one's category
					// stands for the group.
					var masterCategory = grouping.First().Category;
					var categoryRoot = InsertIntoBestPlaceInTree(masterCategory, moduleNode);
					// Here data is more specific
					foreach (var e in grouping.OrderBy(x => x.Category.EntityOrder)) {
						// Leaves are added only for entity types that have a controller name.
						if (ControllerTools.GetEntityControllerName(ClassesByIdRegistry.GetTypeById(e.EntityId)) != null) {
							var entityLeaf = new DropDownTreeData(e.EntityId, e.Localization, e.Category.EntityOrder, DropDownTreeData.TreeItemTypeEnum.Entity, null);
							categoryRoot.AddItem(entityLeaf);
						}
					}
				}

			}
			root.OrderByRecursively(x => x.Order);
			return new[] { root };
		}
		/// <summary>
		/// Returns the node that holds the category's entities, adding it and any missing
		/// ancestors. Example: C with parent B and grandparent A, only A in the tree: the first
		/// loop stops at A, the second wraps C in a new B, reaches A, adds B under A and returns C.
		/// </summary>
		static DropDownTreeData InsertIntoBestPlaceInTree(IEntityCategory category, DropDownTreeData masterRoot) {
			var rez = new DropDownTreeData(category.CategoryUID.ToString(), category.Display, 0, DropDownTreeData.TreeItemTypeEnum.Entity, new List<DropDownTreeData>());

			// Simplest case - category is already in the tree
			if (TryFindNode(masterRoot, rez.Id, out var sameLevelNode)) {
				return sameLevelNode;
			}

			// Look up for the category we need to include in
			DropDownTreeData parentNode = null;
			// Finds the nearest ancestor that is already in the tree; parentNode stays null if
			// there is none.
			for (var cat = category.ParentCategory; cat != null; cat = cat.ParentCategory) {
				if (TryFindNode(masterRoot, cat.CategoryUID.ToString(), out parentNode)) {
					break;
				}
			}

			// Create the missing parent chain with rez at bottom
			DropDownTreeData addedBottomNode = rez;
			for (var cat = category.ParentCategory; cat != null; cat = cat.ParentCategory) {
				if (parentNode != null) {
					if (cat.CategoryUID.ToString() == parentNode.Id) {
						parentNode.AddItem(addedBottomNode);
						return rez;
					}
				}
				var currentRootNode = new DropDownTreeData(cat.CategoryUID.ToString(), cat.Display, 0, DropDownTreeData.TreeItemTypeEnum.Entity, new List<DropDownTreeData>());
				currentRootNode.AddItem(addedBottomNode);
				addedBottomNode = currentRootNode;
			}

			// addedBottomNode == root category, masterRoot - root of root
			masterRoot.AddItem(addedBottomNode);
			return rez;
		}

		/// <summary>
		/// Depth-first search of root's descendants, not root itself, returning the first match in
		/// child order; nodes with null items end a branch.
		/// </summary>
		internal static bool TryFindNode(DropDownTreeData root, string requestedId, out DropDownTreeData searchRoot) {
			searchRoot = null;
			if (root.items == null) {
				return false;
			}

			foreach (var item in root.items) {
				if (item.Id == requestedId) {
					searchRoot = item;
					return true;
				}
				if (TryFindNode(item, requestedId, out var r)) {
					searchRoot = r;
					return true;
				}
			}
			return false;
		}
		#endregion

		/// <summary>
		/// yRank - xRank is negative when x ranks higher, so higher ranks sort first. Personal
		/// defaults lead, then group defaults, then other defaults, non-predefined before
		/// predefined each time; non-defaults rank personal 2, group 1, others 0. Example: personal
		/// non-default (2) against public predefined default (4) gives 2, so the public one comes
		/// first.
		/// </summary>
		sealed class DashboardComparer : IComparer<Dashboard> {
			#region Implementation of IComparer<in Dashboard>
			public int Compare(Dashboard x, Dashboard y) {
				int xRank;
				if (x.Profile.Type == UserProfileType.Personal && x.IsDefault && !x.IsPredefined)
					xRank = 9;
				else if (x.Profile.Type == UserProfileType.Personal && x.IsDefault && x.IsPredefined)
					xRank = 8;
				else if (x.Profile.Type == UserProfileType.Group && x.IsDefault && !x.IsPredefined)
					xRank = 7;
				else if (x.Profile.Type == UserProfileType.Group && x.IsDefault && x.IsPredefined)
					xRank = 6;
				else if (x.IsDefault && !x.IsPredefined)
					xRank = 5;
				else if (x.IsDefault && x.IsPredefined)
					xRank = 4;
				else if (x.Profile.Type == UserProfileType.Personal)
					xRank = 2;
				else if (x.Profile.Type == UserProfileType.Group)
					xRank = 1;
				else
					xRank = 0;
				int yRank;
				if (y.Profile.Type == UserProfileType.Personal && y.IsDefault && !y.IsPredefined)
					yRank = 9;
				else if (y.Profile.Type == UserProfileType.Personal && y.IsDefault && y.IsPredefined)
					yRank = 8;
				else if (y.Profile.Type == UserProfileType.Group && y.IsDefault && !y.IsPredefined)
					yRank = 7;
				else if (y.Profile.Type == UserProfileType.Group && y.IsDefault && y.IsPredefined)
					yRank = 6;
				else if (y.IsDefault && !y.IsPredefined)
					yRank = 5;
				else if (y.IsDefault && y.IsPredefined)
					yRank = 4;
				else if (y.Profile.Type == UserProfileType.Personal)
					yRank = 2;
				else if (y.Profile.Type == UserProfileType.Group)
					yRank = 1;
				else
					yRank = 0;
				return yRank - xRank;
			}
			#endregion
		}
	}
}
