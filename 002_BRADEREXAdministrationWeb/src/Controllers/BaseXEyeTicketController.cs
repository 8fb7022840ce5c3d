using System;
using BRADEREX.Administration.Web.ViewModels.XEyeProcess;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>The grid of X-eye tickets; TModel says which tickets it lists.</summary>
    public class BaseXEyeTicketController<TModel> : BaseGridController<XEyeTicketVM, long, TModel, XEyeTicketRights>
        where TModel : BaseReadOnlyModel<XEyeTicketVM, long>
    {
        protected Lazy<IXEyeTicketRepository> TicketRepo { get; }
        protected Lazy<IUserSession> UserSession { get; }

        public BaseXEyeTicketController(Lazy<IXEyeTicketRepository> ticketRepo, Lazy<IBaseGridControllerHelper<XEyeTicketVM, long>> controllerHelper,
            Lazy<IUserSession> userSession) : base(controllerHelper)
        {
            TicketRepo = ticketRepo;
            UserSession = userSession;
        }
    }
}
