/*
 * Declares a credit account and its identifier, typed by an account base and a long-keyed extender
 * over it.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public interface IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier> where TAcc : AccountBase where TCreditAcc : EntityExtender<TAcc, long>
    {
        TCreditAcc AccToCr { get; set; }
        TCreditAccIdentifier CreID { get; set; }
    }
}
