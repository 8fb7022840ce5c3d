/*
 * Declares running interco flows generation for a given operation registry.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Intercompany
{
    public interface IIntercoFlowsGenerationService
    {
        void ProcessIntercoFlowsGeneration(OperationRegistry operation);
    }
}
