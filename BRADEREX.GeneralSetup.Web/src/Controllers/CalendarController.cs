/*
 * Edit controller for calendars, storing Calendar entities, editing them through CalendarVM and
 * keyed by int. It is listed in SetupCategoryStp for all entity usages, with the further attribute
 * arguments false, null, "*" and 20. Its only override seeds the entity for a new calendar with
 * Saturday and Sunday marked as holidays.
 */
#region using

using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using BRADEREX.GeneralSetup.Web.Models.Calendar;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;
using System.Collections.Generic;
using MiroLin.BL;

#endregion using

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    /// <summary>
    /// Календарь
    /// </summary>
    [ControllerTaskCategory(
        typeof(SetupCategoryStp),
        MiroLin.BL.EntityUsage.EntityUsage.AllPossible,
        false, null, "*",
        20)]
    public class CalendarController : BaseEditController<Calendar, CalendarVM, int, CalendarIndexModel, ConfiguredCardModel<CalendarVmConfigurator>, CalendarRights>
    {
        #region Constructors

        /// <exception cref="ArgumentNullException"></exception>
        public CalendarController(Lazy<IBaseEditControllerHelper<Calendar, CalendarVM, int>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion Constructors

        #region Protected and internal methods

        protected override object GetEntityForCreate()
        {
            // The cast assumes the base returns EntityWithExtenders<CalendarVM, int>; any other
            // type throws InvalidCastException.
            var ent = (EntityWithExtenders<CalendarVM, int>)base.GetEntityForCreate();

            // Подставить дни отдыха по умолчанию
            // Пока только Сб + Вс
            ent.Entity.SpecialDays = new HashSet<SpecialDay>
            {
                new SpecialDay
                {
                    // Any special days the base already put on the entity are replaced, not
                    // merged, by this new set of exactly two entries.
                    CalculatedDateDay = CalendarDateDay.Saturday,
                    DayType = CalendarDayType.Holiday
                },
                new SpecialDay
                {
                    CalculatedDateDay = CalendarDateDay.Sunday,
                    DayType = CalendarDayType.Holiday
                }
            };

            return ent;
        }

        #endregion Protected and internal methods
    }
}
