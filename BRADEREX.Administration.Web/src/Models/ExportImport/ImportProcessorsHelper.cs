/*
 * Lists every IImportHelper component registered in the IoC container for a drop-down. The value
 * is the helper's Name, the label is its Description, and the group is ClassesByIdRegistry's id
 * string for its EntityType. Items are sorted by Name.
 */
using System.Collections.Generic;
using System.Linq;

using Castle.MicroKernel;

using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web.Models;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
	public static class ImportProcessorsHelper
	{
		public static IList<CustomStringListItem> GetImportHelpersList()
		{
			List<CustomStringListItem> list = new List<CustomStringListItem>();
			foreach (IHandler handler in IocContainer.GetAssignableHandlers(typeof(IImportHelper)))
			{
				// Each handler's component is resolved by its own component name, so every
				// registered implementation yields its own item.
				IImportHelper importHelper = IocContainer.Get<IImportHelper>(handler.ComponentModel.ComponentName.Name);
				list.Add(new CustomStringListItem() { Value = importHelper.Name, Name = importHelper.Description, Group = ClassesByIdRegistry.GetIdByTypeAsStr(importHelper.EntityType) });
			}
			return list.OrderBy(x => x.Value).ToList();
		}
	}
}
