/*
 * Builds a grid column that shows the localized caption of an entity class, read from a property
 * holding that class's Guid id, by wrapping a CalculatedColumnConfig and passing each
 * IEntityViewColumnConfig member through to it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.CalcFields
{
    /// <summary>Column with the display name of the entity class whose class id the property holds.</summary>
    public class EntityNameCalcCol<TEntity, TId> : IEntityViewColumnConfig
    {
        private readonly CalculatedColumnConfig<TEntity, TId, object> _col;

        /// <summary>
        /// The calculation reads the single sub-property value v[0]: only a Guid yields a caption,
        /// resolved through ClassesByIdRegistry, and any other value, null included, gives null.
        /// The header text is looked up in SR.Keys_SR under propertyName.
        /// </summary>
        public EntityNameCalcCol(Expression<Func<TEntity, object>> classId, string propertyName, bool isSortable = false) =>
            _col = CalculatedColumnConfig<TEntity, TId, object>.Create(new[] { SubPropertyConfig<TEntity>.New(classId) },
                (v, d) => v[0] is Guid g ? LocalizationHelper.GetEntityCaption(ClassesByIdRegistry.GetTypeById(g)) : null,
                propertyName, SR.Keys_SR.GetString(propertyName)).SetIsSortable(isSortable);

        public EntityViewColumnParameter Column => _col.Column;
        public CustomCalcColumnViewType CustomCalcColumnViewType => _col.CustomCalcColumnViewType;
        public Action<object, IReadOnlyCollection<object[]>, IDictionary<string, string>> PreFillAction => _col.PreFillAction;
        public Action<ICalcFieldsConfig, EntityViewParameters, EntityViewColumnParameter> ExcelAction => _col.ExcelAction;
        public bool IsSortable => _col.IsSortable;
        public string FilterByColumn => _col.FilterByColumn;
    }
}
