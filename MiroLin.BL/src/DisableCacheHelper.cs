using MiroLin.BL.ActionContext;

namespace MiroLin.BL
{
}
