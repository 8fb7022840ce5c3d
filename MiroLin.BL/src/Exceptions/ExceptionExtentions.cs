/*
 * Turns exceptions into text for the user. GetMessageToDisplay unwraps one
 * TargetInvocationException and picks a message by exception type: a constraint violation's own
 * text or a foreign-key text, stale-object texts depending on isFromCard, the messages of a
 * validation exception, or else the innermost exception's message. GetErrorsMessage and
 * GetEntitiesErrors format validation results as "caption - message; " lines; the first returns
 * one string and the second groups the lines by entity id. Builders come from a pool and go back
 * through GetStringAndRelease or Free.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NHibernate;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

namespace MiroLin.BL.Exceptions
{
    public static class ExceptionExtentions
    {
        public static string GetMessageToDisplay(this Exception e, bool isFromCard = true)
        {
            // Only one level of TargetInvocationException is removed; a null e reaches the last
            // line and yields null.
            var exceptionToCheck = (e as TargetInvocationException)?.InnerException ?? e;
            if (exceptionToCheck != null)
            {
                switch (exceptionToCheck)
                {
                    case ConstraintViolationExException constraintEx:
                        // An empty user message falls back to the general foreign-key text.
                        return string.IsNullOrEmpty(constraintEx.UserMessage)
                                   ? SR.ForeingKeyException
                                   : constraintEx.UserMessage;
                    case StaleObjectStateException _:
                        return isFromCard
                                   ? SR.StaleObjectState + Environment.NewLine + SR.StaleObjectStateDuplicateTab
                                   : SR.StatementsStaleObjectState;
                    // A validation exception whose InvalidEntities is null or empty falls through
                    // to the default branch.
                    case ValidationException validationException when validationException.InvalidEntities?.Count > 0:
                        // For a card, only non-empty messages are kept, one per line, without
                        // property captions.
                        if (isFromCard)
                        {
                            // ошибки с сервера могут приходить без сообщений(в том числе и при доменной валидации),
                            // по аналогии с SerializableSimpleValidationException
                            var sbMessage = PooledStringBuilder.GetLazy(512);
                            foreach (var itemMessage in validationException.InvalidEntities
                                .SelectMany(x => x.Value))
                            {
                                if (!string.IsNullOrEmpty(itemMessage.Message))
                                {
                                    sbMessage.Value.AppendLine(itemMessage.Message);
                                }
                            }
                            return PooledStringBuilder.GetStringAndRelease(sbMessage);
                        }
                        // Otherwise captions are added by GetErrorsMessage; its fallbacks call
                        // this method with isFromCard left true, so the two methods do not call
                        // each other in a loop.
                        return GetErrorsMessage(validationException);
                    default:
                        Exception innerException = exceptionToCheck;
                        // Example: a wrapper around an ADO exception around a driver exception
                        // yields the driver exception's message.
                        while (innerException.InnerException != null)
                        {
                            innerException = innerException.InnerException;
                        }
                        return innerException.Message;
                }
            }
            return e?.Message;
        }

        public static string GetErrorsMessage(this ValidationException e)
        {
            // With no results the text comes from GetMessageToDisplay, which takes its default
            // branch for this case.
            if (e.InvalidEntities.Count == 0)
            {
                return e.GetMessageToDisplay();
            }

            var sb = PooledStringBuilder.GetLazy(512);
            try
            {
                foreach (var invalid in e.InvalidEntities)
                {
                    var classtype = invalid.Key?.GetType();
                    foreach (var resalt in invalid.Value)
                    {
                        // Results with neither a property nor a message are skipped.
                        if (string.IsNullOrEmpty(resalt.PropertyName) && string.IsNullOrEmpty(resalt.Message))
                        {
                            continue;
                        }
                        sb.Value.Append(LocalizationHelper.GetPropertyCaption(classtype, resalt.PropertyName,
                            resalt.PropertyName, -1, -1, true));
                        // Example: property Amount with message "must be positive" gives its
                        // caption, " - ", the message and "; ", ending the line.
                        if (!string.IsNullOrEmpty(resalt.PropertyName) && !string.IsNullOrEmpty(resalt.Message))
                        {
                            sb.Value.Append(" - ");
                        }
                        sb.Value.Append(resalt.Message).Append("; ");
                        sb.Value.AppendLine();
                    }
                }
                // The lazy builder exists only once a result was appended; with none, the text
                // falls back to the card path of GetMessageToDisplay.
                return sb.IsValueCreated && sb.Value.Length > 0
                           ? sb.Value.ToString()
                           : e.GetMessageToDisplay();
            }
            finally
            {
                // Returns the builder to the pool on every exit, including an exception thrown by
                // the caption lookup.
                PooledStringBuilder.Free(sb);
            }
        }

        /// <summary>
        /// Builds one text per entity id in the same line format as GetErrorsMessage; keys that are
        /// not IEntity&lt;TId&gt; produce no entry.
        /// </summary>
        public static IDictionary<TId, string> GetEntitiesErrors<TId>(this ValidationException e)
            where TId : IEquatable<TId>
        {
            var dictToReturn = new Dictionary<TId, string>();

            foreach (var invalid in e.InvalidEntities)
            {
                // Each entity has its own builder, and it is released only when the key has a TId
                // id. Entries that share the same id have their messages joined.
                var sb = PooledStringBuilder.Get(512);
                var classtype = invalid.Key?.GetType();

                foreach (var resalt in invalid.Value)
                {
                    if (string.IsNullOrEmpty(resalt.PropertyName) && string.IsNullOrEmpty(resalt.Message))
                    {
                        continue;
                    }
                    sb.Append(LocalizationHelper.GetPropertyCaption(classtype, resalt.PropertyName,
                        resalt.PropertyName, -1, -1, true));
                    if (!string.IsNullOrEmpty(resalt.PropertyName) && !string.IsNullOrEmpty(resalt.Message))
                    {
                        sb.Append(" - ");
                    }
                    sb.Append(resalt.Message).Append("; ");
                    sb.AppendLine();
                }

                if (invalid.Key is IEntity<TId> entityWithPk)
                {
                    var text = PooledStringBuilder.GetStringAndRelease(sb);
                    // Example: two invalid keys with Id 5 leave one entry holding the first text
                    // followed by the second.
                    dictToReturn[entityWithPk.Id] = dictToReturn.TryGetValue(entityWithPk.Id, out var prev)
                                                        ? prev + text
                                                        : text;
                }
            }

            return dictToReturn;
        }
    }
}
