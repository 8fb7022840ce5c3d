using NHibernate.Type;
using static MiroLin.BL.Extensions.ReflectionHelper;
using NHibernate;

namespace MiroLin.BL
{
}
