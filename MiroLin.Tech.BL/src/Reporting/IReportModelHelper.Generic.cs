/*
 * Extends the report helper with parameter and field sets and the master rows; the out modifier
 * lets a helper of derived targets be used as one of base targets.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>
    /// Интерфейс помощника создания отчётов
    /// </summary>
    /// <typeparam name="TTarget"></typeparam>
    public interface IReportModelHelper<out TTarget> : IReportModelHelper
    {
        ISet<IReportParameter> Parameters { get; set; }

        ISet<IReportField> Fields { get; set; }

        IEnumerable<TTarget> GetMasterCollection(); 
    }
}
