/*
 * Relabels a DateTimeOffset's server-local clock time as UTC. For example, on a UTC+3 server,
 * 10:00+00:00 becomes 13:00 local and is written as 13:00+00:00.
 */
using System;
using Microsoft.OData;
using Microsoft.OData.Edm;

namespace MiroLin.OData.Extensions
{
    internal class DatabaseDateTimeToUtcConverter : ODataPayloadValueConverter
    {
        public override object ConvertToPayloadValue(object value, IEdmTypeReference edmTypeReference)
        {
            if (value is DateTimeOffset dateTimeOffset)
                value = new DateTimeOffset(DateTime.SpecifyKind(dateTimeOffset.LocalDateTime, DateTimeKind.Utc));

            return base.ConvertToPayloadValue(value, edmTypeReference);
        }
    }
}
