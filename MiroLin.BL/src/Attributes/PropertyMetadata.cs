/*
 * Holds a named metadata value and converts implicitly to and from a (name, value) tuple.
 * Converting a null instance yields a tuple of two nulls.
 */
using System;

namespace MiroLin.BL.Attributes
{
	public class PropertyMetadata
	{
		public string MetadataName { get; }

		public object MetadataValue { get; }

		private PropertyMetadata()
		{			
		}

		public PropertyMetadata(string metadataName, object metadataValue)
		{
			MetadataName = metadataName;
			MetadataValue = metadataValue;
		}

		public static implicit operator ValueTuple<string, object>(PropertyMetadata md)
		{
			return new ValueTuple<string, object>(md?.MetadataName, md?.MetadataValue);
		}

		public static implicit operator PropertyMetadata(ValueTuple<string, object> md)
		{
			return new PropertyMetadata(md.Item1, md.Item2);
		}
	}
}
