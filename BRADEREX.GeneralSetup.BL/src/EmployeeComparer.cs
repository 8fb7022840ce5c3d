/*
 * Treats two employees as equal when their Code values match, which lets LINQ Distinct remove
 * employees repeated by code.
 */
using System.Collections.Generic;


namespace BRADEREX.GeneralSetup.BL
{
	public class EmployeeComparer : IEqualityComparer<Employee>
	{
		public bool Equals(Employee x, Employee y)
		{
			if (ReferenceEquals(x, y)) return true;
			if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
				return false;
			return x.Code == y.Code;
		}
		/// <summary>
		/// A null employee or null Code hashes to 0, which agrees with Equals treating two null
		/// codes as equal.
		/// </summary>
		public int GetHashCode(Employee obj) => obj?.Code?.GetHashCode() ?? 0;
	}
}
