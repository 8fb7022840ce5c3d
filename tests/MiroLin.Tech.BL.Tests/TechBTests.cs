using System.Collections.Generic;
using System.Linq;
using System.Text;
using Castle.MicroKernel.Registration;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Worker;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Tests
{
    [TestClass]
    public class TechBTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // Once per run: IocContainer keeps resolving from the first container it was used with.
            if (IocContainer.Instance == null)
            {
                LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
                Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL");
                Model.InitializeContainer();
            }
            ClassesByIdRegistry.Init(typeof(Structure).Assembly.GetTypes().Concat(typeof(IEntity).Assembly.GetTypes()), null);
        }

        [TestMethod]
        public void ExportEntities_OneLinePerEntity_FieldsInStructureOrder()
        {
            var layout = new Structure { Code = "S", EntityType = typeof(Structure) };
            layout.Fields.Add(new StructureRowField { Order = 2, Path = "Description", FieldType = StructureFieldType.Property });
            layout.Fields.Add(new StructureRowField { Order = 1, Path = "Code", FieldType = StructureFieldType.Property });
            layout.Fields.Add(new StructureRowField { Order = 3, Path = "END", FieldType = StructureFieldType.Dummy });
            var entities = new List<Structure> { new Structure { Code = "A", Description = "first" }, new Structure { Code = "B" } };

            var data = FileImportHelper.ExportEntities(entities, layout, false, null, out var fileName, out _, null);

            CollectionAssert.AreEqual(new[] { "A;first;END", "B;;END", "" }, Encoding.UTF8.GetString(data).Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None));
            StringAssert.StartsWith(fileName, "S_");
            Assert.IsNull(FileImportHelper.ExportEntities(new List<Structure>(), layout, false, null, out _, out _, null));
        }

        private class KeyStore : ICryptoAPI
        {
            public CryptoAPIKey Key;
            public byte[] EncryptedKeyID { get; set; }
            public CryptoAPIKey GetKey() => Key;
            public void StoreKey(CryptoAPIKey key, string salt = null) => Key = key;
            public void CheckKeyId(ref byte[] currentDbKeyId, bool saveAsCurrentDbKeyIdIfChanged, CryptoAPIKey currentDbKey) { }
        }

        [TestMethod]
        public void FileContent_StoredEncrypted_OtherKeyCannotRead()
        {
            var keys = new KeyStore { Key = CryptoAPI.DeriveKey(AttachedFileStore.KEY, new byte[8]) };
            IocContainer.Instance.Register(Component.For<ICryptoAPI>().Instance(keys));
            var file = new AttachedFileStore();
            file.SetContent(new byte[] { 1, 2, 3 });

            CollectionAssert.AreNotEqual(new byte[] { 1, 2, 3 }, file.Content);
            CollectionAssert.AreEqual(new byte[] { 1, 2, 3 }, file.GetContentPrepared());
            keys.Key = CryptoAPI.DeriveKey("other", new byte[8]);
            Assert.ThrowsExactly<FileContentEncryptionException>(() => file.GetContentPrepared());
        }

        [TestMethod]
        public void WorkerManager_DataRoundTripKeepsRuntimeTypes()
        {
            object data = new Dictionary<string, object> { ["n"] = new List<int> { 1, 2 } };
            var back = WorkerManager.DeserializeData<Dictionary<string, object>>(WorkerManager.SerializeData(data));
            CollectionAssert.AreEqual(new List<int> { 1, 2 }, (List<int>)back["n"]);
        }
    }
}
