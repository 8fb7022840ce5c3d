/*
 * Supplies grid controllers with operations on saved grid configurations and on batch approval
 * tickets. Saving runs a configuration helper inside a session transaction and turns each outcome
 * into a message string. Loading a view removes children disabled by license and columns lacking
 * functional rights. Several methods resolve default layouts the same way: a personal default
 * falls back to a group default, which falls back to a public default and then to 0. The shorten
 * methods rebuild layout and filter models with only the members copied for JSON, and the XEye
 * batch methods share one loop that sorts each entity into succeeded, not needed or failed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.TaskModel;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	/// <summary>
	/// Adds grid-specific saving, loading and listing on top of BaseFilterControllerHelper, with
	/// its filter parameters fixed to EntityFilterParameters and its model to GridFilterModel.
	/// </summary>
	public class BaseGridControllerHelper<TEntity, TId> : BaseFilterControllerHelper<TEntity, TId, EntityFilterParameters, GridFilterModel>, IBaseGridControllerHelper<TEntity, TId>
		where TEntity : IEntity<TId>
		where TId : IEquatable<TId>
	{
		public BaseGridControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<MiroLin.BL.WindsorTools.IMvcSessionStorage> mvcSessionStorage)
			: base(sessionHelper, mvcSessionStorage)
		{
		}

		/// <summary>
		/// Returns a message rather than throwing. Success gives "Parameters Saved!", and
		/// validation, functional-right and other exceptions are turned into their display text.
		/// afterSaveAct runs inside the transaction, after a successful save and before the saved
		/// id is written back into model.ConfigurationParameters.
		/// </summary>
		public string SaveConfiguration<TParameters, TConfigurationModel, TConfigurationHelper, TFRContainer, TModel>(TConfigurationModel model, TModel indexModel, Action<TParameters> afterSaveAct = null)
			where TParameters : EntityProjectionSettingParameters, new()
			where TConfigurationModel : GridParametersModelBase<TParameters>
			where TConfigurationHelper : BaseConfigurationHelper<TParameters, TConfigurationModel>, new()
			where TFRContainer : FunctionalRightsContainer
			where TModel : BaseReadOnlyModel<TEntity, TId>
		{
			// Checked before the try, so a null model reaches the caller as an exception instead
			// of being turned into a message.
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

			var savedMessage = string.Empty;
			// Resolved outside the transaction because its cache is cleared after the try,
			// whatever the outcome.
			var parametersRepo = IocContainer.Get<IEntityProjectionSettingsRepository<TParameters>>();

			try
			{
				SessionHelper.DoInTransaction(() =>
				{
					var helper = new TConfigurationHelper();

					// Parameters are mapped from the model first. Init then receives them with the
					// entity type and the index model's calculated columns, or null when
					// indexModel is null.
					var taskParameters = helper.MapBaseParameters(model);
					helper.Init(taskParameters, EntityType, indexModel?.GetAllCalcColumnsWithConfig());

					// SaveProjectionParameters fills savedMessage through out. On false, that text
					// becomes the ValidationException message, which leaves the transaction and is
					// read back by the first catch.
					if (helper.SaveProjectionParameters(model, taskParameters, parametersRepo, out savedMessage))
					{
						afterSaveAct?.Invoke(taskParameters);

						// Copies the id assigned on save back into the model, so the cache
						// clearing below and the caller see the id of a newly created
						// configuration.
						model.ConfigurationParameters.Id = taskParameters.Id;
						savedMessage = "Parameters Saved!";
					}
					else
					{
						throw new ValidationException(savedMessage);
					}
				});
			}
			catch (ValidationException e)
			{
				savedMessage = e.GetErrorsMessage();
			}
			catch (NoFunctionalRightException e)
			{
				savedMessage = e.Message;
			}
			catch (Exception e)
			{
				savedMessage = e.GetMessageToDisplay(true);
			}

			// Runs after success and failure alike. It passes whether the configuration is new and
			// its id, which holds a new id only when the save succeeded.
			parametersRepo.ClearProjectionSettingsQueryCache(model.IsNewConfiguration, model.ConfigurationParameters.Id);

			return savedMessage;
		}

		/// <summary>
		/// Loads the saved view and passes it through the global mapper's
		/// EntityViewParameters-to-EntityViewParameters map. It then removes columns, details,
		/// sortings and groupings disabled by license, and columns without functional rights.
		/// </summary>
		public EntityViewParameters LoadTaskSettingsView(string configurationId)
		{
			var configuration =
				LoadTaskSettings<EntityViewParameters>(configurationId);

			configuration = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<EntityViewParameters, EntityViewParameters>(configuration);
			// No saved view under the id: the callers take the predefined one.
			if (configuration == null)
				return null;

			configuration.RemoveChildsDisabledByLicense(e => e.Columns);
			configuration.RemoveChildsDisabledByLicense(e => e.Details);
			configuration.RemoveChildsDisabledByLicense(e => e.Sortings);
			configuration.RemoveChildsDisabledByLicense(e => e.Groupings);

			configuration.RemoveColsWithoutFunctionalRights();

			return configuration;
		}

		/// <summary>
		/// Same load as for views, with no mapping and no removal of children.
		/// </summary>
		public EntityFilterParameters LoadTaskSettingsFilter(string configurationId)
		{
			return LoadTaskSettings<EntityFilterParameters>(configurationId);
		}

		/// <summary>
		/// Resolves a layout id and page size for two grids, A and B, from one filter, reading the
		/// current user's saved views of typeA and typeB separately. Both halves follow the same
		/// steps; only the type, the filter's view type and its specified id differ.
		/// </summary>
		public (long? defViewAId, int? pageSizeA, long? defViewBId, int? pageSizeB) GetMultiGridViewsFromFilter(EntityFilterParameters filter, Type typeA, Type typeB)
		{
			if (filter == null)
			{
				throw new ArgumentNullException("filter");
			}

			var evpStorageA = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();

			var allLayoutsA = evpStorageA
				.GetSettingsForCurrentUser(typeA, SavedConfigSuffix)
				.Select((EntityViewParameters taskParameters) =>
				{
					return new
					{
						ConfigId = taskParameters.Id,
						taskParameters.Code,
						taskParameters.EntityPath,
						ProfileName = taskParameters.Profile != null ? taskParameters.Profile.Code : "Public",
						ProfileType = taskParameters.Profile?.Type ?? UserProfileType.Public,
						IsDefaultLt = taskParameters.IsDefault,
						taskParameters.PageSize
					};
				})
				.ToList();

			// FirstOrDefault takes the first default of each profile type if several exist. In the
			// fallback chain, a personal default falls back to the group default, which falls back
			// to the public default, and then to 0. Example: with no personal default and a group
			// default of id 7, Private gives 7; with no defaults at all, Private, Group and Public
			// all give 0.
			var defaultPublicLayout =
				allLayoutsA.FirstOrDefault(config => config.ProfileType == UserProfileType.Public && config.IsDefaultLt);

			var defaultPublicLayoutId = defaultPublicLayout?.ConfigId ?? 0;

			var defaultGroupLayout =
				allLayoutsA.FirstOrDefault(config => config.ProfileType == UserProfileType.Group && config.IsDefaultLt);

			var defaultGroupLayoutId = defaultGroupLayout?.ConfigId ?? defaultPublicLayoutId;

			var defaultPrivateLayout =
				allLayoutsA.FirstOrDefault(config => config.ProfileType == UserProfileType.Personal && config.IsDefaultLt);

			var defaultPrivateLayoutId = defaultPrivateLayout?.ConfigId ?? defaultGroupLayoutId;

			// Specified takes the layout id stored on the filter, and any other view type gives
			// null.
			long? viewAId = filter.DefaultViewTypeA == DefaultViewType.Specified ? filter.LayAId :
				filter.DefaultViewTypeA == DefaultViewType.Private ? defaultPrivateLayoutId :
				filter.DefaultViewTypeA == DefaultViewType.Group ? defaultGroupLayoutId :
				filter.DefaultViewTypeA == DefaultViewType.Public ? (long?)defaultPublicLayoutId : null;

			// The page size comes from the layout whose id equals the resolved id. When no layout
			// has that id, as for a null id or for the 0 fallback unless some layout has id 0,
			// pageSizeA is null.
			var pageSizeA = allLayoutsA.Find(config => config.ConfigId == viewAId)?.PageSize;

			// Repeats the A steps for typeB with the same repository, filter.DefaultViewTypeB and
			// filter.LayBId.
			var allLayoutsB = evpStorageA
				.GetSettingsForCurrentUser(typeB, SavedConfigSuffix)
				.Select((EntityViewParameters taskParameters) =>
				{
					return new
					{
						ConfigId = taskParameters.Id,
						taskParameters.Code,
						taskParameters.EntityPath,
						ProfileName = taskParameters.Profile != null ? taskParameters.Profile.Code : "Public",
						ProfileType = taskParameters.Profile?.Type ?? UserProfileType.Public,
						IsDefaultLt = taskParameters.IsDefault,
						taskParameters.PageSize
					};
				})
				.ToList();

			var defaultPublicLayoutB =
				allLayoutsB.FirstOrDefault(config => config.ProfileType == UserProfileType.Public && config.IsDefaultLt);

			var defaultPublicLayoutIdB = defaultPublicLayoutB?.ConfigId ?? 0;

			var defaultGroupLayoutB =
				allLayoutsB.FirstOrDefault(config => config.ProfileType == UserProfileType.Group && config.IsDefaultLt);

			var defaultGroupLayoutIdB = defaultGroupLayoutB?.ConfigId ?? defaultPublicLayoutIdB;

			var defaultPrivateLayoutB =
				allLayoutsB.FirstOrDefault(config => config.ProfileType == UserProfileType.Personal && config.IsDefaultLt);

			var defaultPrivateLayoutIdB = defaultPrivateLayoutB?.ConfigId ?? defaultGroupLayoutIdB;

			long? viewBId = filter.DefaultViewTypeB == DefaultViewType.Specified ? filter.LayBId :
				filter.DefaultViewTypeB == DefaultViewType.Private ? defaultPrivateLayoutIdB :
				filter.DefaultViewTypeB == DefaultViewType.Group ? defaultGroupLayoutIdB :
				filter.DefaultViewTypeB == DefaultViewType.Public ? (long?)defaultPublicLayoutIdB : null;

			// Same lookup as for pageSizeA, giving null when no B layout has viewBId.
			int? pageSizeB = allLayoutsB.Find(config => config.ConfigId == viewBId)?.PageSize;

			return (viewAId, pageSizeA, viewBId, pageSizeB);
		}

		/// <summary>
		/// Builds a new model holding only the members assigned below, so any member not listed
		/// keeps its default in the result. Only layoutModel itself is null-checked; its
		/// ConfigurationParameters and its five lists must also be non-null.
		/// </summary>
		public GridLayoutModel ShortenLayoutModelForJson(GridLayoutModel layoutModel)
		{
			if (layoutModel == null)
			{
				throw new ArgumentNullException("layoutModel");
			}

			var result = new GridLayoutModel()
				{
					ConfigurationParameters = new EntityViewParameters(),
					Columns = new List<ColumnListItem>(),
					Groupings = new List<GroupingListItem>(),
					Sortings = new List<SortingListItem>(),
					Details = new List<DetailListItem>(),
					ConditionConfigurations = new List<ConditionConfigurationListItem>()
				};

			result.ConfigurationParameters.AllowFrozenColumns = layoutModel.ConfigurationParameters.AllowFrozenColumns;
			result.ConfigurationParameters.ColumnsWidthBestFit = layoutModel.ConfigurationParameters.ColumnsWidthBestFit;
			result.ConfigurationParameters.OnlyTopRecords = layoutModel.ConfigurationParameters.OnlyTopRecords;
			result.ConfigurationParameters.ForeverScroll = layoutModel.ConfigurationParameters.ForeverScroll;
			result.ConfigurationParameters.PagingDisabled = layoutModel.ConfigurationParameters.PagingDisabled;
			result.ConfigurationParameters.RememberCollapsedGroups = layoutModel.ConfigurationParameters.RememberCollapsedGroups;
			result.ConfigurationParameters.ServerGrouping = layoutModel.ConfigurationParameters.ServerGrouping;
			result.ConfigurationParameters.GridType = layoutModel.ConfigurationParameters.GridType;
			result.ConfigurationParameters.EntitySpecificParameters = layoutModel.ConfigurationParameters.EntitySpecificParameters;

			layoutModel.Columns.ForEach(col =>
			{
				// IsFrozen is kept only when the layout allows frozen columns, so a frozen column
				// in a layout with AllowFrozenColumns false arrives unfrozen. The AdditionalData
				// cast needs the source value to be a Dictionary<string, object> or null,
				// otherwise it throws InvalidCastException.
				var newCol = new ColumnListItem()
				{
					FullName = col.FullName,
					NonHieroglyphName = col.NonHieroglyphName,
					Id = col.Id,
					Aggregate = col.Aggregate,
					PropertyName = col.PropertyName,
					RelationType = col.RelationType,
					SqlTypeName = col.SqlTypeName,
					Type = col.Type,
					SubEntityType = col.SubEntityType,
					IsFromDetail = col.IsFromDetail,
					Modifier = col.Modifier,
					VerticalColumnNum = col.VerticalColumnNum,
					IsMultiRowColumn = col.IsMultiRowColumn,
					IsFrozen = result.ConfigurationParameters.AllowFrozenColumns && col.IsFrozen,
					AggregateFilterId = col.AggregateFilterId,
					Aggregates = col.Aggregates,
					Caption = col.Caption,
					Order = col.Order,
					ColumnFunctionData = col.ColumnFunctionData,
					AdditionalData = (Dictionary<string, object>)col.AdditionalData
				};

				result.Columns.Add(newCol);
			});

			// Groupings keep the input's order and carry their collapsed state. They use the same
			// AdditionalData cast as columns.
			layoutModel.Groupings.ForEach(col =>
			{
				var newCol = new GroupingListItem()
				{
					FullName = col.FullName,
					NonHieroglyphName = col.NonHieroglyphName,
					Id = col.Id,
					SqlTypeName = col.SqlTypeName,
					IsCollapsed = col.IsCollapsed,
					Caption = col.Caption,
					RelationType = col.RelationType,
					Type = col.Type,
					SubEntityType = col.SubEntityType,
					ColumnFunctionData = col.ColumnFunctionData,
					IsFromDetail = col.IsFromDetail,
					PropertyName = col.PropertyName,
					AdditionalData = (Dictionary<string, object>)col.AdditionalData,
					Order = col.Order
				};

				result.Groupings.Add(newCol);
			});

			// Sortings and, further down, condition configurations are rebuilt in ascending Order,
			// while columns, groupings and details keep the input's order. OrderBy is stable, so
			// items with equal Order keep their relative order. ToList is needed because ForEach
			// is a List method.
			layoutModel.Sortings.OrderBy(s => s.Order).ToList().ForEach(col =>
			{
				var newCol = new SortingListItem()
				{
					Id = col.Id,
					Asc = col.Asc,
					Order = col.Order
				};

				result.Sortings.Add(newCol);
			});

			// Details keep the ids of the layout, filter and page they link to.
			layoutModel.Details.ForEach(col =>
			{
				var newCol = new DetailListItem()
				{
					FullName = col.FullName,
					NonHieroglyphName = col.NonHieroglyphName,
					SqlTypeName = col.SqlTypeName,
					Id = col.Id,
					LayoutConfigId = col.LayoutConfigId,
					FilterConfigId = col.FilterConfigId,
					PageId = col.PageId,
					RelationType = col.RelationType,
					Type = col.Type,
					SubEntityType = col.SubEntityType
				};

				result.Details.Add(newCol);
			});

			layoutModel.ConditionConfigurations.OrderBy(s => s.Order).ToList().ForEach(col =>
			{
				var newCol = new ConditionConfigurationListItem
				{
					Id = col.Id,
					ConditionId = col.ConditionId,
					ConditionIsNot = col.ConditionIsNot,
					ConditionIsRow = col.ConditionIsRow,
					Columns = col.Columns,
					Order = col.Order,
					Format = col.Format
				};

				result.ConditionConfigurations.Add(newCol);
			});

			return result;
		}

		/// <summary>
		/// Returns a new model whose Filters list holds the same filter items as the input, with
		/// other GridFilterModel members left at their defaults. filterModel.Filters must be
		/// non-null.
		/// </summary>
		public GridFilterModel ShortenFilterModelForJson(GridFilterModel filterModel)
		{
			if (filterModel == null)
			{
				throw new ArgumentNullException("filterModel");
			}

			var result = new GridFilterModel()
			{
				Filters = new List<ConfigurationFilterItem>()
			};

			filterModel.Filters.ForEach(flt =>
			{
				result.Filters.Add(flt);
			});

			return result;
		}

		/// <summary>
		/// Lists the current user's saved filters as TaskConfigurationItem entries and puts a
		/// predefined entry with id 0 first. Each saved entry's RefTaskId is the layout its default
		/// view points to, resolved with the same personal, group, public fallback as the
		/// multi-grid lookup.
		/// </summary>
		public override IList<TaskConfigurationItem> GetSavedFiltersForList(ControllerContext context, string defaultConfigName, long configId)
		{
			var parametersStorage = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();

			var evpStorage = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();

			// Only the entity path is used, and it is set on every filter entry rather than read
			// per filter.
			GetEntityKeysForSaving(EntityType, out var entityPath, out _);

			var allConfigurations = parametersStorage
				.GetSettingsForCurrentUser(EntityType, SavedConfigSuffix)
				.Select((EntityFilterParameters parameters) =>
				{
					return new
					{
						ConfigId = parameters.Id,
						ConfigName = parameters.Code,
						ConfigEntityPath = entityPath,
						ProfileName = parameters.Profile != null ? parameters.Profile.Code : "Public",
						ProfileType = parameters.Profile?.Type ?? UserProfileType.Public,
						IsDefaultFlt = parameters.IsDefault,
						DefaultView = parameters.DefaultView,
						LayoutId = parameters.LayoutId,
						FilterType = parameters.FilterType,
						FilterInfo = parameters.Filters
					};
				}).ToList();

			var allLayouts = evpStorage
				.GetSettingsForCurrentUser(EntityType, SavedConfigSuffix)
				.Select((EntityViewParameters taskParameters) =>
				{
					return new
					{
						ConfigId = taskParameters.Id,
						taskParameters.Code,
						taskParameters.EntityPath,
						ProfileName = taskParameters.Profile != null ? taskParameters.Profile.Code : "Public",
						ProfileType = taskParameters.Profile?.Type ?? UserProfileType.Public,
						IsDefaultLt = taskParameters.IsDefault
					};
				})
				.ToList();

			var defaultPublicLayout =
				allLayouts.FirstOrDefault(config => config.ProfileType == UserProfileType.Public && config.IsDefaultLt);

			var defaultPublicLayoutId = defaultPublicLayout?.ConfigId ?? 0;

			var defaultGroupLayout =
				allLayouts.FirstOrDefault(config => config.ProfileType == UserProfileType.Group && config.IsDefaultLt);

			var defaultGroupLayoutId = defaultGroupLayout?.ConfigId ?? defaultPublicLayoutId;

			var defaultPrivateLayout =
				allLayouts.FirstOrDefault(config => config.ProfileType == UserProfileType.Personal && config.IsDefaultLt);

			var defaultPrivateLayoutId = defaultPrivateLayout?.ConfigId ?? defaultGroupLayoutId;

			// Specified uses the filter's own LayoutId, and any DefaultView value not listed gives
			// null. Selected marks only the entry whose id equals configId. The ordering puts
			// default filters first, then sorts by name.
			var configurations = allConfigurations
				.Select((configuration) =>
				{
					var taskCfg = new TaskConfigurationItem(context, configuration.ConfigId)
					{
						ConfigurationName = configuration.ConfigName,
						Selected = configId == configuration.ConfigId,
						TaskId = configuration.ConfigId,
						ProfileName = configuration.ProfileName,
						ProfileType = configuration.ProfileType,
						IsDefaultConfig = configuration.IsDefaultFlt,
						FilterType = configuration.FilterType,
						FilterInfo = configuration.FilterInfo.Select((fi) => new TaskConfigurationItem.SimpleFilterInfo(fi.PropertyPath, fi.FilterPropertyValue)),
						RefTaskId = configuration.DefaultView == DefaultViewType.Specified ? configuration.LayoutId :
							configuration.DefaultView == DefaultViewType.Private ? (long?)defaultPrivateLayoutId :
							configuration.DefaultView == DefaultViewType.Group ? (long?)defaultGroupLayoutId :
							configuration.DefaultView == DefaultViewType.Public ? (long?)defaultPublicLayoutId :
							null
					};

					return taskCfg;
				})
				.OrderByDescending(c => c.IsDefaultConfig)
				.ThenBy(c => c.ConfigurationName)
				.ToList();

			// The predefined entry goes to index 0 after sorting and is selected when configId is
			// 0. It is marked default only when no saved public filter is marked default. For
			// example, with one public default saved it is false, and with only a personal default
			// it is true.
			configurations.Insert(0,
				new TaskConfigurationItem(context, 0)
				{
					ConfigurationName = defaultConfigName,
					Selected = configId == 0,
					TaskId = 0,
					ProfileName = "Public",
					ProfileType = UserProfileType.Public,
					IsDefaultConfig = !configurations.Exists((confItem) => confItem.ProfileType == UserProfileType.Public && confItem.IsDefaultConfig),
					RefTaskId = null,
					IsPredefined = true
				});

			// Writes cache statistics to the log under the label "GetAvailableFilters" before
			// returning.
			PrintCacheStatisticsToLog(SessionHelper, "GetAvailableFilters");

			return configurations;
		}

		/// <summary>
		/// "DEFVIEW" is used when no default view name is given. Each predefined layout is inserted
		/// at index 1, pushing the earlier one down, so predefined P1 then P2 give [first saved
		/// entry, P2, P1, rest]. Insert at index 1 needs at least one entry already in layouts.
		/// </summary>
		public IList<TaskConfigurationItem> GetLayoutsForList<TModel>(ControllerContext controllerContext, long layoutId, string defaultViewName = null) where TModel : BaseGridModel
		{
			var layouts = GetSavedConfigurations<EntityViewParameters>(controllerContext, layoutId, defaultViewName ?? "DEFVIEW");

			foreach (var layout in GetPredefinedLayouts<TModel>(controllerContext, layoutId))
			{
				layouts.Insert(1, layout);
			}

			return layouts;
		}

		/// <summary>
		/// Runs the shared batch loop with Accept as the ticket action.
		/// </summary>
		public XEyeBatchResultModel XEyeBatchAccept(IEnumerable<IEntity<TId>> entities, string comment)
		{
			return XEyeBatchProcess((ticketRepo, ticket, user, c) => ticketRepo.Accept(ticket, user, c), entities, comment);
		}

		/// <summary>
		/// Same batch as accept, with Decline as the ticket action. IsDecline is set after the loop
		/// to mark the result.
		/// </summary>
		public XEyeBatchResultModel XEyeBatchDecline(IEnumerable<IEntity<TId>> entities, string comment)
		{
			var result = XEyeBatchProcess((ticketRepo, ticket, user, c) => ticketRepo.Decline(ticket, user, c), entities, comment);
			result.IsDecline = true;
			return result;
		}

		/// <summary>
		/// Applies action to each entity's active ticket. A null returned ticket puts the entity
		/// into NotNeeded, and a ticket puts it into Succeed with the localized caption of its
		/// status. Any exception puts it into Failed with the exception message, and the loop
		/// continues with the next entity.
		/// </summary>
		private static XEyeBatchResultModel XEyeBatchProcess(Func<IXEyeTicketRepository, XEyeTicket, User, string, XEyeTicket> action, IEnumerable<IEntity<TId>> entities, string comment)
		{
			if (entities == null)
			{
				throw new ArgumentNullException("entities");
			}

			// The business entity type derived from TEntity is used both for the result and for
			// every ticket lookup. Tickets are keyed by the entity id as a string.
			var type = typeof(TEntity).GetBusinessEntityTypeFromViewModel();
			var ticketRepo = IocContainer.Get<IXEyeTicketRepository>();
			// This is null when there is no current user, and it is passed to the action as is.
			var user = IocContainer.Get<IUserSession>().CurrentUser?.Entity;
			var result = new XEyeBatchResultModel(type);

			foreach (var entity in entities)
			{
				var item = new XEyeBatchResultItem()
				{
					Id = entity.Id.ToString()
				};

				// Only entities that implement IEntityWithCode get a Code in the result item.
				if (entity is IEntityWithCode entityWithCode)
				{
					item.Code = entityWithCode.Code;
				}

				try
				{
					var ticket = ticketRepo.GetActiveTicket(type, entity.Id.ToString());

					ticket = action(ticketRepo, ticket, user, comment);

					if (ticket == null)
					{
						result.NotNeeded.Add(item);
					}
					else
					{
						item.Message = LocalizationHelper.GetEnumElementCaption(ticket.Status);
						result.Succeed.Add(item);
					}
				}
				catch (Exception ex)
				{
					item.Message = ex.Message;
					result.Failed.Add(item);
				}
			}

			return result;
		}
	}
}
