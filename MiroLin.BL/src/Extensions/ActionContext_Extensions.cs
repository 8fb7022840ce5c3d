using NHibernate.Event;
using NHibernate.Hql.Ast.ANTLR.Tree;
using MiroLin.BL.ActionContext;
using MiroLin.BL.NhibTune;

namespace MiroLin.BL.Extensions
{
}
