namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public abstract partial class BaseEntityFilterParameters
    {
        /// <summary>Which view opens with the filter: the one in LayoutId (Specified) or the default view of a level.</summary>
        public virtual DefaultViewType DefaultView { get; set; }

        /// <summary>The view opened with the filter when DefaultView is Specified.</summary>
        public virtual long LayoutId { get; set; }

        public virtual FilterType FilterType { get; set; }

        /// <summary>The views opened with the filter in the A and B grids of a two-grid page, as DefaultView and LayoutId are for one grid.</summary>
        public virtual DefaultViewType DefaultViewTypeA { get; set; }
        public virtual long LayAId { get; set; }
        public virtual DefaultViewType DefaultViewTypeB { get; set; }
        public virtual long LayBId { get; set; }
    }
}
