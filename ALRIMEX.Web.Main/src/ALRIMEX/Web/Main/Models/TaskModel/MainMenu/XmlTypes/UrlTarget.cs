/*
 * Two link-target choices, stored as a byte and marked serializable.
 */
using System;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes
{
	[Serializable]
	public enum UrlTarget : byte
	{
		Self,
		Blank
	}
}
