using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace MiroLin.Tech.BL.RecEngine.Helpers
{
    /// <summary>
    /// Builds filter items and grid settings shared by the A and B statement grids of
    /// reconciliation screens.
    /// </summary>
    public interface IReconciliationSharedStatementHelper<TSharedStatement, TId> where TSharedStatement : class, IEntity<TId>
        where TId : System.IEquatable<TId>
    {
        /// <summary>
        /// AccountExtId filter item
        /// </summary>
        FilterItem GetAccountExtIdFilterItem(GridFilterModel filterModel);

        /// <summary>
        /// CompanyExtId filter item
        /// </summary>
        FilterItem GetCompanyExtIdFilterItem(GridFilterModel filterModel);

        /// <summary>
        /// TransactionDate filter item
        /// </summary>
        FilterItem GetTransactionDateFilterItem(GridFilterModel filterModel);

        /// <summary>
        /// Filter item for the creation timestamp, built from the grid filter model.
        /// </summary>
        FilterItem GetCreateDateTimeFilterItem(GridFilterModel filterModel);

        /// <summary>
        /// Property path of the reconciliation date, used by the date filters.
        /// </summary>
        PropertyPathInfo GetReconciliationDatePPI();

        /// <summary>
        /// ReconciliationDate filter item
        /// </summary>
        FilterItem GetReconciliationDateFilterItem(GridFilterModel filterModel);

        /// <summary>
        /// ReconciliationDateFrom filter item
        /// </summary>
        FilterItem GetReconciliationDateFromFilterItem(GridFilterModel filterModel);

        /// <summary>
        /// AmountTran filter item
        /// </summary>
        void FillEntityFilterAmount(EntityViewParameters guiParams, EntityFilterParameters filterParameters,
            IReadOnlyCollection<string> propNames);

        /// <summary>
        /// Grid A FilterItems configuration
        /// </summary>
        void ReConfigureGridAFilter(GridFilterModel filterModel);
        /// <summary>
        /// Overload that returns the adjusted list of configuration items for grid A instead of
        /// changing the model.
        /// </summary>
        IReadOnlyCollection<ConfigurationFilterItem> ReConfigureGridAFilter(ICollection<ConfigurationFilterItem> baseFilterItems);

        /// <summary>
        /// Grid B FilterItems configuration
        /// </summary>
        void ReConfigureGridBFilter(GridFilterModel filterModel);
        /// <summary>
        /// Overload that returns the adjusted list of configuration items for grid B instead of
        /// changing the model.
        /// </summary>
        IReadOnlyCollection<ConfigurationFilterItem> ReConfigureGridBFilter(ICollection<ConfigurationFilterItem> baseFilterItems);

        /// <summary>
        /// колонки таблицы A для замены
        /// </summary>
        IReadOnlyDictionary<string, string> GetEntityAPropertyPathRules();

        /// <summary>
        /// колонки таблицы B для замены
        /// </summary>
        IReadOnlyDictionary<string, string> GetEntityBPropertyPathRules();

        /// <summary>
        /// Скрыты ли фильтро для грида A
        /// </summary>
        bool IsGridAHidden(IEnumerable<ConfigurationFilterItem> filters);

        /// <summary>
        /// Скрыты ли фильтро для грида В
        /// </summary>
        bool IsGridBHidden(IEnumerable<ConfigurationFilterItem> filters);

    }
}
