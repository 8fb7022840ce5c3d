/*
 * Declares the late-bound COM shape of a user record. It holds identity, security, language,
 * validity, lock and two-factor fields, with profiles and sites held as untyped objects.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.fcs.client
{
    [
    ComVisible(true),
    Guid("C4AF02FF-82AB-40D8-BE57-A1CD14F5C2A8"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface IUser
    {
        string name { get; set; }
        string description { get; set; }
        int securitylevel { get; set; }
        string lang { get; set; }
        string email { get; set; }
        int authenticationtype { get; set; }
        bool authenticatex509 { get; set; }
        /// <summary>
        /// Dates and times here are strings. Their format is not set by this interface and must be
        /// agreed between writer and reader.
        /// </summary>
        string validtilldate { get; set; }
        bool active { get; set; }
        string lastactionuser { get; set; }
        bool isvirtual { get; set; }
        bool issecurityleveldefined { get; set; }
        bool islanguagedefined { get; set; }
        bool twofactorauthlevel { get; set; }
        string tfasecretcodevalid { get; set; }
        string lockedtilldate { get; set; }
        string lockedtilltime { get; set; }
        object profiles { get; set; }
        object sites { get; set; }
    }
}
