using System;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel.IndirectColumnBuilder
{
    /// <summary>
    /// Builds the cell template for a column that refers to another entity.
    /// </summary>
    public interface IIndirectColumnBuilder
    {
        /// <summary>
        /// Returns markup text for the cell, built from the value, single item link and column
        /// link.
        /// </summary>
        String GenerateColummnTemplate(Type entityType, String value, String oneItemLink, ColumnLink columnLink, BaseModelContext modelContext);
        String Glyphicon { get; }
        String CustomFuncOnAfterDataBound { get; }
    }

    /// <summary> Type for all indirect column builder, use this for IoC Container </summary>
    public interface IIndirectColumnBuilder<TIndirectEntity> : IIndirectColumnBuilder
        where TIndirectEntity : class
    {
        /// <summary>
        /// Entity type handled by this builder; the generic form lets the IoC container resolve
        /// builders by entity type.
        /// </summary>
        Type IndirectEntityType { get; }
    }
}
