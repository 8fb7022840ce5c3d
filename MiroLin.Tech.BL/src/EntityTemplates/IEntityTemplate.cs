/*
 * Extends the base entity template with a settable TemplateUser.
 */
using MiroLin.BL.EntityTemplates;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.EntityTemplates;

public interface IEntityTemplate : IEntityTemplateBase
{
	User TemplateUser { get; set; }
}
