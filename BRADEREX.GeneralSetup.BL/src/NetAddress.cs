/*
 * Defines the shared shape of an owned net address (type, main flag, address text, comment), a
 * validator that requires a non-empty Address, and a mapping base that each owner-specific
 * subclass gives its own table name.
 */
using System;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("NetAddress", typeof(SR))]
	public class NetAddress<TId, TOwner> : CmpPsevdoOwned<TId, TOwner>, INetAddress, ICanBeMain
		where TId : IEquatable<TId>
	{
		public virtual NetAddressType Type { get; set; }
		public virtual bool Main { get; set; }
		public virtual string Address { get; set; }
		public virtual string Comment { get; set; }
	}

	public class NetAddressValidator<T, TId, TOwner> : ValidationDef<T>
		where T : NetAddress<TId, TOwner>
		where TId : IEquatable<TId>
	{
		public NetAddressValidator()
		{
			Define(x => x.Address).NotNullableAndNotEmpty();
		}
	}

	public class NetAddressNhibMap<TNetAddress> : ClassMapping<TNetAddress>
		where TNetAddress : class, INetAddress
	{
		protected NetAddressNhibMap(string tableName)
		{
			this.TableName(tableName);
			// The key column is the table name plus "_ID", e.g. BNK_NADDR gives BNK_NADDR_ID.
			this.TablePKColName(tableName + "_ID");
			this.Cache(c => c.Usage(CacheUsage.ReadWrite));
		}
	}
}
