using System;
using System.Xml.Serialization;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// OR выражение
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "sage/NextMenuSchema.xsd")]   
    public class OrExpression : Expression
    {
        /// <summary>
        /// Левый операнд
        /// </summary>
        public Expression LeftPart { get; set; }

        /// <summary>
        /// Правый операнд
        /// </summary>
        public Expression RightPart { get; set; }
    }
}
