/*
 * An entity that also carries a settable string Code.
 */
using System.ComponentModel.DataAnnotations;
using static MiroLin.BL.Extensions.ReflectionHelper;

namespace MiroLin.BL
{
	public interface IEntityWithCode : IEntity
	{
		string Code { get; set; }
	}
}
