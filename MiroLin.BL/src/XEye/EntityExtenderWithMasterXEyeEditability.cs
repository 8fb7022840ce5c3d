/*
 * Makes every field of an extender read-only, with the XEye-locked message, while its master is an
 * edit-locked IEntityWithXEye; a null master or one without XEye leaves the rule unapplied.
 */
using MiroLin.BL.Validation.Editability;

namespace MiroLin.BL.XEye;

public class EntityExtenderWithMasterXEyeEditability : InterfaceEditabilityBuilder<IEntityExtender>
{
    #region Methods

    protected override IEntityEditabilityBuilderInitial<IEntityExtender> Configure()
    {
        return this.SetRule2BeReadOnly(this.Term(_ => true))
                   .ApplyIf(e => (e.Master as IEntityWithXEye)?.XEyeState.IsEditLocked() == true)
                   .ForAllFields()
                   .WithExplainMessage(SR.XEye_LockedByXE);
    }

    #endregion
}
