using MiroLin.OData.DTO;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
    /// <summary>
    /// An account with its extenders and user-defined fields.
    /// </summary>
    [DtoEntity(typeof(Account))]
    public class AccountDtoWithExtenders : DtoEntityWithExtenders<Account, long> { }

    public class AccountDtoWithExtendersProfile : DtoEntityWithExtendersProfile<Account, long, AccountDtoWithExtenders> { }
}
