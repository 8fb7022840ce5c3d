using System;

namespace BRADEREX.AccAuthorization.Web
{
    /// <summary>
    /// State bits a delegation card gives from GetActionsAvailability: 1 is the new-card bit of UserActionMode; the others are
    /// 8 and over, so BaseReadOnlyController refuses an action whose availability mode shares none of them, and
    /// GetDenyReasonMessage reads them back into the refusal's message.
    /// </summary>
    [Flags]
    internal enum EntityActionAvailability
    {
        DisabledForNew = 1,
        Cloneable = 8,
        Close = 16,
        PrevalidatedAccAuth = 32,
        FinalyValidatedAccAuth = 64,
        LettersGenerated = 128
    }

    /// <summary>State bits of a letter (draft, sent, lapsed, lapsed and sent, archived), read back as the refusal's reason.</summary>
    [Flags]
    internal enum NotAllowedActionReasonOption
    {
        EntityEditAvailable = 8,
        ContractInNonActualStatus = 16,
        EntityCanNotBeSent = 32,
        EntityHasErrorsAndWarnings = 64,
        EntityAvailableOnlyIfEntityIsDraft = 128
    }
}
