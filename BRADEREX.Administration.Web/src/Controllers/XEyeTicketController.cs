/*
 * Concrete XEye ticket controller marked with PrincipalEntityController that fixes the index model
 * to XEyeTicketIndexModel and gets all of its behavior from BaseXEyeTicketController.
 */
using BRADEREX.Administration.Web.Models.XEyeProcess;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;
using BRADEREX.Administration.Web.ViewModels.XEyeProcess;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <inheritdoc />
    [PrincipalEntityController]
    public class XEyeTicketController : BaseXEyeTicketController<XEyeTicketIndexModel>
    {
        /// <summary>
        /// The ticket repository, the grid helper for XEyeTicketVM and the user session are passed
        /// to the base unchanged and still lazy.
        /// </summary>
        public XEyeTicketController(Lazy<IXEyeTicketRepository> ticketRepo,
            Lazy<IBaseGridControllerHelper<XEyeTicketVM, long>> controllerHelper,
            Lazy<IUserSession> userSession)
            : base(ticketRepo, controllerHelper, userSession)
        {
        }
    }
}
