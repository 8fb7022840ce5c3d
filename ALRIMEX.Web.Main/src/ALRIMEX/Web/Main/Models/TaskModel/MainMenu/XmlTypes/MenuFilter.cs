using System;
using System.Xml.Serialization;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// Фильтр для меню
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "sage/NextMenuSchema.xsd")]
    public class MenuFilter
    {
        /// <summary>
        /// Выражение
        /// </summary>
        public Expression Expression { get; set; }
    }
}
