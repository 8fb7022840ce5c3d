namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    using MiroLin.BL;
    using ALRIMEX.Web.Main.Models.FilterGridModel;
    using System;

    public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {
    }
}
