/*
 * View column exposing an editable caption plus its property path, column type and column name.
 */
using System;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings;

public interface IEntityViewColumn
{
	string Caption { get; set; }

	PropertyPathInfo GetPropertyPathInfo();

	Type GetColumnType();

	string GetColumnName();
}
