using System;
using System.Xml.Serialization;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
    /// <summary>
    /// Действие (общий класс)
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ActionLink))]
    [XmlInclude(typeof(ExternalLink))]
    [XmlInclude(typeof (DTSWidgetLink))]
    public class Action
    {
    }
}
