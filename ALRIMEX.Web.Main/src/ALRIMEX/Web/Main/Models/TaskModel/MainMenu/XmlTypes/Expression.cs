using System;
using System.Xml.Serialization;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// Выражение
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "sage/NextMenuSchema.xsd")]
    [XmlInclude(typeof(AndExpression))]
    [XmlInclude(typeof(OrExpression))]
    [XmlInclude(typeof(LiteralExpression))]
    public abstract class Expression
    {
    }
}
