/*
 * Property attribute whose SkipTraverse flag is true unless false is passed; SKIP_TRAVERSE holds
 * the flag's name as a string constant.
 */
using System;
using JetBrains.Annotations;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SkipTraverseAttribute : Attribute
    {
        public const string SKIP_TRAVERSE = "skipTraverse";

        public bool SkipTraverse { get; }

        public SkipTraverseAttribute([UsedImplicitly] bool skipTraverse = true) => SkipTraverse = skipTraverse;
    }
}
