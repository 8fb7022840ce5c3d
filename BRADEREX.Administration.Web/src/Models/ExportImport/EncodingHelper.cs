/*
 * Builds a drop-down list of every encoding returned by Encoding.GetEncodings. Each item's value
 * is the encoding name and its label is that name plus the display name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using MiroLin.Web.Models;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
	public static class EncodingHelper
	{
		public static IList<CustomStringListItem> GetEncodingsList()
		{
			List<CustomStringListItem> list = new List<CustomStringListItem>();
			EncodingInfo[] encodingsInfo = Encoding.GetEncodings();
			foreach (var item in encodingsInfo)
			{
				list.Add(new CustomStringListItem()
				{
					Value = item.Name,
					Name = item.Name + " - " + item.DisplayName
				});
			}
			// Items are sorted by encoding name, not by display name.
			return list.OrderBy(x => x.Value).ToList();
		}
	}
}
