/*
 * Checks that cloning a UserActionDescriptor through an AutoMapper profile keeps the group name
 * set by SetSubGroupName.
 */
using AutoMapper;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Web.Models;

namespace MiroLin.Web.Tests
{
    [TestClass]
    public class UserActionsTests
    {
        /// <summary>A cloned action stays in its sub-group.</summary>
        [TestMethod]
        public void Clone_KeepsTheGroupName()
        {
            var mapper = new MapperConfiguration(c => c.AddProfile<UserActionDescriptorMapper>()).CreateMapper();

            // The sub-group is given as a function. The clone, made through the mapper, must still
            // report Print as its GroupName.
            var copy = new UserActionDescriptor().SetSubGroupName(() => "Print").Clone(mapper);

            Assert.AreEqual("Print", copy.GroupName);
        }
    }
}
