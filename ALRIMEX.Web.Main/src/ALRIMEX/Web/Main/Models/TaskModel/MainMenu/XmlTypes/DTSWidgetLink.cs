/*
 * Menu XML action that points to a widget by Name. It is registered for the serializer through the
 * XmlInclude on Action.
 */
using System;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "sage/NextMenuSchema.xsd")]
    public class DTSWidgetLink : Action
    {
        public string Name { get; set; }
    }
}
