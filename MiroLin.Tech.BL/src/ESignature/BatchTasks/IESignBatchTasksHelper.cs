namespace MiroLin.Tech.BL.ESignature.BatchTasks
{
    /// <summary>
    /// Runs a document status check for a letter and envelope on a cron expression, naming the
    /// repository component and properties.
    /// </summary>
    public interface IESignBatchTasksHelper
    {
        void RunDocCheckStatusTask(long letterId, string envelopeId, string documentId, string cronExpression, string repoComponentName, string eSignDocPropName, string statusPropName, string fileStorePropName);
    }
}
