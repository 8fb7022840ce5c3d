using System;
using System.Xml.Serialization;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// Операция сравнения для выражения
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "sage/NextMenuSchema.xsd")]    
    public class LiteralExpression : Expression
    {
        /// <summary>
        /// Путь для свойства фильтруемой сущности
        /// </summary>
        public string PropertyPath { get; set; }

        /// <summary>
        /// Оператор сравнения
        /// </summary>
        public string Operator { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        public string Value { get; set; }
    }
}
