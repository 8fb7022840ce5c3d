/*
 * Byte-sized, mutually exclusive options for alert entity handling, numbered 0 to 2, whose display
 * names are SR resource keys.
 */
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.Alerts
{
    public enum AlertEntityHandle : byte
    {
        [Display(Name = "EntHdl_Once", ResourceType = typeof(SR))]
        Once = 0,

        [Display(Name = "EntHdl_Changed", ResourceType = typeof(SR))]
        Changed = 1,

        [Display(Name = "EntHdl_Always", ResourceType = typeof(SR))]
        Always = 2
    }
}
