/*
 * Declares the late-bound COM shape of a work execution request: a product from the Public enum,
 * project and work strings, a parameters string and a concatdata flag.
 */
using System;
using System.Runtime.InteropServices;
using Sage.fcs.client.Public;

namespace Sage.fcs.client
{
    [
    ComVisible(true),
    Guid("EBF51822-6AC8-4AF8-8285-E246C8646DBF"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface IWorkExecReq
    {
        ApifmtProductID product { get; set; }
        string project { get; set; }
        string work { get; set; }
        string parameters { get; set; }
        bool concatdata { get; set; }
    }
}
