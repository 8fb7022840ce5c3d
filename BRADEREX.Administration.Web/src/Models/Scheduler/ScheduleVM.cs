/*
 * Wraps a schedule entity as an editable view model. Initialize copies an entity's fields into
 * this instance through the shared mapper. MapToModel copies them back into the entity held in
 * Owner, so Owner must be set before writing back.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Web.ViewModels;


namespace BRADEREX.Administration.Web.Models.Scheduler
{
    [DisplayEntityName("CoTSchedule", typeof(SR))]
    public class ScheduleVM : Schedule, IViewModel<Schedule>
    {
        #region Public Properties
        public IEntity Owner
        {
            get;
            set;
        }

        public string KendoSchedulerInput
        {
            get;
            set;
        }

        public bool WithExtenders
        {
            get;
            set;
        }

        public bool UseVMValidationOnModelBind
        {
            get;
            set;
        }

        /// <summary>
        /// Every new instance starts with this set to true.
        /// </summary>
        public bool Default
        {
            get;
            set;
        } = true;

        #endregion Public Properties

        #region Public Methods
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as Schedule, this);
        }

        public void MapToModel()
        {
            // The target is Owner, not the entity given to Initialize, and the two match only if
            // the caller assigns Owner to that entity.
            ViewModelHelper.Mapper.Map(this, Owner as Schedule);
        }
        #endregion Public Methods
    }
}
