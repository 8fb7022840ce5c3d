using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.Setup
{
  /// <summary>
  /// Предопределенный фильтр, проверяющий, что значение поля Master.Branch.Code отлично от NULL.
  /// </summary>
  [FilterApplicability(Id = "1")]
  public class FilterAccount2CashNotNullBranch : BasePredefinedFilter<Account2Cash, EntityFilterParameters>
  {
    /// <summary>
    /// Конструктор фильтра.
    /// </summary>
    /// <param name="entityPathSuffix">Строка, присоединяемая к имени полей параметров в конечную точку запроса.
    /// Например, при закреплении фильтра на iDataFilter.Master, в качестве entityPathSuffix следует указать
    /// "Master."</param>
    public FilterAccount2CashNotNullBranch(string entityPathSuffix) : base(entityPathSuffix, null, false)
    {
    }

    /// <summary>
    /// Заполняет фильтр необходимыми параметрами фильтрации.
    /// </summary>
    /// <param name="parametersFilter">Фильтр</param>
    protected override void FillFilter(EntityFilterParameters parametersFilter)
    {
      // The base class supplies the parameters object; a null one is rejected before any field is
      // set.
      if (parametersFilter == null)
      {
        throw new ArgumentNullException("parametersFilter");
      }

      // The bank accounts resource text becomes the filter code.
      parametersFilter.Code = SR.BankAccounts;
      // Keeps only records whose master has a non-null branch code; the long list of flags is
      // passed positionally, so its order must match the AddFilter signature.
      parametersFilter.AddFilter<Account2Cash, long, Account, long>(e => e.Master, 
        d => d.Branch.Code, 
        FilterOperator.NotNull, 
        "");
    }
  }
}
