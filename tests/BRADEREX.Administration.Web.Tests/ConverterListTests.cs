using System;
using BRADEREX.Administration.Web.Controllers;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A converter of a system type (its Ref the type's full name, as the card's tree of sources offers it, not a property path)
        /// comes back in the converters' grid rows, its Ref column naming the type.</summary>
        [TestMethod]
        public void ConverterList_AnswersAConverterOfASystemType()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var value = "L" + DateTime.Now.Ticks.ToString().Substring(8);
                IocContainer.Get<IRepository<Converter, long>>().Update(new Converter { Ref = typeof(string).FullName, UsedIn = StructureUsageType.Import, LeftValue1 = value, RightValue = "R" });

                var controller = (ConverterController)CreateController("Administration", "Converter", "_List");
                var json = controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content;

                StringAssert.Contains(json, value);
                StringAssert.Contains(json, "\"RefName\":\"System.String\"");
            }
        }
    }
}
