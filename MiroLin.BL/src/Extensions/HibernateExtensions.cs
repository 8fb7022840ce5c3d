using MiroLin.BL.DB;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Cfg.Loquacious;
using NHibernate.Criterion;
using NHibernate.Dialect;
using NHibernate.Engine.Query;
using NHibernate.Engine.Query.Sql;
using NHibernate.Event;
using NHibernate.Hql.Ast.ANTLR;
using NHibernate.Hql.Ast.ANTLR.Util;
using NHibernate.Hql.Util;
using NHibernate.Id;
using NHibernate.Impl;
using NHibernate.Loader.Criteria;
using NHibernate.Loader.Custom;
using NHibernate.Mapping;
using NHibernate.Metadata;
using NHibernate.Persister.Entity;
using NHibernate.SqlCommand;
using NHibernate.Type;
using NHibernate.Util;
using System.Data.Common;
using Antlr.Runtime;

namespace MiroLin.BL.Extensions
{
}
