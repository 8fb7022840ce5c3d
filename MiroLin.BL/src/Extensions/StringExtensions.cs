using System;
using System.Linq.Expressions;
using MiroLin.BL.Extensions;
using T = System.String;
using MiroLin.BL;

namespace MiroLin.BL.Extensions
{
}
