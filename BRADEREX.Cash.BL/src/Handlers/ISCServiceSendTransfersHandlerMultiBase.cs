/*
 * Declares serializing send task parameters to a string and creating a new job handler instance.
 */
using MiroLin.Tech.BL.BatchTasks;
using System;

namespace BRADEREX.Cash.BL.Handlers
{
    public interface ISCServiceSendTransfersHandlerMultiBase
    {
        String SerializeParamsTyped(TransactionSendTaskParams prms);
        IJobHandler CreateNewJobInstance();
    }
}
