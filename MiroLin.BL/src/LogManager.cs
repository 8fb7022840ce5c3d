using MiroLin.Tools;

namespace MiroLin.BL
{
}
