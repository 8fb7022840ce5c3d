/*
 * Enums classifying entity changes, the role an entity plays (main entity, detail, extender, UDF,
 * security record) and the kind of relation between entities. First members are zero, so the
 * defaults are Inserted, Entity and Detail.
 */
using NHibernate.Type;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;
using static MiroLin.BL.Extensions.ReflectionHelper;
using System.Web;
using System.Web.Configuration;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Persister.Entity;
using Castle.Windsor;
using MiroLin.BL.UDF;
using MiroLin.BL.Extensions;
using MiroLin.BL.DB;
using MiroLin.BL.ActionContext;

namespace MiroLin.BL
{
	public enum EntityChangeType
	{
		Inserted,
		Updated,
		Deleted
	}

	#region role enums
	public enum EntityRole
	{
		Entity,
		Detail,
		Extender,
		UDF,
		SecurityDef,
		SecurityEfective
	}

	public enum EntityRelRole
	{
		Detail,
		Relation,
		Many2Many,
		Ref,
		SubClass,
	}
	#endregion

}
