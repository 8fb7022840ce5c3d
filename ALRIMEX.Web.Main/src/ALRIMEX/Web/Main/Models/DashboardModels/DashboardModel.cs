/*
 * Turns a stored dashboard into an editable model for the dashboard portal and writes the model
 * back as a new or updated dashboard entity. The constructors copy the entity's fields, work out
 * edit and delete flags from the user's rights and profile, and lay portlets out as one list per
 * column. GetDashboard does the reverse: it rebuilds the entity's portlets, parameters, links and
 * groups from those column lists. The save methods resolve the target profile and wrap the rights
 * checks, mapping and repository update in one transaction, then clear the dashboard, menu and
 * task caches.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Web;
using AutoMapper;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;

namespace ALRIMEX.Web.Main.Models.DashboardModels
{
	/// <summary>
	/// model of work for dashboard portal
	/// </summary>
	[ClassId("2C868346-02A6-4877-B911-69FF0C4FECBC")]
	[NonMapped]
	public class DashboardModel : IEntity<long>, IJSONExportImportModel<Dashboard>
	{
		/// <inheritdoc />
		object IEntity.Id
		{
			get => Id;
			// Unboxes the value, so anything other than a boxed long throws InvalidCastException.
			set => Id = (long) value;
		}

		/// <inheritdoc />
		public bool IsTransient(ISessionHelper ses = null)
		{
			return false;
		}

		/// <inheritdoc />
		public void BeforeSaveToDb() { }

		/// <inheritdoc />
		public Type GetTypeUnproxied()
		{
			return typeof(object);
		}

		/// <inheritdoc />
		public bool IsValid()
		{
			return false;
		}

		/// <inheritdoc />
		public IReadOnlyCollection<IValidationResult> ValidationResults()
		{
			return null;
		}

		/// <summary>
		/// can manage private dashboard
		/// </summary>
		public static bool CanManagePrivateDashboard => IXNEDORHelper.IsRightGranted<DashboardManagementRights, ManagePrivateDashboardRight>();

		/// <summary>
		/// can manage group dashboard
		/// </summary>
		public static bool CanManageGroupDashboard => IXNEDORHelper.IsRightGranted<DashboardManagementRights, ManageGroupDashboardRight>();

		/// <summary>
		/// can manage public dashboard
		/// </summary>
		public static bool CanManagePublicDashboard => IXNEDORHelper.IsRightGranted<DashboardManagementRights, ManagePublicDashboardRight>();


		/// <summary>
		/// gets or sets dashboard name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// gets or sets number of dashboard columns
		/// </summary>
		public int Columns { get; set; }


		/// <summary>
		/// gets or sets whether dashboard page has content id
		/// </summary>
		public bool WithId { get; set; }


		public bool IsDefault { get; set; }


		/// <summary>
		/// A model with no profile reports the enum's zero value.
		/// </summary>
		public UserProfileType ProfileType => Profile?.Type ?? 0;


		public bool IsEditable { get; set; }


		public bool IsDeletable { get; set; }


		public bool IsPredefined { get; set; }

		public string ModuleName { get; set; }

		[JsonIgnore]
		public UserProfile Profile { get; set; }

		public long ProfileId => Profile?.Id ?? 0;

		public string ProfileCode => Profile?.Code ?? "";

		public long ExportedProfileId { get; set; }


		public bool HasWidgetsBar { get; set; }


		public long Id { get; set; }

		public long RefreshTimerValue { get; set; }

		public List<List<PortletModel>> Portlets { get; set; }

		/// <summary>
		/// Computed once per instance from the setting, which is in minutes, and stored as ticks;
		/// for example, a setting of 5 gives 5 × 60 × 10,000,000 = 3,000,000,000 ticks.
		/// </summary>
		public long DefaultRefreshTimerValue { get; }
			= new TimeSpan(0, IocContainer.Get<DefaultValueForDashboardPortletsRefreshSetting>().Value, 0).Ticks;


		public List<WidgetModel> PossibleWidgets { get; set; }


		public List<UserProfile> CurrentUserProfiles { get; set; }


		/// <summary>
		/// Built fresh on each read: a profile's id is kept only when the user holds the management
		/// right for that profile's type, and profiles of any other type are dropped.
		/// </summary>
		public List<long> AvailableUserProfilesIds
		{
			get
			{
				var data = new List<long>();
				if (CurrentUserProfiles == null) return data;

				foreach (var profile in CurrentUserProfiles)
					switch (profile.Type)
					{
						case UserProfileType.Personal:
						{
							if (CanManagePrivateDashboard)
								data.Add(profile.Id);
							break;
						}
						case UserProfileType.Group:
						{
							if (CanManageGroupDashboard)
								data.Add(profile.Id);
							break;
						}
						case UserProfileType.Public:
						{
							if (CanManagePublicDashboard)
								data.Add(profile.Id);
							break;
						}
					}

				return data;
			}
		}

		/// <summary>
		/// Serializes only these eight flags and identifiers, not the columns or portlets.
		/// </summary>
		public string Metadata => MiroLin.BL.Serialization.JSON.SerializeObject(new
		{
			Name, IsDefault, ProfileType, IsEditable, IsDeletable, HasWidgetsBar, IsPredefined, Id
		});

		[JsonIgnore]
		public Dashboard Entity
		{
			// Each read builds a new Dashboard from the model's current state, and the setter
			// ignores assigned values.
			get => GetDashboard();
			set { }
		}

		public object EntityBoxed
		{
			get => Entity;
			set { }
		}
		public DashboardModel()
		{
		}


		public DashboardModel(bool loadPossibleWidgets)
		{
			// Only this constructor seeds RefreshTimerValue from the setting, while the
			// parameterless one leaves it at zero.
			RefreshTimerValue = new TimeSpan(0, IocContainer.Get<DefaultValueForDashboardPortletsRefreshSetting>().Value, 0).Ticks;
			if (loadPossibleWidgets)
				PossibleWidgets = WidgetModel.GetPossibleWidgets
				(widgetType =>
					widgetType == WidgetTypeEnum.Generic || widgetType == WidgetTypeEnum.Generic
				);
		}

		/// <summary>
		/// Copies the entity into the model; userSession is used only to filter grid portlets,
		/// while the edit flags are based on the user taken from the container.
		/// </summary>
		public DashboardModel(IUserSession userSession, Dashboard dashboard, bool loadPortlets, bool loadPossibleWidgets)
		{
			if (dashboard == null)
				throw new ArgumentNullException(nameof(dashboard));

			Profile = dashboard.Profile;
			if (Profile != null) ExportedProfileId = Profile.Id;

			Name = dashboard.Name;
			Id = dashboard.Id;
			Columns = dashboard.Columns;
			HasWidgetsBar = dashboard.HasWidgetsBar;
			IsDefault = dashboard.IsDefault;
			IsPredefined = dashboard.IsPredefined;
			// Both flags start false, so predefined dashboards and dashboards without a profile
			// stay read-only.
			IsEditable = false;
			ModuleName = dashboard.ModuleName;
			IsDeletable = false;
			RefreshTimerValue = dashboard.RefreshTimerValue.Ticks;
			if (dashboard.Profile != null && !dashboard.IsPredefined)
			{
				var currentUser = IocContainer.Get<IUserSession>().CurrentUser?.Entity;
				switch (dashboard.Profile.Type)
				{
					case UserProfileType.Personal:
					{
						// A personal dashboard is editable only when it belongs to the current
						// user's own private profile and the private-management right is granted;
						// a group dashboard follows the same rule for the user's group profile.
						if (dashboard.Profile.Id == currentUser?.PrivateProfile?.Id)
						{
							IsEditable = CanManagePrivateDashboard;
							IsDeletable = CanManagePrivateDashboard;
						}

						break;
					}
					case UserProfileType.Group:
					{
						if (dashboard.Profile.Id == currentUser?.GroupProfile?.Id)
						{
							IsEditable = CanManageGroupDashboard;
							IsDeletable = CanManageGroupDashboard;
						}

						break;
					}
					case UserProfileType.Public:
					{
						// Public dashboards depend on the right alone, with no ownership check.
						IsEditable = CanManagePublicDashboard;
						IsDeletable = CanManagePublicDashboard;
						break;
					}
				}
			}

			Portlets = new List<List<PortletModel>>();
			if (loadPortlets)
			{
				var tasksAllowed = userSession.GetTasksAllowed<ControllerActionMd>().AsReadOnlyCollection();

				// One list per column plus one extra for the widget bar; for example, Columns = 3
				// with a bar gives 4 lists.
				for (var i = 0; i < Columns + (HasWidgetsBar ? 1 : 0); i++) Portlets.Add(new List<PortletModel>());

				// Portlets are added in Position order, so each column list ends up sorted, and
				// Column is 1-based, hence the minus one.
				foreach (var p in dashboard.Portlets.OrderBy(p => p.Position))
				{
					// Non-grid portlets are always kept, while grid portlets are kept only when
					// their referenced task is among the user's allowed tasks.
					if (p.Type != PortletType.Grid || tasksAllowed.IsTaskReferenceAllowed(p.ReferenceTaskId))
					{
						var portlet = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<PortletModel>(p);
						Portlets[p.Column - 1].Add(portlet);
					}
				}
			}

			if (loadPossibleWidgets)
				PossibleWidgets = WidgetModel.GetPossibleWidgets
				(widgetType =>
					widgetType == WidgetTypeEnum.Generic || widgetType == WidgetTypeEnum.Generic
				);
		}

		/// <summary>
		/// Returns the first Widgets-type portlet in column order, or an empty model with an empty
		/// Params list, so callers never get null.
		/// </summary>
		public PortletModel GetWidgetBarModel()
		{
			if (Portlets == null) return new PortletModel {Params = new List<ParamModel>()};
			var widgetPortlets = Portlets.SelectMany(c => c, (c, p) => new {c, p}).Where(t => t.p.Type == PortletType.Widgets).Select(t => t.p).ToList();
			return widgetPortlets.Count > 0 ? widgetPortlets[0] : new PortletModel {Params = new List<ParamModel>()};
		}

		public Dashboard SaveDashboard()
		{
			Dashboard ret = null;
			// ret is assigned inside the transaction callback and returned after DoInTransaction
			// finishes.
			IocContainer.Get<ISessionHelper>().DoInTransaction(() => { ret = SaveDashboardImpl(); });
			return ret;
		}

		public Dashboard SaveImportedDashboard(UserProfile profile = null)
		{
			// Zero ids make SaveDashboardImpl skip its existing-row lookup, so an import always
			// creates a new dashboard; portlet ids are zeroed too, except for portlets whose type
			// value is 255.
			Id = 0;
			foreach (var x in Portlets.Where(x => x != null))
			foreach (var p in x.Where(p => (int) p.Type != 255))
				p.Id = "0";

			if (profile != null) Profile = profile;

			return SaveEditedDashboard();
		}

		public Dashboard SaveEditedDashboard()
		{
			if (Profile != null)
			{
				// A profile with id 0 is only a type marker, so it is replaced by the current
				// user's first profile of that type, and a missing profile falls back to the
				// user's personal profile.
				if (Profile.Id == 0) Profile = IocContainer.Get<IUserSession>().CurrentUser.Entity.GetCurrentUserProfiles().FirstOrDefault(p => p.Type == Profile.Type);
			}
			else Profile = IocContainer.Get<IUserSession>().CurrentUser.Entity.GetCurrentUserProfiles().FirstOrDefault(p => p.Type == UserProfileType.Personal);

			var db = SaveDashboard();
			// After a personal dashboard is saved, only the current user's menu cache is cleared
			// by code; for other types it is cleared without a user code.
			if (Profile.Type == UserProfileType.Personal)
				MenuModel.ClearUserMenusCache(IocContainer.Get<IUserSession>()?.CurrentUser?.Entity?.Code);
			else
				MenuModel.ClearUserMenusCache();

			CacheOfTaskItems.ClearUserTasks();
			return db;
		}

		/// <summary>
		/// Fills the given entity, or a new one, from the model; existing portlets are cleared
		/// first and then rebuilt entirely from the column lists, with Column and Position taken
		/// from the list indices plus one.
		/// </summary>
		public Dashboard GetDashboard(Dashboard dashboard = null)
		{
			dashboard = dashboard ?? new Dashboard();
			dashboard.Portlets?.Clear();
			dashboard.Name = Name;
			dashboard.Columns = Columns;
			dashboard.IsDefault = IsDefault;
			dashboard.IsPredefined = IsPredefined;
			dashboard.HasWidgetsBar = HasWidgetsBar;
			dashboard.Profile = Profile;
			dashboard.ModuleName = ModuleName;
			dashboard.Portlets = dashboard.Portlets ?? new HashSet<Portlet>();
			dashboard.RefreshTimerValue = TimeSpan.FromTicks(RefreshTimerValue);

			var gropups = new Dictionary<int, IList<GroupsModel>>();
			var links = new Dictionary<int, IList<LinkModel>>();
			if (Portlets != null)
				for (var c = 0; c < Portlets.Count; ++c)
				for (var p = 0; p < (Portlets[c]?.Count ?? 0); ++p)
				{
					var m = Portlets[c][p];
					var portlet = new Portlet
					{
						Column = c + 1,
						Position = p + 1,
						IsMimimised = m.IsMinimised,
						Type = m.Type,
						Owner = dashboard
					};
					portlet.Name = m.Name;
					if (m.Params != null)
						foreach (var param in m.Params)
							portlet.Params.Add(new ParameterP
							{
								Name = param.Name,
								Value = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(param.Value ?? "")),
								Owner = portlet
							});

					switch (portlet.Type)
					{
						case PortletType.Grid:
							portlet.ReferenceTaskId = m.TaskId;
							// A grid refresh interval under one minute, including zero, is
							// replaced by the configured default; for example, 30 seconds gives
							// 0.5 minutes and takes the default.
							portlet.RefreshTimerValue =
								TimeSpan.FromTicks(m.RefreshTimerValue).TotalMinutes < 1 ?
									new TimeSpan(0, IocContainer.Get<DefaultValueForDashboardPortletsRefreshSetting>().Value, 0) :
									TimeSpan.FromTicks(m.RefreshTimerValue);

							break;
						case PortletType.ListOfLinks:
							// Links and groups are parked under the key Column × 100 + Position,
							// for example 203 for column 2, position 3, and are attached in the
							// second pass below.
							links.Add(portlet.Column * 100 + portlet.Position, m.Links);
							gropups.Add(portlet.Column * 100 + portlet.Position, m.Groups);
							portlet.IsDefaultGrouping = m.IsDefaultGrouping;
							break;
					}

					dashboard.Portlets.Add(portlet);
				}

			// This second pass runs only over the portlets just added, because the old set was
			// cleared above.
			foreach (var portlet in dashboard.Portlets.Where(p => p.Type == PortletType.ListOfLinks))
			{
				portlet.Links = new HashSet<LinkOfListP>();
				portlet.Groups = new HashSet<PortletGroup>();
				var linkList = links[portlet.Column * 100 + portlet.Position];
				var groups = gropups[portlet.Column * 100 + portlet.Position];
				foreach (var l in linkList)
				{
					var link = new LinkOfListP
					{
						Name = l.Name,
						PositionInList = l.PositionInList,
						ReferenceTaskId = l.TaskId,
						IsModified = l.IsModified,
						IsChecked = l.IsChecked,
						Owner = portlet
					};
					if (l.Params != null)
						foreach (var param in l.Params)
							link.Params.Add(new ParameterL
							{
								Name = param.Name,
								Value = param.Value,
								Owner = link
							});
					else l.Params = new List<ParamModel>();

					portlet.Links.Add(link);
				}

				foreach (var g in groups)
				{
					var group = new PortletGroup
					{
						Name = g.Name,
						PositionInList = g.PositionInList,
						Links = new HashSet<LinkOfListP>(),
						Owner = portlet
					};
					if (g.Links != null)
						foreach (var l in g.Links)
							group.Links.Add(GetLink(l));

					portlet.Groups.Add(group);
				}
			}

			// Used for links inside groups, which, unlike top-level links, get no Owner assigned.
			LinkOfListP GetLink(LinkModel linkModel)
			{
				var link = new LinkOfListP
				{
					Name = linkModel.Name,
					PositionInList = linkModel.PositionInList,
					ReferenceTaskId = linkModel.TaskId,
					IsModified = linkModel.IsModified,
					IsChecked = linkModel.IsChecked
				};
				if (linkModel.Params != null)
					foreach (var param in linkModel.Params)
						link.Params.Add(new ParameterL
						{
							Name = param.Name,
							Value = param.Value,
							Owner = link
						});
				else linkModel.Params = new List<ParamModel>();

				return link;
			}

			return dashboard;
		}

		private Dashboard SaveDashboardImpl()
		{
			var repository = IocContainer.Get<IRepository<Dashboard, long>>();
			var user = IocContainer.Get<IUserSession>().CurrentUser.Entity;
			// An id of -1 is treated the same as 0, meaning a new dashboard.
			if (Id == -1)
				Id = 0;

			Dashboard dashboard = null;
			if (Id != 0)
			{
				dashboard = repository.Queryable.FirstOrDefault(ddb => ddb.Id == Id);
				if (dashboard != null)
				{
					// These checks run only when an existing row is found. The rights and ownership
					// are checked against the stored dashboard's profile, or the model's profile
					// type when the stored row has none.
					if (dashboard.IsPredefined)
						throw new ValidationException(SR.ErrorPredefinedDashEdit);
					switch (dashboard.Profile?.Type ?? ProfileType)
					{
						case UserProfileType.Personal:
						{
							if (!CanManagePrivateDashboard)
								throw new ValidationException(SR.ErrorPrivateDashEditRight);
							if (user.PrivateProfile == null ||
							    dashboard.Profile.Type == UserProfileType.Personal && dashboard.Profile.Id != user.PrivateProfile.Id
							) throw new ValidationException(SR.ErrorPrivateDashEdit);
							break;
						}
						case UserProfileType.Group:
						{
							if (!CanManageGroupDashboard)
								throw new ValidationException(SR.ErrorGroupDashEditRight);
							if (user.GroupProfile == null ||
							    dashboard.Profile.Type == UserProfileType.Group && dashboard.Profile.Id != user.GroupProfile.Id
							) throw new ValidationException(SR.ErrorGroupDashEdit);
							break;
						}
						case UserProfileType.Public:
						{
							if (!CanManagePublicDashboard)
								throw new ValidationException(SR.ErrorPublicDashEditRight);
							break;
						}
					}
				}
			}

			// Forced to false before mapping, so a dashboard saved through this path is never
			// stored as predefined.
			IsPredefined = false;

			// True when the user has no profile of that kind or it is not the model's target
			// profile.
			bool checkProfile(UserProfile p) => p == null || Profile.Id != p.Id;
			// Without a profile, the dashboard goes to the user's private profile and no
			// create-right check runs; a public profile needs only the right.
			if (Profile == null)
			{
				Profile = user.PrivateProfile;
			}
			else
				switch (Profile.Type)
				{
					case UserProfileType.Personal:
					{
						if (!CanManagePrivateDashboard)
							throw new NoFunctionalRightException(SR.ErrorPrivateDashCreateRight);
						if (checkProfile(user.PrivateProfile))
							throw new ValidationException(SR.ErrorPrivateDashCreate);
						break;
					}
					case UserProfileType.Group:
					{
						if (!CanManageGroupDashboard)
							throw new NoFunctionalRightException(SR.ErrorGroupDashCreateRight);
						if (checkProfile(user.GroupProfile))
							throw new ValidationException(SR.ErrorGroupDashCreate);
						break;
					}
					case UserProfileType.Public:
					{
						if (!CanManagePublicDashboard)
							throw new NoFunctionalRightException(SR.ErrorPublicDashCreateRight);
						
						break;
					}
				}

			// Maps onto the loaded row when one was found, otherwise onto a new entity, and Update
			// persists either one.
			dashboard = GetDashboard(dashboard);

			repository.Update(dashboard);
			ClearDashboardHelper();
			return dashboard;
		}

		public static void ClearDashboardHelper()
		{
			var dashboardHelper = IocContainer.Get<IDashboardHelper>();
			try
			{
				dashboardHelper.ClearCache();
			}
			finally
			{
				IocContainer.Release(dashboardHelper);
			}
		}

		/// <inheritdoc />
		void IJSONExportImportModel<Dashboard>.BeforeUpdate() { }

		/// <inheritdoc />
		void IJSONExportImportModel<Dashboard>.AfterUpdate() { }
	}
}
