using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>A detail collection shown under the rows of a view, with the saved view (layout) and filter it opens with.</summary>
    [ClassId("7050CF59-9EB4-4C8A-AA6E-532BD6F58C32")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.NonPersistent, false, 100)]
    [DisplayResource(typeof(SR))]
    public class EntityViewDetailParameter : EntityProjectionSettingParameter, IOrderedEntityViewParameter
    {
        public virtual EntityViewParameters Owner { get; set; }
        public virtual int Order { get; set; }
        public virtual long? LayoutId { get; set; }
        public virtual long? FilterId { get; set; }
        public virtual string DetailHeader { get; set; }
        /// <summary>The page the detail shows on when the view's details are laid out on pages.</summary>
        public virtual DetailPageConfiguration Page { get; set; }
    }
}
