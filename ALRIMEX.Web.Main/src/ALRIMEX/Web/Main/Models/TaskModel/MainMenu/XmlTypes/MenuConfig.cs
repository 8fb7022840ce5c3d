/*
 * XML-serializable types for the menu files: MenuConfig carries the auto-fill flags and an
 * ordering option, and XmlMenuRoot carries the list of Module elements.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    [Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "MenuConfig", Namespace = "sage/NextMenuSchema.xsd")]
    public class MenuConfig
    {
        public Int32 FillFlags { get; set; }

        [XmlIgnore()]
        public AutoFillFlags AutoFillFlags
        {
            get { return (AutoFillFlags)FillFlags; }
            set { FillFlags = (Int32)value; }
        }

        public Boolean OrderCategoryContentByAlphabet { get; set; }

        public MenuConfig()
        {
            // This default applies when no config file exists or the element is absent, since
            // XmlSerializer calls this constructor before reading.
            FillFlags = 15;
        }

        /// <summary>
        /// True unless every bit of flags is set in FillFlags; e.g. with FillFlags 1 and flags 3, 1
        /// &amp; 3 gives 1, not 3, so auto-fill is prevented.
        /// </summary>
        public bool IsAutoFillPrevented(AutoFillFlags flags)
        {
            return !((AutoFillFlags & flags) == flags);
        }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "MenuRoot", Namespace = "sage/NextMenuSchema.xsd")]
    public class XmlMenuRoot
    {
        [System.Xml.Serialization.XmlElement("Module", typeof(XmlSubMenu))]
        public List<XmlSubMenu> Modules { get; set; }

        public XmlMenuRoot()
        {
            Modules = new List<XmlSubMenu>();
        }
    }
}
