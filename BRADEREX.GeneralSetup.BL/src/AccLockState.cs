using System;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
	/// Defines an Enum for lock state of account
	/// </summary>
	public enum AccLockState
	{
		/// <summary>
		/// Zero, so an unset lock state reads as Unlocked.
		/// </summary>
		Unlocked = 0,
		Locked = 1
	}
}
