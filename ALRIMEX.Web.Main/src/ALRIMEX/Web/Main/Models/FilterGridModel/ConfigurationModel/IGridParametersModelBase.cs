/*
 * Declares the contract shared by grid configuration models. It covers the parameters being edited
 * and the saved configurations to pick from. It also holds route values for saving, deleting and
 * fetching filter item metadata, entity trees keyed by string (all members, properties only,
 * collections only), root types, and the current user's profiles with a default.
 */
using System;
using System.Collections.Generic;
using System.Web.Routing;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using ALRIMEX.Web.Main.Models.TaskModel;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel
{
    public interface IGridParametersModelBase<out TParameters>
        where TParameters : EntityProjectionSettingParameters
    {
        /// <summary>
        /// This member is get-only, unlike most members here; a setter would put TParameters in an
        /// input position and break the out variance.
        /// </summary>
        TParameters ConfigurationParameters { get; }
        IEnumerable<TaskConfigurationItem> AvailableConfigurations { get; set; }
        RouteValueDictionary SaveConfigurationPath { get; set; }
        RouteValueDictionary DeleteConfigurationPath { get; set; }
        RouteValueDictionary GetFilterItemMetaPath { get; set; }

        Dictionary<String, List<EntityTreeItem>> EntityAllTree { get; set; }
        Dictionary<String, List<EntityTreeItem>> EntityPropertiesTree { get; set; }

        Dictionary<String, List<EntityTreeItem>> EntityCollectionsTree { get; set; }

        IReadOnlyList<EntityTreeRoot> EntityRootTypes { get; set; }
        IReadOnlyList<EntityTreeRoot> EntityExRootTypes { get; set; }

        IEnumerable<ConfigurationProfileItem> CurrentUserProfiles { get; set; }
        ConfigurationProfileItem GetCurrentUserDefaultProfile();

        Boolean IsNewConfiguration { get; set; }
    }
}
