/*
 * Checks which sample image files the PICTURE attachment type accepts, with each test loading one
 * file through the base class and asserting the result of IsValid. Bitmap, both GIF variants,
 * JPEG, real PNG, TIFF and a PDF are expected to pass. A Photoshop file and a JPEG saved with a
 * .png name are expected to fail, so acceptance must depend on the content and not just the
 * extension.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Presentation.Test.FileUpload {
    [TestClass]
    public class PictuteValidationTest : BaseFileTypeValidationTest {
        [ClassInitialize]
        public static new void MyClassInitialize(TestContext testContext) { BaseFileTypeValidationTest.MyClassInitialize(testContext); }

        [TestInitialize]
        public new void MyTestInitialize() { base.MyTestInitialize(); }

        /// <summary>
        /// Ties every test here to the attachment type named PICTURE.
        /// </summary>
        public PictuteValidationTest() : base("PICTURE") {
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void BitmapTest() { Assert.IsTrue(IsValid("bitmap.bmp")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Gif87Test() { Assert.IsTrue(IsValid("gif87.gif")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Gif89Test() { Assert.IsTrue(IsValid("gif89.gif")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void JpegTest() { Assert.IsTrue(IsValid("jpeg.jpg")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void PsdTest() { Assert.IsFalse(IsValid("photoshop.psd")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void RealPngTest() { Assert.IsTrue(IsValid("realPng.png")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void FakePngTest() { Assert.IsFalse(IsValid("jpegAsPng.png")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void TiffTest() { Assert.IsTrue(IsValid("tiff.tif")); }

        [TestMethod]
        [TestCategory("Nightly")]
        public void PdfAsImageTest() { Assert.IsTrue(IsValid("Pdf.pdf")); }
    }
}
