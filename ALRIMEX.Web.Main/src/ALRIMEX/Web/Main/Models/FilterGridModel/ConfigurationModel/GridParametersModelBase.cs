/*
 * Abstract base model that carries a grid's configuration parameters, the saved configurations to
 * choose from, the current user's profiles and route values for the configuration endpoints. The
 * route dictionaries, entity trees and root type lists are marked JsonIgnore, so Newtonsoft.Json
 * leaves them out. Its serialized form therefore holds only the parameters, the available
 * configurations, the profiles and the new-configuration flag. GetCurrentUserDefaultProfile reads
 * CurrentUserProfiles, so that list must be set before the call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Routing;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.TaskModel;
using Newtonsoft.Json;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel
{
    /// <summary>
    /// The constraint means ConfigurationParameters is always an EntityProjectionSettingParameters
    /// or a subtype, so derived models can expose grid-specific parameter types.
    /// </summary>
    public abstract class GridParametersModelBase<TParameters> : IGridParametersModelBase<TParameters> where TParameters : EntityProjectionSettingParameters
    {
        public TParameters ConfigurationParameters { get; set; }

        public IEnumerable<TaskConfigurationItem> AvailableConfigurations { get; set; }

        [JsonIgnore]
        public RouteValueDictionary SaveConfigurationPath { get; set; }
        [JsonIgnore]
        public RouteValueDictionary DeleteConfigurationPath { get; set; }
        [JsonIgnore]
        public RouteValueDictionary GetFilterItemMetaPath { get; set; }
        [JsonIgnore]
        public RouteValueDictionary TreeListDataPath { get; set; }
        [JsonIgnore]
        public RouteValueDictionary TreeListLegendPath { get; set; }

        /// <summary>
        /// Each tree dictionary maps a string key to a list of EntityTreeItem, so the same key can
        /// index all three trees.
        /// </summary>
        [JsonIgnore]
        [CustomJsonIgnore]
        public Dictionary<string, List<EntityTreeItem>> EntityAllTree { get; set; }

        [JsonIgnore]
        [CustomJsonIgnore]
        public Dictionary<string, List<EntityTreeItem>> EntityPropertiesTree { get; set; }

        [JsonIgnore]
        [CustomJsonIgnore]
        public Dictionary<string, List<EntityTreeItem>> EntityCollectionsTree { get; set; }

        [JsonIgnore]
        public IReadOnlyList<EntityTreeRoot> EntityRootTypes { get; set; }

        [JsonIgnore]
        public IReadOnlyList<EntityTreeRoot> EntityExRootTypes { get; set; }

        public IEnumerable<ConfigurationProfileItem> CurrentUserProfiles { get; set; }

        public bool IsNewConfiguration { get; set; }

        public ConfigurationProfileItem GetCurrentUserDefaultProfile()
        { 
            // Returns null when CurrentUserProfiles is null or holds no personal profile. If
            // several are personal, the first in enumeration order wins.
            return CurrentUserProfiles?.FirstOrDefault(x => x.Type == UserProfileType.Personal);
        }
}
}
