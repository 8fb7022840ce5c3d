using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Tests
{
    public class NotesReportFilter : IntervalDateReportFilter<User, NoteRights> { }

    [TestClass]
    public class WebSideBasesTests
    {
        [TestMethod]
        public void SearchFindsTheScreensHoldingEveryWordOfTheQuery()
        {
            FullTextHelper.ReCreateIndex();
            FullTextHelper.PopulateIndex(new[]
            {
                new TaskFTIndexModel { Id = "Cash/CashFlow/Index", Name = "Cash flows Flux de trésorerie" },
                new TaskFTIndexModel { Id = "Rec/RcnRule/Index", Name = "Reconciliation rules" }
            });

            Assert.AreEqual("Cash/CashFlow/Index", FullTextHelper.Search("FLOWS cash", 20).Single().Id);
            Assert.AreEqual(0, FullTextHelper.Search("cash rules", 20).Count());
            Assert.AreEqual(0, FullTextHelper.Search("  ", 20).Count());

            FullTextHelper.ReCreateIndex();
            Assert.AreEqual(0, FullTextHelper.Search("cash", 20).Count());
        }

        [TestMethod]
        public void LinkKindAndTaskPartsComeFromItsReference()
        {
            var link = new LinkOfListP { ReferenceTaskId = "Cash/CashFlow/Create#CashFlow#Create#1f2e" };
            link.Params.Add(new ParameterL { Name = LinkOfListHlp.PARAM_FILTER_ID, Value = "12" });

            Assert.AreEqual(LinkOfListP.LinkType.Create, link.GetLinkType());
            var url = link.GetUrlDictionary();
            Assert.AreEqual("Cash", url["area"]);
            Assert.AreEqual("CashFlow", url["controller"]);
            Assert.AreEqual("Create", url["action"]);
            Assert.AreEqual("12", link.GetFilterId());
            Assert.IsNull(link.GetLayoutId());

            Assert.AreEqual(LinkOfListP.LinkType.ActionLink, new LinkOfListP { ReferenceTaskId = "A/B#E#actionlink#3" }.GetLinkType());
            Assert.AreEqual(LinkOfListP.LinkType.Task, new LinkOfListP { ReferenceTaskId = "A/B#E" }.GetLinkType());
            Assert.AreEqual(LinkOfListP.LinkType.Task, new LinkOfListP { ReferenceTaskId = "A/B#E#7" }.GetLinkType());
        }

        [TestMethod]
        public void ReportPeriodComesFromItsFormulas()
        {
            var filter = new NotesReportFilter { FromDateFormula = "2026-03-01" };

            Assert.AreEqual(new DateTime(2026, 3, 1), filter.FromDate);
            Assert.AreEqual(default(DateTime), filter.ToDate);
        }
    }
}
