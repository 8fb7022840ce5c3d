using System;
using System.Collections.Generic;

namespace MiroLin.Tools.WinServiceHostTools
{
    /// <summary>
    /// Immutable pair of a switch and its argument, with value equality over both strings.
    /// </summary>
    public struct SwitchArgumentPair : IEquatable<SwitchArgumentPair>
    {
        public string SwitchName { get; }
        public string Argument { get; }

        public SwitchArgumentPair(string name, string argument)
        {
            SwitchName = name;
            Argument = argument;
        }

        public override bool Equals(object obj)
        {
            return obj is SwitchArgumentPair pair && Equals(pair);
        }

        public bool Equals(SwitchArgumentPair other)
        {
            // String == compares ordinally and is case-sensitive; the builder lowercases switch
            // names but leaves arguments as typed.
            return SwitchName == other.SwitchName &&
                   Argument == other.Argument;
        }

        public override int GetHashCode()
        {
            var hashCode = -1471799472;
            // Combines both string hashes, with null hashing as 0. The multiplication wraps on
            // overflow unless the build enables checked arithmetic.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SwitchName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Argument);
            return hashCode;
        }

        public static bool operator ==(SwitchArgumentPair left, SwitchArgumentPair right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SwitchArgumentPair left, SwitchArgumentPair right)
        {
            return !(left == right);
        }
    }
}
