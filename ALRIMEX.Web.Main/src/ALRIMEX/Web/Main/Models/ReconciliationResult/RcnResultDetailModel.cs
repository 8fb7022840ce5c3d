/*
 * Detail grid model for reconciliation results. It passes every constructor argument unchanged to
 * RcnResultBaseGridModel and adds a settable result item.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.ReconciliationResult
{
    /// <summary>
    /// Модель представления детальных результатов сверки
    /// </summary>
    public class RcnResultDetailModel : RcnResultBaseGridModel
    {
        public RcnResultDetailModel(string entityPathSuffix, bool isFromResCard, BaseModelContext modelContext, Type typeA, Type typeB, Type rcnResultType)
            : base(entityPathSuffix, isFromResCard, modelContext, typeA, typeB, rcnResultType)
        {
        }

        /// <summary>
        /// The constructor does not set this property, so it stays null until a caller assigns it.
        /// </summary>
        public RcnResultGridItem Result { get; set; }
    }
}
