/*
 * Supplies extra MVC ModelValidators for a model's metadata within a controller context.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace MiroLin.Web.Models.Validation
{
	public interface ICustomClientValidatorProvider
	{
		IEnumerable<ModelValidator> GetValidators(ModelMetadata metadata, ControllerContext context);
	}
}
