/*
 * Carries a batch update request: the ids to change and the names of the properties that change.
 */
using System.Collections.Generic;

namespace MiroLin.BL.BatchUpdate
{
  public class BatchUpdate<TId> : IBatchUpdate
  {
    private List<string> _changedProperies;
    public IReadOnlyList<TId> Ids { get; set; }
    /// <summary>
    /// Created on first read, so it is never null.
    /// </summary>
    public IList<string> ChangedProperties => _changedProperies ?? (_changedProperies = new List<string>());

    public void AddChangedProperty(string property)
    {
      ChangedProperties.Add(property);
    }
  }
}
