/*
 * Marks date/time properties whose values keep milliseconds, and answers for a member or a
 * property path whether that applies.
 */
using System;
using System.Reflection;
using MiroLin.Tools;
using JetBrains.Annotations;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class WithMillisecondsAttribute : Attribute
    {
        public bool WithMilliseconds { get; private set; }

        public WithMillisecondsAttribute(bool withMilliseconds = true) => WithMilliseconds = withMilliseconds;

        public static bool IsDateTimeOrTimeWithMilliseconds(MemberInfo prop)
        {
            if (prop is null)
            {
                return false;
            }

            var attr = prop.GetCustomAttribute<WithMillisecondsAttribute>();

            // When the member has no attribute, the same-named property of each interface of the
            // declaring type is checked, and the first attribute found wins.
            if (attr is null)
            {
                foreach (var interfaceType in prop.DeclaringType.GetInterfaces())
                {
                    attr = interfaceType.GetProperty(prop.Name)
                        ?.GetCustomAttribute<WithMillisecondsAttribute>();

                    if (attr is not null)
                    {
                        break;
                    }
                }
            }

            // An attribute given false, or no attribute at all, yields false, as does a member
            // that IsDateWithTime rejects.
            return prop.IsDateWithTime() && (attr?.WithMilliseconds ?? false);
        }

        /// <summary>
        /// If the path yields no PropInfo, null reaches the overload above and the answer is false.
        /// </summary>
        public static bool IsDateTimeOrTimeWithMilliseconds([NotNull] Type containerType,
            [NotNull] string propertyName) =>
            IsDateTimeOrTimeWithMilliseconds(
                PropertyPathInfo.TryCreatePropertyPathInfo(containerType, propertyName)?.PropInfo);
    }
}
