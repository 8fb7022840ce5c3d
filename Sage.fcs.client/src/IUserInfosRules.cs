/*
 * Declares the late-bound COM shape of account and password rules, directory and sign-in switches,
 * activation flags and four-eyes flags. Each name's first letter matches its type: i for int, b
 * for bool, s for string.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.fcs.client
{
    [
    ComVisible(true),
    Guid("DCBB748E-D234-469C-8357-99F787AEF009"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface IUserInfosRules
    {
        /// <summary>
        /// The interface puts no range on these four integers, so it does not stop zero or negative
        /// values.
        /// </summary>
        int iAccountsMinDigitsInPassword { get; set; }
        int iAccountsMinCapLettersInPassword { get; set; }
        int iAccountsMinPasswordLength { get; set; }
        int iAccountsCheckPasswordsHistoryLength { get; set; }
        bool bAccountsCheckPasswordsDifferFromUserName { get; set; }

        string sAccountsDefaultPassword { get; set; }

        bool bUseCustomLDAPServer { get; set; }

        bool bSageIDEnabled { get; set; }

        bool bSAMLEnabled { get; set; }
        bool bSAMLUseMail { get; set; }

        /// <summary>
        /// Each of the five activation flags has a four-eyes flag with the same suffix below; the
        /// four-eyes set adds Params, Conception and Correspondances.
        /// </summary>
        bool bActivateUsers { get; set; }
        bool bActivateSites { get; set; }
        bool bActivateProfiles { get; set; }
        bool bActivateBlacklist { get; set; }
        bool bActivateWhitelist { get; set; }
        bool bFourEyesUsers { get; set; }
        bool bFourEyesSites { get; set; }
        bool bFourEyesProfiles { get; set; }
        bool bFourEyesParams { get; set; }
        bool bFourEyesConception { get; set; }
        bool bFourEyesCorrespondances { get; set; }
        bool bFourEyesBlacklist { get; set; }
        bool bFourEyesWhitelist { get; set; }
    }
}
