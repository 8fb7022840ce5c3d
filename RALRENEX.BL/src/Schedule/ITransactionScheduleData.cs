using System;

namespace RALRENEX.BL.Schedule
{
    public interface ITransactionScheduleData
    {
        DateTime TheorDate { get; set; }
        DateTime MaturityDate { get; set; }
        decimal AWP { get; set; } // На этот период при постоянной процентной ставке
        decimal Principal { get; set; } // Основной долг
        decimal Initial { get; set; } // Первоначальный основной долг

        decimal Amortization { get; set; } // Сумма по основному долгу
        decimal Interest { get; set; } // Сумма по процентам

        /// <summary>
        /// TheoreticalInterest is the calculated interest for the period, kept apart from Interest,
        /// which is the amount actually scheduled.
        /// </summary>
        decimal TheoreticalInterest { get; set; } // Расчетная сумма % на периоде

        decimal Fees { get; set; } // Сумма по комиссиям

        decimal Taxes { get; set; } // Сумма по налогам

        decimal MaturityAmount { get; set; } // Сумма к погашению

        /// <summary>
        /// CalcRate is TheoreticalInterest divided by AWP, so an AWP of zero leaves it with no
        /// defined value.
        /// </summary>
        decimal CalcRate { get; set; } // Calculated rate as Theoretical Interest / AWP 
                                       // (for experts and diaries who understand this values)

        decimal InterestRate { get; set; }


        bool IsInterest { get; set; } // флаг операции начисления %%

        /// <summary>
        /// A row flagged here holds a manual change to the schedule.
        /// </summary>
        bool IsManuallyChanged { get; set; } // Ручная корректировка графика

        bool IsRegulatedInterest { get; set; } // Нормативное начисление ПС в случае назначения нормативной ПС

        bool IsEarlyRedemption { get; set; }

        bool IsCarryForward { get; set; }

        int GlobalVersion { get; set; }

        int DaysNumber { get; set; }

        DateTime PaymentDate { get; set; }
    }
}
