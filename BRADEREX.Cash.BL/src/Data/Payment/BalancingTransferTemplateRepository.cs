using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityTemplates;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// The balancing transfer templates' repository (its rights definition names it), the template repository a transfer is
    /// created by (Repository.CreateNewByTemplateWithAllExtenders); the default template is the user's own, else the public one.
    /// </summary>
    public class BalancingTransferTemplateRepository : RepositoryExtended<BalancingTransferTemplate, int>, IEntityTemplateRepositoryBase
    {
        public IEntityTemplateBase GetDefaultTemplate() => GetDefaultTemplate(IocContainer.Get<IUserSession>().CurrentUser?.Entity?.Code);

        public IEntityTemplateBase GetDefaultTemplate(string userCode) =>
            Queryable.Where(t => t.IsDefault && (t.TemplateUser == null || t.TemplateUser.Code == userCode)).ToList().OrderBy(t => t.TemplateUser == null).FirstOrDefault();
    }
}
