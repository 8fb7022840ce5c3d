using System;
using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Models.AuditModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
    // отдохните и не обращайте внимания, слишком грязный хак для производительности билда
    // слишком слабая типизация дженериков приводит к тормозам и сложной логике
    // не вижку другого способа избежать множества дженериков в билдере
    public static class StrongTypizationHelper
    {
        /// <summary>
        /// Property exists only for its type, which names one concrete closed grid controller;
        /// reading it always throws InvalidOperationException.
        /// </summary>
        public static BaseGridController<Entity<long>, long, AuditModel<Entity<long>, long>, AllRights>
                BaseGridController => throw new InvalidOperationException();
    }
}
