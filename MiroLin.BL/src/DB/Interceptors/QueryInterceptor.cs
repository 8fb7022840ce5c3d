using NHibernate;
using NHibernate.SqlCommand;

namespace MiroLin.BL.DB.Interceptors
{
  class QueryInterceptor : BaseInterceptorDecorator
  {
    public QueryInterceptor(
      IInterceptor innerInterceptor) : base(innerInterceptor)
    { }

    /// <summary>
    /// Событие на выполнение запроса
    /// </summary>
    /// <param name="sql">Собственно, запрос</param>
    public override SqlString OnPrepareStatement(SqlString sql)
    {
      // Returns the SQL unchanged and does not call the inner interceptor, so inner
      // OnPrepareStatement overrides never run.
      return sql;
    }
  }
}
