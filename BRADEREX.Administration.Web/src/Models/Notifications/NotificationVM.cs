using AutoMapper;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.Models.Notifications
{
    /// <summary>
    /// View model that is itself a Notification. Default and WithExtenders start false here, unlike
    /// the run view model.
    /// </summary>
    public class NotificationVM : MiroLin.Tech.BL.Notifications.Notification, IViewModel<MiroLin.Tech.BL.Notifications.Notification>
    {
        /// <summary>
        /// Показывает, является ли это по умолчанию или нет.
        /// </summary>
        public bool Default { get; set; }

        /// <summary>
        /// Признак наличия методов расширения.
        /// </summary>
        public bool WithExtenders { get; set; }

        /// <summary>
        /// Ввод валидации при передаче параметров методов.
        /// </summary>
        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        public string NotificationContent { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map((entity as MiroLin.Tech.BL.Notifications.Notification), this);
        }

        public void MapToModel()
        {
            // Maps onto Owner. The as-cast yields null when Owner is not a Notification.
            ViewModelHelper.Mapper.Map(this, (Owner as MiroLin.Tech.BL.Notifications.Notification));
        }
    }
}
