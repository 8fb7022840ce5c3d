using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Models.Validation
{
    /// <summary>
    /// Client validation rule makers by constraint type: a constraint gets the rules of every maker registered for its
    /// type or a base of it, in the order they were added.
    /// </summary>
    public class RuleEmitterList<TInputBase>
    {
        private readonly List<Func<TInputBase, ModelMetadata, ControllerContext, int, ModelClientValidationRule>> _emitters =
            new List<Func<TInputBase, ModelMetadata, ControllerContext, int, ModelClientValidationRule>>();

        public RuleEmitterList<TInputBase> AddSingle<TSource>(Func<TSource, ModelMetadata, ControllerContext, int, ModelClientValidationRule> emitter)
        {
            if (emitter == null) throw new ArgumentNullException(nameof(emitter));
            _emitters.Add((item, metadata, context, langId) => item is TSource source ? emitter(source, metadata, context, langId) : null);
            return this;
        }

        public IEnumerable<ModelClientValidationRule> EmitRules(TInputBase item, ModelMetadata metadata, ControllerContext context, int langId)
        {
            foreach (var emitter in _emitters.ToArray())
            {
                var rule = emitter(item, metadata, context, langId);
                if (rule != null)
                    yield return rule;
            }
        }

        public bool IsEmpty() => _emitters.Count == 0;
    }
}
