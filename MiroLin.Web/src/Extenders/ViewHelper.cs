/*
 * Serves MVC views with three groups of helpers. Optional-validation warnings travel through
 * HttpContext.Items: a binder step records whether the request asked to skip them, validators add
 * IValidationResult entries during the request, and ServerErrorMessagesManagement turns them and
 * model-state errors into a document-ready script that highlights fields and opens a warning
 * dialog. Entity property trees are built as nested HTML list markup or as TreeListNode rows; the
 * row form is cached per tree type, entity type and one-to-many flag, then filtered, expanded and
 * sorted per request. Smaller helpers read attributes, metadata and client validation rules from
 * view data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Web.Mvc;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.EntityTree.Legend;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.Validation;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModels;

namespace MiroLin.Web.Extenders
{
	/// <summary>
	/// Stateless apart from the process-wide tree cache; per-request state lives only in
	/// HttpContext.Items under the two keys below.
	/// </summary>
	public static class ViewHelper
	{
		/// <summary>
		/// HttpContext.Items key under which the per-request List&lt;IValidationResult&gt; of
		/// optional-validation results is kept.
		/// </summary>
		private const string OPTIONAL_VALIDATION_KEY = "optionalTags";
		/// <summary>
		/// Used twice: as the name of the posted value that requests skipping, and as the
		/// HttpContext.Items key that records it for the rest of the request.
		/// </summary>
		internal const string SKIP_OPTIONAL_VALIDATION = "skipOptionalValidation";

		/// <summary>Цвет сайта для браузера (панеля вкладок на телефоне)</summary>
		public const string THEME_COLOR = "#003349";

		/// <summary>
		/// Registers a card script that lazily creates a Map on window.locale and stores the
		/// warning text under the tag. The tag and text are placed verbatim inside double-quoted
		/// JavaScript string literals.
		/// </summary>
		public static void SetOptionalValidationWarning(ViewDataDictionary viewData, string tag, string warningText)
		{
			JavascriptHelper.AddCustomCardScript(viewData, "optionalValidationWarning", $"window.locale.optionalValidationWarning = window.locale.optionalValidationWarning || new Map();{Environment.NewLine}window.locale.optionalValidationWarning.set(\"{tag}\",\"{warningText}\");");
		}

		/// <summary>
		/// Copies the posted skip flag into HttpContext.Items so later validation in the same
		/// request can see it. Only the first call that finds the value stores it; later calls see
		/// the key already present and leave it alone.
		/// </summary>
		public static void SetSkipOptionalValidation(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			if (controllerContext == null)
				throw new ArgumentNullException(nameof(controllerContext));
			if (bindingContext == null)
				throw new ArgumentNullException(nameof(bindingContext));

			// The Items check is needed because Hashtable-style Add throws on a duplicate key when
			// binding runs more than once per request.
			if (bindingContext.ValueProvider.ContainsPrefix(SKIP_OPTIONAL_VALIDATION) &&
				!controllerContext.HttpContext.Items.Contains(SKIP_OPTIONAL_VALIDATION))
			{
				controllerContext.HttpContext.Items.Add(
					SKIP_OPTIONAL_VALIDATION,
					bindingContext.ValueProvider.GetValue(SKIP_OPTIONAL_VALIDATION).AttemptedValue);
			}
		}

		/// <summary>
		/// Only the presence of the key is tested; the stored attempted value is not examined, so
		/// any posted value counts as a request to skip.
		/// </summary>
		public static bool IsToSkipOptionalValidation(ControllerContext controllerContext)
		{
			if (controllerContext == null)
				throw new ArgumentNullException(nameof(controllerContext));

			return controllerContext.HttpContext.Items.Contains(SKIP_OPTIONAL_VALIDATION);
		}

		/// <summary>
		/// Appends one result to the per-request list, creating the list on the first call.
		/// GetOptionalValidationWarningDialogHtml reads this list later in the same request.
		/// </summary>
		public static void InitializeOptionalValidation(ControllerContext controllerContext, IValidationResult validationResult)
		{
			if (controllerContext == null)
				throw new ArgumentNullException(nameof(controllerContext));

			if (controllerContext.HttpContext.Items.Contains(OPTIONAL_VALIDATION_KEY))
				((List<IValidationResult>)controllerContext.HttpContext.Items[OPTIONAL_VALIDATION_KEY]).Add(validationResult);
			else
				controllerContext.HttpContext.Items.Add(
					OPTIONAL_VALIDATION_KEY,
					new List<IValidationResult> { validationResult });
		}

		/// <summary>
		/// Builds the HTML message block for one tag: each result whose message is not blank and
		/// whose MatchTags contain the tag becomes an indented line. Returns the empty string when
		/// nothing matched, otherwise the localized title, a blank line, the lines and a trailing
		/// break.
		/// </summary>
		private static string GetWarningsText(IList<IValidationResult> errorList, string tag)
		{
			var sb = PooledStringBuilder.Get(512);
			foreach (var er in errorList)
			{
				if (!string.IsNullOrWhiteSpace(er.Message))
				{
					// Five non-breaking spaces indent the line inside the dialog; the break tag is
					// written as <br\> so that, once embedded in a C# string that becomes a
					// JavaScript string literal, it reaches the browser as <br/>.
					var warnMessageLine = $"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;{er.Message}<br\\>";

					if (er.MatchTags.Contains(tag))
						sb.Append(warnMessageLine);
				}
			}

			var warningStart = $"{SR.OptionalValidationDialogTitle}<br\\><br\\>";
			var res = sb.GetStringAndRelease();
			// Example: two matching messages give "title<br\><br\>" + both indented lines +
			// "<br\>"; no matches give an empty string and no title.
			return string.IsNullOrWhiteSpace(res) ? res : $"{warningStart}{res}<br\\>";
		}

		/// <summary>
		/// Produces two JavaScript array literals in the same order: per-level warning message
		/// blocks and the tag each block belongs to. Levels come from the hierarchy walk in
		/// GetOptionalValidationWarningDialogHtml, where index 0 is the concrete manager and the
		/// last index is the deepest level collected.
		/// </summary>
		private static (string MessageList, string TypeList) GetOptionalValidationTuple(
			IList<ICollection<object>> optionalTagsList,
			IList<IValidationResult> errorList,
			ICollection<object> tagsToExclude)
		{
			// Both fields are overwritten below; default only provides a named tuple to fill.
			var result = default((string MessageList, string TypeList));

			var oneByOneMode = PooledStringBuilder.Get(512).Append("[");
			var typeListMode = PooledStringBuilder.Get(512).Append("[");

			// Walks from the second-to-last level down to index 0, so the last level, which is
			// also the tagsToExclude set, never gets its own entry and the output lists deeper
			// levels first.
			for (var i = optionalTagsList.Count - 2; i >= 0; --i) //count - 2: skip first and last types
			{
				var optionalTags = optionalTagsList[i].ToList();
				// Removing the tags of the deepest level leaves only tags a level adds on top of
				// it; null tags are dropped so FirstOrDefault can signal "nothing left" with null.
				optionalTags.RemoveAll(tagsToExclude.Contains);
				optionalTags.RemoveAll(t => t == null);
				// Only the first remaining tag represents the level; its messages go into the
				// message array and the tag itself into the type array.
				var firstOptionalTag = optionalTags.FirstOrDefault();

				if (firstOptionalTag != null)
				{
					// Each message block is wrapped in double quotes and each tag in single
					// quotes, followed by a comma that is trimmed after the loop.
					oneByOneMode.Append('"').Append(GetWarningsText(errorList, firstOptionalTag.ToString())).Append("\",");
					typeListMode.Append('\'').Append(firstOptionalTag).Append("',");
				}
			}

			// Length greater than one means at least one entry followed the opening bracket, so a
			// trailing comma exists; with no entries the result is "[]".
			if (oneByOneMode.Length > 1)
				oneByOneMode.TrimEnd(',');
			if (typeListMode.Length > 1)
				typeListMode.TrimEnd(',');

			oneByOneMode.Append(']');
			typeListMode.Append(']');

			result.MessageList = oneByOneMode.GetStringAndRelease();
			result.TypeList = typeListMode.GetStringAndRelease();

			return result;
		}

		/// <summary>
		/// Returns the JavaScript that opens the optional-validation dialog, or an empty string
		/// when no results were recorded for this request or the entity's validation manager has no
		/// non-null optional tags. Tags are compared as objects; "Warnings" is the default tag and
		/// any other non-null tag is a non-default one.
		/// </summary>
		private static string GetOptionalValidationWarningDialogHtml(HtmlHelper helper, Type modelType)
		{
			var errorList = helper.ViewContext.HttpContext.Items.Contains(OPTIONAL_VALIDATION_KEY) ?
				helper.ViewContext.HttpContext.Items[OPTIONAL_VALIDATION_KEY] as List<IValidationResult> :
				null;
			if (errorList == null)
				return string.Empty;

			var helperInstance = EntityValidationManagerHelper.GetEntityValidationManager(modelType);

			var optionalTags = helperInstance?.GetOptionalTags();
			if (!(optionalTags?.Any(t => t != null) ?? false))
				return string.Empty;

			// hasWarnings needs both the manager to declare "Warnings" and at least one recorded
			// result tagged with it; it only decides whether the ignore text is passed.
			var hasWarnings = optionalTags.Contains("Warnings") && errorList.Any(e => e.MatchTags.Contains("Warnings"));

			// The choice between the two dialog functions below depends on this flag: a
			// non-default tag must be both declared and present on some result.
			var hasNonDefaultWarning =
				optionalTags.Any(IsNonDefaultWarningTag) &&
				errorList.Any(e => e.MatchTags.Any(IsNonDefaultWarningTag));

			// Calls GetOptionalTags as declared on the given type on the given instance, with null
			// as its single argument. Returns null when the type has no public method of that
			// name. The dynamic method is owned by that type with visibility checks skipped so it
			// can reach the implementation.
			IList<object> BaseGetOptionalTags(object s, Type type)
			{
				var method = type.GetMethod("GetOptionalTags");

				if (method == null)
					return null;

				// An IL call (not callvirt) of that exact implementation: a delegate made on its function pointer is
				// dispatched virtually on Mono, so each level answered the concrete manager's tags.
				var call = new DynamicMethod(method.Name, typeof(IList<object>), new[] { typeof(object), typeof(IReadOnlyCollection<object>) }, type, true);
				var il = call.GetILGenerator();
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldarg_1);
				il.Emit(OpCodes.Call, method);
				il.Emit(OpCodes.Ret);
				// The delegate is closed over the instance, which supplies the first IL argument;
				// the remaining parameter receives the null passed on the next line.
				var func = (Func<IReadOnlyCollection<object>, IList<object>>)call.CreateDelegate(typeof(Func<IReadOnlyCollection<object>, IList<object>>), s);
				return func(null);
			}

			// Collects one tag list per class level, starting with the concrete manager's own
			// tags. The walk stops at System.Object, when a base type has no GetOptionalTags, or
			// when a base list lacks "Warnings"; that last list is not added, so every collected
			// level except possibly the first declares "Warnings".
			var clrType = helperInstance.GetType();
			var fieldTypes = new List<ICollection<object>>();
			var baseTypes = optionalTags;
			while (clrType != null && clrType != typeof(object))
			{
				fieldTypes.Add(baseTypes);
				clrType = clrType.BaseType;
				if (clrType == typeof(object))
					break;

				// Calls the base type's method on the same instance non-virtually: that exact
				// implementation rather than the virtual override, which plain reflection Invoke
				// would dispatch to.
				baseTypes = BaseGetOptionalTags(helperInstance, clrType);

				// Null or missing "Warnings" both end the walk; the null-conditional falls back to
				// true, so a null list also breaks.
				if (!baseTypes?.Contains("Warnings") ?? true) break;
			}

			// The deepest collected level serves as the baseline whose tags are removed from every
			// shallower level in GetOptionalValidationTuple.
			var toEx = fieldTypes[fieldTypes.Count - 1];
			// With only one collected level there is nothing to diff, so both arrays stay empty.
			var warningsTags = hasNonDefaultWarning && fieldTypes.Count > 1
				? GetOptionalValidationTuple(fieldTypes, errorList, toEx)
				: (MessageList: "[]", TypeList: "[]");

			var valMessages = GetWarningsText(errorList, "Warnings");
			var ignoreMessage = hasWarnings ? SR.OptionalValidationIgnore : string.Empty;

			// The non-default branch passes, in order: per-level messages, dialog text, the
			// question, the ignore text (empty when hasWarnings is false), the "Warnings" messages
			// and per-level tags. The default branch passes only the "Warnings" messages, dialog
			// text and question. All localized strings are concatenated into double-quoted
			// JavaScript literals.
			return hasNonDefaultWarning
				? "braderex.moduleData[\"braderex.card\"].instance.openPopupOptionalWarningDialog(" + Environment.NewLine +
					warningsTags.MessageList + ", " + Environment.NewLine +
					"\"" + SR.OptionalValidationDialogText + "\", " + Environment.NewLine +
					"\"<br\\>" + SR.OptionalValidationDlgQuestion + "\", " + Environment.NewLine +
					"\"" + ignoreMessage + "\", " + Environment.NewLine +
					"\"" + valMessages + "\"," + Environment.NewLine +
					warningsTags.TypeList + ");"

				: "braderex.moduleData[\"braderex.card\"].instance.openPopupWarningDialog(" + Environment.NewLine +
					"\"" + valMessages + "\", " + Environment.NewLine +
					"\"" + SR.OptionalValidationDialogText + "\", " + Environment.NewLine +
					"\"<br\\>" + SR.OptionalValidationDlgQuestion + "\");";
		}

		/// <summary>
		/// True for any non-null tag other than the string "Warnings"; Equals on the string literal
		/// compares by value, so a non-string object is always non-default.
		/// </summary>
		internal static bool IsNonDefaultWarningTag(object t)
		{
			return t != null && !"Warnings".Equals(t);
		}

		/// <summary>
		/// Adds a document-ready script that highlights controls with server errors and, when the
		/// request recorded optional-validation results, also opens the warning dialog. Nothing is
		/// emitted for models implementing IUDFViewModel&lt;,,&gt;, for a null or empty model
		/// state, or when serialization yields blank text.
		/// </summary>
		public static void ServerErrorMessagesManagement(this HtmlHelper helper, IList<object> modelState, JavascriptHelper script)
		{
			if (helper == null)
				throw new ArgumentNullException(nameof(helper));
			if (script == null)
				throw new ArgumentNullException(nameof(script));

			if (helper.ViewData.Model?.GetType().IsGenericInterfaceImplementation(typeof(IUDFViewModel<,,>)) == true)
				return;

			if (modelState == null || modelState.Count == 0)
				return;

			// Backslashes are doubled first and single quotes then escaped, because the JSON is
			// embedded in a single-quoted JavaScript string below; the reverse order would double
			// the backslashes added for the quotes.
			var jsErrs = modelState.ToJson(maxDepth: 10).Replace(@"\", @"\\").Replace("'", @"\'");
			if (string.IsNullOrWhiteSpace(jsErrs))
				return;

			var entityType = helper.ViewData.Model?.GetType();
			var validationsScript = string.Empty;
			if (entityType != null)
			{
				// The validation manager is looked up by business entity type, so a wrapper
				// EntityWithExtenders<,> is reduced to its first generic argument and a view model
				// to its business model type before the lookup.
				entityType = entityType.IsEntityWithExtendersOrBase()
					? entityType.GetGenericSubclassLike(typeof(EntityWithExtenders<,>)).GetGenericArguments()[0]
					: entityType;
				if (entityType.IsViewModel())
					entityType = entityType.GetBusinessModelType();
				validationsScript = GetOptionalValidationWarningDialogHtml(helper, entityType);
			}

			// helper.Raw stops MVC from HTML-encoding the already escaped JSON; the dialog script,
			// if any, runs inside the same ready handler after highlighting.
			var script2 = "jQuery(document).ready(function() {" +
							$"braderex.moduleData[\"braderex.card\"].instance.{nameof(JavascriptHelper.highlightControlsWithErrors)}" +
							"('" + helper.Raw(jsErrs) + "'); " + validationsScript +
							" });";

			script.AddOnReadyScript(script2);
		}

		/// <summary>
		/// Создать стрктуру охватывающих тегов для дерева в древовидном представлении
		/// </summary>
		/// <param name="treeStringBuilder">Строка в которую будет записан html-код дерева</param>
		/// <param name="entityRootTypes">Корневые элементы для дерева</param>
		/// <param name="entityPropertiesTree">Свойства корневых элементов</param>
		/// <param name="selectedItems">Список выбранных элементов</param>
		/// <param name="useCheckboxes">Использовать чекбоксы</param>
		/// <param name="showRequired">Отображать обязательные поля жирным шрифтом</param>
		public static void GetEntityPropertiesTreeHtml(
			StringBuilder treeStringBuilder,
			IReadOnlyList<EntityTreeRoot> entityRootTypes,
			Dictionary<string, List<EntityTreeItem>> entityPropertiesTree,
			IReadOnlyCollection<string> selectedItems = null,
			bool useCheckboxes = false,
			bool showRequired = false)
		{
			// Every node is appended to the caller's builder; the method writes the outer list
			// element and one child list item per root that has an entry in the tree dictionary.
			if (treeStringBuilder == null)
				throw new ArgumentNullException(nameof(treeStringBuilder));

			if (entityRootTypes == null)
				throw new ArgumentNullException(nameof(entityRootTypes));

			if (entityPropertiesTree == null)
				throw new ArgumentNullException(nameof(entityPropertiesTree));

			// Capacity stays at 5000 characters for up to 30 keys; above that it is sized at 320
			// characters per key plus item. Example: 40 keys holding 200 items in total give (40 +
			// 200) * 320 = 76800.
			int capacity = 5000;
			var keysCount = entityPropertiesTree.Count +
							entityPropertiesTree.Sum(t => t.Value?.Count)
								.GetValueOrDefault();

			if (entityPropertiesTree.Count > 30)
				capacity = keysCount * 320;
			treeStringBuilder.Capacity = capacity;

			treeStringBuilder.Append("<ul class=\"columnsTreeView\">");

			// Starts as Entity so the separator below is drawn before the first OneToMany root
			// even when it is the first root rendered.
			var lastRelationType = EntityTreeItemRelationType.Entity;
			foreach (var entityRoot in entityRootTypes)
			{
				if (!entityPropertiesTree.ContainsKey(entityRoot.GetTreeRootKey()))
				{ //Проверка добавлена для экспорта/импорта, чтобы был только выбранный элемент, т.е. мы анализируем запрос. Возможно без этой проверки просходили бы ошибки нехватки памяти.
					continue;
				}
				string nodeCaption = LocalizationHelper.GetEntityCaption(entityRoot.Type);
				var entityPropertyRelationType = EntityTreeItemRelationType.Entity;
				var rootTypeKey = entityRoot.GetTreeRootKey();
				string propPath = rootTypeKey;
				// Roots with an anchor are back references: they are shown as OneToMany with the
				// anchor property caption appended after " | ". Roots without one are classified
				// as extender, UDF, comment or warnings in that order, and otherwise stay Entity.
				if (!string.IsNullOrEmpty(entityRoot.Anchor))
				{ //need to show also, becase some object depends on his anchors, and anchors are mandatory for properties selection
					entityPropertyRelationType = EntityTreeItemRelationType.OneToMany;
					nodeCaption += " | " + LocalizationHelper.GetPropertyCaption(entityRoot.Type, entityRoot.Anchor);
					if (entityRoot.KeySuffix != "ONE_TO_MANY_EXT_ARCHON") //backref like client.transact
					//because V_CONTRACT.CID doesn't mean V_CONTRACT[CID]->CONTRACT, but cids as transact ids didn't have mst join to the CONTRACTS
						propPath = new PropertyPathInfo(entityRoot.Type, rootTypeKey.Split('#').Last(), rootTypeKey.Split('#').Last()).ToString();
				}
				else if (MappingConvention.IsExtender(entityRoot.Type))
					entityPropertyRelationType = EntityTreeItemRelationType.Extender;
				else if (MappingConvention.IsUDF(entityRoot.Type))
					entityPropertyRelationType = EntityTreeItemRelationType.UDF;
				else if (CommentsHelper.IsComment(entityRoot.Type))
					entityPropertyRelationType = EntityTreeItemRelationType.Comment;
				else if (entityRoot.Type == typeof(EntityWarning))
					entityPropertyRelationType = EntityTreeItemRelationType.Warnings;

				// A separator item is written once where a run of OneToMany roots begins, that is
				// when the previous root had another relation type.
				if (lastRelationType != entityPropertyRelationType &&
					entityPropertyRelationType == EntityTreeItemRelationType.OneToMany)
					treeStringBuilder.Append(
						"<li><div class='k-mid' style='width: 90%;'><span class='k-in' style='width: 100%;'><div class='tree-item-separator'></div></span></div></li>");

				lastRelationType = entityPropertyRelationType;
				AppendEntityPropertiesTreeNodes(
					treeStringBuilder, entityPropertiesTree, selectedItems,
					rootTypeKey/*path*/, propPath/*id*/, nodeCaption/*caption*/,
					nodeCaption/*name*/, useCheckboxes, entityPropertyRelationType, showRequired);
			}

			treeStringBuilder.Append("</ul>");
		}

		/// <summary>
		/// Keeps the first root first and moves qualifying back-reference roots to the end, ordered
		/// by BackRefsComparer. A root qualifies when it has an anchor, differs from the main type,
		/// is not an extender of it, is not one of its indirect reference roots, implements
		/// IEntity&lt;&gt; and its anchor resolves to a property path. Other roots keep their
		/// order; null or single-element input is returned as is.
		/// </summary>
		private static IReadOnlyList<EntityTreeRoot> SortRoots(IReadOnlyList<EntityTreeRoot> rootsInput)
		{
			if (rootsInput == null || rootsInput.Count <= 1) return rootsInput;
			var roots = rootsInput.ToList();
			var mainRootType = roots[0].Type;

			var backRefRootTypes = EntityTreeBuilder.GetEntityIndirectReferenceRoots(mainRootType).Select(x => x.Type);

			// Сортируем таблицы, которые ссылаются на основную таблицу
			var backRefs = new List<EntityTreeRoot>(roots.Count);
			// c tracks the shrinking count; after Remove both c and i step back so the next root,
			// which shifted into the current index, is not skipped. Example: removing index 2 of 5
			// leaves 4 roots and re-examines the new index 2.
			for (int c = roots.Count, i = 1; i < c; i++)
			{
				EntityTreeRoot root = roots[i];
				Type curType = root.Type;
				if (!root.Anchor.IsNullOrEmpty() && mainRootType != curType)  // У таблиц, которые ссылаются нет Anchor
				{
					Type toExtType;
					if (EntityExtenderHelperEx.TryGetEntityToExtendType(curType, out toExtType) && toExtType == mainRootType)
						continue; // Экстендеры выводим отдельно

					if (backRefRootTypes.Contains(curType))
						continue;
                    
                    if (curType.IsImplementsGenericInterface(typeof(IEntity<>)) == false)
						continue; // Вроде реляционные таблицы должны быть без ишек без слоев, но вроде появились таблицы SET_COLOR_USER и SET_ORTYPE_USER которые не сущности..

					PropertyPathInfo path = PropertyPathInfo.TryCreatePropertyPathInfo(curType, root.Anchor);
					if (path is null)
						continue;


					backRefs.Add(root);
					roots.Remove(root);
					--c;
					--i;
				}
			}
			backRefs = backRefs.OrderBy(x => x, new BackRefsComparer()).ToList();

			roots.AddRange(backRefs);
			return roots;
		}

		/// <summary>
		/// Produces a flat list of TreeListNode rows linked through Parent references, one root row
		/// per tree root present in the settings' item dictionary plus all rows appended below it;
		/// only the first root row starts expanded.
		/// </summary>
		private static IEnumerable<TreeListNode> GetEntityPropertiesTreeListData(BaseEntityTreeSettings settings)
		{
			IReadOnlyList<EntityTreeRoot> entityRootTypes = SortRoots(settings.EntityRootTypes);
			Dictionary<string, List<EntityTreeItem>> entityPropertiesTreeListItems = settings.EntityTreeListItems;
			List<TreeListNode> result = new List<TreeListNode>();
			bool first = true;
			foreach (var entityRoot in entityRootTypes)
			{
				string rootTypeKey = entityRoot.GetTreeRootKey();
				if (!entityPropertiesTreeListItems.ContainsKey(rootTypeKey))
				{ //Проверка добавлена для экспорта/импорта, чтобы был только выбранный элемент, т.е. мы анализируем запрос. Возможно без этой проверки просходили бы ошибки нехватки памяти.
					continue;
				}

				List<EntityTreeItem> currItems = entityPropertiesTreeListItems[rootTypeKey];
				// When a root has several items and all are OneToMany, the anchor caption is not
				// appended because one anchor would not describe every link.
				bool brOrManyToMany = currItems.Count > 1 && currItems.All(x => x.RelationType == EntityTreeItemRelationType.OneToMany);
				string nodeCaption = LocalizationHelper.GetEntityCaption(entityRoot.Type);
				var entityPropertyRelationType = EntityTreeItemRelationType.Entity;
				string propPath = rootTypeKey;
				if (!string.IsNullOrEmpty(entityRoot.Anchor))
				{ //need to show also, becase some object depends on his anchors, and anchors are mandatory for properties selection
					entityPropertyRelationType = EntityTreeItemRelationType.OneToMany;
					if (!brOrManyToMany)
					{
						nodeCaption += " | " + LocalizationHelper.GetPropertyCaption(entityRoot.Type, entityRoot.Anchor);
					}
					// A back-reference root that maps to a controller area is prefixed with that
					// area's GUI name in parentheses; First throws if no registered IWebRepository
					// has the matching area name.
					if (ControllerTools.GetAreaAndControllerNameForProperty(entityRoot.Type, out var areaName, out _))
					{
						string area = IocContainer.GetAll<IWebRepository>().First(m => string.Equals(m.AreaName, areaName, StringComparison.OrdinalIgnoreCase)).GuiAreaName;
						nodeCaption = $" ({area}) " + nodeCaption;
					}
					if (entityRoot.KeySuffix != "ONE_TO_MANY_EXT_ARCHON") //backref like client.transact
					//because V_CONTRACT.CID doesn't mean V_CONTRACT[CID]->CONTRACT, but cids as transact ids didn't have mst join to the CONTRACTS
						propPath = new PropertyPathInfo(entityRoot.Type, rootTypeKey.Split('#').Last(), rootTypeKey.Split('#').Last()).ToString();
				}
				else if (MappingConvention.IsExtender(entityRoot.Type))
					entityPropertyRelationType = EntityTreeItemRelationType.Extender;
				else if (MappingConvention.IsUDF(entityRoot.Type))
					entityPropertyRelationType = EntityTreeItemRelationType.UDF;
				else if (CommentsHelper.IsComment(entityRoot.Type))
					entityPropertyRelationType = EntityTreeItemRelationType.Comment;
				else if (entityRoot.Type == typeof(EntityWarning))
					entityPropertyRelationType = EntityTreeItemRelationType.Warnings;

				// The row is added before its fields are filled, because
				// AppendEntityPropertiesTreeNodes may remove it again when it turns out to be an
				// empty UDF or property-function node.
				TreeListNode subroot = new TreeListNode { Expanded = first, HasChildren = true };
				first = false;
				result.Add(subroot);

				AppendEntityPropertiesTreeNodes(result, subroot,
					entityPropertiesTreeListItems,
					rootTypeKey/*path*/, propPath/*id*/, nodeCaption/*caption*/, null/*hint*/, nodeCaption/*fullName*/,
					nodeCaption/*name*/, entityPropertyRelationType);
			}
			return result;
		}


		/// <summary>
		/// Returns the rows that match every filter together with all their ancestors, setting each
		/// ancestor's Expanded flag. It mutates the rows it receives. Subtrees rooted at properties
		/// excluded from tree search are removed before filtering.
		/// </summary>
		private static IEnumerable<TreeListNode> GetTreeListDataByFilter(IReadOnlyCollection<TreeListNode> tree, IList<IFilterDescriptor> filters)
		{
			HashSet<TreeListNode> visibleNodes = new HashSet<TreeListNode>();
			IEnumerable<TreeListNode> tempNodes = tree;

			bool isFilterByType = false;

		// Exclude properties in tree, which we cannot search for.
			var fp = tempNodes.FirstOrDefault(x => x.Id.EndsWith("#Id"));
			Type rootType = null;
			if (fp != null)
			{
				var pathInfo = new PropertyPathInfo(fp.Id);
				rootType = pathInfo.RootEntityType;
			}
			// The property name checked is the last dotted segment after the first '#'. Example:
			// an id "Root#A.B" checks property "B" on the parent's type, and every row whose id
			// starts with "Root#A.B" is then dropped.
			foreach (TreeListNode prop in tempNodes.Where(x => x.Id.Contains("#") &&
				MiroLin.BL.EntityConfiguration.EntityTreeHelper.IsExcludedFromTreeSearch(x.Parent?.Type ?? rootType, x.Id.Split('#')[1].Split('.').Last())))
			{
				tempNodes = tempNodes.Where(x => !x.Id.StartsWith(prop.Id));
			}

			// Each descriptor must be a FilterDescriptor with a non-null value; the cast in the
			// foreach and ToString would throw otherwise. Conditions are chained with Where, so
			// all of them must hold, and NotImplementedException is raised for any other operator.
			foreach (FilterDescriptor descriptor in filters)
			{
				var val = descriptor.Value.ToString();
				Func<TreeListNode, bool> condition;
				switch (descriptor.Operator)
				{
					case Kendo.Mvc.FilterOperator.StartsWith:
						condition = br => br.PropertyName.StartsWith(val, StringComparison.OrdinalIgnoreCase);
						break;
					case Kendo.Mvc.FilterOperator.EndsWith:
						condition = br => br.PropertyName.EndsWith(val, StringComparison.OrdinalIgnoreCase);
						break;
					case Kendo.Mvc.FilterOperator.Contains:
						condition = br => br.PropertyName.IndexOf(val, StringComparison.OrdinalIgnoreCase) >= 0;
						break;
					case Kendo.Mvc.FilterOperator.IsEqualTo:
						// A Type filter compares the row's Type with the descriptor value, which
						// must be a System.Type; text operators match the row's displayed
						// PropertyName case-insensitively.
						if (descriptor.Member == "Type")
						{
							condition = br => ((Type)descriptor.Value).Equals(br.Type);
							isFilterByType = true;
						}
						else
							condition = br => string.Equals(br.PropertyName, val, StringComparison.InvariantCultureIgnoreCase);
						break;
					default:
						throw new NotImplementedException();
				}
				tempNodes = tempNodes.Where(condition);
			}
			foreach (var node in tempNodes)
			{
				TreeListNode currentNode = node;

				// With a Type filter the matches are shown as leaves, so they cannot be expanded
				// into their children.
				if (isFilterByType)
				{
					currentNode.HasChildren = false;
				}

				// Climbing stops at the first row already in the set, because its ancestors were
				// added and expanded when it was first reached.
				while (currentNode != null && visibleNodes.Add(currentNode))
				{
					currentNode = currentNode.Parent;

					if (currentNode != null)
					{
						currentNode.Expanded = true;
					}
				}
			}
			return visibleNodes;
		}

		/// <summary>
		/// Expands ancestors upward until one is already expanded; any ancestor above that point is
		/// assumed to have been expanded earlier.
		/// </summary>
		private static void ExpandParentNode(TreeListNode selectedNode)
		{
			TreeListNode parentNode = selectedNode.Parent;
			while (parentNode != null && !parentNode.Expanded)
			{
				parentNode.Expanded = true;
				parentNode = parentNode.Parent;
			}
		}

		/// <summary>
		/// For each selected id found in the rows, optionally marks the row as checked once and
		/// expands its ancestor chain. Ids not present are ignored; a null id list returns before
		/// the row list is checked.
		/// </summary>
		private static void ExpandSelectedNodes(IReadOnlyCollection<TreeListNode> treeCopy, IEnumerable<string> selectedIds, bool setExpandedChecked = true)
		{
			if (selectedIds == null)
				return;
			if (treeCopy == null)
				throw new ArgumentNullException(nameof(treeCopy));

			// Если были использованы несколько одинаковых таблиц в пути, то при нажатии кнопки "Edit Filters" для них все равно будет одно значение.
			foreach (var selectedId in selectedIds)
			{
				TreeListNode selectedNode = treeCopy.FirstOrDefault(b => b.Id == selectedId);

				if (selectedNode != null)
				{
					if (setExpandedChecked && !selectedNode.AdditionalData.ContainsKey("checked"))
					{
						selectedNode.AdditionalData.Add("checked", true);
					}
					ExpandParentNode(selectedNode);
				}
			}
		}

		/// <summary>
		/// Finds condition-tree rows whose value type equals the given type for the entity resolved
		/// from the class id, using the Type filter path of GetTreeListData with no selection and
		/// no required-field expansion.
		/// </summary>
		public static IEnumerable<TreeListNode> GetTreeListDataByPropertyType(string classId, Type filterPropertyType)
		{
			Type entityType = ClassesByIdRegistry.GetTypeById(classId);
			var ds = new DataSourceRequest
			{
				Filters = new List<IFilterDescriptor>
					{
						new FilterDescriptor("Type", Kendo.Mvc.FilterOperator.IsEqualTo, filterPropertyType)
					}
			};
			return GetTreeListData(entityType, TreeType.Condition, null, ds, Enumerable.Empty<string>(), false);
		}

		/// <summary>
		/// Rebuilds nesting from ParentId: rows with a null ParentId become top-level items and
		/// each row's children are the rows whose ParentId equals its id. Each level rescans the
		/// whole input, so the sequence is enumerated once per visited row.
		/// </summary>
		public static IEnumerable<DropDownTreeData> ConvertToDropDownTree(IEnumerable<TreeListNode> treeListNodes)
		{
			DropDownTreeData result = new DropDownTreeData(null, null, 0, DropDownTreeData.TreeItemTypeEnum.Root, new List<DropDownTreeData>());

			void AddRecursive(DropDownTreeData currentRootItem, string parentId)
			{
				foreach(var item in treeListNodes.Where(n => n.ParentId == parentId))
				{
					DropDownTreeData newItem = new DropDownTreeData(item.Id, item.PropertyName, 0,
						DropDownTreeData.TreeItemTypeEnum.None, new List<DropDownTreeData>());
					currentRootItem.items.Add(newItem);

					AddRecursive(newItem, newItem.Id);
				}
			}

			AddRecursive(result, null);
			return result.items;
		}

		/// <summary>
		/// Both overloads reset the whole tree cache; the argument does not narrow what is cleared.
		/// </summary>
		public static void ClearCachedTreeListData(string userName)
		{
			_cachedTreeListDataFunc.Reset();
		}

		public static void ClearCachedTreeListData(Type entityType)
		{
			_cachedTreeListDataFunc.Reset();
		}

		/// <summary>
		/// Only the first descriptor whose Member is exactly "propertyName" is applied, sorting
		/// with TreeListNodeComparer in its direction; other descriptors are ignored and without a
		/// match the input order is kept.
		/// </summary>
		public static IEnumerable<TreeListNode> ProcessTreeSorting(IEnumerable<TreeListNode> treeCopy, IList<SortDescriptor> sorts)
		{
			if (sorts == null)
				return treeCopy;

			foreach (var descriptor in sorts)
			{
				if (descriptor.Member.Equals("propertyName", StringComparison.InvariantCulture))
				{
					return treeCopy.OrderBy(t => t, new TreeListNodeComparer(descriptor.SortDirection == ListSortDirection.Ascending));
				}
			}

			return treeCopy;
		}

		#region Nodes
		/// <summary>
		/// Process-wide cache keyed by tree type, entity type and the one-to-many flag; each tree
		/// type picks its settings class, and only the Filter settings take the flag into account,
		/// although it is part of every key.
		/// </summary>
		private static readonly CachedFunc<TreeType, Type, bool, IEnumerable<TreeListNode>> _cachedTreeListDataFunc =
			CacheHelper.CachedFuncGlobal<TreeType, Type, bool, IEnumerable<TreeListNode>>(
				(treeType, entityType, includeOneToMany) =>
				{
					BaseEntityTreeSettings settings;
					switch (treeType)
					{
						case TreeType.Filter:
							settings = new FilterEntityTreeSettings(entityType, includeOneToMany);
							break;
						case TreeType.Column:
							settings = new ColumnEntityTreeSettings(entityType);
							break;
						case TreeType.Group:
							settings = new GroupingEntityTreeSettings(entityType);
							break;
						case TreeType.Sorting:
							settings = new SortingEntityTreeSettings(entityType);
							break;
						case TreeType.Import:
							settings = new StructureEntityTreeSettings(entityType, MiroLin.BL.EntityConfiguration.EntityTreeRootCategory.Import);
							break;
						case TreeType.ImportWithLookups:
							settings = new StructureEntityTreeSettings(entityType, MiroLin.BL.EntityConfiguration.EntityTreeRootCategory.ImportWithLookups);
							break;
						case TreeType.Export:
							settings = new StructureEntityTreeSettings(entityType, MiroLin.BL.EntityConfiguration.EntityTreeRootCategory.Export);
							break;
						case TreeType.Condition:
							settings = new ConditionEntityTreeSettings(entityType);
							break;
						case TreeType.FilterValOnProp:
							settings = new FilterValOnPropEntityTreeSettings(entityType);
							break;
						case TreeType.Properties:
							settings = new PropertiesEntityTreeSettings(entityType);
							break;
						case TreeType.PropertiesWithExt:
							settings = new PropertiesWithExtEntityTreeSettings(entityType);
							break;
						default:
							// Any TreeType value not listed here fails with ArgumentException
							// instead of producing an empty tree.
							throw new ArgumentException("Unknown treeType = " + treeType.ToStringEnum(), nameof(treeType));
					}

					return GetEntityPropertiesTreeListData(settings);
				}, nameof(ViewHelper) + "#" + nameof(_cachedTreeListDataFunc), true);

		/// <summary>
		/// Build tree list data to use it in the treelist control
		/// </summary>
		public static IEnumerable<TreeListNode> GetTreeListData(Type entityType, TreeType treeType, bool includeOneToMany = true)
		{
			// The cached rows are passed through the global mapper and its result is returned,
			// rather than the cached sequence itself.
			var tree = _cachedTreeListDataFunc.F(treeType, entityType, includeOneToMany);
			return IocContainer.Get<IMapperHelper>().GlobalMapper.Map<IEnumerable<TreeListNode>>(tree);
		}

		/// <summary>
		/// Returns the rows a tree list should display for one request. With idToExpand it returns
		/// only that node's direct children; otherwise it applies filters, expands selected and
		/// optionally required rows, and returns top-level rows plus rows that are expanded or
		/// whose parent is expanded. A null entity type yields an empty result.
		/// </summary>
		public static IEnumerable<TreeListNode> GetTreeListData(Type entityType, TreeType treeType, string idToExpand, DataSourceRequest ds,
			IEnumerable<string> selectedIds, bool showRequired, bool expandAll = false, bool includeOneToMany = true)
		{
			if (entityType == null)
				return Enumerable.Empty<TreeListNode>();
			if (ds == null)
				throw new ArgumentNullException(nameof(ds));

			var tree = GetTreeListData(entityType, treeType, includeOneToMany);
			if (!includeOneToMany)
				tree = tree.Where(x => x.RelationType != EntityTreeItemRelationType.OneToMany);
			var treeCopy = tree.ToList();
			IList<IFilterDescriptor> allDescriptors = ds.Filters;

			// Lazy-load path: the client asked for one node's children, so filters are skipped and
			// only selections among those children are marked and expanded.
			if (!string.IsNullOrEmpty(idToExpand))
			{
				treeCopy = treeCopy.Where(br => br.ParentId == idToExpand).ToList();
				ExpandSelectedNodes(treeCopy, selectedIds, true);

				if (expandAll)
				{
					// expandAll expands the parent chains of every row not yet expanded, which
					// opens all ancestors of these rows.
					ExpandSelectedNodes(treeCopy, treeCopy.Where(i => !i.Expanded).Select(i => i.Id), false);
				}
				return ProcessTreeSorting(treeCopy, ds.Sorts);
			}


			if (allDescriptors != null && allDescriptors.Count > 0)
			{
				// Filtering runs only when the first descriptor carries a non-blank string value
				// or filters on Type, so an empty search box leaves the tree unfiltered even if
				// later descriptors exist.
				if (!string.IsNullOrWhiteSpace(((FilterDescriptor)allDescriptors[0]).Value as string) ||
					((FilterDescriptor)allDescriptors[0]).Member == "Type")
					treeCopy = GetTreeListDataByFilter(treeCopy, allDescriptors).ToList();
			}

			if (treeCopy.Count == 0)
			{
				return Enumerable.Empty<TreeListNode>();
			}

			ExpandSelectedNodes(treeCopy, selectedIds, true);

			if (showRequired)
			{
				foreach (var node in treeCopy.Where(br => br.Required))
				{
					ExpandParentNode(node);
				}
			}
			// Without filters the first row is expanded so its children are visible on first load.
			if (allDescriptors == null || allDescriptors.Count == 0)
				treeCopy[0].Expanded = true;

			if (expandAll)
			{
				ExpandSelectedNodes(treeCopy, treeCopy.Where(i => !i.Expanded).Select(i => i.Id), false);
			}
			return ProcessTreeSorting(treeCopy
				.Where(br => br.ParentId == null || br.Expanded || br.Parent.Expanded), ds.Sorts);
		}

		/// <summary>
		/// Fills an already added row from the tree dictionary entry at nodePath, then adds and
		/// fills one child row per visible item, recursing into items that have their own
		/// dictionary entry. The dictionary must contain nodePath, since the indexer throws
		/// otherwise.
		/// </summary>
		private static void AppendEntityPropertiesTreeNodes(List<TreeListNode> result,
			TreeListNode row, IReadOnlyDictionary<string, List<EntityTreeItem>> entityPropertiesTree,
			string nodePath, string id, string nodeCaption, string nodeHint, string fullName, string nodeName, EntityTreeItemRelationType relationType)
		{
			row.PropertyName = nodeCaption;
			row.Hint = nodeHint;
			row.FullName = fullName;
			row.NonHieroglyphName = nodeName;
			row.RelationType = relationType;
			row.HasChildren = entityPropertiesTree[nodePath].Count > 0;
			row.Id = id;

			// Childless UDF and property-function rows are taken out of the result again instead
			// of being shown as empty folders.
			if (!row.HasChildren
					&& (relationType == EntityTreeItemRelationType.UDF
					|| relationType == EntityTreeItemRelationType.PropertyFunc))
			{
				result.Remove(row);
				return;
			}

			if (relationType == EntityTreeItemRelationType.PropertyFunc)
			{
				row.AdditionalData.Add("is-calculated", true);
				row.AdditionalData.Add("is-property-func", true);
				row.AdditionalData.Add("checkbox", true);
			}

			foreach (var currentItem in entityPropertiesTree[nodePath])
			{
				if (!currentItem.IsHidden)
				{
					TreeListNode childrenRow = new TreeListNode { Parent = row, SqlTypeName = currentItem.SqlTypeName, Type = currentItem.Type  };
					result.Add(childrenRow);
					string nodeCaptionTmp = currentItem.HieroglyphName.UserFriendlyName;
					// Captions of non-OneToMany items keep only the text before the first '|';
					// OneToMany captions keep their full text.
					if (currentItem.RelationType != EntityTreeItemRelationType.OneToMany)
						nodeCaptionTmp = nodeCaptionTmp.Split('|')[0];
					string nodeHintTmp = currentItem.Hint;
					// For items that are not calculated-field containers, the hint is taken from
					// the PropertyHintAttribute on the resolved property, with line breaks turned
					// into <br/>. This is skipped for calculated paths and when the path's
					// additional value names a joined subclass of the property type.
					if (!currentItem.Value.EndsWith("_CALC_FIELDS", StringComparison.Ordinal))
					{
						var ppi = currentItem.GetValuePropPathCached();
						if (!ppi.IsCalculated && (ppi.AdditionalValue.IsNullOrEmpty() || !MappingConvention.IsEntityToExtendTypeHasJoinedSubClasses(ppi.PropertyEntityType) ||
							!MappingConvention.GetJoinedSubclasses(ppi.PropertyType).Any(s => s.Name == ppi.AdditionalValue)))
						{
							nodeHintTmp = TypeReflection.GetPropertyOrRaise(ppi.PropertyEntityType, ppi.PropertyName).GetCustomAttribute<PropertyHintAttribute>(true)?.GetLocalizedMessage().Replace(Environment.NewLine, "<br/>");
						}
					}

					var hintDetailed = StructureFieldsHelper.GetDetailedHint(currentItem.Value, "<br>");
					// The detailed structure hint is the fallback hint when no attribute hint was
					// found, and is also stored separately on leaf rows.
					if (string.IsNullOrEmpty(nodeHintTmp))
						nodeHintTmp = hintDetailed;
					if (entityPropertiesTree.ContainsKey(currentItem.Value))
					{
						AppendEntityPropertiesTreeNodes(result, childrenRow,
							entityPropertiesTree,
							currentItem.Value/*path*/, currentItem.Value/*id*/, nodeCaptionTmp/*caption*/, nodeHintTmp/*hint*/,
							currentItem.HieroglyphName.HieroglyphNameLong/*fullName*/,
							currentItem.HieroglyphName.NonHieroglyphName/*name*/, currentItem.RelationType);
					}
					else
					{
						// Leaf rows copy the item's fields directly and always get a checkbox; the
						// AdditionalData entries below describe the value to the client.
						var type = currentItem.Type;
						childrenRow.Id = currentItem.Value;
						childrenRow.FullName = currentItem.HieroglyphName.HieroglyphNameLong;
						childrenRow.NonHieroglyphName = currentItem.HieroglyphName.NonHieroglyphName;
						childrenRow.Type = currentItem.Type;
						childrenRow.SqlTypeName = currentItem.SqlTypeName;
						childrenRow.EntityType = currentItem.EntityType;
						childrenRow.SubEntityType = currentItem.SubEntityType;
						childrenRow.PropertyName = nodeCaptionTmp;
						childrenRow.Hint = nodeHintTmp;
						childrenRow.HintDetailed = hintDetailed;
						childrenRow.Required = currentItem.IsRequired;
						childrenRow.IsOptionalForLookup = currentItem.IsOptionalForLookup;
						childrenRow.RelationType = currentItem.RelationType;
						childrenRow.IsFromDetail = currentItem.IsFromDetail;
						childrenRow.AdditionalData.Add("checkbox", true);
						// For strings and value types the client receives the type name, unwrapped
						// for nullables. Example: int? gives "Int32" and bool gives "Boolean".
						if (type != null && (type == typeof(string) || type.IsValueType)) // Write additional type info to use 1/0 as true/false for bool field
						{
							childrenRow.AdditionalData.Add("prop-type", Nullable.GetUnderlyingType(type)?.Name ?? type.Name);
						}

						if (type != null)
						{
							childrenRow.AdditionalData.Add("type-category", type.GetFunctionValueType());
						}

						if (currentItem.CustomCalcColumnViewType != CustomCalcColumnViewType.Default)
						{
							childrenRow.AdditionalData.Add("calc-column-view-type", currentItem.CustomCalcColumnViewType.ToStringEnum().ToLowerInvariant());
						}

						if (currentItem.IsCalculated)
						{
							childrenRow.AdditionalData.Add("is-calculated", true);
						}

						if (currentItem.IsUdf)
						{
							childrenRow.AdditionalData.Add("is-udf", true);
						}

						if (currentItem.CustomCalcColumnViewType == CustomCalcColumnViewType.MultiRowColumn)
						{
							childrenRow.AdditionalData.Add("is-multi-row", true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes one list item for the node with its caption and a nested list of children; child
		/// items with their own dictionary entry recurse, others become leaf items built with
		/// TagBuilder. The dictionary must contain nodePath.
		/// </summary>
		private static void AppendEntityPropertiesTreeNodes(StringBuilder treeStringBuilder,
			Dictionary<string, List<EntityTreeItem>> entityPropertiesTree, IReadOnlyCollection<string> selectedItems,
			string nodePath, string id, string nodeCaption, string nodeName, bool useCheckboxes, EntityTreeItemRelationType relationType, bool showRequired)
		{
			treeStringBuilder.Append("<li");
			// With no selection every node is expanded; otherwise a node is expanded only when one
			// of its direct items matches a selected path or one of its prefixes.
			bool isExpanded = selectedItems == null || IsChildExpanded(entityPropertiesTree[nodePath], selectedItems);
			treeStringBuilder.Append(" data-expanded='").Append(
				isExpanded.ToStringInvariant().ToLowerInvariant()).Append('\'');
			treeStringBuilder.Append(" data-fullname='").Append(System.Web.HttpUtility.HtmlEncode(nodeName)).Append('\'');
			treeStringBuilder.Append(" data-value='").Append(id).Append('\'');
			var multilingValuesHtml = string.Empty;
			if (relationType == EntityTreeItemRelationType.PropertyFunc)
			{
				treeStringBuilder.Append(" data-is-calculated='true' data-is-property-func='true'");
				// A property-function node gets its own checkbox, checked when its path is among
				// the selected items.
				bool isSelected = selectedItems?.Contains(nodePath) ?? false;
				multilingValuesHtml =
					"<span class='k-checkbox  checkbox' role='presentation'><input type='checkbox' class='columnCheckbox' " + (isSelected ? "checked" : string.Empty) + "><span class='custom-checkmark'></span></span>";
			}
			treeStringBuilder.Append('>');
			treeStringBuilder.Append(multilingValuesHtml).Append(GetRelationIconByType(relationType)).Append(nodeCaption);
			treeStringBuilder.Append("<ul>");

			foreach (EntityTreeItem currentItem in entityPropertiesTree[nodePath])
			{
				if (!currentItem.IsHidden)
				{
					string nodeCaptionTmp = currentItem.HieroglyphName.UserFriendlyName;
					if (currentItem.RelationType != EntityTreeItemRelationType.OneToMany)
						nodeCaptionTmp = nodeCaptionTmp.Split('|')[0];

					// Captions are wrapped in a span here, adding the "required" class only when
					// showRequired is set and the item is required.
					nodeCaptionTmp = GetNodeCaption(nodeCaptionTmp, showRequired && currentItem.IsRequired);

					if (entityPropertiesTree.ContainsKey(currentItem.Value))
					{
						AppendEntityPropertiesTreeNodes(treeStringBuilder,
								  entityPropertiesTree, selectedItems,
								  currentItem.Value/*path*/, currentItem.Value/*id*/, nodeCaptionTmp/*caption*/, currentItem.HieroglyphName.HieroglyphNameLong/*name*/,
								  useCheckboxes, currentItem.RelationType, showRequired);
					}
					else
					{
						bool isSelected = selectedItems?.Contains(currentItem.Value) ?? false;
						// This span is closed in the emitted markup, like the span for
						// property-function nodes.
						string checkboxHtml = useCheckboxes
							? "<span class='k-checkbox checkbox' role='presentation'><input type='checkbox' class='columnCheckbox' " + (isSelected ? "checked" : string.Empty) + "><span class='custom-checkmark'></span></span>"
							: string.Empty;
						var type = currentItem.Type;
						// The filter value type is computed only for typed items; the out
						// parameter is not used further here.
						string filterType = type != null
							? type.GetFilterValueType(currentItem.Value, out var sourceCodesAndSpecs, currentItem.SubEntityType)
							: "";
						var childrenRow = new TagBuilder("li");
						childrenRow.Attributes.Add("data-value", currentItem.Value);
						childrenRow.Attributes.Add("data-fullname", currentItem.HieroglyphName.HieroglyphNameLong);
						childrenRow.Attributes.Add("data-nonhieroglyphname", currentItem.HieroglyphName.NonHieroglyphName);
						childrenRow.Attributes.Add("data-type", filterType);
						childrenRow.Attributes.Add("data-type-category", type == null ? string.Empty : type.GetFunctionValueType());
						// data-prop-type and data-prop-underlying-type are empty for reference
						// types other than string; the underlying type is empty for non-nullable
						// types.
						childrenRow.Attributes.Add("data-prop-type",
							type == null || (type != typeof(string) && !type.IsValueType) ? string.Empty : type.Name);
						childrenRow.Attributes.Add("data-prop-underlying-type", 
							type == null || (type != typeof(string) && !type.IsValueType) ? string.Empty : Nullable.GetUnderlyingType(type)?.Name ?? string.Empty);
						childrenRow.Attributes.Add("data-is-from-detail", currentItem.IsFromDetail.ToString().ToLowerInvariant());
						childrenRow.Attributes.Add("data-is-required", currentItem.IsRequired.ToString().ToLowerInvariant());
						childrenRow.Attributes.Add("data-is-calculated", currentItem.IsCalculated.ToString().ToLowerInvariant());
						childrenRow.Attributes.Add("data-calc-column-view-type", currentItem.CustomCalcColumnViewType.ToStringEnum().ToLowerInvariant());
						// TagBuilder encodes attribute values, while the checkbox, icon and
						// caption are inserted as raw inner HTML.
						childrenRow.InnerHtml = childrenRow.InnerHtml + checkboxHtml + GetRelationIconByType(currentItem.RelationType) + nodeCaptionTmp;
						treeStringBuilder.Append(childrenRow);
					}
				}
			}
			treeStringBuilder.Append("</ul>");
			treeStringBuilder.Append("</li>");
		}

		// Has field or subfield in checkbox node
		private static bool IsChildExpanded(List<EntityTreeItem> currentNode, IEnumerable<string> selectedItems)
		{
			foreach (string selectedItem in selectedItems)
			{
				var paths = selectedItem.Split('.');
				StringBuilder nodePath;
				if (paths.Length == 0)
					continue;
				nodePath = PooledStringBuilder.Get(512);
				try
				{
					for (int i = 0; i < paths.Length; i++)
					{
						if (i != 0) nodePath.Append('.');
						nodePath.Append(paths[i]);
						if (currentNode.Any(node => node.Value == nodePath.ToString()))
							return true;
					}
				}
				finally
				{
					// The pooled builder is returned in finally so the early return inside the
					// loop also releases it.
					PooledStringBuilder.Free(nodePath);
				}
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Get div name for caption of property in tree
		/// </summary>
		/// <param name="caption">Caption of property</param>
		/// <param name="isRequired">True if property is required</param>
		/// <returns>String with tag div</returns>
		private static string GetNodeCaption(string caption, bool isRequired)
		{
			// Example: caption "Name" with isRequired true gives <span class='tree-node-name
			// required'>Name</span>.
			return string.Format(Cult.Inv(), "<span class='tree-node-name{1}'>{0}</span>", caption, isRequired ? " required" : string.Empty);
		}


		/// <summary>
		/// Looks up the icon CSS class from the registered legend items; First throws when no item
		/// is registered for the relation type. Without wrapping, only the class name is returned.
		/// </summary>
		public static string GetRelationIconByType(EntityTreeItemRelationType type, bool wrapInSpan = true)
		{
			var cssClass = IocContainer.GetAll<ILegendItem>().First(x => x.RelationType == type).IconCssClass;
			if (!wrapInSpan) return cssClass;

			var spanTag = new TagBuilder("span");
			spanTag.AddCssClass("ep-icon");
			spanTag.AddCssClass(cssClass);
			return spanTag.ToString();
		}

		public static TreeListNode GetTreeListItemData(Type entityType, TreeType treeType, string id)
		{
			// Reads the cached rows built with one-to-many relations included and returns the
			// matching row directly, without the mapping that GetTreeListData applies.
			return _cachedTreeListDataFunc.F(treeType, entityType, true).FirstOrDefault(x => x.Id == id);
		}

		/// <summary>
		/// Получить коллекцию описывающую атрибуты тега переданную в хелпере для операции рендеринга
		/// </summary>
		/// <param name="helper">Экземпляр Html-хелпера в контексте рендеринга</param>
		/// <returns>Если атрибуты переданы, то коллекция содержащая ключ/значение атрибута, иначе null</returns>
		public static IDictionary<string, object> GetHtmlAttributes(this HtmlHelper helper)
		{
			if (helper == null)
				throw new ArgumentNullException(nameof(helper));

			ViewDataDictionary viewData = helper.ViewData;
			// Returns null both when the key is missing and when its value is not a
			// string-to-object dictionary.
			return (viewData.ContainsKey("htmlAttributes") ? viewData["htmlAttributes"] : null) as
				IDictionary<string, object>;
		}

		/// <summary>
		/// Получить значение атрибута, переданного в htmlAttributes
		/// </summary>
		/// <param name="helper">Экземпляр Html-хелпера в контексте рендеринга</param>
		/// <param name="attrName">Имя получаемого атрибута</param>
		/// <param name="htmlAttributesDic">Описывающая атрибуты словарь, если не вызывался метод <see cref="GetHtmlAttributes"/>, то null</param>
		/// <returns>Если атрибут передан, то его значение, иначе null</returns>
		public static string GetAttributeFromHtmlAttributes(this HtmlHelper helper, string attrName, IDictionary<string, object> htmlAttributesDic = null)
		{
			if (helper == null)
				throw new ArgumentNullException(nameof(helper));
			htmlAttributesDic = htmlAttributesDic ?? GetHtmlAttributes(helper);

			// When a dictionary exists but lacks the key, the value is read from view data under
			// the same name; a null dictionary or a non-string value gives null.
			return ((htmlAttributesDic == null
							   ? null
							   : (htmlAttributesDic.ContainsKey(attrName) ? htmlAttributesDic[attrName] : helper.ViewData[attrName])) as
							  string);
		}

		/// <summary>
		/// Получить строку с validation-атрибутами для тега, на котором вызван хелпер
		/// </summary>
		/// <param name="helper">Экземпляр Html-хелпера в контексте рендеринга</param>
		/// <param name="metadata">Метаданные свойства, для которого необходимо вернуть validation-атрибуты</param>
		/// <param name="propertyName">Имя свойства, для которого необходимо вернуть validation-атрибуты</param>
		/// <returns>Строка с validation-атрибутами</returns>
		public static string GetValidationAttributeString(this HtmlHelper helper, ModelMetadata metadata, string propertyName)
		{
			if (helper == null)
				throw new ArgumentNullException(nameof(helper));
			// Explicit metadata wins; otherwise the property's metadata is looked up from the
			// view's model metadata.
			ModelMetadata propMetadata = metadata ?? helper.ViewData.ModelMetadata.GetPropertyMetadata(propertyName, false);


			var dicValidationAttr = new Dictionary<string, object>();

			if (propMetadata != null && propMetadata.IsRequired)
			{
				// The required message is added first, so a client rule of type "required" later
				// cannot replace it.
				dicValidationAttr.Add("data-val-required", string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, propMetadata.DisplayName));
			}

			ControllerContext currentControllerContext = helper.ViewContext.Controller.ControllerContext;

			// Only providers implementing ICustomClientValidatorProvider contribute; for each
			// rule, the message, each parameter and a serialized rule-parameter object become
			// data-val-* attributes, and the first value written for a key is kept.
			foreach (ModelValidatorProvider validatorProvider in ModelValidatorProviders.Providers)
			{
				var customValidatorProvider = validatorProvider as ICustomClientValidatorProvider;
				if (customValidatorProvider != null)
				{
					IEnumerable<ModelValidator> validators = customValidatorProvider.GetValidators(propMetadata, currentControllerContext);
					foreach (ModelValidator validator in validators)
					{
						foreach (var rule in validator.GetClientValidationRules())
						{
							string validationTypeAttributeId = "data-val-" + rule.ValidationType;
							if (!dicValidationAttr.ContainsKey(validationTypeAttributeId))
							{
								dicValidationAttr.Add(validationTypeAttributeId, helper.GetCorrectAttributeValue(rule.ErrorMessage));
							}

							foreach (var param in rule.ValidationParameters)
							{
								string attributeId = "data-val-" + rule.ValidationType + "-" + param.Key;
								if (!dicValidationAttr.ContainsKey(attributeId))
								{
									dicValidationAttr.Add(attributeId, helper.GetCorrectAttributeValue(param.Value as string));
								}
							}

							string ruleParamsAttributeId = "data-val-" + rule.ValidationType + "-ruleparams";
							if (!dicValidationAttr.ContainsKey(ruleParamsAttributeId))
							{
								var ruleArgs = new BaseAttribute { Message = rule.ErrorMessage };
								dicValidationAttr.Add(ruleParamsAttributeId,
									helper.GetCorrectAttributeValue(ValidationAttributeResolver.GetClientObjectString(ruleArgs)));
							}
						}
					}
				}
			}

			// data-val="true" is added only when at least one validation attribute exists, so
			// unvalidated fields get an empty string.
			if (dicValidationAttr.Count == 0)
				return string.Empty;

			dicValidationAttr.Add("data-val", "true");

			var sb = PooledStringBuilder.Get(512);

			foreach (var attribute in dicValidationAttr)
				sb.Append(' ').Append(attribute.Key).Append("=\"").Append(attribute.Value).Append('"');

			return sb.GetStringAndRelease();
		}

		/// <summary>
		/// Если в значении атрибута value содержатся двойные кавычки, они заменяются на сущности
		/// </summary>
		/// <param name="helper">Экземпляр Html-хелпера в контексте рендеринга</param>
		/// <param name="value">Проверяемое значение</param>
		/// <returns>Значение атрибута без двойных кавычек</returns>
		private static string GetCorrectAttributeValue(this HtmlHelper helper, string value)
		{
			// Values are HTML-encoded only when they contain a double quote. Example: Say "hi"
			// becomes Say &quot;hi&quot;, while blank or quote-free values are returned unchanged.
			return string.IsNullOrWhiteSpace(value) || value.IndexOf('"') < 0 ? value : helper.Encode(value);
		}

		/// <summary>
		/// Добавить необходимые аттрибуты для поля с валидацией
		/// </summary>
		/// <param name="helper">Экземпляр Html-хелпера в контексте рендеринга</param>
		/// <param name="viewData">Атрибуты тега элемента</param>
		/// <param name="errorMessage">Сообщение об ошибке</param>
		public static void AddRequiredAttributes(this HtmlHelper helper, IDictionary<string, object> viewData, string errorMessage)
		{
			if (viewData == null)
				throw new ArgumentNullException(nameof(viewData));

			// aria-required and data-val are added together and only when aria-required is absent;
			// an existing aria-required leaves data-val as the caller set it.
			if (!viewData.ContainsKey("aria-required"))
			{
				viewData.Add("aria-required", "true");
				viewData.Add("data-val", "true");
			}

			// The required message is always set, overwriting any earlier one.
			if (viewData.ContainsKey("data-val-required"))
				viewData["data-val-required"] = errorMessage;
			else
				viewData.Add("data-val-required", errorMessage);
		}

		/// <summary>
		/// Получить ViewDataDictionary для использования в частичном представлении
		/// </summary>
		/// <param name="helper">Экземпляр Html-хелпера в контексте рендеринга</param>
		/// <param name="metadata">ModelMetadata для частичного представления</param>
		/// <returns>Новый экземпляр ViewDataDictionary, инициализированный значениями из метаданных и ViewData</returns>
		public static ViewDataDictionary GetNewViewDataForPartialView(this HtmlHelper helper, ModelMetadata metadata)
		{
			if (helper == null)
				throw new ArgumentNullException(nameof(helper));

			// The copy starts from the current view data; the "ModelMetadata" entry set here is
			// what GetMetadataFromViewData prefers in the partial view.
			var viewData = new ViewDataDictionary(helper.ViewData);
			viewData["ModelMetadata"] = metadata;

			return viewData;
		}

		/// <summary>
		/// Получить атрибуты html-элемента, на котором вызывается operator, с передачей режима поиска свойств
		/// </summary>
		/// <param name="helper">Экземпляр Html-хелпера в контексте рендеринга</param>
		/// <param name="metadata">Описание свойств модели</param>
		/// <returns>Атрибуты html-элемента, на котором вызывается operator</returns>
		public static object GetAdditionalViewData(this HtmlHelper helper, ModelMetadata metadata)
		{
			// Returns an anonymous object whose single property carries the metadata under the
			// name _bpm_localmetadata.
			return new
			{
				_bpm_localmetadata = metadata
			};
		}

		/// <summary>
		/// Извлечь ModelMetadata из ViewData
		/// </summary>
		/// <param name="helper">Экземпляр Html-хелпера в контексте рендеринга</param>
		/// <returns>Экземпляр ModelMetadata</returns>
		public static ModelMetadata GetMetadataFromViewData(this HtmlHelper helper)
		{
			if (helper == null)
				throw new ArgumentNullException(nameof(helper));

			// The "ModelMetadata" entry takes precedence over the view data's own metadata; a
			// non-metadata value under that key yields null.
			return (helper.ViewData.ContainsKey("ModelMetadata")
						? helper.ViewData["ModelMetadata"]
						: helper.ViewData.ModelMetadata) as ModelMetadata;
		}

		/// <summary>
		/// Orders back-reference roots by the GUI name of their controller area, then by localized
		/// entity caption in the current culture. Roots whose area cannot be resolved are compared
		/// as the literal "ZZ".
		/// </summary>
		private class BackRefsComparer : IComparer<EntityTreeRoot>
		{
			public int Compare(EntityTreeRoot x, EntityTreeRoot y)
			{
				ControllerTools.GetAreaAndControllerNameForProperty(x.Type, out var areaNameX, out _);
				ControllerTools.GetAreaAndControllerNameForProperty(y.Type, out var areaNameY, out _);

				var webRepositories = IocContainer.GetAll<IWebRepository>();

				var areaX = webRepositories.FirstOrDefault(m => string.Equals(m.AreaName, areaNameX, StringComparison.OrdinalIgnoreCase))?.GuiAreaName ?? "ZZ";
				var areaY = webRepositories.FirstOrDefault(m => string.Equals(m.AreaName, areaNameY, StringComparison.OrdinalIgnoreCase))?.GuiAreaName ?? "ZZ";

				// CompareTo on strings is culture-sensitive, like the caption comparison below.
				var areaCompareResult = areaX.CompareTo(areaY);
				if (areaCompareResult != 0)
				{
					return areaCompareResult;
				}

				string captionX = LocalizationHelper.GetEntityCaption(x.Type);
				string captionY = LocalizationHelper.GetEntityCaption(y.Type);
				return string.Compare(captionX, captionY, StringComparison.CurrentCulture);
			}
		}


	}
}
