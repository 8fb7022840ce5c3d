using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.DashboardModels;

namespace ALRIMEX.Web.Main.Models
{
    /// <summary>
    /// Модель для главной страницы
    /// </summary>
    public class IndexModel
    {
        /// <summary>
        /// Дашборд
        /// </summary>
        public DashboardModel Dashboard { get; private set; }

        /// <summary>
        /// Дашборды
        /// </summary>
        public List<DashboardModel> Dashboards { get; private set; }

        /// <summary>
        /// Конструктор для главной страницы
        /// </summary>
        /// <param name="id">ид дашборда</param>
        /// <param name="loadDashboards">нужно ли грузить дашборды</param>
        /// <param name="loadPortlets">нужно ли грузить портлеты</param>
        /// <param name="moduleName">имя модуля</param>
        public IndexModel(string id, bool loadDashboards, bool loadPortlets, string moduleName)
        {
            Init(id, loadDashboards, loadPortlets, moduleName);
        }

        private void Init(string id, bool loadDashboards, bool loadPortlets, string moduleName)
        {
            moduleName = moduleName?.ToLowerInvariant();
            var defaultModuleName = "homem".ToLowerInvariant();
            IocContainer.UseObjectOfType<IDashboardHelper>(helper =>
            {
                // Without loadDashboards both Dashboard and Dashboards stay null.
                if (!loadDashboards) return;
                Dashboard = null;
                Dashboards = helper.GetDashboardsForCurrentUser(null).Select(d => helper.CreateDashboardModel(d, true, loadPortlets)).ToList();

                // A non-numeric id is ignored and falls through to the module lookup instead.
                if (!string.IsNullOrEmpty(id) && long.TryParse(id, out long lid))
                {
                    var currentDashboard = helper.GetDashboardById(lid);
                    // An unknown dashboard id leaves Dashboard null and skips the module lookup.
                    if (currentDashboard == null) return;
                    //Если передан id выбранного дашборда загружаем его
                    Dashboard = helper.CreateDashboardModel(currentDashboard, !string.IsNullOrEmpty(id), loadPortlets);
                    return;
                }
                if (string.IsNullOrWhiteSpace(moduleName)) return;

                //Если в seo урле указан модуль, то грузим дашборд модуля        
                Dashboard = moduleName == defaultModuleName ?
                    Dashboards.Find(d => d.ModuleName.ToLowerInvariant() == moduleName) :
                    Dashboards.Find(x => x.ModuleName.ToLowerInvariant() == moduleName);
            });
        }
    }
}
