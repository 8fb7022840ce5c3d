/*
 * Same lock as for extenders, but keyed on the UDF's Owner: all UDF fields become read-only while
 * the owner is an edit-locked IEntityWithXEye.
 */
using MiroLin.BL.UDF;
using MiroLin.BL.Validation.Editability;

namespace MiroLin.BL.XEye;

public class UdfWithXEyeEditability : InterfaceEditabilityBuilder<IEntityUDFBase>
{
    #region Methods

    protected override IEntityEditabilityBuilderInitial<IEntityUDFBase> Configure()
    {
        return this.SetRule2BeReadOnly(this.Term(_ => true))
                   .ApplyIf(e => (e.Owner as IEntityWithXEye)?.XEyeState.IsEditLocked() == true)
                   .ForAllFields()
                   .WithExplainMessage(SR.XEye_LockedByXE);
    }

    #endregion
}
