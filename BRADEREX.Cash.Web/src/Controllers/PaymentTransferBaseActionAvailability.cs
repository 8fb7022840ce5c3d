/*
 * Bit flags for the modes and actions in which a payment transfer operation is available; Always
 * sets all five, giving 31.
 */
using System;



namespace BRADEREX.Cash.Web.Controllers
{
    [Flags]
    public enum PaymentTransferBaseActionAvailability
    {
        None = 0,
        InCreationMode = 1,
        InReadOnlyMode = 2,
        InEditMode = 4,
        Edit = 8,
        Delete = 16,
        Always = InReadOnlyMode | InCreationMode | InEditMode | Edit | Delete
    }
}
