/*
 * Contract that builds a list of ZBAPair objects from an OperationRegistry.
 */
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.RecEngine;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.ZBA
{
    public interface IZBAPairsGenerator
    {
        IList<ZBAPair> GeneratePairs(OperationRegistry operation);
    }
}
