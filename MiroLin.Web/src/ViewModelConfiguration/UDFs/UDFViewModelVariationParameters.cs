using System;

namespace MiroLin.Web.ViewModelConfiguration.UDFs
{
	/// <summary>
	///   A set of parameters that determine the structure of a <see cref="UDFViewModel{TDataType,TOwner}" /> to be returned by a
	///   view model provider.
	/// </summary>
	/// <seealso cref="ViewModelVariationParameters" />
	public class UDFViewModelVariationParameters : ViewModelVariationParameters, IEquatable<UDFViewModelVariationParameters>
	{
		/// <summary>
		///   A delegate configuring the property descriptors for the <see cref="UDFViewModel{TDataType,TOwner}.Value" /> property. Must be set to use more precise configuration depending on the
		///   <see cref="UDFDataType" />.
		/// </summary>
		public Action<PropertyMetadataDescriptor> SetValueProperties { get; set; }

		/// <summary>
		///   The UDF identifier. Necessary as part of the mechanism to filter the view model's
		///   configuration depending on the actual type of the UDF in the database.
		/// </summary>
		/// <remarks>
		///   The <see cref="string.Format(string,object[])" /> method should format the id as an integer. This property's value should not become part of url
		///   or route when posting to a controller. This is because its value could become tampered. If other datasets are applied before the asp.net mvc model binding, data could
		///   unexpectedly be modified by the unwanted values of this property.
		/// </remarks>
		public int UdfId { get; set; }

		/// <summary>
		///   Determines whether the specified <see cref="UDFViewModelVariationParameters"/> is equal to this instance.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>
		///   Set to <c>true</c> if the specified <see cref="UDFViewModelVariationParameters"/> is equal to this instance.
		/// </returns>
		public bool Equals(UDFViewModelVariationParameters other)
		{
			// UdfId takes part in equality, matching GetHashCode. Delegates compare
			// by target and method, so two lambdas with the same body but different instances are
			// not equal.
			return other != null
				&& base.Equals(other)
				&& UdfId == other.UdfId
				&& SetValueProperties == other.SetValueProperties;
		}

		/// <summary>
		///   Determines whether the specified <see cref="Object" /> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>
		///   .
		/// </returns>
		public override bool Equals(object obj)
		{
			// A null or differently typed obj makes the cast yield null, so the method returns
			// false.
			var otherObj = obj as UDFViewModelVariationParameters;
			return obj != null && otherObj != null && Equals(otherObj);
		}

		/// <summary>
		///   Implements the operator ==.
		/// </summary>
		/// <param name="vmvParams1">The VMV parameters1.</param>
		/// <param name="vmvParams2">The VMV parameters2.</param>
		/// <returns>
		///   The result of the operator.
		/// </returns>
		public static bool operator ==(UDFViewModelVariationParameters vmvParams1, UDFViewModelVariationParameters vmvParams2)
		{
			// The object casts keep the null checks from calling this operator again, which would
			// recurse without end.
			if ((object)vmvParams1 != null && (object)vmvParams2 != null)
			{
				return vmvParams1.Equals(vmvParams2);
			}

			// When at least one side is null this calls object.Equals, so it is true only when
			// both are null.
			return Equals(vmvParams1, vmvParams2);
		}

		/// <summary>
		///   Implements the operator !=.
		/// </summary>
		/// <param name="vmvParams1">The VMV parameters1.</param>
		/// <param name="vmvParams2">The VMV parameters2.</param>
		/// <returns>
		///   The result of the operator.
		/// </returns>
		public static bool operator !=(UDFViewModelVariationParameters vmvParams1, UDFViewModelVariationParameters vmvParams2)
		{
			if ((object)vmvParams1 != null && (object)vmvParams2 != null)
			{
				return !vmvParams1.Equals(vmvParams2);
			}

			// Mirrors ==: with a null side, the result is true unless both are null.
			return !Equals(vmvParams1, vmvParams2);
		}

		/// <summary>
		///   Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		///   A hash code for the current <see cref="Object" />.
		/// </returns>
		public override int GetHashCode()
		{
			// Combining the base hash with UdfId means parameters that differ only in UdfId
			// usually land in different hash buckets.
			return Tuple.Create(base.GetHashCode(), UdfId).GetHashCode();
		}
	}
}
