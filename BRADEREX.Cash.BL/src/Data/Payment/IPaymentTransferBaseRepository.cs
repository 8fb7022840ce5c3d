/*
 * Declares the long-keyed repository for a payment transfer type built from its participants and
 * properties. It adds optional validation that returns results for one entity and a yes/no check
 * over many entities.
 */
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.BL;
using MiroLin.Tech.BL;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public interface IPaymentTransferBaseRepository<T, TParticipants, TProperties> : IRepositoryExtended<T, long> where T : PaymentTransferBase<TParticipants, TProperties> where TParticipants : PaymentTransferBaseParticipants,new() where TProperties : PaymentTransferBaseProperties,new()
    {
        IEnumerable<IValidationResult> ValidateOptional(T entity);
        bool IsOptionalValid(IEnumerable<T> entities);
    }
}
