/*
 * Serves the ticket template card screens: adds the client scripts the edit and details cards
 * need, and answers the JSON and partial-view requests those scripts make. The edit and details
 * initializers both go through one shared script builder, which publishes the URLs of the lookup
 * actions below. Those actions turn a class id into an entity type through ClassesByIdRegistry and
 * return tree data about that type's properties. The layout helper behind the field tree and the
 * group-by list is built from whichever registered read-only model handler first matches the
 * entity type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.Tickets;
using Castle.MicroKernel;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Controllers.HandlerController;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.BL.Localization;

namespace BRADEREX.Administration.Web.Controllers
{
    [DisplayEntityName("TicketTemplate", typeof(MiroLin.Tech.BL.SR))]
    public class TicketTemplateController : BaseEditController<TicketTemplate, TicketTemplateVM, long, TicketTemplateIndexModel, ConfiguredCardModel<TicketTemplateViewModelConfigurator>, TicketTemplateRights>
    {
        /// <summary>
        /// All edit logic is delegated to the lazily resolved helper passed to the base controller;
        /// this class only adds ticket-template specific scripts and endpoints.
        /// </summary>
        public TicketTemplateController(Lazy<IBaseEditControllerHelper<TicketTemplate, TicketTemplateVM, long>> controllerHelper) : base(controllerHelper)
        {
        }        

        /// <summary>
        /// The base scripts are registered first, then the template scripts with edit mode on.
        /// </summary>
        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            InitializeScriptsForComponent(isEdit: true);
        }

        /// <summary>
        /// Same as the edit path but with edit mode off, so the shared client script can tell the
        /// two cards apart.
        /// </summary>
        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeScriptsForComponent(isEdit: false);
        }

        private void InitializeScriptsForComponent(bool isEdit)
        {
            ViewData.AddCardScript("ticketTemplate");
            // bool.ToString gives "True" or "False"; lowering it yields a valid JavaScript literal
            // such as window.isInEditMode = true;.
            ViewData.AddCustomCardScript("context", "window.isInEditMode = " + isEdit.ToString().ToLowerInvariant() + ";");

            // The action links are resolved from lambda expressions, so renaming an action here
            // keeps the client URLs in step; client code reaches these actions only through
            // window.url.
            ViewData.AddCustomCardScript("customUrl",
                @"window.url = window.url || { };
                window.url.fieldTree = ""/" + ControllerTools.GetActionLink<TicketTemplateController>(c => c.GetFieldsTree(Guid.Empty)) + @""";
                window.url.globalTags = ""/" + ControllerTools.GetActionLink<TicketTemplateController>(c => c.GetGlobalTags()) + @""";
                window.url.groupBy = ""/" + ControllerTools.GetActionLink<TicketTemplateController>(c => c.GetGroupBy(Guid.Empty)) + @""";
                window.url.treeForAttachments = ""/" + ControllerTools.GetActionLink<TicketTemplateController>(c => c.GetTypeTreeForAttachments(Guid.Empty)) + @""";
                window.url.subTickets = ""/" + ControllerTools.GetActionLink<TicketTemplateController>(c => c.GetSubTickets(null, false)) + @""";
                ");

            // Every object is created with the "x = x || {}" pattern so that scripts already on
            // the page keep their members. The pooled builder is handed back by
            // GetStringAndRelease, so it must not be used after that call.
            var sb = PooledStringBuilder.Get(512).Append($"window.commands = window.commands || {{ }};");
            sb.Append($"{Environment.NewLine}window.commands.one2Many      = window.commands.one2Many || {{ }};");
            sb.Append($"{Environment.NewLine}window.commands.grouping       = window.commands.grouping || {{ }};");
            sb.Append($"{Environment.NewLine}window.commands.grouping.one2One = window.commands.grouping.one2One || {{ }};");
            sb.Append($"{Environment.NewLine}window.commands.grouping.one2Many = window.commands.grouping.one2Many || {{ }};");
            // Each supported command name becomes both the key and the string value. For a command
            // Count this emits window.commands.one2Many.Count = 'Count';.
            foreach (string cmd in TicketGenerator.GetSupportedOne2ManyCommands())
                sb.Append($"{Environment.NewLine}window.commands.one2Many.{cmd} = '{cmd}';");
            foreach (string cmd in TicketGenerator.GetSupportedGroupingCommands())
                sb.Append($"{Environment.NewLine}window.commands.grouping.one2One.{cmd} = '{cmd}';");
            foreach (string cmd in TicketGenerator.GetSupportedGroupingOne2ManyCommands())
                sb.Append($"{Environment.NewLine}window.commands.grouping.one2Many.{cmd} = '{cmd}';");
            ViewData.AddCustomCardScript("one2Many", sb.GetStringAndRelease());
        }

        /// <summary>
        /// Returns the sub-ticket templates that can be attached at the given property path as JSON
        /// items of id, "Code (Description)" text and a grouping flag. Paths that pass through a
        /// collection are rejected.
        /// </summary>
        public ActionResult GetSubTickets(string properyPathInfo, bool groupingsOnly)
        {
            bool IsList(PropertyPathInfo propertyPath) => propertyPath.PropertyType.IsImplementInterface(typeof(System.Collections.IEnumerable));

            PropertyPathInfo ppInfo = new PropertyPathInfo(properyPathInfo);

            // Each proper prefix of the path is tested; the last segment is left out, so the
            // target property itself may be a list. For A.B.C.D the prefixes A, A.B and A.B.C are
            // checked, and if A.B is a collection the loop stops there with a "Not supported"
            // result.
            var names = ppInfo.PropertyPathFromRoot.Split('.');
            bool inListProperty = false;
            for (int i = 0; i < names.Length - 1; i++)
            {
                string pathFromRoot = string.Join(".", names.Take(i + 1));
                if (IsList(new PropertyPathInfo(ppInfo.RootEntityType, pathFromRoot)))
                {
                    inListProperty = true;
                    break;
                }
            }

            if(inListProperty)
                return Json(new {success = false, details = "Not supported"});

            var entityType = ppInfo.PropertyType;

            // When the path carries an additional value, templates are looked up for the root
            // entity instead of the property type.
            if (!ppInfo.AdditionalValue.IsNullOrEmpty())
                entityType = ppInfo.RootEntityType;

            var subTemplates = new List<TicketTemplate>();

            // In grouping-only mode, only grouping templates are gathered, using the element type
            // when the property is a collection.
            if (groupingsOnly)
            {
                if (IsList(ppInfo))
                    entityType = ppInfo.PropertyType.GenericTypeArguments[0];
                TicketGenerator gen = new TicketGenerator(entityType, TicketMode.Grouping, null);
                subTemplates.AddRange(gen.GetAllTemplates());
            }
            else
            {
                // For a collection property, grouping templates of the element type come first.
                // Normal templates are then added for the same type, which is the element type in
                // that case and the property or root type otherwise.
                if (IsList(ppInfo))
                {
                    entityType = ppInfo.PropertyType.GenericTypeArguments[0];
                    var gen1 = new TicketGenerator(entityType, TicketMode.Grouping, null);
                    subTemplates = gen1.GetAllTemplates().ToList();
                }

                var gen2 = new TicketGenerator(entityType, TicketMode.Normal, null);
                subTemplates.AddRange(gen2.GetAllTemplates());
            }

            // Templates that are not flagged as sub-tickets are dropped at the end, whatever the
            // mode.
            subTemplates = subTemplates.Where(x => x.IsSubTicket).ToList();
            return Json(new
            {
                success = true,
                data = subTemplates.Select(x => new
                {
                    id = x.Id,
                    text = x.Code + " (" + x.Description + ")",
                    isGrouping = x.Mode == TicketMode.Grouping
                })
            });
        }
        
        /// <summary>
        /// Renders the field-picker modal. The tree data URL points at the handler's filter-tree
        /// action, with the class id appended as the typeId query value.
        /// </summary>
        public ActionResult GetFieldsTree(Guid classId)
        {            
            ViewData["IdPrefix"] = "tickets";
            Type entityType = ClassesByIdRegistry.GetTypeById(classId);
            // Only the entity type check and any exception matter here; the returned layout helper
            // is discarded.
            InitLayoutModel(entityType);
            ViewData["TreeType"] = TreeType.Filter;
            ViewData["TreeListDataPath"] = TypeReflection.GetControllerActionUrl<HandlerController>(c => c.GetTreeListData(null, Guid.Empty, TreeType.Filter, null, false, false), string.Empty) + "?typeId=" + classId;
            return PartialView("_FieldsTreeModal");
        }

        /// <summary>
        /// Returns the filter-tree nodes that lead, through a chain of allowed relations, to an
        /// entity that supports attachments. Both the matching nodes and their ancestors are
        /// returned.
        /// </summary>
        public ActionResult GetTypeTreeForAttachments(Guid classId)
        {            
            // A node reached through any of these relation kinds, or having one of them itself,
            // disqualifies the whole path.
            var nodeTypes2Exclude = new List<EntityTreeItemRelationType>
            {
                EntityTreeItemRelationType.PropertyFunc,
                EntityTreeItemRelationType.ManyToMany,
                EntityTreeItemRelationType.AttachedNode
            };


            var treeNodes = ViewHelper.GetTreeListData(ClassesByIdRegistry.GetTypeById(classId), TreeType.Filter, true).AsReadOnlyCollection();
            // A match is a plain property node named Id whose entity type implements
            // IEntityWithAttachments<>. For a collection type, the first generic argument (the
            // element type) is tested instead.
            var nodesWithAttachments = treeNodes.Where(x =>
                x.RelationType == EntityTreeItemRelationType.Property &&
                new PropertyPathInfo(x.Id) is PropertyPathInfo prop && 
                prop.PropertyName == "Id" &&
                prop.PropertyEntityType is var entType && 
                (entType.IsImplementInterface(typeof(System.Collections.IEnumerable)) ? entType.GetGenericArguments()[0] : entType).IsGenericInterfaceImplementation(typeof(IEntityWithAttachments<>))).ToList();

            var resultNodeIds = new List<string>();
            foreach (var node2Check in nodesWithAttachments)
            {
                // Walks up the parent chain from the matching node. The id is kept only when the
                // root is reached without meeting an excluded relation type. For example, a node
                // whose grandparent is ManyToMany is never added.
                void GetParentPath(string node2check, TreeListNode node)
                {
                    if (nodeTypes2Exclude.Contains(node.RelationType))
                        return;
                    var parent = node.Parent;//works, becauuse data passed by reference
                    if (parent != null)
                        GetParentPath(node2check, parent);
                    else
                        resultNodeIds.Add(node2check);               
                }
                GetParentPath(node2Check.Id, node2Check);
            }

            // Only the nodes that were matched are returned; their ancestors come from the same
            // flat list.
            return Json(treeNodes.Where(x => resultNodeIds.Contains(x.Id)));
        }

        /// <summary>
        /// Builds a layout helper from the predefined grid view of the entity's registered
        /// read-only model. The entity type must not be null.
        /// </summary>
        private LayoutHelper InitLayoutModel(Type entityType)
        {
            if (entityType is null) throw new ArgumentNullException(nameof(entityType));
            
            (Type entityType, Type idType) t = (entityType: entityType, idType: entityType.GetIdType());
            // Searches for a BaseReadOnlyModel<type, idType> handler, skipping audit models. If
            // none is found, it repeats the search with the implementation of the type's first
            // IViewModel<> handler. It gives up with NotSupportedException once the search reaches
            // object. The id type always stays that of the original entity.
            IHandler GetHandler(Type entType)
            {
                if (entType == typeof(object))
                    throw new NotSupportedException($"Cannot find indexModel for type: {t.entityType}");
                var handlers = IocContainer.GetAssignableHandlers(typeof(BaseReadOnlyModel<,>).MakeGenericType(entType, t.idType)).Where(h => !h.ComponentModel.Implementation.IsImplementInterface(typeof(ALRIMEX.Web.Main.Models.AuditModel.IAuditModel))).ToList();
                if(handlers.Count > 0)
                    return handlers[0];
                else
                    return GetHandler(IocContainer.GetAssignableHandlers(typeof(IViewModel<>).MakeGenericType(entType)).First().ComponentModel.Implementation);
            }

            // The grid model uses this controller's saved-config suffix and context filters, so
            // the predefined settings match those of the entity's own grid.
            var gridModel = (IColumnsConfig)ALRIMEX.Web.Main.Models.FilterGridModel.BaseGridModel.Instance(GetHandler(entityType).ComponentModel.Implementation, SavedConfigSuffix, ContextDependentFilters);
            EntityViewParameters p = gridModel.GetPredefinedSettingsView(GridShowMode.Grid, true, "0", false);
            var helper = new LayoutHelper();
            helper.Init(p, entityType, gridModel.GetAllCalcColumnsWithConfig());
            return helper;
        }
        
        /// <summary>
        /// Builds a nested group-by choice list for an entity: simple properties become selectable
        /// leaves, and one-to-one or many-to-one relations become folders holding the related
        /// entity's properties. Class ids that are not in entity mode return null.
        /// </summary>
        public ActionResult GetGroupBy(Guid classId)
        {
            var mode = new EntityClassId(classId);
            if (mode.Mode != ClassIdMode.Entity)
                return null;
            var entityType = ClassesByIdRegistry.GetTypeById(classId);
            var model = InitLayoutModel(entityType).GetConfigurationViewModel(ControllerContext, SavedConfigSuffix);
            // Only the first entry of the properties tree is used as the root level.
            var test = model.EntityPropertiesTree.Select(t =>
            {
                var list = t.Value.Where(v => //сначала отфильтруем свойства только первого уровня, "новгоодний мандарин" не будем включать в группировку
                    !v.IsFromDetail && v.SubEntityType == entityType && //для первого уровня, который сам entity (не детейл)
                    !v.IsCalculated && //вычисляемы свойства тоже не нужно
                    v.RelationType != EntityTreeItemRelationType.AttachedNode//коллекции не показываем
                ).ToList();
                return new KeyValuePair<string, List<EntityTreeItem>>(t.Key, list);
            }).First();

            var result = new RelationAndSimpleProps();//корневой узел в рекурсии, туда будем помещать все что есть
            //рекуривный метод обработки дерева классов-свойств(рекурсия по свойствам-ссылкам)
            void _relationAndSimpleConverter(RelationAndSimpleProps relation, KeyValuePair<string, List<EntityTreeItem>> treeItems)
            {
                relation.Key = treeItems.Key;
                //сжунируем простые свойства
                relation.SimpleProps = treeItems.Value.Where(t => t.RelationType == EntityTreeItemRelationType.Property).ToList();
                //зацепим дочерние свойства-отношения
                foreach (var rel in treeItems.Value.Where(t => t.RelationType == EntityTreeItemRelationType.OneToOne || 
                                                               t.RelationType == EntityTreeItemRelationType.ManyToOne))
                {
                    //ищем записи первого элемента словаря по сопоставлению имени свойства (из дочернего записа) с ключом
                    var items = model.EntityPropertiesTree.Where(t => t.Key == rel.Value);

                    //поскольку может быть несколько // вернем список
                    var newRelation = new RelationAndSimpleProps { Display = rel.HieroglyphName.HieroglyphNameShort };
                    // Each tree entry whose key equals the relation's value fills the same node.
                    // When several entries match, Key and SimpleProps are taken from the last one,
                    // while relation children keep accumulating.
                    foreach (var item in items)
                    {
                        //создаем новый элемент свойств и рекурсией продолжаем заполнять иерархию
                        //(т.е. тут мы заходим на второй уровень свойств, и пока все исчерпаются)
                        _relationAndSimpleConverter(newRelation, item);
                    }
                    relation.RelationProps.Add(newRelation);
                }
            }

            //Результат запроса
            var resultStructure = new List<GroupByResultStructure>();
            // Leaves carry the property path as Id with its short display name. Relation folders
            // have no Id, only Text and child items, so the client can tell selectable entries
            // from groups.
            void _fillResultTree(RelationAndSimpleProps props, List<GroupByResultStructure> resultStructure)
            {
                foreach (var resultProp in props.SimpleProps)
                    resultStructure.Add(new GroupByResultStructure {Id = resultProp.Value, Text = resultProp.HieroglyphName.HieroglyphNameShort});

                foreach (var resultProp in props.RelationProps)
                {
                    var nextProps = new List<GroupByResultStructure>();
                    resultStructure.Add(new GroupByResultStructure{Text = resultProp.Display, items = nextProps});
                    _fillResultTree(resultProp, nextProps);
                }
            }

            //Получили свойства-отношения и свойства одной сущности (1 ур.)
            _relationAndSimpleConverter(result, test);
            _fillResultTree(result, resultStructure);
            return Json(resultStructure);
        }

        /// <summary>
        /// Returns the tree of User fields as tag nodes, plus one plain node per global tag except
        /// the current-user tag.
        /// </summary>
        public JsonResult GetGlobalTags()
        {
            var nodes = ViewHelper.GetTreeListData(typeof(User), TreeType.Filter, null, new DataSourceRequest { Filters = new List<IFilterDescriptor>(), Sorts = new List<SortDescriptor>() }, null, false, false, false);
            // Detail nodes and one-to-many relations are excluded, leaving single-valued User
            // fields.
            var treeNode = nodes.Where(node => !node.IsFromDetail && node.RelationType != EntityTreeItemRelationType.OneToMany).ToList();

            var tags = TicketGenerator.GetAllGlobalTags();
            // First throws if the generator returns no CurrentUserTag, so this endpoint depends on
            // that tag always being present.
            var curUser = tags.First(t => t.GetType() == typeof(CurrentUserTag));
            foreach (GlobalTag tag in tags.Where(t => t != curUser))
            {
                treeNode.Add(new TreeListNode{FullName = tag.Display, Id = tag.Value, PropertyName =  tag.Display});
            }

            // Every occurrence of the User class id in a node id is replaced with the current-user
            // tag value, so the User field paths become paths rooted at the current-user tag.
            treeNode.ForEach(node => node.Id = node.Id.Replace(ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(User)).ToString(), curUser.Value));

            return Json(treeNode);
        }

        /// <summary>
        /// A node of the intermediate group-by tree: the simple properties of one entity level and
        /// a child node per reference relation.
        /// </summary>
        [DebuggerDisplay("Key = {Key}; Display = {Display}")]
        private class RelationAndSimpleProps
        {
            public string Display { get; set; }

            public string Key { get; set; }

            public List<EntityTreeItem> SimpleProps { get; set; } = new List<EntityTreeItem>();

            public List<RelationAndSimpleProps> RelationProps { get; set; } = new List<RelationAndSimpleProps>();
        }

        /// <summary>
        /// The JSON shape sent to the group-by picker. Leaves set Id and folders set items.
        /// </summary>
        [DebuggerDisplay("Text = {Text}")]
        private class GroupByResultStructure
        {
            public string Text { get; set; }

            public string Id { get; set; }

            /// <summary>
            /// Left null on leaves, which makes it easy to tell them from relation folders, whose
            /// list may be empty.
            /// </summary>
            public List<GroupByResultStructure> items { get; set; }
        }
    }
}
