/*
 * Checks that the filter field tree the handler answers for Currency holds the currency's own
 * fields and also, as top-level nodes, the entities that point to it through a one-to-many
 * relation.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers.HandlerController;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The filter's field tree (with the entities pointing to the entity) as the filter screens ask the site's handler for it.</summary>
    public partial class GridTests
    {
        [TestMethod, Timeout(120000)]
        public void FilterTree_OfCurrency_AnswersItsNodesWithTheEntitiesPointingToIt()
        {
            using (IocContainer.BeginScope())
            {
                SaveProfile();
                var controller = Open(new HandlerController(), "GetTreeListData");
                // The currency is addressed by its registered class Guid, and TreeType.Filter asks
                // for the filter screen's tree.
                var nodes = ((IEnumerable<TreeListNode>)controller.GetTreeListData(new DataSourceRequest(), ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(Currency)), TreeType.Filter, null).Data).ToList();

                // Node ids end with "#" and then the field name.
                Assert.IsTrue(nodes.Any(n => n.Id.EndsWith("#Description")), "the currency's own fields");
                // A null ParentId marks a root node; OneToMany roots are the entities that refer
                // to the currency.
                Assert.IsTrue(nodes.Any(n => n.ParentId == null && n.RelationType == MiroLin.Tech.BL.EntityTree.EntityTreeItemRelationType.OneToMany), "the entities pointing to the currency");
            }
        }
    }
}
