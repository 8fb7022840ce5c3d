/*
 * Bit flags naming alert delivery channels; each value is its own bit, so Notification | Mail
 * equals 0x03.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.Alerts
{
    [Flags]
    public enum AlertDeliveryType: byte
    {
        [Display(Name = "Notification", ResourceType = typeof(SR))]
        Notification = 0x01,

        [Display(Name = "Email", ResourceType = typeof(SR))]
        Mail = 0x02
    }
}
