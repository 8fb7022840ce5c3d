/*
 * Makes every field except XEyeState read-only, with the locked message, while the entity's state
 * is edit-locked.
 */
using MiroLin.BL.Validation.Editability;

namespace MiroLin.BL.XEye;

public class EntityWithXEyeEditability : InterfaceEditabilityBuilder<IEntityWithXEye>
{
    #region Methods

    protected override IEntityEditabilityBuilderInitial<IEntityWithXEye> Configure()
    {
        // The second rule is applied always with a false term, so XEyeState itself is never made
        // read-only by this builder.
        return
            this.SetRule2BeReadOnly(this.Term(_ => true))
                .ApplyIf(e => e.XEyeState.IsEditLocked())
                .ForAllFieldsExcept(t => t.XEyeState)
                .WithExplainMessage(SR.XEye_LockedByXE)
                .SetRule2BeReadOnly(this.Term(_ => false)).ApplyAlways().ForFields(t => t.XEyeState).WithExplainMessage("");
    }

    #endregion
}
