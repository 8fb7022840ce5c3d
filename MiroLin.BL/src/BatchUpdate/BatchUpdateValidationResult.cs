/*
 * A validation result for batch updates that keeps the message as given in MessageCalculated and a
 * prefix-stripped form in Message. It also carries an optional property name, path, checked value
 * and match tags.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL.Validation;

namespace MiroLin.BL.BatchUpdate
{
  public class BatchUpdateValidationResult : IValidationResult
  {
    public BatchUpdateValidationResult(String message, String propertyName = null, String propertyPath = null,
    Object checkedValue = null, ICollection<Object> matchTags = null)
    {
      Message = ValidationMessageHelper.GetMessageWoPrefix(message);
      MessageCalculated = message;
      PropertyName = propertyName;
      PropertyPath = propertyPath;
      CheckedValue = checkedValue;
      MatchTags = matchTags;
    }

    public String PropertyName { get; }
    /// <summary>
    /// The only property a subclass may set again after construction.
    /// </summary>
    public virtual String PropertyPath { get; protected set; }
    public String Message { get; }
    public String MessageCalculated { get; }
    public Object CheckedValue { get; }
    public ICollection<Object> MatchTags { get; }
  }
}
