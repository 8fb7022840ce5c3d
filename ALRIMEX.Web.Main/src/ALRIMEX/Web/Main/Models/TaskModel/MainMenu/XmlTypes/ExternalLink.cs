using System;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// Внешняя ссылка
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "sage/NextMenuSchema.xsd")]
    public class ExternalLink : Action
    {
        /// <summary>
        /// Ключ.
        /// Если задан - поиск ссылки в коде, если не задан - url
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Юрл
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Целевой # текущего или новое окно
        /// </summary>
        public UrlTarget? Target { get; set; }
    }
}
