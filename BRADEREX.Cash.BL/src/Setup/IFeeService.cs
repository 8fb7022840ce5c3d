/*
 * Declares a service that generates fees for an OperationRegistry operation.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Setup
{
    public interface IFeeService
    {
        void GenerateFees(OperationRegistry operation);
    }
}
