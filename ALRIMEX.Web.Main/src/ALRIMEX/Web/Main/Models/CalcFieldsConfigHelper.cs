using System;
using System.Linq;
using MiroLin.Tech.BL.CalcFields;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models
{
    public static class CalcFieldsConfigHelper
    {
        /// <summary>The calculated fields of an entity: those of its first index model; none when it has no index model.</summary>
        public static ICalcFieldsConfig GetConfigByEntityType(Type entityType)
        {
            var indexModel = BaseReadOnlyModelHlp.GetAllImplementationsForType(entityType).FirstOrDefault();
            return indexModel == null ? null : BaseGridModel.Instance(indexModel, "*", null).CalcFieldsCfgFactory;
        }
    }
}
