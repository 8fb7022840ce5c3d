using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    [DisplayResource(typeof(SR))]
    [ClassId("DD39DB19-42AE-4D4D-84AE-919D4D716302")]
    public class EntityUnboundStructureChartField : Cmp, IEntityUnboundStructureFieldConfig
    {
        /// <summary>
        /// GetCode returns this to tell chart field configs apart from info field configs, so it
        /// must stay different from EntityUnboundStructureInfoField.CODE.
        /// </summary>
        public const string CODE = "StructureChartField";
        /// <summary>
        /// Признак подстолбца
        /// </summary>
        public virtual string NumeratorField { get; set; }
        /// <summary>
        /// Подстолбец - знаменатель (если присутствует, то должен содержаться в том же уровне группировки, что и Field)
        /// Используется в случае если UserDefinedColType равен NumeratorDenominatorColumn
        /// </summary>
        public virtual string DenominatorField { get; set; }
        public string GetCode()
        {
            return CODE;
        }
    }
}
