/*
 * A calendar card view model that derives from the calendar entity, so it holds the entity's own
 * data plus card-only state. Initialize copies an entity into this instance through the shared
 * mapper. MapToModel copies the edits back into Owner, so Owner must hold a calendar before
 * MapToModel is called.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.GeneralSetup.Web.Models.Calendar
{
    [DisplayEntityName("Calendar", typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class CalendarVM : MiroLin.Tech.BL.DateAndTime.Calendar, IViewModel<MiroLin.Tech.BL.DateAndTime.Calendar>
    {
        /// <summary>
        /// Each new instance starts with Default set to true.
        /// </summary>
        public bool Default { get; set; } = true;

        public IEntity Owner { get; set; }

        public DateTime CurrentYear { get; set; }

        public string KendoCalendarGridInput { get; set; }
        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public void Initialize(IEntity entity)
        {
            // If the entity is not a calendar, the as cast gives null, and that null is what the
            // mapper receives as its source.
            _ = ViewModelHelper.Mapper.Map(entity as MiroLin.Tech.BL.DateAndTime.Calendar, this);
        }

        public void MapToModel()
        {
            // The as cast gives a null destination when Owner is null or is not a calendar.
            _ = ViewModelHelper.Mapper.Map(this, Owner as MiroLin.Tech.BL.DateAndTime.Calendar);
        }
    }
}
