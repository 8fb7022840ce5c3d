using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.OData.DTO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.OData.Controllers.Dto;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.OData.Main.Tests
{
    public partial class ODataServiceTests
    {
        /// <summary>The accounts' DTO set (with extenders): a missing key gives no row (404), and a DTO posted without extenders or UDFs maps back.</summary>
        [TestMethod]
        public void AccountDto_MissingKeyGivesNoRow_AndOneWithoutExtendersMapsBack()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Assert.AreEqual(0, IocContainer.Get<NextODataDtoController<Account, AccountDtoWithExtenders, long>>().Get(-1L).Queryable.Count());

                var dto = new AccountDtoWithExtenders { Id = 5, Entity = new Account() };
                var mapped = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<EntityWithExtenders<Account, long>>(dto);
                Assert.AreEqual(5L, mapped.Entity.Id);
            }
        }
    }
}
