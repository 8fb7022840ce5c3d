/*
 * Contract for a named descriptor that turns batch-task parameter arguments into a string
 * dictionary.
 */
using System.Collections.Generic;

namespace MiroLin.Tech.BL.BatchTasks
{
    public interface ICustomBatchTaskParamTypeDescriptor
    {
        string Name { get; }
        Dictionary<string, string> GetArgs(CustomBatchTaskParamTypeDescriptorArgs prms);
    }
}
