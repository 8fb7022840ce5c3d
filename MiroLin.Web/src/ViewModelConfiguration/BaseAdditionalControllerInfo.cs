/*
 * Carries a title and a read-only flag for extra controller information, with value equality on
 * the title alone, compared ignoring case, and ToString returning the title. When an instance is
 * set as AdditionalControllerInfo of ViewModelVariationParameters, its equality and hash feed that
 * class's equality and hash.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration
{
    public sealed class BaseAdditionalControllerInfo : IEquatable<BaseAdditionalControllerInfo>
    {
        public BaseAdditionalControllerInfo(): this(null, false)
        {
        }

        public BaseAdditionalControllerInfo(string title, bool isReadOnly = false)
        {
            Title = title;
            IsReadOnly = isReadOnly;
        }

        public string Title { get; set; }
        public bool IsReadOnly { get; set; }

        public bool Equals(BaseAdditionalControllerInfo other)
        {
            // IsReadOnly is ignored, so a read-only "Edit" equals a writable "EDIT"; a null title
            // equals only another null title.
            return other != null && string.Equals(Title, other.Title, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            var title = obj as BaseAdditionalControllerInfo;
            return (object)title != null && Equals(title);
        }

        public static bool operator ==(BaseAdditionalControllerInfo additionalControllerInfo1, BaseAdditionalControllerInfo additionalControllerInfo2)
        {
            if ((object)additionalControllerInfo1 != null && (object)additionalControllerInfo2 != null)
            {
                return additionalControllerInfo1.Equals(additionalControllerInfo2);
            }
            // With a null operand this falls to object.Equals, which is true only when both
            // operands are null.
            return Equals(additionalControllerInfo1, additionalControllerInfo2);
        }

        public static bool operator !=(BaseAdditionalControllerInfo additionalControllerInfo1, BaseAdditionalControllerInfo additionalControllerInfo2)
        {
            if ((object)additionalControllerInfo1 != null && (object)additionalControllerInfo2 != null)
            {
                return !additionalControllerInfo1.Equals(additionalControllerInfo2);
            }

            return !Equals(additionalControllerInfo1, additionalControllerInfo2);
        }

        public override int GetHashCode()
        {
            // The hash ignores case just as Equals does, and a null title hashes as the empty
            // string.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Title ?? string.Empty);
        }

        public override string ToString()
        {
            return Title;
        }

    }
}
