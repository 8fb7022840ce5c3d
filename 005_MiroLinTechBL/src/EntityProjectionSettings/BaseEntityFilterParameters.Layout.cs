namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public abstract partial class BaseEntityFilterParameters
    {
        /// <summary>Which view opens with the filter: the one in LayoutId (Specified) or the default view of a level.</summary>
        public virtual DefaultViewType DefaultView { get; set; }

        /// <summary>The view opened with the filter when DefaultView is Specified.</summary>
        public virtual long LayoutId { get; set; }

        public virtual FilterType FilterType { get; set; }
    }
}
