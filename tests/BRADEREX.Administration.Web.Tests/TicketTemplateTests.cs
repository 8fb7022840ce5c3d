using System;
using System.Linq;
using System.Reflection;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.Tickets;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A ticket template posted through its card is saved with its grouping (stored with the template as its owner), and the templates' list answers it.</summary>
        [TestMethod]
        public void TicketTemplateCard_SavesTemplateThatTheListAnswers()
        {
            var code = "TT" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (TicketTemplateController)CreateController("Administration", "TicketTemplate", "Create");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var template = new TicketTemplateVM { Code = code, Description = "Card template", ClassId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(User)), HeaderContent = "<p>%CURRENT_DATE%</p>" };
                template.Groupings.Add(new TicketGroupingTemplate { GroupedBy = "Code", Header = "H", Content = "C" });
                controller.Create(new EntityWithExtenders<TicketTemplateVM, long> { Entity = template });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // read from the database by its template: the thread's session still holds the template with its set
                Assert.AreEqual("C", IocContainer.Get<IRepository<TicketGroupingTemplate, long>>().Queryable.Single(g => g.Owner.Code == code).Content);

                var controller = (TicketTemplateController)CreateController("Administration", "TicketTemplate", "_List");
                StringAssert.Contains(controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content, code);
            }
        }
    }
}
