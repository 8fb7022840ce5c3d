/*
 * Declares the late-bound COM shape of one work entry. Types and tasks are untyped objects, so
 * their contents are not fixed here.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.fcs.client
{
    [
    ComVisible(true),
    Guid("23250664-DE65-4D9C-A83D-4A45074F02EF"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface IWorkList
    {
        string code { get; set; }
        string name { get; set; }
        string version { get; set; }
        object types { get; set; }
        object tasks { get; set; }
    }
}
