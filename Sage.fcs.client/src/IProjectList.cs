/*
 * Declares the late-bound COM shape of one project entry; family and format take enum types from
 * the Public namespace, and the rest are strings and integers.
 */
using System;
using System.Runtime.InteropServices;
using Sage.fcs.client.Public;

namespace Sage.fcs.client
{
    [
    ComVisible(true),
    Guid("A068F262-6740-4187-A680-4AB6A112940D"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface IProjectList
    {
        string code { get; set; }
        string name { get; set; }
        /// <summary>
        /// Typed object, so any COM variant can be stored; the interface does not fix what it
        /// holds.
        /// </summary>
        object types { get; set; }
        int licence { get; set; }
        ApifmtFamily family { get; set; }
        ApifmtFormat format { get; set; }
        int nbrwork { get; set; }
        int productid { get; set; }
    }
}
