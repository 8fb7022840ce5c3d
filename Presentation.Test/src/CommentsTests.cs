/*
 * Unit tests pin down how CommentsHelper classifies types: Currency is expected to resolve to the
 * shared EntityComment type, while CashFlow maps to its own CashFlowComment. Both comment types
 * must count as comments, but only CashFlowComment counts as a comment entity. Each test works on
 * Type objects alone, builds no instances and shares no state, so the tests can run in any order.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;

namespace Presentation.Test
{
    [TestClass]
    public class CommentsTests
    {
        #region Comments

        /// <summary>
        /// The Nightly category lets a test run filter select these tests.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestGetCommentType()
        {
            Type entityType1 = typeof(Currency);
            Type expectedResult1 = typeof(MiroLin.Tech.BL.Comments.EntityComment);

            Type entityType2 = typeof(CashFlow);
            Type expectedResult2 = typeof(CashFlowComment);

            Type result1 = MiroLin.Tech.BL.Comments.CommentsHelper.GetCommentTypeByEntityType(entityType1);
            Type result2 = MiroLin.Tech.BL.Comments.CommentsHelper.GetCommentTypeByEntityType(entityType2);

            // Only type names are compared, so a result type with the same name from another
            // namespace would also pass.
            Assert.AreEqual(expectedResult1.Name, result1.Name);
            Assert.AreEqual(expectedResult2.Name, result2.Name);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void TestHasEntityOwnComments()
        {
            Type entityType1 = typeof(Currency);
            Type entityType2 = typeof(CashFlow);

            bool result1 = MiroLin.Tech.BL.Comments.CommentsHelper.HasEntityOwnComments(entityType1);
            bool result2 = MiroLin.Tech.BL.Comments.CommentsHelper.HasEntityOwnComments(entityType2);

            // Currency is expected to have no own comments, which matches it resolving to the
            // shared EntityComment above.
            Assert.AreEqual(false, result1);
            Assert.AreEqual(true, result2);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void TestIsCommentType()
        {
            Type commentType1 = typeof(MiroLin.Tech.BL.Comments.EntityComment);
            Type commentType2 = typeof(CashFlowComment);

            bool result1 = MiroLin.Tech.BL.Comments.CommentsHelper.IsComment(commentType1);
            bool result2 = MiroLin.Tech.BL.Comments.CommentsHelper.IsComment(commentType2);

            Assert.AreEqual(true, result1);
            Assert.AreEqual(true, result2);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void TestIsCommentEntityType()
        {
            Type commentType1 = typeof(MiroLin.Tech.BL.Comments.EntityComment);
            Type commentType2 = typeof(CashFlowComment);

            bool result1 = MiroLin.Tech.BL.Comments.CommentsHelper.IsCommentEntity(commentType1);
            bool result2 = MiroLin.Tech.BL.Comments.CommentsHelper.IsCommentEntity(commentType2);

            // EntityComment is a comment but not a comment entity, so the two checks must differ
            // for it while agreeing for CashFlowComment.
            Assert.AreEqual(false, result1);
            Assert.AreEqual(true, result2);
        }
        #endregion
    }
}
