/*
 * Declares generation of entity numbers from an entity id, a type or a type argument, each with an
 * optional prefix, date template and trailing number length.
 */
using System;

namespace BRADEREX.GeneralSetup.BL
{
	public interface IEntityEnumeratorBL
	{
		string GetEntityNumber(Guid entityId, string prefix = null, string dateTemplate = null, byte? trailingNumLength = null);

		string GetEntityNumber(Type entityType, string prefix = null, string dateTemplate = null, byte? trailingNumLength = null);

		string GetEntityNumber<T>(string prefix = null, string dateTemplate = null, byte? trailingNumLength = null);
	}
}
