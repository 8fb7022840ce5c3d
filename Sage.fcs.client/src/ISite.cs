/*
 * Declares the late-bound COM shape of a site record. Its members match IProfile's in name and
 * type, but the two interfaces have separate GUIDs.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.fcs.client
{
    [
    ComVisible(true),
    Guid("AF1E17A1-FD69-4277-80F9-665328896A41"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface ISite
    {
        string name { get; set; }
        string description { get; set; }
        int type { get; set; }
        bool active { get; set; }
        string lastactionuser { get; set; }
    }
}
