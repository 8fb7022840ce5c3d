using System;
using System.Collections.Specialized;
using System.Linq;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.UDFDef;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A user-defined field posted through its card as the site posts it (its owner's class id and name, its type's lookup id) is
        /// saved on that owner with that type. The field is deleted again: an owner with fields saves them with each of its records.</summary>
        [TestMethod]
        public void UDFDefCard_SavesThePostedFieldOnItsOwner()
        {
            var code = "F" + DateTime.Now.Ticks.ToString().Substring(8);
            long typeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                typeId = IocContainer.Get<IRepository<UDFType, long>>().Update(new UDFType { Code = code, Caption = "Card field", DType = UDFDataType.String, Length = 20 }).Id;
            PostCard<UDFDefVM, int, UDFDefController>("UDFDef", new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.UDFTp_SSL_Id", typeId.ToString() },
                { "Entity.ClassId", MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(MiroLin.Tech.BL.ExportImport.Converter)) }, { "Entity.Entity", "Converter" },
                { "Entity.ValueMode", "None" } }, (c, e) => c.Create(e));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var defs = IocContainer.Get<IRepository<UDFDef, int>>();
                var def = defs.Queryable.Single(d => d.UDFTp.Id == typeId);
                Assert.AreEqual(typeof(MiroLin.Tech.BL.ExportImport.Converter), MiroLin.Tools.ClassesByIdRegistry.GetTypeById(def.GetEntityClassId()));
                defs.Delete(def);
                UDFManager.Instance.ClearUdfDefStore();
            }
        }

        /// <summary>A field type's data as the card asks for it once the type is chosen: a number's decimals and the user's culture, a
        /// reference's lookup of its entity by code (each answered 500: the data types with data were not given).</summary>
        [TestMethod]
        public void UDFDefCard_TypeData_OfANumberAndOfAReference()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var types = IocContainer.Get<IRepository<UDFType, long>>();
                var code = "D" + DateTime.Now.Ticks.ToString().Substring(8);
                var number = types.Update(new UDFType { Code = code, Caption = "Number", DType = UDFDataType.Number, Length = 12, Decimals = 3 });
                var reference = types.Update(new UDFType { Code = "R" + code, Caption = "User", DType = UDFDataType.Reference, EntityType = typeof(User) });
                var controller = (UDFDefController)CreateController("Administration", "UDFDef", "GetUdfTypeRefEntityData");
                // the lookup's links are made through the controllers of the request being served
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/administration/udfdef/getudftyperefentitydata", ""),
                    new System.Web.HttpResponse(System.IO.TextWriter.Null));

                StringAssert.Contains(Newtonsoft.Json.JsonConvert.SerializeObject(controller.GetUdfTypeRefEntityData(number.Id).Data), "\"Data\":{\"len\":3,\"cult\":");
                StringAssert.Contains(Newtonsoft.Json.JsonConvert.SerializeObject(controller.GetUdfTypeRefEntityData(reference.Id).Data), "\"codeFieldPathAsFieldName\":\"MiroLin_Tech_BL_Users_User_Code\"");
                System.Web.HttpContext.Current = null;
            }
        }
    }
}
