using System;
using System.Linq;
using System.Xml.Serialization;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// Действия
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "sage/NextMenuSchema.xsd")]
    public class ActionLink : Action
    {
        /// <summary>
        /// Кодовое имя области, к которой есть доступ
        /// </summary>
        public string Area { get; set; } = "";

        /// <summary>
        /// Кодовое имя контроллера, к которому есть доступ
        /// </summary>
        public string Controller { get; set; }

        /// <summary>
        /// Кодовое имя действия, к которой есть доступ
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Пользовательские параметры для перехода на действие
        /// </summary>
        [XmlElement(typeof(KeyValue), ElementName = "Param")]
        public System.Collections.Generic.List<KeyValue> Params { get; set; }

        /// <summary>
        /// Пользовательские параметры для перехода на действие
        /// </summary>
        [XmlIgnore]
        public System.Collections.Generic.Dictionary<string, string> AdditionalParams =>
            Params?.ToDictionary(t => t.Key, t => t.Value) ?? new System.Collections.Generic.Dictionary<string, string>();
    }
}
