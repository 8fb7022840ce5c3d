/*
 * A sort entry of an entity view. It is a projection parameter with a nullable sort direction, its
 * owning EntityViewParameters, and an Order value exposed through IOrderedEntityViewParameter.
 */
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    [ClassId("5BAB2C0A-6CB6-4A7D-B780-08F1420E1F32")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.NonPersistent, false, 100)]
    [DisplayResource(typeof(SR))]
    public class EntityViewColumnForSortParameter : EntityProjectionSettingParameter, IOrderedEntityViewParameter
    {
        public virtual bool? OrderDirection { get; set; }

        public virtual EntityViewParameters Owner { get; set; }
        public virtual int Order { get; set; }
    }
}
