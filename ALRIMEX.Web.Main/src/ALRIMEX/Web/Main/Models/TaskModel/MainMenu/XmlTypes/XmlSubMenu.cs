using System;
using System.Linq;
using System.Xml.Serialization;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// Описание подменю
    /// </summary>
    [Serializable]
    public class XmlSubMenu
    {
        /// <summary>
        /// Код
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Локализация
        /// </summary>
        [XmlElement(typeof(MenuLocalization))]
        public MenuLocalization MenuLocalization { get; set; }

        /// <summary>
        /// Название класса, которым стиллизуется блок
        /// </summary>
        public string CssClass { get; set; }

        /// <summary>
        /// Всегда раскрыто
        /// </summary>
        public bool AutoShow { get; set; }

        /// <summary>
        /// Скрыто
        /// </summary>
        [XmlAttribute]
        public bool Hidden { get; set; }

        /// <summary>
        /// Действие для подменю (переход на действие)
        /// </summary>
        [XmlElement(Namespace = "sage/NextMenuSchema.xsd")]
        public Action Action { get; set; }

        /// <summary>
        /// Фильтр(видимость)
        /// </summary>
        [XmlElement(Namespace = "sage/NextMenuSchema.xsd")]
        public MenuFilter MenuFilter { get; set; }

        /// <summary>
        /// Пользовательские атрибуты
        /// </summary>
        [XmlElement(typeof(KeyValue), ElementName = "KeyValue")]
        public System.Collections.Generic.List<KeyValue> KeyValues { get; set; }

        /// <summary>
        /// Пользовательские атрибуты
        /// </summary>
        [XmlIgnore]
        public System.Collections.Generic.Dictionary<string, string> AdditionalValues =>
    KeyValues?.ToDictionary(t => t.Key, t => t.Value) ?? new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Коллекция подменю
        /// </summary>
        [XmlElement(typeof(XmlSubMenu), ElementName = "SubMenu")]
        public System.Collections.Generic.List<XmlSubMenu> SubMenus { get; set; }

        /// <summary>
        /// Рангинг, определяющий порядок пунктов меню (от 0 до 255), по умолчанию 100
        /// </summary>
        public byte Order { get; set; } = 100;

        /// <summary>
        /// Default constructor
        /// </summary>
        public XmlSubMenu()
        {
            // Created here so deserialized or new menus never hold a null SubMenus list, so
            // callers can enumerate it without a null check; with no SubMenu elements in the XML
            // the list stays empty.
            SubMenus = new System.Collections.Generic.List<XmlSubMenu>();
        }
    }
}
