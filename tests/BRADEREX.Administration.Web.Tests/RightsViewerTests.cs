/*
 * Tests of the functional rights viewer's Data_Read tree, within the shared AdministrationWebTests
 * class. The first test stores a policy holding one read right, a role holding that policy and a
 * user holding that role. In a fresh scope it then asks the viewer for the user and finds the one
 * row whose cell in the role-and-policy column allows. The second test asks the viewer for a new
 * role and checks each row's depth against its parent's. Both tests read the rows by reflection
 * from the result's Data and run with functional right checks disabled.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The functional rights viewer's tree for a user: a column for the policy of its role, the policy's right granted there and in the summary.</summary>
        [TestMethod]
        public void FunctionalRightsViewer_TreeShowsThePolicysRightsForTheUser()
        {
            // Substring(8) drops the tick count's first eight digits, which change slowest, so
            // each run stores its policy, role and user under a new code.
            var code = "V" + System.DateTime.Now.Ticks.ToString().Substring(8);
            FunctionalRight read;
            SecurityPolicy policy;
            UserRole role;
            int userId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var rights = IocContainer.Get<IFunctionalRightRepository>();
                policy = new SecurityPolicy { Code = code, Description = "Viewer policy" };
                read = FunctionalRightsContainer.FunctionalRightByType(typeof(UserRights), typeof(MiroLin.Tech.BL.Security.Rights.ReadRight));
                // The read right is looked up by its container id and, when the repository holds
                // none, stored first with the container's code and type, so the policy refers to a
                // stored row.
                policy.FunctionalRights.Add(rights.Get(read.Id) ?? rights.Update(new FunctionalRight { Id = read.Id, Code = read.SimpleRight.Name, RightType = read.RightType }));
                IocContainer.Get<IRepository<SecurityPolicy, long>>().Update(policy);
                role = new UserRole { Code = code, Description = "Viewer role" };
                role.SecurityPolicies.Add(policy);
                IocContainer.Get<IRepository<UserRole, int>>().Update(role);
                var user = new User { Code = code, Name = "Viewer user" };
                user.UserRoles.Add(role);
                // Only the user's id is carried out of this scope; the viewer's scope below reads
                // everything afresh.
                userId = IocContainer.Get<IRepository<User, int>>().Update(user).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (FunctionalRightsViewerController)CreateController("Administration", "FunctionalRightsViewer", "Data_Read");
                var data = controller.Data_Read(userId, null).Data;
                // The JSON result's Data is an object whose own Data property holds the tree rows,
                // read here by reflection.
                var rows = (List<TreeRow>)data.GetType().GetProperty("Data").GetValue(data);

                // The column key joins both ids, e.g. role 5 and policy 12 give "R5_P12".
                var column = "R" + role.Id + "_P" + policy.Id;
                // Single requires exactly one allowing row in that column, which holds because the
                // policy was given only the read right.
                var readRow = rows.Single(r => r.Cells.ContainsKey(column) && r.Cells[column].Right == SecurityPermission.Allow);
                Assert.AreEqual(read.Name, readRow.Name);
                Assert.AreEqual(SecurityPermission.Allow, readRow.SummaryRight);
                Assert.IsTrue(rows.Any(r => r.Depth > 0 && r.SummaryRight == null && r.Cells.ContainsKey(column)), "the rights the policy does not hold show no permission");
            }
        }

        /// <summary>The functional rights viewer's tree draws each row, a right's as a branch's, one level below its parent's.</summary>
        [TestMethod]
        public void FunctionalRightsViewer_TreeShowsEachRowOneLevelBelowItsParent()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "D" + System.DateTime.Now.Ticks.ToString().Substring(8);
                var role = IocContainer.Get<IRepository<UserRole, int>>().Update(new UserRole { Code = code, Description = "Depth role" });
                var controller = (FunctionalRightsViewerController)CreateController("Administration", "FunctionalRightsViewer", "Data_Read");
                // The tree is asked for by role id with no user, so it is drawn for a role that
                // holds no policies.
                var data = controller.Data_Read(null, role.Id).Data;
                var rows = (List<TreeRow>)data.GetType().GetProperty("Data").GetValue(data);

                // Rows may repeat an id, so each id keeps the depth of its first row.
                var depths = rows.GroupBy(r => r.Id).ToDictionary(g => g.Key, g => g.First().Depth);
                // Rows with ParentId 0 or a parent absent from the tree are left out; the count
                // check below keeps the loop from passing with nothing to compare.
                var children = rows.Where(r => r.ParentId != 0 && depths.ContainsKey(r.ParentId)).ToList();
                Assert.IsTrue(children.Count > 0);
                // E.g. a parent at depth 1 requires each child at depth 2; the row's Path names
                // the failing row.
                foreach (var row in children)
                    Assert.AreEqual(depths[row.ParentId] + 1, row.Depth, row.Path);
            }
        }
    }
}
