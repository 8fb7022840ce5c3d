/*
 * Stores a predicate for items on a collection property's metadata under "SkipListItem". The
 * static IsToSkip reads it back and applies it to one item, so callers can test each element of
 * the collection.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SkipListItemsAttribute : Attribute, IMetadataAttribute
    {
        public SkipListItemsAttribute(Func<object, bool> condition)
        {
            this.Condition = condition;
        }
        public Func<object, bool> Condition { get; }
        public const string KEY_NAME = "SkipListItem";

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            metadata.AdditionalValues.Add(KEY_NAME, this.Condition);
        }

        public static bool IsToSkip(ModelMetadata collectionMd, object item)
        {
            if (collectionMd == null)
            {
                throw new ArgumentNullException(nameof(collectionMd));
            }

            object obj;
            // Returns false when no predicate is stored. Otherwise the value is cast and called,
            // so a null delegate throws NullReferenceException and any other kind of value under
            // the key throws InvalidCastException.
            return collectionMd.AdditionalValues.TryGetValue(KEY_NAME, out obj) && ((Func<object, bool>)obj)(item);
        }
    }
}
