/*
 * Immutable pair of a table name and a count of affected records, compared by both fields so that
 * equal pairs also hash alike.
 */
using System;
using System.Collections.Generic;

namespace MiroLin.BL.DB
{
    public readonly struct TempTblRes : IEquatable<TempTblRes>
    {
        public string TableName { get; }
        public int RecordsAffected { get; }

        public TempTblRes(string tableName, int recordsAffected)
        {
            TableName = tableName;
            RecordsAffected = recordsAffected;
        }

        public override bool Equals(object obj)
        {
            if (obj is TempTblRes res)
            {
                return this.Equals(res);
            }

            return false;
        }

        public bool Equals(TempTblRes other)
        {
            // Equal only when the names match by ordinal, case-sensitive comparison and the counts
            // match; two null names count as equal.
            return this.TableName == other.TableName && this.RecordsAffected == other.RecordsAffected;
        }

        public override int GetHashCode()
        {
            // Multiply-add mixes the name's hash (zero when the name is null) with the count;
            // unchecked lets overflow wrap instead of throwing.
            return unchecked((-884298083 * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TableName)) * -1521134295 + RecordsAffected.GetHashCode());
        }

        public static bool operator ==(TempTblRes left, TempTblRes right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TempTblRes left, TempTblRes right)
        {
            return !(left == right);
        }
    }
}
