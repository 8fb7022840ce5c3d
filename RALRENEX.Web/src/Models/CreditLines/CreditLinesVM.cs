/*
 * Defines the view model contracts for financing lines. AllOrMultipleSwitch records, for each of
 * four filter dimensions, whether all values apply or only a chosen subset. The generic layers add
 * sets of detail rows for global limits, companies, counterparties and transaction types, and then
 * a payment schedule model. Each layer inherits the one before it, so an implementer of the top
 * layer must supply every member.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using RALRENEX.BL.Setup;
using RALRENEX.Web.Models.Schedule;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlTypes;
using System.Web;

namespace RALRENEX.Web.Models.CreditLines
{
    /// <summary>
    /// The enum is backed by byte with explicit values 0 and 1, so stored or posted numbers map
    /// straight to its members.
    /// </summary>
    public enum AllOrMultipleSwitch : byte
    {
        [Display(Name = "All", ResourceType = typeof(SR))]
        All = 0,

        [Display(Name = "Multiple", ResourceType = typeof(SR))]
        Multiple = 1
    }

    public interface IFinLineVM
    {
        AllOrMultipleSwitch TrnTypesSwitch { get; set; }
        AllOrMultipleSwitch CompaniesSwitch { get; set; }
        AllOrMultipleSwitch CounterpartiesSwitch { get; set; }
        AllOrMultipleSwitch AccountsSwitch { get; set; }
    }

    public interface IFinLineVM<TFinLineDetailVM>: IFinLineVM
        where TFinLineDetailVM : IFinLineDetail
    {
        HashSet<TFinLineDetailVM> GlobalLimits { get; set; }
        HashSet<TFinLineDetailVM> CompanyDetails { get; set; }
        HashSet<TFinLineDetailVM> CounterpartyDetails { get; set; }
        HashSet<TFinLineDetailVM> TrnTypeDetails { get; set; }

    }

    public interface IFinLineVM<TFinLineDetailVM, TScheduleModel>: IFinLineVM<TFinLineDetailVM>, IFinLineVM
        where TFinLineDetailVM : IFinLineDetail
        where TScheduleModel: IBasePaymentScheduleModel
    {
        TScheduleModel ScheduleModel { get; set; }
    }
}
