/*
 * Declares the late-bound COM shape of a profile record: name, description, integer type, active
 * flag and last action user, all read-write.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.fcs.client
{
    [
    ComVisible(true),
    Guid("C97F2563-11F6-48DA-9656-3A34CF5948F4"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface IProfile
    {
        string name { get; set; }
        string description { get; set; }
        int type { get; set; }
        bool active { get; set; }
        string lastactionuser { get; set; }
    }
}
