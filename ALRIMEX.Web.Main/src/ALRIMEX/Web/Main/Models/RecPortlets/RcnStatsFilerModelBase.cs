/*
 * Base for grid filter models whose filter entity carries accounts, a date filter type and a date
 * range, all kept here as strings. FillFilterEntity parses them into the entity, and
 * SetRegularValues writes the accounts and dates back.
 */
namespace ALRIMEX.Web.Main.Models.RecPortlets {
    using MiroLin.BL;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tools;
    using ALRIMEX.Web.Main.Models.SimpleGrid;

    public abstract class RcnStatsFilerModelBase<TFilter, TAccount, TRcnFilterType, TFRContainer> : SimpleGridFilterModel<TFilter>
        where TFilter : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>, new()
        where TAccount : Entity<long>, IEntityExtender where TRcnFilterType : struct, System.Enum
        where TFRContainer : FunctionalRightsContainer {

        public string AccountIds { get; set; }

        public string DateFilterType { get; set; }

        public string DateFrom { get; set; }

        public string DateTo { get; set; }

        protected override TFilter FillFilterEntity(TFilter dest = null) {
            // When dest is given it is filled in place, so blank inputs leave its existing values
            // untouched and accounts are added to whatever it already holds.
            var filter = dest ?? new TFilter();

            if (!string.IsNullOrWhiteSpace(this.AccountIds)) {
                // Only the whole string is trimmed; for "12,15" two proxies are added, one per id.
                foreach (var id in this.AccountIds.Trim().Split(',')) {
                    filter.Accounts.Add(this.GetEntityProxyById<TAccount, long>(id));
                }
            }
            if (!string.IsNullOrWhiteSpace(this.DateFilterType)) {
                filter.DateFilterType = FastEnumUtility.FastEnum.Parse<TRcnFilterType>(this.DateFilterType);
            }
            if (!string.IsNullOrWhiteSpace(this.DateFrom)) {
                filter.DateFrom = this.DateFrom;
            }
            if (!string.IsNullOrWhiteSpace(this.DateTo)) {
                filter.DateTo = this.DateTo;
            }
            return filter;
        }



        protected override void SetRegularValues<T>(T filter) {
            if (filter == null) {
                throw new System.ArgumentNullException("filter");
            }
            // The cast throws InvalidCastException when T is not TFilter; null dates become empty
            // strings so the model never holds null for them.
            var entity = (TFilter)(object)filter;
            this.AccountIds = this.FromListToStringIds(entity.Accounts.AsReadOnlyCollection());
            this.DateFrom = entity.DateFrom ?? "";
            this.DateTo = entity.DateTo ?? "";
        }
    }
}
