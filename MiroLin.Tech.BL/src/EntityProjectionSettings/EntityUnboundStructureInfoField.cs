/*
 * Component holding a single Field name as the info configuration of a structure field. GetCode
 * returns the fixed CODE, so this configuration kind can be identified through
 * IEntityUnboundStructureFieldConfig.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    [DisplayResource(typeof(SR))]
    [ClassId("20BAEF76-5498-427A-810A-380542906BFA")]
    public class EntityUnboundStructureInfoField : Cmp, IEntityUnboundStructureFieldConfig
    {
        public const string CODE = "InfoField";
        public virtual string Field { get; set; }
        public string GetCode()
        {
            return CODE;
        }
    }
}
