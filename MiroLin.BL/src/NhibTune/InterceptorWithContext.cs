using NHibernate;
using NHibernate.Type;

namespace MiroLin.BL.NhibTune
{
}
