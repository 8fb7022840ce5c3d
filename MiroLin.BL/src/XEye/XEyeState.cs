namespace MiroLin.BL.XEye;

/// <summary>
/// Review ("X-Eye", four-eyes) state of an entity.
/// </summary>
public enum XEyeState
{
    None = 0,
    InProcess,
    Active,
    Approved,
    Confirmed,
    Rejected,
    CreateRejected,
    DeleteApproved,
    DeleteConfirmed,
    DependentActive,
    Holded,
    EditLocked,
    EditAndConfirmLocked
}

/// <summary>
/// Entity whose changes go through a review.
/// </summary>
public interface IEntityWithXEye : IEntity
{
    XEyeState XEyeState { get; set; }
}
