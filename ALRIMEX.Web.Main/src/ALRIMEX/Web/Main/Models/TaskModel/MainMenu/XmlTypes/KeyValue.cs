using System;
using System.Xml.Serialization;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// Ключ-Значение
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "sage/NextMenuSchema.xsd")]
    public class KeyValue
    {
        /// <summary>
        /// Ключ
        /// </summary>
        [XmlAttribute]
        public string Key { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        [XmlAttribute]
        public string Value { get; set; }
    }
}
