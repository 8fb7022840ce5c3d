using System;
using System.Xml.Serialization;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// Информация о локализации меню
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "sage/NextMenuSchema.xsd")]    
    public class MenuLocalization
    {
        /// <summary>
        /// Коллекция локалей - привязка языка к ключу локализации в ресурсах
        /// </summary>
        [XmlElement(typeof(KeyValue), ElementName = "Locale")]
        public System.Collections.Generic.List<KeyValue> Locales { get; set; }

        /// <summary>
        /// Префикс
        /// </summary>
        [XmlAttribute]
        public string  Resource { get; set; }

        /// <summary>
        /// Суффикс
        /// </summary>
        [XmlAttribute]
        public string ResourceSuffix { get; set; }
    }
}
