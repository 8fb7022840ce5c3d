using System;
using System.Linq.Expressions;
using System.ServiceProcess;
using MiroLin.Tech.BL;

namespace ALRIMEX.Web.Main.Models
{
    /// <summary>
    /// Action Button Model
    /// </summary>
    public class ActionButtonModel
    {
        /// <summary>
        /// Gets or sets json data.
        /// </summary>
        public ActionButtonModelJsonData Json { get; set; }

        /// <summary>
        /// Gets or sets OnSuccess event name
        /// </summary>
        public string onSuccess { get; set; }

        /// <summary>
        /// Gets or sets status
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Gets or sets icon
        /// </summary>
        public Func<object, string> icon { get; set; }

        /// <summary>
        /// Gets or sets caption
        /// </summary>
        public Func<object, string> caption { get; set; }

        /// <summary> Шаблон </summary>
        public const string ControlTemplate = "ActionButton";
    }

    /// <summary>
    /// Action Button Model Json data
    /// </summary>
    public class ActionButtonModelJsonData
    {
        /// <summary>
        /// Gets or sets fileSubmitUrl 
        /// </summary>
        public string fileSubmitUrl { get; set; }

        /// <summary>
        /// Gets or sets url
        /// </summary>
        public string url { get; set; }

        /// <summary>
        /// Gets or sets httpMethod
        /// </summary>
        public string httpMethod { get; set; }

        /// <summary>
        /// Gets or sets command
        /// </summary>
        public ServiceControllerStatus command { get; set; }
    }
}
