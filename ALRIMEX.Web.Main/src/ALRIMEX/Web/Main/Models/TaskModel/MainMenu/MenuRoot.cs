using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using Kendo.Mvc.UI;
using Newtonsoft.Json;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu
{
	/// <summary>
	/// Контейнер для полного меню.
	/// </summary>
	public class MenuRoot : IMenuEntry
	{
		/// <summary>
		/// Модули, для которых задано меню.<br/>
		/// Содержит все необходимые данные для работы.
		/// </summary>
		public IDictionary<string, VirtualModuleMenu> ModuleMenus { get; } = new Dictionary<string, VirtualModuleMenu>();

		/// <summary>
		/// Получение JSON с началом страницы, для заполнения меню доступных действий.<br/>
		/// Выбирает все Action, которые можно открыть, спускаясь до первого вложенного меню.
		/// </summary>
		/// <param name="urlHelper">Некоторый хелпер для получения адреса действия.</param>
		/// <returns>Начало результирующей страницы на основе действия.</returns>
		public string MenuDataSourceJSON(UrlHelper urlHelper)
		{
			if (urlHelper == null)
				throw new ArgumentNullException(nameof(urlHelper));

			var menuData = new List<MenuDataSourceItem>();
			foreach (var module in ModuleMenus)
			{
				string modLocales = module.Value.GetLocalizedName();

				// Only the direct children of each category that carry ActionMd are listed. Deeper
				// entries and entries that have only a JsHandler are left out of the JSON.
				foreach (var subMenu in module.Value.CategoryMenus.SelectMany(cm => cm.Value.SubMenus)
					                        .Where(sm => sm.ActionMd != null))
					menuData.Add(new MenuDataSourceItem(modLocales, subMenu.GetLocalizedName(),
						urlHelper.RouteUrl(subMenu.ActionMd.GetUrl(subMenu.UrlParameters))));
			}

			return JSON.ToJson(menuData);
		}

		/// <summary>
		/// У рута не может быть родителя, всегда возвращает null.
		/// </summary>
		public IMenuEntry ParentMenu => null;
		public string GetCode() => "root";

		/// <summary>
		/// При попытке установить родительское меню, будет вызвана исключительная ситуация как при любой попытке.
		/// </summary>
		public IMenuEntry SetParent(IMenuEntry parent)
		{
			// The root is always the top of the tree; GetModuleCode relies on reaching it to stop.
			throw new InvalidOperationException("Root can not have parent.");
		}

		public string GetLocalizedName()
		{
			return "Root";
		}

		public BasicActionMetaData GetAction()
		{
			return null;
		}

		public void Clear()
		{
			ModuleMenus.Clear();
		}
	}

	public class UserMenuRoot : MenuRoot
	{
		private RouteValueDictionary _defaultUrlRoute;

		public RouteValueDictionary DefaultUrlRoute
		{
			get
			{
				// Computed once per instance and cached. Later changes to the user's profiles are
				// not picked up by this object.
				if (_defaultUrlRoute != null)
					return _defaultUrlRoute;

				var userSession = IocContainer.Get<IUserSession>();
				string moduleCode;
				// Module choice follows this order: the private profile, then the group profile,
				// then "homem". Null or empty codes are skipped at each level.
				if (!string.IsNullOrEmpty(userSession.CurrentUser.Entity.PrivateProfile?.DefaultModuleCode))
					moduleCode = userSession.CurrentUser.Entity.PrivateProfile.DefaultModuleCode;
				else if (!string.IsNullOrEmpty(userSession.CurrentUser.Entity.GroupProfile?.DefaultModuleCode))
					moduleCode = userSession.CurrentUser.Entity.GroupProfile.DefaultModuleCode;
				else moduleCode = "homem";

				_defaultUrlRoute = new RouteValueDictionary((new Dictionary<string, object>
				{
					{ "area", "" },
					{ "controller", "home" },
					{ "action", "index" },
					{ "module", moduleCode },
				}));

				return _defaultUrlRoute;
			}
		}
	}

	/// <summary>
	/// Контейнер для контекстного меню.
	/// </summary>
	public class ContextMenuRoot : MenuRoot, IContextMenu
	{
		private readonly Lazy<IUserSession> _userSession = new Lazy<IUserSession>(IocContainer.Get<IUserSession>);

		/// <summary>
		/// Hides the base ModuleMenus but returns the same dictionary, so code that sees this
		/// object as MenuRoot, including MenuDataSourceJSON and Clear, uses the one filled by
		/// FillContextMenu.
		/// </summary>
		public new IDictionary<string, VirtualModuleMenu> ModuleMenus => base.ModuleMenus;

		/// <summary>
		/// Добавление в контекстное меню публикации.<br/>
		/// Метод нужен для добавления меню после того, как оно будет заполнено из <see cref="DelegateMenuBuilder"/>.
		/// </summary>
		/// <param name="subMenuToAppend">Какое действие добавить.</param>
		/// <param name="moduleCode">Код, модуля, откуда пришло меню.</param>
		/// <param name="categoryCode">Код категории операций, откуда пришло меню.</param>
		/// <param name="path">Путь к месту, куда нужно добавить запись.</param>
		public void FillContextMenu(SubMenu subMenuToAppend, string moduleCode, string categoryCode, params string[] path)
		{
			var userMenu = CacheOfTaskItems.GetUserMenu(_userSession.Value);
			FillContextMenu(userMenu, subMenuToAppend, moduleCode, categoryCode, path);
		}

		/// <summary>
		/// Copies the path from the user's menu into this context menu and then attaches
		/// subMenuToAppend at its end. Nodes already present are reused by code, and missing ones
		/// are mapped from the user's version. If the module, the category or any path step is
		/// absent from userMenu, the method returns without attaching anything. A module can still
		/// have been added before a missing category ends the call.
		/// </summary>
		public void FillContextMenu(UserMenuRoot userMenu, SubMenu subMenuToAppend, string moduleCode, string categoryCode, params string[] path)
		{
			if (userMenu == null)
				throw new ArgumentNullException(nameof(userMenu));
			if (subMenuToAppend == null)
				throw new ArgumentNullException(nameof(subMenuToAppend));

			if (!userMenu.ModuleMenus.TryGetValue(moduleCode, out var userModule))
				return;

			var mapper = IocContainer.Get<IMapperHelper>();

			if (!ModuleMenus.TryGetValue(moduleCode, out var module))
			{
				module = mapper.GlobalMapper.Map<VirtualModuleMenu>(userModule);
				ModuleMenus.Add(moduleCode, module);
			}

			if (!userModule.CategoryMenus.TryGetValue(categoryCode, out var userCategory))
				return;
			// The path null check comes after the module and category lookups. A null path
			// therefore only throws when both of them exist in the user's menu.
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			if (!module.CategoryMenus.TryGetValue(categoryCode, out var category))
			{
				category = mapper.GlobalMapper.Map<SubMenu>(userCategory);
				module.CategoryMenus.Add(categoryCode, category);
			}

			var parentMenu = category;
			var prevMenu = category;
			var lastUserMenu = userCategory;

			// Each step matches codes exactly, with case significant, against the user's node and
			// the context node at the same depth. The context copy is only created where the
			// user's menu has that node.
			foreach (string curPath in path)
			{
				lastUserMenu = lastUserMenu.SubMenus.FirstOrDefault(t => string.Equals(t.Code, curPath, StringComparison.InvariantCulture));
				if (lastUserMenu == null)
					return;
				prevMenu = parentMenu.SubMenus.FirstOrDefault(t => string.Equals(t.Code, curPath, StringComparison.InvariantCulture));

				if (prevMenu == null)
				{
					// A group is mapped as SubMenuGroup so the copy keeps its type. Other entries
					// are mapped to plain SubMenu.
					prevMenu = lastUserMenu is SubMenuGroup userGroup
						? mapper.GlobalMapper.Map<SubMenuGroup, SubMenuGroup>(userGroup)
						: mapper.GlobalMapper.Map<SubMenu>(lastUserMenu);
					parentMenu.SubMenus.Add(prevMenu);
				}

				parentMenu = prevMenu;
			}

			// With an empty path the entry goes directly under the category. The parent is set
			// before adding so GetModuleCode can walk up from the new leaf.
			subMenuToAppend.SetParent(prevMenu);
			prevMenu.SubMenus.Add(subMenuToAppend);
		}
	}

	/// <summary>
	/// Виртуальный модуль, куда можно положить меню. Виртуальность тут в том, что ему не единожды присвоен ClientModuleCode, что является состраданием к клиентским модулям, которые потенциально могут работать в разных средах.
	/// </summary>
	public class VirtualModuleMenu : IMenuEntry
	{
		public string ClientModuleCode { get; private set; }
		public MenuEntryLocalization Localization { get; set; }
		public IMenuEntry ParentMenu { get; private set; }

		/// <summary>
		/// Категории задач модуля.
		/// </summary>
		public IDictionary<string, SubMenu> CategoryMenus { get; set; }

		private VirtualModuleMenu()
		{
			CategoryMenus = new Dictionary<string, SubMenu>();
		}

		private VirtualModuleMenu(MenuRoot root, string clientModuleCode) : this()
		{
			ClientModuleCode = clientModuleCode;
			ParentMenu = root;
		}

		public VirtualModuleMenu(MenuRoot root, string clientModuleCode, MenuEntryLocalization localization) : this(root, clientModuleCode)
		{
			Localization = localization;
		}

		public VirtualModuleMenu(MenuRoot root, string clientModuleCode, IDictionary<string, string> locales) : this(root, clientModuleCode)
		{
			Localization = new MenuEntryLocalization(locales);
		}

		public string GetCode() => ClientModuleCode;
		public string GetLocalizedNameForCult(System.Globalization.CultureInfo culture)
		{
			// Fallback name used when no localization is set or the dictionary is empty.
			var defaultt = "lk:" + ClientModuleCode;
			if (Localization == null)
				return defaultt;
			return Localization.GetLocalizedNameForCult(culture, defaultt);
		}
		public string GetLocalizedName()
		{
			return GetLocalizedNameForCult(LocalizationHelper.CurrentUserCultureInfo);
		}

		public BasicActionMetaData GetAction()
		{
			return null;
		}

		public IMenuEntry SetParent(IMenuEntry parent)
		{
			ParentMenu = parent;
			return this;
		}
	}

	public class SubMenu : IMenuEntry
	{
		/// <summary>
		/// Код подменю.
		/// </summary>
		public string Code { get; private set; }
		public MenuEntryLocalization Localization { get; set; }

		/// <summary>
		/// Описание действия, предназначенное для отображения пользователю.<br/>
		/// Отображается до загрузки SubMenu.
		/// </summary>
		public string Description { get; set; }

		public IMenuEntry ParentMenu { get; private set; }

		/// <summary>
		/// Индикатор того, что меню раскрывается по умолчанию.
		/// </summary>
		public bool IsDefault { get; set; }

		/// <summary>
		/// Индикатор того, что меню следует отображать.
		/// </summary>
		public bool AutoShow { get; set; }

		/// <summary>
		/// Индикатор порядка отображения в циклических меню.
		/// </summary>
		public byte Order { get; private set; } = 100;

		/// <summary>
		/// Описание кнопки, заполняется только для тех действий, что можно запустить, нажав на кнопку.
		/// </summary>
		public SubMenuBtn Btn { get; set; }

		/// <summary>
		/// Мета-данные контроллера и действия, на которое ссылается пункт меню.
		/// </summary>
		public BasicActionMetaData ActionMd { get; private set; }

		/// <summary>
		/// Фильтры, которые будут наложены на запись, по которой происходит переход.
		/// </summary>
		public IReadOnlyCollection<EntityFilterParameter> Filters { get; private set; }

		/// <summary>
		/// Дополнительные значения, которые могут быть переданы контроллеру для нужд клиентов (или вообще чем угодно).<br/>
		/// Хранятся в виде IDictionary&lt;string, string&gt; на случай, если надо будет предать и некоторые
		/// дополнительные значения в представлениях, связанных с пунктом меню.
		/// </summary>
		public IDictionary<string, string> AdditionalValues { get; set; }

		/// <summary>
		/// Индикатор того, что метод, можно запустить – это не ссылка, а действие внутри страницы (callback).
		/// </summary>
		public bool IsAction { get; private set; }

		/// <summary>
		/// Параметры запуска.
		/// </summary>
		public UrlConfig UrlParameters { get; set; }

		/// <summary>
		/// Javascript-ный обработчик, запускающий действие.
		/// </summary>
		public string JsHandler { get; set; }

		/// <summary>
		/// Стилевой дескриптор.
		/// </summary>
		public string CssClass { get; private set; }

		public TagBuilder NamePrefixTag { get; set; }

		/// <summary>
		/// Подменю.
		/// </summary>
		public IList<SubMenu> SubMenus { get; set; }

		/// <summary>
		/// Entries start visible, with an empty child list and empty route parameters, so callers
		/// can add to them without null checks.
		/// </summary>
		protected SubMenu()
		{
			AutoShow = true;
			SubMenus = new List<SubMenu>();
			UrlParameters = new UrlConfig();
		}

		protected SubMenu(IMenuEntry parent, string code, BasicActionMetaData actionMD) : this()
		{
			ParentMenu = parent;
			Code = code;
			ActionMd = actionMD;
		}

		public SubMenu(IMenuEntry parent, string code, string text, BasicActionMetaData actionMD,
			IDictionary<string, string> additionalValues = null) : this(parent, code, actionMD)
		{
			// A null text leaves Localization null, so the displayed name falls back to "lk:" plus
			// the code.
			if (text != null)
			{
				Localization = new MenuEntryLocalization(text);
			}
			AdditionalValues = additionalValues;
		}

		public SubMenu(IMenuEntry parent, string code, MenuEntryLocalization localization, BasicActionMetaData actionMD = null,
			IDictionary<string, string> additionalValues = null, byte? order = null) : this(parent, code, actionMD)
		{
			Localization = localization;
			AdditionalValues = additionalValues;
			// Without an explicit order the entry keeps the default of 100.
			if (order.HasValue)
				Order = order.Value;
		}

		public string GetCode() => Code;
		/// <summary>
		/// Counts as an action if it is flagged explicitly or has a handler. HasHandler differs
		/// only by ignoring the IsAction flag.
		/// </summary>
		public bool IsActionMenu()
		{
			return IsAction || !string.IsNullOrEmpty(JsHandler)
			       || ActionMd != null;
		}
		public bool HasHandler() => !string.IsNullOrEmpty(JsHandler) || ActionMd != null;

		/// <summary>
		/// После того, как элемент уже был создан, добавить действие.
		/// </summary>
		/// <param name="actionMd"></param>
		/// <returns></returns>
		public SubMenu SetActionMd(BasicActionMetaData actionMd)
		{
			ActionMd = actionMd;
			return this;
		}

		/// <summary>
		/// После того, как элемент уже был создан, добавить класс.
		/// </summary>
		/// <param name="clas"></param>
		/// <returns></returns>
		public SubMenu SetClass(string clas)
		{
			CssClass = clas;
			return this;
		}

		/// <summary>
		/// После того, как элемент уже был создан, задать действие.
		/// </summary>
		/// <returns></returns>
		public SubMenu SetIsAction()
		{
			IsAction = true;
			return this;
		}

		public IMenuEntry SetParent(IMenuEntry parent)
		{
			ParentMenu = parent;
			return this;
		}

		/// <summary>
		/// После того, как элемент уже был создан, добавить фильтры.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="filters"></param>
		/// <returns></returns>
		public SubMenu SetFilter(string a, IReadOnlyCollection<EntityFilterParameter> filters)
		{
			// Marks every filter as set in the menu. This changes the passed filter objects
			// themselves, and a null collection throws.
			filters.ForEach(f => { f.IsSetInMenu = true; });
			Filters = filters;
			return this;
		}

		public string GetLocalizedNameForCult(System.Globalization.CultureInfo culture)
		{
			var defaultt = "lk:" + Code;
			if (Localization == null)
				return defaultt;
			return Localization.GetLocalizedNameForCult(culture, defaultt);
		}
		public string GetLocalizedName()
		{
			return GetLocalizedNameForCult(LocalizationHelper.CurrentUserCultureInfo);
		}

		public BasicActionMetaData GetAction()
		{
			return ActionMd;
		}

		/// <summary>
		/// Получение кода модуля заданой записи.<br/>
		/// Нужно вызывать у листового элемента, чтобы он поднялся по иерархии до корня, на предыдущем шаге получил модуль.
		/// </summary>
		/// <returns>Код модуля.</returns>
		public string GetModuleCode()
		{
			// Climbs until the entry whose parent is a MenuRoot, which is the module level, and
			// returns that entry's code. It returns null if the chain ends without reaching a
			// MenuRoot, for example for a detached entry.
			IMenuEntry parent = this;
			while(parent.ParentMenu != null)
			{
				if (parent.ParentMenu is MenuRoot)
					return parent.GetCode();
				parent = parent.ParentMenu;
			}
			return null;
		}
	}

	/// <summary>
	/// Подменю.
	/// Отображается в виде кнопки, по нажатию на которую раскрывается/закрывается подменю.
	/// </summary>
	public class SubMenuGroup : SubMenu
	{
		public const string GROUP = "group";

		public SubMenuGroup(IMenuEntry parent, string code, MenuEntryLocalization localization) : base(parent, code, localization, null, null)
		{
		}

		public SubMenuGroup(IMenuEntry parent, string code, string text) : base(parent, code, text, null, null)
		{
		}
	}

	/// <summary>
	/// Настройки кнопки, которая запускает метод.
	/// </summary>
	public class SubMenuBtn
	{
		/// <summary>
		/// Стилевой класс кнопки.
		/// </summary>
		public string Class { get; private set; }

		/// <summary>
		/// Код браузерного скрипта, который запускается после нажатия на кнопку меню.
		/// </summary>
		public string JsHandler { get; }

		/// <summary>
		/// Роуты для построения запроса на страницу Action.
		/// </summary>
		public RouteValueDictionary RouteData { get; private set; }

		private SubMenuBtn()
		{
		}

		public SubMenuBtn(string jsHandler) : this()
		{
			JsHandler = jsHandler;
		}

		public SubMenuBtn(RouteValueDictionary routeData) : this()
		{
			RouteData = routeData;
		}

		/// <summary>
		/// Создание кнопки, которая, будучи нажатой, открывает некоторую страницу на основе действия.
		/// </summary>
		/// <param name="routeData"></param>
		/// <returns></returns>
		public SubMenuBtn SetRouteData(RouteValueDictionary routeData)
		{
			RouteData = routeData;
			return this;
		}
	}

	/// <summary>
	/// Пункт меню, указывающий на действие. 
	/// </summary>
	public class ModuleAction
	{
		/// <summary>
		/// Меню, в котором хранится действие.
		/// </summary>
		public SubMenu SubMenu { get; }

		public ModuleAction(SubMenu subMenu)
		{
			SubMenu = subMenu;
		}
	}

	public class UrlConfig
	{
		/// <summary>
		/// Получение словаря с параметрами, в соответствии с которыми нужно будет
		/// переходить по соответствующей ссылке действия.
		/// </summary>
		public RouteValueDictionary Routes { get; }

		public UrlConfig()
		{
			Routes = new RouteValueDictionary();
		}

		/// <summary>
		/// Указать данную структуру для работы как <see cref="RouteValueDictionary"/>.
		/// </summary>
		/// <param name="dict"></param>
		public UrlConfig(RouteValueDictionary dict)
		{
			// The passed dictionary is kept as is, so later changes made through this config are
			// visible to its other holders.
			Routes = dict;
		}

		public UrlConfig(object values)
		{
			Routes = new RouteValueDictionary(values);
		}

		/// <summary>
		/// Добавление маршрута по ключу и значению.
		/// </summary>
		/// <param name="key">Ключ.</param>
		/// <param name="value">Значение.</param>
		public void AddRoute(string key, string value)
		{
			// RouteValueDictionary.Add throws on a duplicate key, so a route that is already
			// present cannot be overwritten through AddRoute or AddRoutes.
			Routes.Add(key, value);
		}

		/// <summary>
		/// Добавление маршрутов из словаря.
		/// </summary>
		/// <param name="dict">Словарь.</param>
		public void AddRoutes(RouteValueDictionary dict)
		{
			if (dict == null)
				throw new ArgumentNullException(nameof(dict));
			foreach (var pair in dict)
				Routes.Add(pair.Key, pair.Value);
		}
	}

	public class MenuEntryLocalization
	{
		/// <summary>
		/// Стандартная локаль.
		/// </summary>
		public const string DEF_LOCALE = "en-us";

		public enum LocType
		{
			Dictionary = 1, HardCoded = 2, Func = 3,
		}

		private LocType _locType;

		/// <summary>
		/// Значение локализации.
		/// </summary>
		public string Value { get; set; }

		/// <summary>
		/// Локализованные значения, где в качестве ключей коды культур без учета регистра.
		/// </summary>
		public IDictionary<string, string> LocalizedValues { get; set; }

		/// <summary>
		/// Функция возвращающая локализованный текст.
		/// </summary>
		public Func<string> LocalizationFunc { get; set; }

		public MenuEntryLocalization(string value)
		{
			_locType = LocType.HardCoded;
			Value = value;
		}

		public MenuEntryLocalization(IDictionary<string, string> localizedValues)
		{
			_locType = LocType.Dictionary;
			// A dictionary is required for this kind, because name lookup reads
			// LocalizedValues.Count without a null check.
			LocalizedValues = localizedValues ?? throw new ArgumentNullException(nameof(localizedValues));
		}

		public MenuEntryLocalization(Func<string> localizationFunc)
		{
			_locType = LocType.Func;
			// A null function is accepted here but throws NullReferenceException when the name is
			// requested.
			LocalizationFunc = localizationFunc;
		}

		public LocType GetLocType()
		{
			return _locType;
		}

		/// <summary>
		/// Changing the type without setting the matching member, such as Value, LocalizedValues or
		/// LocalizationFunc, makes name lookup use an unset source.
		/// </summary>
		public void SetLocType(LocType type)
		{
			_locType = type;
		}

		/// <summary>
		/// Создание локализации для категории задач.<br/>
		/// Использует название категории из базы и меню, к которому она принадлежит.<br/>
		/// </summary>
		/// <param name="categoryName">Название категории.</param>
		/// <param name="menuCode">Код меню, к которому относится категория.</param>
		/// <returns></returns>
		public static MenuEntryLocalization GetLocalizationForTaskCategory(string categoryName, string menuCode)
		{
			// Looks up the category by both the module code and the category code among all
			// registered IEntityCategory instances. It returns null if there is no match.
			var category = IocContainer.GetAll<IEntityCategory>().FirstOrDefault(c =>
							c.ModuleCode == menuCode && c.CategoryCode == categoryName);
			if (category != null)
				return GetLocalizationForTaskCategory(category);
			return null;
		}

		/// <summary>
		/// Создание локализации подменю, соответствующего категории задач.<br/>
		/// Использует доменное наименование сущности, если оно есть, либо код категории.
		/// </summary>
		/// <param name="category">Пункт классификатора категорий задач.</param>
		/// <returns></returns>
		public static MenuEntryLocalization GetLocalizationForTaskCategory(IEntityCategory category)
		{
			if (category == null)
				throw new ArgumentNullException(nameof(category));
			
			// Wraps the display method as a function, so the text is produced when the name is
			// requested and not at construction.
			return new MenuEntryLocalization(category.GetFullDisplay);
		}

		/// <summary>
		/// Обработчик локализации пунктов меню для отображения в самой верхней строке, если задан.
		/// </summary>
		/// <param name="menu"></param>
		/// <param name="menuEntryLocalization"></param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="Exception"></exception>
		public static bool TryGetMenuEntryLocalizationFunc(XmlTypes.MenuLocalization menu, out MenuEntryLocalization menuEntryLocalization)
		{
			if (menu == null)
				throw new ArgumentNullException(nameof(menu));

			menuEntryLocalization = null;

			//При не заполненном ресурсе отображения заголовка не требуется. При заполнении "" и null выводятся дефолтные заголовки.
			if (string.IsNullOrWhiteSpace(menu.Resource))
				return false;

			// Заголовок самого верхнего пункта меню.
			var (resourceTypeName, resourceKey) = ParseLocalizationResource(menu.Resource);
			var resourceFunc = GetResourceValue(TypeReflection.GetTypeByName(resourceTypeName), resourceKey);

			//Заголовок с суффиксом.
			if (!string.IsNullOrWhiteSpace(menu.ResourceSuffix))
			{
				(resourceTypeName, resourceKey) = ParseLocalizationResource(menu.ResourceSuffix);
				var suffixFunc = GetResourceValue(TypeReflection.GetTypeByName(resourceTypeName), resourceKey);
				// Both functions are captured rather than evaluated here. The result is built as
				// "Title (Suffix)" each time the name is requested.
				menuEntryLocalization = new MenuEntryLocalization(() => resourceFunc() + " (" + suffixFunc() + ")");
			}
			//Заголовок без суффикса.
			else
				menuEntryLocalization = new MenuEntryLocalization(resourceFunc);

			return true;
		}

		/// <summary>
		/// Десериализация значения ресурса локализации.
		/// </summary>
		/// <param name="resource"></param>
		/// <returns>(ResourceTypeName, ResourceKey).</returns>
		private static (string resourceTypeName, string resourceKey) ParseLocalizationResource(string resource)
		{
			// With no dot in the string, LastIndexOf returns -1 and Substring(0, -1) throws
			// ArgumentOutOfRangeException. Callers must always pass a dotted resource.
			int prefixIndex = resource.LastIndexOf('.');
			var resourceTypeName = resource.Substring(0, prefixIndex);
			var resourceKey = resource.Substring(prefixIndex + 1);
			return (resourceTypeName, resourceKey);
		}

		/// <summary>
		/// Обработчик локализации пунктов меню из типизированных ресурсов.
		/// </summary>
		/// <param name="resourceType"></param>
		/// <param name="localizationKey"></param>
		/// <returns></returns>
		public static Func<string> GetResourceValue(Type resourceType, string localizationKey)
		{
			return () => LocalizationHelper.GetResourceValue(resourceType, localizationKey,
																LocalizationHelper.CurrentUserCultureInfo);
		}

		public string GetLocalizedName(string defaultt)
		{
			return GetLocalizedNameForCult(LocalizationHelper.CurrentUserCultureInfo, defaultt);
		}

		public string GetLocalizedNameForCult(System.Globalization.CultureInfo culture, string defaultt)
		{
			switch (_locType)
			{
				case LocType.Dictionary:
					{
						// An empty dictionary falls through to the caller's default, such as "lk:"
						// plus the code. HardCoded and Func entries return their own value even
						// when it is null.
						if (LocalizedValues.Count > 0)
						{
							if (culture == null || !LocalizedValues.TryGetValue(culture.Name.ToLowerInvariant(), out var result))
							{
								// Попробуем получить английское значение.
								if (!LocalizedValues.TryGetValue(DEF_LOCALE, out result))
									// Не повезло, вернём первое, что есть.
									return LocalizedValues.First().Value;
							}

							return result;
						}
						break;
					}
				case LocType.HardCoded: return Value;
				// The function runs on every call, so a resource-backed name follows the current
				// user's culture at display time instead of being fixed when the menu is built.
				case LocType.Func:		return LocalizationFunc();
				default:
					throw new NotImplementedException();
			}

			return defaultt;
		}
	}

	public class MenuDataSourceItem
	{
		[JsonProperty("name")]
		public string Name { get; private set; }
		[JsonProperty("group")]
		public string Group { get; private set; }
		[JsonProperty("url")]
		public string Url { get; private set; }

		public MenuDataSourceItem(string group, string name, string url)
		{
			Group = group;
			Name = name;
			Url = url;
		}
	}

	public class TechMenuBuilder : BaseMenuBuilder
	{
		/// <summary>
		/// Always reports no license for this builder.
		/// </summary>
		protected override bool CheckLicense()
		{
			return false;
		}
	}
}
