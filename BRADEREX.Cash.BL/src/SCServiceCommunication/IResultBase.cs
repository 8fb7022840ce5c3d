/*
 * Lets result types expose a settable Error of an ErrorBase-derived type.
 */
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.SCServiceCommunication;

internal interface IResultBase<TError> where TError : ErrorBase
{
    TError Error { get; set; }
}
