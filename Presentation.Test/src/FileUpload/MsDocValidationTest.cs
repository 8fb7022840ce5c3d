/*
 * Checks that Office spreadsheet and document files, including macro-enabled and template formats,
 * are accepted by the OFFICE_DOCUMENT attachment type. Each test loads one sample file through the
 * base class and expects IsValid to return true. The tests are in the Nightly category because
 * class setup rebuilds the test database.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Presentation.Test.FileUpload {
    [TestClass]
    public class MsDocValidationTest : BaseFileTypeValidationTest {
        [ClassInitialize]
        public static new void MyClassInitialize(TestContext testContext) { BaseFileTypeValidationTest.MyClassInitialize(testContext); }

        [TestInitialize]
        public new void MyTestInitialize() { base.MyTestInitialize(); }

        /// <summary>
        /// Binds every test in the class to the attachment type looked up by this name.
        /// </summary>
        public MsDocValidationTest() : base("OFFICE_DOCUMENT") {
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void XlsTest() { Assert.IsTrue(IsValid("Book1.xls")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void XlsxTest() { Assert.IsTrue(IsValid("Book1.xlsx")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void DocTest() { Assert.IsTrue(IsValid("Doc.doc")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void DocmTest() { Assert.IsTrue(IsValid("Docm.docm")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void DocxTest() { Assert.IsTrue(IsValid("Docx.docx")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void DotTest() { Assert.IsTrue(IsValid("Dot.dot")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void DotmTest() { Assert.IsTrue(IsValid("Dotm.dotm")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void DotxTest() { Assert.IsTrue(IsValid("Dotx.dotx")); }
    }
}
