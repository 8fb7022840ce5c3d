/*
 * Decides whether an XEye state blocks editing the entity, and whether it blocks links to the
 * entity, which is the test behind HasLinkOnEntityLockedByXEye.
 */
namespace MiroLin.BL.XEye;

public static class XEyeStateHlp
{
    #region Static Methods

    public static bool IsEditLocked(this XEyeState state)
    {
        // While a RestoreFromShadowCopy modification context is active, nothing is edit-locked, so
        // a restore can write; otherwise Active, DeleteApproved and DependentActive lock editing.
        if (
            !IocContainer.Get<IOprnContext>()
                         .IsContextActive<EntityWithXEyeModificationContext>(EntityWithXEyeModificationContext.RestoreFromShadowCopy))
        {
            switch (state)
            {
                case XEyeState.Active:
                case XEyeState.DeleteApproved:
                case XEyeState.DependentActive:
                    return true;
            }
        }

        return false;
    }

    public static bool IsUseLocked(this XEyeState state)
    {
        // Every state except the default value and Approved is use-locked, and the restore context
        // has no effect here. For example, DeleteApproved is both edit-locked and use-locked.
        return state != default(XEyeState)
            && state != XEyeState.Approved;
    }

    #endregion
}
