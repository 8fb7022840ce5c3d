using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Web.Models
{
    /// <summary>Posted settings: values by setting id, then by profile id; and the uploaded product logo.</summary>
    public class SettingWithFileModel
    {
        public Dictionary<Guid, Dictionary<long, string>> Settings { get; set; }
        public HttpPostedFileBase ProductLogoImage { get; set; }
    }

    /// <summary>
    /// The settings tree: the settings that may be defined on the given levels, grouped by their node path; each shows
    /// (or, unless read-only, edits as "settings[setting id][profile id]") its value stored on the level's profile.
    /// </summary>
    public class SettingsModel
    {
        private readonly bool _readOnly;
        private readonly List<(SettingDefLevel Level, long ProfileId)> _levels;

        public SettingsModel(ControllerContext controllerContext, bool readOnly, Dictionary<SettingDefLevel, long> levels)
        {
            ControllerContext = controllerContext;
            _readOnly = readOnly;
            _levels = levels.Select(l => (LevelsKeptWith(l.Key), l.Value != 0 ? l.Value : ProfileOf(l.Key)?.Id ?? 0)).Where(l => l.Item2 != 0).ToList();
        }

        private const SettingDefLevel UserLevels = SettingDefLevel.User | SettingDefLevel.Employee;
        private const SettingDefLevel GroupLevels = SettingDefLevel.Role | SettingDefLevel.Group | SettingDefLevel.Department | SettingDefLevel.EmployeeRole;

        /// <summary>The levels kept on the same profile as the level (e.g. Global: the public profile's Tenant, Codebase... too).</summary>
        private static SettingDefLevel LevelsKeptWith(SettingDefLevel level) =>
            (level & UserLevels) != 0 ? UserLevels : (level & GroupLevels) != 0 ? GroupLevels : SettingDefLevel.All & ~(UserLevels | GroupLevels);

        public ControllerContext ControllerContext { get; }

        public static SettingDefLevel ProfileTypeToSettingDefLevel(UserProfileType type) =>
            type == UserProfileType.Personal ? SettingDefLevel.User : type == UserProfileType.Group ? SettingDefLevel.Role : SettingDefLevel.Global;

        public void AddItems(TreeViewItemFactory items)
        {
            var settings = IocContainer.GetAll<IAppSetting>().Where(s => !s.IsInternal && _levels.Any(l => (s.DefinitionLevels & l.Level) != 0))
                .GroupBy(s => s.SettingId).Select(g => g.First()).OrderBy(s => s.GuiOrder).ThenBy(s => s.Name);
            foreach (var group in settings.GroupBy(s => s.NodePath ?? string.Empty))
                items.Add().Text(group.Key).Expanded(true).Items(node =>
                {
                    foreach (var setting in group)
                        node.Add().Encoded(false).Text(HttpUtility.HtmlEncode(setting.Name) + string.Concat(_levels
                            .Where(l => (setting.DefinitionLevels & l.Level) != 0).Select(l => ValueHtml(setting, l.ProfileId))));
                });
        }

        private string ValueHtml(IAppSetting setting, long profileId)
        {
            var value = IocContainer.Get<IRepository<AppSettingStore, long>>().Queryable
                .FirstOrDefault(s => s.SettingId == setting.SettingId && s.Profile.Id == profileId)?.Value;
            var tag = new TagBuilder(_readOnly ? "span" : "input");
            if (_readOnly)
                tag.SetInnerText(value ?? string.Empty);
            else
            {
                tag.MergeAttribute("name", "settings[" + setting.SettingId + "][" + profileId + "]");
                tag.MergeAttribute("value", value ?? string.Empty);
            }
            tag.AddCssClass("setting-value");
            return " " + tag.ToString(_readOnly ? TagRenderMode.Normal : TagRenderMode.SelfClosing);
        }

        /// <summary>
        /// Stores each posted value that differs from the one stored on its profile (an empty value where none is stored
        /// is left unstored); a text setting stores it as its own SetValueFor does (the banking password: in its file).
        /// </summary>
        public static void SaveSettings(SettingWithFileModel model)
        {
            var repo = IocContainer.Get<IRepository<AppSettingStore, long>>();
            var definitions = IocContainer.GetAll<IAppSetting>().GroupBy(s => s.SettingId).ToDictionary(g => g.Key, g => g.First());
            foreach (var setting in model.Settings)
                foreach (var byProfile in setting.Value)
                {
                    var store = repo.Queryable.FirstOrDefault(s => s.SettingId == setting.Key && s.Profile.Id == byProfile.Key);
                    if ((store?.Value ?? string.Empty) == (byProfile.Value ?? string.Empty)) continue;
                    if (definitions.TryGetValue(setting.Key, out var definition) && definition is BaseSetting<string> text)
                    {
                        text.SetValueFor(byProfile.Value, SettingDefLevel.None, byProfile.Key);
                        continue;
                    }
                    store = store ?? new AppSettingStore { SettingId = setting.Key, Profile = IocContainer.Get<IUserProfileRepository>().GetProxy(byProfile.Key) };
                    store.Value = byProfile.Value;
                    repo.Update(store);
                }
        }

        private static UserProfile ProfileOf(SettingDefLevel level)
        {
            var user = IocContainer.Get<IUserSession>().CurrentUser?.Entity;
            if (level == SettingDefLevel.User || level == SettingDefLevel.Employee) return user?.PrivateProfile;
            if (level == SettingDefLevel.Global || level == SettingDefLevel.Public) return IocContainer.Get<IUserProfileRepository>().GetPublicProfile();
            return user?.GroupProfile;
        }
    }
}
