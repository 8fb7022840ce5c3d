/*
 * Core entity contracts: an untyped id, a typed id that hides it, a child entity with an owner,
 * and a collection exposing its inner store.
 */
using MiroLin.BL.DB;
using MiroLin.BL.ImportModels;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using NHibernate;
using System;
using System.Collections.Generic;
using static MiroLin.BL.Extensions.ReflectionHelper;

namespace MiroLin.BL
{	
	/// <summary>
	/// Display name comes from the SR resources; ClassId tags the interface with a fixed GUID.
	/// </summary>
	[DisplayEntityName(nameof(IEntity), typeof(SR))]
	[ClassId("DFEDAFAB-79CC-485F-9209-CEB5A879B11F")]
	public interface IEntity
	{
		object Id { get; set; }
		bool IsTransient(ISessionHelper ses = null);
		Type GetTypeUnproxied();
	}

	public interface IEntity<TId> : IValidatable, IEntity
	{
		new TId Id { get; set; }
		void BeforeSaveToDb();
	}

	public interface IChildEntity<TOwner, TId> : IEntity<TId>
	{
		TOwner Owner { get; set; }
	}

    public interface IEventedCollection : System.Collections.ICollection
    {
        System.Collections.IEnumerable InternalCol { get; }
    }
}
