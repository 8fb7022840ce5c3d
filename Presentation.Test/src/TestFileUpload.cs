/*
 * Integration tests for attachment storage and upload against a test database that is rebuilt once
 * for the class, with a privileged current user set before each test. One test round-trips signing
 * and encryption through CryptoAPI and checks that tampering or a wrong key yields a failed
 * verification or null. Most other tests attach empty, unencrypted file stores to a letter through
 * link entities, save it, then clear and delete it, and check by id that no file store remains.
 * Some of these split the work across OpenSessionPerAction calls and pass ids between them through
 * captured locals. The last two drive AttachmentsController over mocked HTTP objects.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.Controllers.AttachmentController;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;
using Letters = BRADEREX.AccAuthorization.BL.Letters;

namespace Presentation.Test
{
	[TestClass]
	public class TestFileUpload
	{
		[ClassInitialize]
		public static void MyClassInitialize(TestContext TestContext)
		{
			// Runs once before any test in the class, so every test shares one freshly recreated
			// database and sees rows left by earlier tests.
			TestSchima.ReCreateTestDB();
		}

		[TestInitialize]
		public void MyTestInitialize()
		{
			// Runs before each test so repository and controller calls run as the privileged
			// current user.
			InitTests.SetSuperCurrentUser();
		}
		[TestMethod]
		[TestCategory("Nightly")]
		public void TestEncryption()
		{
			// Both keys use the same salt and differ only in the password, so any decryption
			// difference comes from the password alone.
			CryptoAPIKey fileKey = CryptoAPI.DeriveKey("P@ssword123", new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
			CryptoAPIKey wrongKey = CryptoAPI.DeriveKey("P@ssword1234", new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
			byte[] data = Encoding.UTF8.GetBytes("sample of test message");
			byte[] data2 = Encoding.UTF8.GetBytes("this is: ");

			//signed data
			byte[] signed = CryptoAPI.CreateSigned(fileKey.HmacKey, data);
			// Changing the first byte of the signed output must make verification fail, so those
			// bytes are covered by the HMAC check.
			Assert.IsTrue(CryptoAPI.VerifySigned(fileKey.HmacKey, signed));
			signed[0]++;
			Assert.IsFalse(CryptoAPI.VerifySigned(fileKey.HmacKey, signed));
			//encrypted data
			byte[] encrypted = CryptoAPI.EncryptData(data, fileKey.Key);
			byte[] decrypted = CryptoAPI.DecryptData(encrypted, fileKey.Key);
			Assert.IsTrue(Encoding.UTF8.GetString(decrypted) == "sample of test message");

			// With a key from a different password, DecryptData must return null rather than throw
			// or return garbage.
			decrypted = CryptoAPI.DecryptData(encrypted, wrongKey.Key);
			Assert.IsNull(decrypted);

			// This overload takes the whole derived key rather than only its Key part; altering
			// byte 5 must make decryption return null, and restoring it must decrypt again.
			encrypted = CryptoAPI.EncryptData(data, fileKey);
			encrypted[5]++;
			decrypted = CryptoAPI.DecryptData(encrypted, fileKey);
			Assert.IsNull(decrypted);
			encrypted[5]--;
			decrypted = CryptoAPI.DecryptData(encrypted, fileKey);
			Assert.IsTrue(Encoding.UTF8.GetString(decrypted) == "sample of test message");

			//encrypted data with plain prefix content
			encrypted = CryptoAPI.EncryptData(data, fileKey, data2);

			// Encrypting the same data with the same key and prefix twice must give equal lengths
			// but different bytes, so each call must randomise its output.
			byte[] encrypted2 = CryptoAPI.EncryptData(data, fileKey, data2);
			Assert.IsTrue(encrypted.Length == encrypted2.Length);
			Assert.IsFalse(encrypted.SequenceEqual(encrypted2));
			// With the 9-byte UTF-8 prefix "this is: ", prefixLength is 9 + 16 = 25, and the body
			// is what remains after those 25 bytes and the final 64; the body must differ between
			// the two outputs, not just some header bytes.
			int prefixLength = data2.Length + 16;
			int bodyLength = encrypted.Length - prefixLength - 64;
			Assert.IsFalse(encrypted.Skip(prefixLength).Take(bodyLength).SequenceEqual(encrypted2.Skip(prefixLength).Take(bodyLength)));
			// Index 7 falls inside the 9-byte plain prefix, so a null result shows the unencrypted
			// prefix is still covered by the integrity check.
			encrypted[7]++;
			decrypted = CryptoAPI.DecryptData(encrypted, fileKey, data2.Length);
			Assert.IsNull(decrypted);

			encrypted[7]--;
			decrypted = CryptoAPI.DecryptData(encrypted, fileKey, data2.Length);
			var decrypted2 = CryptoAPI.DecryptData(encrypted2, fileKey, data2.Length);
			// The prefix is read straight from the first 9 bytes of the encrypted output, so it
			// must be stored as plain text ahead of the encrypted body.
			Assert.IsTrue(Encoding.UTF8.GetString(encrypted, 0, data2.Length) + Encoding.UTF8.GetString(decrypted) == "this is: sample of test message");
			Assert.IsTrue(Encoding.UTF8.GetString(decrypted) == Encoding.UTF8.GetString(decrypted2));
		}

		/// <summary>
		/// Passes only if GetContentPrepared throws with exactly the FileCryptoKeyGettingFailed
		/// message, either directly or as the inner exception of a TargetInvocationException.
		/// AssertFailedException is rethrown first so the Assert.Fail after a call that does not
		/// throw always reaches the runner. An exception with any other message matches no filter
		/// and propagates, which fails the caller.
		/// </summary>
		private static void AssertFileCryptoKeyGettingFailed(AttachedFileStore fs)
		{
			try
			{
				fs.GetContentPrepared();
				Assert.Fail();
			}
			catch (AssertFailedException) { throw; }
			catch (System.Reflection.TargetInvocationException ex) when (string.CompareOrdinal(ex.InnerException?.Message, MiroLin.Tech.BL.SR.FileCryptoKeyGettingFailed) == 0) { }
			catch (Exception ex) when (string.CompareOrdinal(ex.Message, MiroLin.Tech.BL.SR.FileCryptoKeyGettingFailed) == 0) { }
		}

		[TestMethod]
		[TestCategory("Nightly")]
		public void SaveAttachmentTest()
		{
			IRepository<AttachedFileStore, long> fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
			IRepository<AttachmentType, short> typeRepo = IocContainer.Get<IRepository<AttachmentType, short>>();

			AttachedFileStore newFileExist = new AttachedFileStore()
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "file.txt",
				FileSize = 0,
				Type = typeRepo.Queryable.FirstOrDefault(t => t.Name == "INTERNAL")
			};
			// Each test stores an empty byte array without encryption, so no crypto key is needed
			// to save it.
			newFileExist.SetContentWithoutEncryption(Array.Empty<byte>());

			IRepository<Letters.AccAuthLetter, long> letterRepo = IocContainer.Get<IRepository<Letters.AccAuthLetter, long>>();

			Letters.AccAuthLetter letter = new Letters.AccAuthLetter()
			{
				CreationDate = DateTimeHelper.UtcNow,
				Notes = "notes"
			};
			letter.Files.Add(new Letters.AccAuthLetterFileStore { FileStore = newFileExist });
			// The file store is saved only through the link entity added to the letter; it is
			// never passed to fileRepo directly.
			letterRepo.Update(letter);

			// Read after Update so the link entity has its generated id; zero here means nothing
			// was stored, and the assertion below then fails.
			long letterFileId = letter.Files.First().Id;
			// cleanup data

			letter.Files.Clear();
			letterRepo.Delete(letter);

			// Checks that a nonzero id was assigned and that fileRepo finds no file store with
			// that id once the letter is deleted.
			Assert.IsTrue(letterFileId != 0 && fileRepo.Get(letterFileId, EagerLoadingMode.None) is null);
		}

		[TestMethod]
		[TestCategory("Nightly")]
		public void SaveAttachmentInSeveralSessionsTest()
		{
			long oldFileId = 0;
			// OpenSessionPerAction runs each lambda in its own session, so entities are passed
			// between lambdas only as ids in captured locals and reloaded with Get.
			ISessionHelper sm = IocContainer.Get<ISessionHelper>();
			sm.OpenSessionPerAction(() =>
			{
				IRepository<AttachedFileStore, long> fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
				IRepository<AttachmentType, short> typeRepo = IocContainer.Get<IRepository<AttachmentType, short>>();

				AttachedFileStore newFileExist = new AttachedFileStore()
				{
					AttacheDateTime = DateTimeHelper.UtcNow,
					Name = "attachment.txt",
					FileSize = 0,
					IsDraft = true,
					Type = typeRepo.Queryable.FirstOrDefault(t => t.Name == "INTERNAL")
				};
				// Saved as a draft in the first session so the second session can reload it by id
				// and mark it as no longer a draft.
				newFileExist.SetContentWithoutEncryption(Array.Empty<byte>());
				fileRepo.Update(newFileExist);
				oldFileId = newFileExist.Id;
			});

			long letterFileId = 0;
			sm.OpenSessionPerAction(() =>
			{
				IRepository<Letters.AccAuthLetter, long> letterRepo = IocContainer.Get<IRepository<Letters.AccAuthLetter, long>>();
				IRepository<AttachedFileStore, long> fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
				AttachedFileStore newFileExist = fileRepo.Get(oldFileId, EagerLoadingMode.None);
				newFileExist.IsDraft = false;

				Letters.AccAuthLetter letter = new Letters.AccAuthLetter()
				{
					CreationDate = DateTimeHelper.UtcNow,
					Notes = "notes"
				};
				letter.Files.Add(new Letters.AccAuthLetterFileStore { FileStore = newFileExist });
				letterRepo.Update(letter);
				// ElementAt(0) reads the link's id after Update; the assertion below runs outside
				// both lambdas.
				letterFileId = letter.Files.ElementAt(0).Id;
				// cleanup data
				letter.Files.Clear();
				letterRepo.Delete(letter);
			});

			IRepository<AttachedFileStore, long> fileRepoToDearchive = IocContainer.Get<IRepository<AttachedFileStore, long>>();

			Assert.IsTrue(letterFileId != 0 && fileRepoToDearchive.Get(letterFileId, EagerLoadingMode.None) is null);
		}

		[TestMethod]
		[TestCategory("Nightly")]
		public void SaveMultipleAttachmentTest()
		{
			IRepository<AttachedFileStore, long> fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
			AttachmentType attachmentType = IocContainer.Get<IRepository<AttachmentType, short>>().Queryable.FirstOrDefault(t => t.Name == "INTERNAL");
			AttachedFileStore newFileExist = new AttachedFileStore()
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "file1.txt",
				FileSize = 0,
				Type = attachmentType
			};
			newFileExist.SetContentWithoutEncryption(Array.Empty<byte>());
			AttachedFileStore newFileExist2 = new AttachedFileStore()
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "file2.txt",
				FileSize = 0,
				Type = attachmentType
			};
			newFileExist2.SetContentWithoutEncryption(Array.Empty<byte>());

			IRepository<Letters.AccAuthLetter, long> letterRepo = IocContainer.Get<IRepository<Letters.AccAuthLetter, long>>();
			Letters.AccAuthLetter letter = new Letters.AccAuthLetter()
			{
				CreationDate = DateTimeHelper.UtcNow,
				Notes = "notes"
			};
			letter.Files.Add(new Letters.AccAuthLetterFileStore { FileStore = newFileExist });
			letter.Files.Add(new Letters.AccAuthLetterFileStore { FileStore = newFileExist2 });
			letterRepo.Update(letter);

			long letterFile1Id = 0;
			long letterFile2Id = 0;
			// If the letter does not hold exactly two links, both ids stay 0 and the final
			// assertion fails instead of ElementAt throwing.
			if (letter.Files.Count == 2)
			{
				letterFile1Id = letter.Files.ElementAt(0).Id;
				letterFile2Id = letter.Files.ElementAt(1).Id;
			}
			// cleanup data
			letter.Files.Clear();
			letterRepo.Delete(letter);

			// All four conditions must hold: both ids were assigned and neither id returns a file
			// store after the letter is deleted.
			Assert.IsTrue(letterFile1Id != 0 && letterFile2Id != 0 && fileRepo.Get(letterFile1Id, EagerLoadingMode.None) is null && fileRepo.Get(letterFile2Id, EagerLoadingMode.None) is null);
		}

		[TestMethod]
		[TestCategory("Nightly")]
		public void SaveMultipleAttachmentInSeveralSessionsTest()
		{
			Letters.AccAuthLetter letter = null;
			long fileId1 = 0;
			long fileId2 = 0;
			ISessionHelper sm = IocContainer.Get<ISessionHelper>();
			sm.OpenSessionPerAction(() =>
			{
				IRepository<AttachedFileStore, long> fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
				AttachmentType attachmentType = IocContainer.Get<IRepository<AttachmentType, short>>().Queryable.FirstOrDefault(t => t.Name == "INTERNAL");
				AttachedFileStore newFileExist = new AttachedFileStore()
				{
					AttacheDateTime = DateTimeHelper.UtcNow,
					Name = "file1.txt",
					FileSize = 0,
					IsDraft = true,
					Type = attachmentType
				};
				newFileExist.SetContentWithoutEncryption(Array.Empty<byte>());
				AttachedFileStore newFileExist2 = new AttachedFileStore()
				{
					AttacheDateTime = DateTimeHelper.UtcNow,
					Name = "file2.txt",
					FileSize = 0,
					IsDraft = true,
					Type = attachmentType
				};
				newFileExist2.SetContentWithoutEncryption(Array.Empty<byte>());
				// Both drafts are saved in one Update call over an array, and their ids are
				// captured for the second session.
				fileRepo.Update(new[] { newFileExist, newFileExist2 });
				fileId1 = newFileExist.Id;
				fileId2 = newFileExist2.Id;

				// The letter is only constructed here; it is saved for the first time in the
				// second session, after both files are reloaded and marked as not drafts.
				letter = new Letters.AccAuthLetter()
				{
					CreationDate = DateTimeHelper.UtcNow,
					Notes = "notes"
				};

			});

			long file1Id = 0;
			long file2Id = 0;
			sm.OpenSessionPerAction(() =>
			{
				IRepository<Letters.AccAuthLetter, long> letterRepo = IocContainer.Get<IRepository<Letters.AccAuthLetter, long>>();
				IRepository<AttachedFileStore, long> fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
				AttachedFileStore newFileExist = fileRepo.Get(fileId1, EagerLoadingMode.None);
				newFileExist.IsDraft = false;
				AttachedFileStore newFileExist2 = fileRepo.Get(fileId2, EagerLoadingMode.None);
				newFileExist2.IsDraft = false;
				// The two file stores are updated before being linked, so their non-draft state is
				// saved before the letter is saved.
				fileRepo.Update(new[] { newFileExist, newFileExist2 });
				letter.Files.Add(new Letters.AccAuthLetterFileStore { FileStore = newFileExist });
				letter.Files.Add(new Letters.AccAuthLetterFileStore { FileStore = newFileExist2 });
				letterRepo.Update(letter);

				if (letter.Files.Count == 2)
				{
					file1Id = letter.Files.ElementAt(0).Id;
					file2Id = letter.Files.ElementAt(1).Id;
				}
				// cleanup data
				letter.Files.Clear();
				letterRepo.Delete(letter);
			});

			IRepository<AttachedFileStore, long> fileRepoToDelete = IocContainer.Get<IRepository<AttachedFileStore, long>>();

			Assert.IsTrue(file1Id != 0 && file2Id != 0 && fileRepoToDelete.Get(file1Id, EagerLoadingMode.None) is null && fileRepoToDelete.Get(file2Id, EagerLoadingMode.None) is null);
		}

		/// <summary>
		/// The Ignore attribute keeps this test out of runs. It saves both files directly, links
		/// both, then removes one link and saves, expecting only that file's store to be gone;
		/// deleting the letter should then remove the other.
		/// </summary>
		[Ignore]
		[TestMethod]
		[TestCategory("Nightly")]
		public void DeleteCascadeEntityWithAttachmentTest()
		{
			IRepository<AttachedFileStore, long> fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
			AttachmentType attachmentType = IocContainer.Get<IRepository<AttachmentType, short>>().Queryable.FirstOrDefault(t => t.Name == "INTERNAL");
			AttachedFileStore newFileExist = new AttachedFileStore()
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "test2.txt",
				FileSize = 0,
				Type = attachmentType
			};
			newFileExist.SetContentWithoutEncryption(Array.Empty<byte>());
			AttachedFileStore newFileExist2 = new AttachedFileStore()
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "test1.txt",
				FileSize = 0,
				Type = attachmentType
			};
			newFileExist2.SetContentWithoutEncryption(Array.Empty<byte>());
			fileRepo.Update(new[] { newFileExist, newFileExist2 });
			long delFileId = newFileExist.Id;
			long notDelFileId = newFileExist2.Id;

			IRepository<Letters.AccAuthLetter, long> letterRepo = IocContainer.Get<IRepository<Letters.AccAuthLetter, long>>();

			Letters.AccAuthLetter letter = new Letters.AccAuthLetter()
			{
				CreationDate = DateTimeHelper.UtcNow,
				Notes = "notes"
			};
			Letters.AccAuthLetterFileStore file = new Letters.AccAuthLetterFileStore { FileStore = newFileExist };
			letter.Files.Add(file);
			letter.Files.Add(new Letters.AccAuthLetterFileStore { FileStore = newFileExist2 });
			letterRepo.Update(letter);

			letter.Files.Remove(file);
			letterRepo.Update(letter);

			Assert.IsTrue(fileRepo.Get(delFileId, EagerLoadingMode.None) is null);

			letterRepo.Delete(letter);

			Assert.IsTrue(fileRepo.Get(notDelFileId, EagerLoadingMode.None) is null);
		}

		[TestMethod]
		public void UploadWholeFileAttachmentTest()
		{
			// The file helper is resolved lazily from the container, only when the controller
			// first uses it.
			AttachmentsController ctrlBase = new AttachmentsController(new Lazy<MiroLin.Tech.BL.IFileAttachmentHelper>(IocContainer.Get<MiroLin.Tech.BL.IFileAttachmentHelper>));

			Mock<HttpContextBase> context = new Mock<HttpContextBase>();
			Mock<HttpRequestBase> request = new Mock<HttpRequestBase>();
			Mock<HttpFileCollectionBase> files = new Mock<HttpFileCollectionBase>();
			Mock<HttpPostedFileBase> file1 = new Mock<HttpPostedFileBase>();
			Mock<System.IO.Stream> stream = new Mock<System.IO.Stream>();

			context.SetupGet(x => x.Request).Returns(request.Object);
			request.SetupGet(x => x.Files).Returns(files.Object);
			// The request headers carry an empty X-File-Name, and the posted file supplies the
			// name and length the controller stores.
			request.SetupGet(x => x.Headers).Returns(new NameValueCollection() { { "X-File-Name", string.Empty } });

			files.SetupGet(f => f.Count).Returns(1);
			files.SetupGet(f => f[0]).Returns(file1.Object);
			// The stored FileSize is expected to match this mocked ContentLength of 100, not the
			// bytes read from the mocked stream.
			file1.SetupGet(f => f.ContentLength).Returns(100);
			file1.SetupGet(f => f.FileName).Returns("fileToUpload.txt");
			file1.SetupGet(f => f.InputStream).Returns(stream.Object);

			// The controller reads its Request from ControllerContext, so the mocked
			// HttpContextBase must be attached before UploadFiles is called.
			ctrlBase.ControllerContext =
				new System.Web.Mvc.ControllerContext(context.Object, new System.Web.Routing.RouteData(), ctrlBase);
			var res = ctrlBase.UploadFiles("descr1");

			Assert.IsInstanceOfType(res, typeof(System.Web.Mvc.JsonResult));
			Assert.IsInstanceOfType(res.Data, typeof(AttachmentsCtrlResult));
			AttachmentsCtrlResult typedData = (AttachmentsCtrlResult)res.Data;
			// The JSON payload lists one entry per uploaded file; the first entry's FileId is used
			// to load the stored record.
			Assert.AreEqual(1, typedData.files.Count);

			IRepository<AttachedFileStore, long> fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
			AttachedFileStore newFileExist = fileRepo.Get(typedData.files[0].FileId, EagerLoadingMode.None);
			Assert.IsNotNull(newFileExist);
			Assert.AreEqual("fileToUpload.txt", newFileExist.Name);
			Assert.AreEqual(100, newFileExist.FileSize);
			Assert.AreEqual("descr1", newFileExist.Description);
			// Only the date is compared, so the check holds at any time of day unless the UTC date
			// changes between upload and assertion.
			Assert.AreEqual(DateTimeHelper.UtcToday, newFileExist.AttacheDateTime.Date);

			// cleanup data
			fileRepo.Delete(newFileExist);

			// This test has no Nightly category and removes its own file record before disposing
			// the controller.
			ctrlBase.Dispose();
		}

		[TestMethod]
		[TestCategory("Nightly")]
		public void DeleteDraftFileTest()
		{
			// The mocked context has no request set up, so DeleteFile runs here without any
			// request data.
			AttachmentsController ctrlBase = new AttachmentsController(new Lazy<IFileAttachmentHelper>(IocContainer.Get<IFileAttachmentHelper>));

			Mock<HttpContextBase> context = new Mock<HttpContextBase>();

			IRepository<AttachedFileStore, long> fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
			AttachmentType attachmentType = IocContainer.Get<IRepository<AttachmentType, short>>().Queryable.FirstOrDefault(t => t.Name == "INTERNAL");
			AttachedFileStore newFileExist = new AttachedFileStore()
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "test2.txt",
				FileSize = 0,
				IsDraft = true,
				Type = attachmentType
			};
			newFileExist.SetContentWithoutEncryption(Array.Empty<byte>());
			// The draft is saved directly through fileRepo and is never linked to a letter before
			// the controller deletes it.
			fileRepo.Update(newFileExist);

			ctrlBase.ControllerContext =
				new System.Web.Mvc.ControllerContext(context.Object, new System.Web.Routing.RouteData(), ctrlBase);

			ctrlBase.DeleteFile(newFileExist.Id);

			// After DeleteFile the id must no longer resolve to a file store, so the draft is
			// removed rather than only flagged.
			Assert.IsNull(fileRepo.Get(newFileExist.Id, EagerLoadingMode.None));

			ctrlBase.Dispose();
		}
	}
}
