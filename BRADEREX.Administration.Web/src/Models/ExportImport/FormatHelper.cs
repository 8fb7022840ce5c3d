/*
 * Supplies option lists for format drop-downs: date formats built from templates and separators,
 * decimal separator choices, and decimal digit counts taken from the StructDecimalNumbers enum
 * captions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web.Models;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
	public static class FormatHelper
	{
		/// <summary>
		/// '|' marks where the separator goes. With "/", "dd|MM|yyyy" becomes "dd/MM/yyyy", and
		/// with "" it becomes "ddMMyyyy". Twelve templates times five separators give 60 items.
		/// </summary>
		private static readonly string[] DATE_FORMATS = new[] { "dd|MM|yyyy", "dd|MM|yy", "dd|MM|y", "dd|MM", "MM|dd|yyyy", "MM|dd|yy", "MM|dd", "MM|yy", "yyyy|MM|dd", "yy|MM|dd", "yy|MM", "y|MM|dd" };

		private static readonly string[] DATE_SEPARATORS = new[] { "", " ", "/", "-", "."};

		public static IList<CustomStringListItem> GetDateFormatsList()
		{
			List<CustomStringListItem> list = new List<CustomStringListItem>();
			foreach (string separator in DATE_SEPARATORS)
			{
				// The empty and blank separators would show as invisible text, so they are grouped
				// under SR.NoneSeparator and SR.BlankSeparator instead. Every other group is named
				// by the separator itself.
				string group = separator;
				if (String.IsNullOrEmpty(separator))
					group = SR.NoneSeparator;
				else
				if (separator == " ")
					group = SR.BlankSeparator;

				foreach (string format in DATE_FORMATS)
				{
					string[] formatSplited = format.Split(new[] { '|' });
					string formatWithSeparator = String.Join(separator, formatSplited);

					list.Add(new CustomStringListItem() { Value = formatWithSeparator, Name = formatWithSeparator, Group = group });
				}
			}
			// Groups are sorted in descending order, and formats within a group are sorted by
			// value.
			return list.OrderByDescending(x => x.Group).ThenBy(x => x.Value).ToList();
		}

		public static IList<CustomStringListItem> GetDecimalFormatsList()
		{
			return new List<CustomStringListItem>()
				{  
					new CustomStringListItem(){ Value = ".", Name = LocalizationHelper.GetEnumElementCaption(StructDecimalFormat.Point), Group = "" },
					new CustomStringListItem(){ Value = ",", Name = LocalizationHelper.GetEnumElementCaption(StructDecimalFormat.Comma), Group = "" },
					new CustomStringListItem(){ Value = "None", Name = LocalizationHelper.GetEnumElementCaption(StructDecimalFormat.None), Group = "" },
				};
		}

		public static IList<CustomStringListItem> GetDecimalDigitsNumsList()
		{
			// Keys are the enum's byte values as strings, so Left and Default are excluded by
			// comparing against those strings. A caption that parses as a byte, such as "2", is
			// grouped under "N"; any other caption goes to SR.GroupCustom.
			return LocalizationHelper.GetEnumCaptions(typeof(StructDecimalNumbers)).Where(kvp => kvp.Key != ((byte)StructDecimalNumbers.Left).ToString() && kvp.Key != ((byte)StructDecimalNumbers.Default).ToString()).Select(kvp => new CustomStringListItem()
			{
				Value = kvp.Key,
				Name = kvp.Value,
				Group = Byte.TryParse(kvp.Value, out byte num) ? "N" : SR.GroupCustom
			}).ToList();
		}

		public static IList<CustomStringListItem> GetDecimalDigitsNumsAmtList()
		{
			// Unlike the previous list, this one keeps every enum member, Left and Default
			// included, and orders the items by group.
			var list = LocalizationHelper.GetEnumCaptions(typeof(StructDecimalNumbers)).Select(kvp => new CustomStringListItem()
			{
				Value = kvp.Key,
				Name = kvp.Value,
				Group = Byte.TryParse(kvp.Value, out byte num) ? "N" : SR.GroupCustom
			}).OrderBy(x => x.Group).ToList();

			return list;
		}

		public static IList<CustomStringListItem> GetDecimalFormatsListAmount()
		{
			// An item with an empty value and the caption of default(StructDecimalFormat) is
			// placed ahead of the three separators, giving four entries.
			List<CustomStringListItem> list = new List<CustomStringListItem>()
				{  
					new CustomStringListItem(){ Value = "", Name = LocalizationHelper.GetEnumElementCaption(default(StructDecimalFormat)), Group = "" },
				};
			list.AddRange(GetDecimalFormatsList());
			return list;
		}
	}
}
