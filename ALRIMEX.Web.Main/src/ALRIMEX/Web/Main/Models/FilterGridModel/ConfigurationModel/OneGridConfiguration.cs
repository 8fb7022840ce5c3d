/*
 * Holds one grid's paging state, the layouts it can choose from and whether it is hidden, as plain
 * settable properties.
 */
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.TaskModel;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel
{
    public class OneGridConfiguration
    {
        public IEnumerable<TaskConfigurationItem> AvailableLayouts { get; set; }

        public int Page { get; set; }
        public int PageSize { get; set; }

        public bool IsHidden { get; set; }
    }
}
