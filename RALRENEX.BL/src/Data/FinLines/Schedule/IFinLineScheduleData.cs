/*
 * Exposes a schedule row's dates and amounts without its owner type, so code can read and set them
 * on any FinLineSchedule<T> whatever T is.
 */
using System;

namespace RALRENEX.BL.Data.FinLines.Schedule
{
    public interface IFinLineScheduleData
    {
        DateTime MaturityDate { get; set; }

        decimal OneTimeAmount { get; set; }

        decimal PeriodicAmount { get; set; }

        decimal AuthorizationAmount { get; set; }

        decimal UtilizationAmount { get; set; }

        decimal NonUtilizationAmount { get; set; }

        DateTime PaymentDate { get; set; }
    }
}
