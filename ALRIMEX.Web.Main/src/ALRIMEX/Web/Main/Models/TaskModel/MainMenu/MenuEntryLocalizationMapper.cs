/*
 * Defines AutoMapper maps for menu localizations: one fills a new entry from MenuLocalization
 * locales, the other clones an existing entry.
 */
using System.Linq;
using AutoMapper;
using AutoMapper.Configuration;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu {
	public class MenuEntryLocalizationMapper : Profile {
		public MenuEntryLocalizationMapper() {
			CreateMap<MenuLocalization, MenuEntryLocalization>()
				.ConstructUsing(_ => new MenuEntryLocalization(new System.Collections.Generic.Dictionary<string, string>()))
				.ForMember(t => t.LocalizedValues, (o => { o.Ignore(); }))
				.ForMember(t => t.LocalizationFunc, (o => { o.Ignore(); }))
				.ForMember(t => t.Value, (o => { o.Ignore(); }))
				.AfterMap((old, cur) => {
					// Locales become the lookup dictionary by key; duplicate keys make
					// ToDictionary throw.
					cur.LocalizedValues = old.Locales.ToDictionary(t => t.Key, t => t.Value);
				});


			CreateMap<MenuEntryLocalization, MenuEntryLocalization>()
				.ConstructUsing(t => new MenuEntryLocalization(t.Value))
				.AfterMap((old, cur) => {
					cur.SetLocType(old.GetLocType());
					// The clone keeps the source's localization kind and shares the same
					// LocalizationFunc delegate.
					cur.LocalizationFunc = old.LocalizationFunc;
				});
		}
	}
}
