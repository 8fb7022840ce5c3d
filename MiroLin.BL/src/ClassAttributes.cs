using System.Resources;
using MiroLin.BL.Localization;

namespace MiroLin.BL
{
}
