using MiroLin.Tech.BL.Security;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;

namespace BRADEREX.Administration.Web.Models.SecurityPolicyModels
{
    /// <summary>
    /// Модель для дерева
    /// </summary>
    public class SecurityViewerTreeModel
    {
        /// <summary>
        /// Маршруты получения данных для дерева
        /// </summary>
        public RouteValueDictionary ReadRoutes { get; set; }

        /// <summary>
        /// Столбцы дерева
        /// </summary>
        public IEnumerable<TreeColumn> Columns { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public SecurityViewerTreeModel(
            RouteValueDictionary readRoutes,
            IEnumerable<TreeColumn> columns)
        {
            // Both values are stored as given, and null is not checked here.
            ReadRoutes = readRoutes;
            Columns = columns;
        }
    }
}
