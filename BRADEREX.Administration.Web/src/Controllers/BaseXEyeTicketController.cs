using System;
using System.Web.Mvc;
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

        /// <summary>The signed-in user allows his action of the ticket's active step (the ticket card's accept button); answers the
        /// ticket's status, none when the step holds no action of his.</summary>
        [HttpPost]
        public ActionResult Accept(long id, string comment, long? actionId) =>
            Json(new { status = TicketRepo.Value.Accept(id, UserSession.Value.CurrentUser.Entity, comment, actionId ?? 0)?.Status.ToString() });

        /// <summary>The signed-in user rejects the ticket (the ticket card's decline button); answers the ticket's status, none when the
        /// active step holds no action of his.</summary>
        [HttpPost]
        public ActionResult Decline(long id, string comment, long? actionId) =>
            Json(new { status = TicketRepo.Value.Decline(id, UserSession.Value.CurrentUser.Entity, comment, actionId ?? 0)?.Status.ToString() });
    }
}
