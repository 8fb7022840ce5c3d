/*
 * Declares typed serialization of long-keyed batch task parameters to a string.
 */
using MiroLin.Tech.BL.BatchTasks;

namespace BRADEREX.Cash.BL.Handlers
{
    public interface ISCServiceGetTransfersStatusHandlerSingleBase
    {
        string SerializeParamsTyped(BatchTasksParams<long> prms);
    }
}
