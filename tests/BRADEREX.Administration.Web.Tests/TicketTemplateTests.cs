/*
 * Tests of the ticket template card. The first test calls Create directly with a view model
 * holding one grouping. In a new scope it reads that grouping by its owner's code and checks that
 * the templates' list text contains the code. The second test stores a template with two groupings
 * and changes the first alone. It then twice builds the edit form from a freshly loaded
 * TicketTemplateVM, as the card draws it, and posts it through PostCard. Each grouping must come
 * back with its own Order, Header and Content.
 */
using System;
using System.Collections.Specialized;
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
            // The full tick count gives each run a new template code.
            var code = "TT" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (TicketTemplateController)CreateController("Administration", "TicketTemplate", "Create");
                // The base controller's non-public Logger is set by reflection before the action
                // is called.
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // No user is signed in for the save.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var template = new TicketTemplateVM { Code = code, Description = "Card template", ClassId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(User)), HeaderContent = "<p>%CURRENT_DATE%</p>" };
                template.Groupings.Add(new TicketGroupingTemplate { GroupedBy = "Code", Header = "H", Content = "C" });
                // Create receives the view model directly, with no form binding.
                controller.Create(new EntityWithExtenders<TicketTemplateVM, long> { Entity = template });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // read from the database by its template: the thread's session still holds the template with its set
                Assert.AreEqual("C", IocContainer.Get<IRepository<TicketGroupingTemplate, long>>().Queryable.Single(g => g.Owner.Code == code).Content);

                var controller = (TicketTemplateController)CreateController("Administration", "TicketTemplate", "_List");
                // The list is asked for one page of up to 1000 rows, and its returned text is
                // searched for the new code.
                StringAssert.Contains(controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content, code);
            }
        }

        /// <summary>A template whose first grouping was changed alone (its row then read back last), re-saved on its card unchanged twice,
        /// its groupings posted as the card draws them: every grouping keeps its Order and content (they were drawn and numbered in the
        /// order their set was read, only the last one keeping its content).</summary>
        [TestMethod]
        public void TicketTemplateCard_ResavedAfterAGroupingChanged_KeepsItsGroupingsOrderAndContent()
        {
            var code = "TG" + DateTime.Now.Ticks;
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The template is built and saved as the stored entity, not through the card.
                var template = new TicketTemplate { Code = code, Description = "Groupings", ClassId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(User)) };
                // The first grouping has Order 0 and empty content, the second has Order 1 with
                // content, so a lost or swapped content shows in the assert.
                template.Groupings.Add(new TicketGroupingTemplate { Order = 0, GroupedBy = "Code", Header = "A", Content = "" });
                template.Groupings.Add(new TicketGroupingTemplate { Order = 1, GroupedBy = "Description", Header = "B", Content = "E content" });
                id = IocContainer.Get<IRepository<TicketTemplate, long>>().Update(template).Id;
                // Changing only the first grouping and saving again updates its row alone.
                template.Groupings.Single(g => g.Order == 0).Header = "A changed";
                IocContainer.Get<IRepository<TicketTemplate, long>>().Update(template);
            }
            // Two passes: each builds its form from what the previous save stored, so a change
            // made by one save is posted again by the next.
            for (var i = 0; i < 2; i++)
            {
                // Ver is added below, once the stored template has been read.
                var form = new NameValueCollection { { "id", id.ToString() }, { "Entity.Id", id.ToString() }, { "Entity.Code", code }, { "Entity.Description", "Groupings" } };
                using (IocContainer.BeginScope())
                {
                    IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                    var drawn = new TicketTemplateVM();
                    // Initialize fills the view model from the stored template as the card draws
                    // it. Groupings are indexed by their drawn position n, and no Order field is
                    // posted.
                    drawn.Initialize(IocContainer.Get<IRepository<TicketTemplate, long>>().Get(id));
                    form.Add("Entity.Ver", drawn.Ver.ToString());
                    foreach (var (g, n) in drawn.Groupings.Select((g, n) => (g, n)))
                        form.Add(new NameValueCollection { { $"Entity.Groupings[{n}].Id", g.Id.ToString() }, { $"Entity.Groupings[{n}].Ver", g.Ver.ToString() },
                            { $"Entity.Groupings[{n}].GroupedBy", g.GroupedBy }, { $"Entity.Groupings[{n}].Header", g.Header }, { $"Entity.Groupings[{n}].Content", g.Content } });
                }
                // PostCard binds this form and saves it through Edit.
                PostCard<TicketTemplateVM, long, TicketTemplateController>("TicketTemplate", form, (c, e) => c.Edit(id, e));
            }
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache();
                // Ordering by header keeps the expected array independent of the order the set is
                // read in; each string is Order, Header and Content, so "0 A changed " ends in a
                // space for the empty content.
                CollectionAssert.AreEqual(new[] { "0 A changed ", "1 B E content" },
                    IocContainer.Get<IRepository<TicketTemplate, long>>().Get(id).Groupings.OrderBy(g => g.Header).Select(g => $"{g.Order} {g.Header} {g.Content}").ToArray());
            }
        }
    }
}
