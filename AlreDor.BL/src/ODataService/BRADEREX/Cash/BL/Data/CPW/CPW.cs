/*
 * Byte-backed enums for cash period settings: the date step, date type, view type and rate date
 * option. Each member carries OriginalNameAttribute, which the OData client uses to match it to
 * the service's name. The C# name can therefore change while the attribute text stays what the
 * service sends.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CPW {

    [global::Microsoft.OData.Client.OriginalNameAttribute("CashDateStep")]
    public enum CashDateStep : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Day")]
        Day = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Week")]
        Week = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("TenDays")]
        TenDays = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("TwoWeeks")]
        TwoWeeks = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Month")]
        Month = 4,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Quarter")]
        Quarter = 5,

        [global::Microsoft.OData.Client.OriginalNameAttribute("SixMonths")]
        SixMonths = 6,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Year")]
        Year = 7,
    }

    [global::Microsoft.OData.Client.OriginalNameAttribute("CashDateType")]
    public enum CashDateType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Value")]
        Value = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Transaction")]
        Transaction = 1,
    }

    [global::Microsoft.OData.Client.OriginalNameAttribute("CashViewType")]
    public enum CashViewType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Classic")]
        Classic = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Balance")]
        Balance = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("DayPosition")]
        DayPosition = 2,
    }

    [global::Microsoft.OData.Client.OriginalNameAttribute("RateDateOptions")]
    public enum RateDateOptions : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("LastEntered")]
        LastEntered = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("EndDate")]
        EndDate = 1,
    }
}
