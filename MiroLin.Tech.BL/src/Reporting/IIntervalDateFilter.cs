using MiroLin.BL.Localization;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>
    /// Интерфейс фильтра, который можно применить к объекту с выбором интервала дат формулами
    /// </summary>
    public interface IIntervalDateFilter
    {
        /// <summary>
        /// Формула начальной даты
        /// </summary>
        string FromDateFormula { get; set; }

        /// <summary>
        /// Формула конечной даты
        /// </summary>
        string ToDateFormula { get; set; }

        /// <summary>
        /// Начальная дата, получаемая по формуле
        /// </summary>
        DateTime FromDate { get; }

        /// <summary>
        /// Конечнаая дата, получаемая по формуле
        /// </summary>
        DateTime ToDate { get; }
    }
}
