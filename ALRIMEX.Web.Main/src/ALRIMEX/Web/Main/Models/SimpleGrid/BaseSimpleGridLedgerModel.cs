/*
 * Base page model for a grid ledger. Subclasses supply the URLs the page uses to reload and fetch
 * items and to edit or create structures and filters. The model carries the quick-filter model,
 * the grid model, saved structure and filter lists, related links and user actions. IsGridVisible
 * asks the quick filter whether any required filter is empty.
 */
namespace ALRIMEX.Web.Main.Models.SimpleGrid {
    using System.Collections.Generic;

    using MiroLin.Web.Models;
    using ALRIMEX.Web.Main.Models.TaskModel;

    public abstract class BaseSimpleGridLedgerModel {
        public abstract string GetReloadQFUrl();

        public abstract string GetReloadFiltersUrl();
        public abstract string GetReloadUrl();
        public abstract string GetItemsUrl();

        public abstract string GetEditStructureUrl();
        public abstract string GetCreateStructureUrl();
        public abstract string GetEditFilterUrl();
        public abstract string GetCreateFilterUrl();
        public abstract string GetFilterDescriptionUrl();

        public SimpleGridFilterModel QFModel {
            get; set;
        }
        public BaseSimpleGridModel GridModel {
            get; set;
        }
        public IEnumerable<TaskConfigurationItem> StructuresList {
            get; set;
        }
        public IEnumerable<TaskConfigurationItem> FiltersList {
            get; set;
        }
        public IEnumerable<LedgerRelatedLink> RelatedLinks {
            get; set;
        }

        public UserActionsModel UserActionsModel {
            get; set;
        }
        public virtual bool IsGridVisible(out string errorMessage) {
            var hasEmpty = false;
            errorMessage = null;
            // QFModel must be set before this call; the messages are joined with a bare comma and
            // no space.
            if (this.QFModel.HasEmptyRequiredFilter(out var messages)) {
                hasEmpty = true;
                errorMessage = string.Join(",", messages);
            }
            return !hasEmpty;
        }
    }
}
