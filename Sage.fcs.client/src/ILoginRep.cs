/*
 * Declares the late-bound COM contract for a login reply: five string properties, each read-write,
 * so every implementer must supply both accessors.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.fcs.client
{
    [
    ComVisible(true),
    Guid("FDB480DE-DE1E-4DCD-8446-96BFD4D3BB82"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface ILoginRep
    {
        string authorization { get; set; }
        string description { get; set; }
        string twofactorauth { get; set; }
        string fcsuser { get; set; }
        string idpurl { get; set; }
    }
}
