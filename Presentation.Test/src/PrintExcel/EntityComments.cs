/*
 * Holds an Id and Comments pair with value equality: two instances are equal when both strings
 * match, and GetHashCode combines both strings' default hashes, so equal instances hash alike and
 * work as set or dictionary keys.
 */
using System.Collections.Generic;

namespace Presentation.Test.PrintExcel
{
    class EntityComments
    {
        public string Id { get; set; }
        public string Comments { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as EntityComments;
            return other != null && Id == other.Id && Comments == other.Comments;
        }
        public override int GetHashCode()
        {
            var hashCode = -804598793;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Comments);
            return hashCode;
        }
    }
}
