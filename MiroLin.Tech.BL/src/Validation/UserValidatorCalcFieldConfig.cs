/*
 * Declares the calculated columns shown for UserValidator. The only column, EntityName, is built
 * in the constructor from the validator's ClassId and is exposed through AllConfigs.
 */
using MiroLin.Tech.BL.CalcFields;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Validation
{
    /// <summary>
    /// Конфигуратор вычисляемых полей
    /// </summary>
    public class UserValidatorCalcFieldConfig : BaseCalcFieldsConfig<UserValidator, long, object>
    {
        /// <summary>
        /// Наименование валидируемого объекта
        /// </summary>
        public IEntityViewColumnConfig EntityName { get; private set; }

        /// <summary>
        /// Filled on the first AllConfigs read and reused afterwards. It relies on EntityName
        /// having been set by the constructor, since a null column would otherwise be captured.
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;
        /// <inheritdoc />
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs =>
            _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> { EntityName });

        /// <summary>
        /// Конструктор
        /// </summary>
        public UserValidatorCalcFieldConfig()
        {
            InitFields();
        }

        /// <summary>
        /// Инициализация полей
        /// </summary>
        private void InitFields()
        {
            // Derives the displayed name of the validated class from ClassId.
            EntityName = new EntityNameCalcCol<UserValidator, long>(e => e.ClassId, nameof(EntityName), true);
        }
    }
}
