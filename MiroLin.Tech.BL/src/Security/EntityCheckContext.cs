/*
 * Internal byte enum with a single context, HasExtenders, as value 0.
 */
using MiroLin.Tech.BL.Security.RightPolicy;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace MiroLin.Tech.BL.Security
{
    internal enum EntityCheckContext : byte
    {
        HasExtenders = 0
    }
}
