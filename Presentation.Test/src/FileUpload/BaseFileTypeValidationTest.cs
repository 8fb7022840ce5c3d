/*
 * Base for tests that check whether sample files pass content validation for a named attachment
 * type. Derived classes pass the type name to the constructor and forward their MSTest class and
 * test initialisers to the two helper methods here, which carry no test attributes themselves.
 * IsValid loads a sample file, wraps it in an AttachedFileStore of the looked-up type, and returns
 * the store's content check.
 */
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tools;
using MiroLin.Tech.BL.Worker;
using MiroLin.Tech.BL;

namespace Presentation.Test.FileUpload {
    public abstract class BaseFileTypeValidationTest {
        /// <summary>
        /// Rebuilds the test database once per derived class, so the attachment types looked up
        /// later come from a fresh schema.
        /// </summary>
        public static void MyClassInitialize(TestContext a) { TestSchima.ReCreateTestDB(false, true, true, "en-US"); }

        public void MyTestInitialize() { InitTests.SetSuperCurrentUser(); }

        protected BaseFileTypeValidationTest(string attachmentTypeName) {
            AttachmentTypeName = attachmentTypeName;
        }

        protected string AttachmentTypeName { get; }

        /// <summary>
        /// Returns null when no attachment type has the given name.
        /// </summary>
        protected AttachmentType GetAttachmentType() { return IocContainer.Get<IRepository<AttachmentType, short>>().Queryable.FirstOrDefault(t => t.Name == AttachmentTypeName); }

        protected static byte[] GetFile(string name) {
            Utils.ReadFromFile(WorkerManager.GetFilePath(name), out var file, out var _);
            return file;
        }

        protected virtual bool IsValid(string fileName) {
            var file = GetFile(fileName);
            var attachmentType = GetAttachmentType();
            var store = new AttachedFileStore {
                Type = attachmentType,
                Name = fileName
            };
            // The raw bytes are stored unencrypted so that IsValidContent checks the file content
            // itself.
            store.SetContentWithoutEncryption(file);
            return store.IsValidContent();
        }
    }
}
