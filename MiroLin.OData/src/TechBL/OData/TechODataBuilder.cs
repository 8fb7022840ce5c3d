using Microsoft.AspNet.OData.Builder;
using MiroLin.OData;
using MiroLin.OData.Edm;
using MiroLin.OData.Extensions;
using MiroLin.OData.TechBL;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.OData
{
    /// <summary>
    /// The Tech BL's part of the service model: the users' set (served by UserODataController) with its access
    /// permissions functions, on the set and on one user.
    /// </summary>
    public class TechODataBuilder : INextODataBuilder
    {
        public void ConfigureBuilder(ODataConventionModelBuilder builder)
        {
            builder.EntitySet<User>(EdmModelBuilder.GetConventionEntitySetName(typeof(User)));
            // The password's hash is kept out of the users' set.
            builder.EntityType<User>().Ignore(e => e.PasswordHash);
            builder.EntityType<User>().Collection.RegisterFunction<User, UserODataController>(e => e.AccessPermissions()).ReturnsCollection<AccessPermissionsDTO>();
            builder.EntityType<User>().RegisterFunction<User, UserODataController>(e => e.AccessPermissions(0)).Returns<AccessPermissionsDTO>();
        }
    }
}
