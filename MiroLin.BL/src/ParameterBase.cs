using System;
namespace MiroLin.BL
{
    /// <summary>
    /// Базовый класс для параметров фильтрации, сортировки и группировки.
    /// </summary>
    public abstract class ParameterBase
    {
        /// <summary>
        /// Параметры пути.
        /// </summary>
        protected ParameterBase(PropertyPathInfo propertyPathInfo)
        {
            // Every derived parameter depends on the path info, so a null path is rejected before
            // any property is copied.
            if (propertyPathInfo is null)
                throw new ArgumentNullException("propertyPathInfo");
            PropertyPathInfo = propertyPathInfo;
            // The values are copied once at construction; later setter changes do not flow back
            // into PropertyPathInfo, and changes to it do not reach these fields.
            EnityType = propertyPathInfo.RootEntityType;
            PropertyPath = propertyPathInfo.PropertyPathFromRoot;
            PropertyEntityType = propertyPathInfo.PropertyEntityType;
            PropertyType = propertyPathInfo.PropertyType;
            AdditionalValue = propertyPathInfo.AdditionalValue;
            UdfRefEntityType = propertyPathInfo.UdfRefEntityType;
        }

        /// <summary>
        /// Тип сущности, по которой производится фильтрация/сортировка.
        /// </summary>
        public Type EnityType { get; set; }

        /// <summary>
        /// Тип конечного свойства сущности, по которой производится фильтрация/сортировка.
        /// </summary>
        public Type PropertyEntityType { get; set; }

        /// <summary>
        /// Путь к свойству сущности, по которой производится фильтрация/сортировка.
        /// </summary>
        public string PropertyPath { get; set; }

        /// <summary>
        /// Информация о пути к свойству.
        /// </summary>
        public PropertyPathInfo PropertyPathInfo { get; }

        /// <summary>
        /// Тип свойства (значения), по которой производится фильтрация/сортировка.
        /// </summary>
        public virtual Type PropertyType { get; set; }
        
        /// <summary>
        /// Дополнительные параметры пути.
        /// </summary>
        public string AdditionalValue { get; set; }

        /// <summary>
        /// Тип справочника. Используется для пользовательских полей с выбором значения из справочника.
        /// </summary>
        public Type UdfRefEntityType { get; set; }

        /// <summary>
        /// Псевдоним колонки для сортировки.
        /// </summary>
        public string OrderAlias { get; set; }
    }
}
