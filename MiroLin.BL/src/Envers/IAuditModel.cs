/*
 * Declares creation and modification timestamps marked WithMilliseconds(true), and a modifying
 * user that Newtonsoft.Json skips when serializing.
 */
using System;
using MiroLin.BL.EntityConfiguration.Attributes;
using Newtonsoft.Json;

namespace MiroLin.BL.Envers
{
	public interface IModificationTimeStamps
	{
		[WithMilliseconds(true)]
		DateTime CreationDateTime { get; set; }
		[WithMilliseconds(true)]
		DateTime ModificationDateTime { get; set; }
	}

	public interface IModificationTimeStampsAndUserBase<TUser> : IModificationTimeStamps
	{
		[JsonIgnore]
		TUser ModifiedBy { get; set;}
	}
}
