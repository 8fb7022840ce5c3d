using System;
using System.Runtime.InteropServices;

namespace Sage.fcs.client
{
    /// <summary>
    /// The GUID identifies this contract to COM clients and must not change while existing callers
    /// still use it.
    /// </summary>
    [
    ComVisible(true),
    Guid("857A6E91-7167-4AD3-9A3C-994623A54F8F"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface ILoginReq
    {
        /// <summary>
        /// Explicit enum values cross the COM boundary as integers, so renumbering LoginMode breaks
        /// existing callers.
        /// </summary>
        LoginMode mode { get; set; }
        string workgroup { get; set; }
        string user { get; set; }
        string password { get; set; }
        /// <summary>
        /// Base 64 X.509 certificate
        /// </summary>
        string certificatebase64 { get; set; }
        /// <summary>
        /// Part of the challenge that is to be signed with client certificate. Base 64 raw binary.
        /// </summary>
        string challengerawbase64 { get; set; }
        /// <summary>
        /// Signed challenge by client certificate. Hex string.
        /// </summary>
        string challengesignedhex { get; set; }
    }
}
