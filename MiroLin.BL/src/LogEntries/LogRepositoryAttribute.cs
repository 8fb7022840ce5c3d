using System.Linq.Expressions;

namespace MiroLin.BL.LogEntries
{
}
