/*
 * Declares an indexed, counted sequence that is also disposable; IOprnContext.AddContexts returns
 * one holding its context helpers, so a caller gets them back as a single disposable.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq.Expressions;
using MiroLin.BL.ActionContext;
using MiroLin.BL.DB;
using MiroLin.Tools;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Cfg.Loquacious;
using NHibernate.Engine;
using NHibernate.Event;
using NHibernate.Hql.Ast.ANTLR.Util;
using NHibernate.Metadata;
using NHibernate.Persister.Entity;
using NHibernate.Type;
using NHibernate.SqlCommand;
using System.Collections;

namespace MiroLin.BL.Extensions
{
	public interface IDisposableCollection<TDisposable> : IEnumerable<TDisposable>, IDisposable
	{
		TDisposable this[int index] { get; }
		int Count { get; }
	}

	public static class EntityExtensions
	{
	}
}
