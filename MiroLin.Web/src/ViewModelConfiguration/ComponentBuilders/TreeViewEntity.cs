using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// Базовый класс для построения деревовидных выпадающих списков и дерева прав доступа
    /// </summary>
    public class BaseTreeEntity : ISelectTreeEntity, ISelectListEntity
    {
        /// <summary>
        /// Имя дерева с деревом прав
        /// </summary>
        protected const string LIST_NAME = "BaseTreeList";

        private IList<SelectListItem> _selectList; //Элементы выпадающего дерева с правами
        private IList<TreeViewNode> _mSelectTreeList; //Древовидное представление прав и ролей для построения дерева
        private IList<MultiBoxState> _nodeStates; 
        protected TreeViewType? _treeType;

        /// <summary>
        /// Тип класса-сущности, на основании которого строится представление данных
        /// </summary>
        protected Type EntityType { get; set; }

        /// <summary>
        /// Элемент выбранной записи
        /// </summary>
        protected IEnumerable<ITreeNode> EntityList { get; set; }

        /// <summary>
        /// Метод, принимающий <see cref="Func{T,TResult}"/> который должен возвращать представление данных
        /// (в виде <see cref="IEnumerable"/>) для заполнения <see cref="EntityList"/>
        /// </summary>
        /// <param name="accessor">Делегат, возвращающий представление данных для заполнения <see cref="EntityList"/></param>
        public void SetEntityListAccessor(Func<Type, Type, System.Collections.IEnumerable> accessor)
        {
            EntityListAccessor = accessor;
        }
        
        private Func<Type, Type, System.Collections.IEnumerable> EntityListAccessor { get; set; }

        /// <summary>
        /// Имя дерева
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Выпадающий список, который включает в себя представление прав
        /// </summary>
        public IList<SelectListItem> SelectList
        {
            // Cached cast of SelectTreeList. The SelectTreeList setter clears this cache, so
            // assigning new nodes rebuilds the list on next read.
            get { return _selectList ?? (_selectList = SelectTreeList.Cast<SelectListItem>().ToList()); }
        }

        /// <summary>
        /// Ноды дереваю
        /// </summary>
        public IList<TreeViewNode> SelectTreeList
        {
            get
            {
                if (_mSelectTreeList != null)
                {
                    return _mSelectTreeList;
                }
                
                Type entityIdType;
                // The accessor runs only on the first build, since later reads return the cached
                // tree. If it returns something that is not IEnumerable<ITreeNode>, the "as" cast
                // leaves EntityList null.
                if (EntityListAccessor != null && EntityRealType.TryGetEntityIdType(out entityIdType))
                {
                    EntityList = EntityListAccessor(EntityRealType, entityIdType) as IEnumerable<ITreeNode>;
                }

                _mSelectTreeList = GetSelectListFromEntityType();

                return _mSelectTreeList;
            }
            internal set
            {
                _mSelectTreeList = value;
                _selectList = null;
            }
        }

        /// <summary>
        /// Подпись элемента, который будет служить "набором значений по-умолчанию" для выпадающего списка:
        /// первый элемент списка всегда будет присутствовать "подписью", установленной в <see cref="OptionLabel"/>
        /// </summary>
        public string OptionLabel { get; set; }

        private Type EntityRealType
        {
            get
            {
                var tagTypeProp = EntityType.GetProperty("TagType");
                // TagType is read as a static property, because the target passed is null. If its
                // value is not a Type, the result is null rather than EntityType.
                return tagTypeProp != null ? tagTypeProp.GetValue(null, null) as Type : EntityType;
            }
        }

        /// <summary>
        /// Возможные состояния листа как уз
        /// </summary>
        public IList<MultiBoxState> NodeStates
        {
            get { return _nodeStates ?? (_nodeStates = GetNodeStatesFromEntityType()); }
            internal set { _nodeStates = value; }
        }

        /// <summary>
        /// Указывает тип представлениЯ данных дерева
        /// </summary>
        public TreeViewType TreeType
        {
            get
            {
                if (_treeType.HasValue)
                    return _treeType.Value;
                // Inferred only when no type was set. XEyePolicy is never inferred here; it comes
                // only from the constructor or the setter.
                _treeType = EntityRealType == typeof(FunctionalRight) ? TreeViewType.SecurityPolicy : TreeViewType.Search;
                return _treeType.Value;
            }
            set { _treeType = value; }
        }

        /// <summary>
        /// FunctionalRight and FullTextField produce a tree, wrapped in a one-element list with a
        /// single root. Any other entity type lists its entities (EntityList) as flat leaves.
        /// </summary>
        private List<TreeViewNode> GetSelectListFromEntityType()
        {
            if (EntityRealType == typeof(FunctionalRight))
            {
                var service = IocContainer.Get<IDeclaredFunctionalRightManager>();
                // For XEyePolicy the source tree holds only rights of IEntityWithXEye entities.
                var sourceTree = TreeType == TreeViewType.XEyePolicy
                    ? service.GetFunctionalRightsTree<IEntityWithXEye>()
                    : service.GetFunctionalRightsTree();

                var treeRoot = ConvertTreeNode(sourceTree);

                if (TreeType == TreeViewType.XEyePolicy)
                {
                    // In an XEyePolicy tree this hides entity nodes that end up with no children
                    // after unfit rights are skipped. ClassId is set only on nodes that declare at
                    // least one right, so pure grouping nodes are never matched. ClearTree then
                    // also hides parents whose children are all hidden.
                    ClearTree(treeRoot, n => !n.ClassId.IsNullOrEmpty() && n.Children.Count == 0);
                }

                return new List<TreeViewNode> { treeRoot };
            }
            if (EntityRealType == typeof (FullTextField))
            {
                var fullTextFields = IocContainer.Get<IDeclaredFullTextFieldManager>();
                var tree = ConvertTreeNode(fullTextFields.GetFullTextFieldsTree());
                return new List<TreeViewNode> { tree };
            }
            // Text and value as the drop-down lists take them; an entity they cannot name is left out.
            return (EntityList ?? Enumerable.Empty<ITreeNode>())
                .Select(e => (named: PropertyHelper.TryGetIdTextAndValueByEntity(e, out var text, out var value), text, value))
                .Where(e => e.named).Select(e => new TreeViewNode
                {
                    Text = e.text,
                    Value = e.value,
                    Visible = true,
                    Selectable = true,
                    Checkable = true,
                    Expandable = true,
                    Expanded = true,
                    Children = new List<ITreeViewNode>()
                }).ToList();
        }

        #region почистить дерево

        private static TreeViewNode ConvertTreeNode(FullTextFieldTreeNode node)
        {
            // Same group-node convention as the rights tree, but the node is always visible.
            var entityNode = new TreeViewNode
            {
                Text = node.NodeName ?? "???",
                Value = "nondata",
                Visible = true,
                Selectable = false,
                Checkable = false,
                Expandable = true,
                Expanded = true,
                Children = new List<ITreeViewNode>()
            };

            // Null Fields is treated as no fields. Each field becomes a checkable leaf whose value
            // is its Id.
            foreach (var field in (node.Fields == null ? new List<FullTextField>() : node.Fields.ToList()))
            {
                string canption;
                LocalizationHelper.GetPropertyCaption(field.PropertyPath_Info, out canption, false, 1, null, -1, -1);

                ((List<ITreeViewNode>)entityNode.Children).Add(new TreeViewNode
                {
                    Text = canption,
                    Value = field.Id,
                    Visible = true,
                    Selectable = true,
                    Checkable = true,
                    Expandable = true,
                    Expanded = true,
                    Children = new List<ITreeViewNode>()
                });
            }

            foreach (var childNode in node.Childs ?? Enumerable.Empty<FullTextFieldTreeNode>())
            {
                ((List<ITreeViewNode>)entityNode.Children).Add(ConvertTreeNode(childNode));
            }

            return entityNode;
        }

        private TreeViewNode ConvertTreeNode(FunctionalRightTreeNode node)
        {
            // Group nodes carry the "nondata" value and cannot be selected or checked. Only right
            // nodes hold a real Id.
            var entityNode = new TreeViewNode
            {
                Text = node.NodeName ?? "???",
                Description = node.NodeDescription,
                Value = "nondata",
                Visible = node.DisplayInGUI,
                Selectable = false,
                Checkable = false,
                Expandable = true,
                Expanded = true,
                Children = new List<ITreeViewNode>()
            };

            var rights = node.Rights != null ? node.Rights.GetDeclaredRights() : new FunctionalRight[] {};
            if (node.Rights != null)
            {
                IComparer<FunctionalRight> comprer = null;
                // ClassId and the comparer are taken only when the container declares rights. The
                // casts throw InvalidCastException if the container does not implement
                // IFunctionalRightsContainerWithEntity or IFunctionalRightsContainerOrdered.
                if (rights.Count > 0)
                {
                    var rightsContainer = node.Rights;

                    var entityType = ((IFunctionalRightsContainerWithEntity)rightsContainer).EntityType;
                    entityNode.ClassId = ClassesByIdRegistry.TryFindIdByTypeWithInheritance(entityType, out var classId) ? classId.ToString() : null; // none for the rights of no entity (grids, comments...)

                    comprer = ((IFunctionalRightsContainerOrdered)rightsContainer).GetRightsComparer();
                }
                // Only Simple rights become nodes. If no comparer was obtained, OrderBy falls back
                // to the default comparer for FunctionalRight.
                foreach (var right in rights.Where(r => r.RightType == FunctionalRightType.IsManageByUser).OrderBy(x => x, comprer))
                {
                    var rightType = right.SimpleRight.GetType();
                    var fitPolicy = false;
                    switch (TreeType)
                    {
                        case TreeViewType.SecurityPolicy:
                            // A right fits the policy unless its type has
                            // NotConditionableAttribute whose PoliciesFor includes SecPolicy. A
                            // missing attribute gives null, and null != true, so the right fits.
                            fitPolicy = rightType.GetCustomAttribute<NotConditionableAttribute>()?.PoliciesFor.HasFlags(Policy.SecPolicy) != true; // сейчас только проверка: подходит ли право для секьюрити-паспорта, или нет.
                            // AlwaysConditionableRightsForSecPolicy overrides the attribute. It is
                            // matched by SimpleRight.Value.
                            if (!fitPolicy && node.Rights.AlwaysConditionableRightsForSecPolicy.Any(r => r.Value == right.SimpleRight.Value))
                                fitPolicy = true; // всегда возможно отметить право для ролей в секьюрити-паспорте.
                            break;
                        case TreeViewType.XEyePolicy:
                            fitPolicy = rightType.GetCustomAttribute<NotConditionableAttribute>()?.PoliciesFor.HasFlags(Policy.XEyePolicy) != true; // сейчас только проверка: подходит ли право для x-eye-паспорта, или нет.
                            if (!fitPolicy && node.Rights.AlwaysConditionableRightsForX4YPolicy.Any(r => r.Value == right.SimpleRight.Value))
                                fitPolicy = true; // всегда возможно отметить право для ролей в x-eye-паспорте.
                            break;
                        default:
                            fitPolicy = true;
                            break;
                    }

                    // A right that does not fit stays in a SecurityPolicy tree, but with
                    // Conditionable false and CheckTypes null. In an XEyePolicy tree it is dropped
                    // instead.
                    CheckTypes? checkTypes = null;
                    if (fitPolicy)
                    {
                        checkTypes = right.SimpleRight.GetType().GetCustomAttribute<CheckTypesAttribute>()?.CheckTypes ?? CheckTypes.Default;
                        if (TreeType == TreeViewType.XEyePolicy) //в x-eye-паспорте есть дополнительное ограничение на набор чек-типов, подходящих для корректной работы статических прав логина
                        {
                            // Bitwise AND, so only flags that are also in MemberOfXEyePolicy
                            // remain. This can leave no flags set at all.
                            checkTypes = checkTypes & CheckTypes.MemberOfXEyePolicy; //дополнительная фильтрация
                        }
                    }
                    else if (TreeType == TreeViewType.XEyePolicy)
                    {
                        continue; // право не подходит для x-eye-паспорта
                    }

                    var description = right.Description;
                    // Falls back to the right's Code when there is no localized name.
                    var name = right.SimpleRight.LocalizedName ?? right.Code;
                    // An override is matched by Value. An empty or null overridden name or
                    // description keeps the right's own text.
                    var overriden = node.Rights.OverridenRightsDescriptions.FirstOrDefault(rd => rd.Right.Value == right.SimpleRight.Value);
                    if (overriden != null)
                    {
                        if (!string.IsNullOrEmpty(overriden.LocalizedName))
                            name = overriden.LocalizedName;
                        if (!string.IsNullOrEmpty(overriden.Description))
                            description = overriden.Description;
                    }

                    ((List<ITreeViewNode>)entityNode.Children).Add(new TreeViewNode
                    {
                        Text = name,
                        Value = right.Id,
                        Description = description,
                        Visible = true,
                        Selectable = true,
                        Checkable = true,
                        Expandable = true,
                        Expanded = true,
                        Conditionable = fitPolicy,
                        CheckTypes = checkTypes,
                        Children = new List<ITreeViewNode>()
                    });
                }
            }
            foreach (var childNode in node.Childs ?? Enumerable.Empty<FunctionalRightTreeNode>())
            {
                ((List<ITreeViewNode>)entityNode.Children).Add(ConvertTreeNode(childNode));
            }
            return entityNode;
        }

        /// <summary>
        /// Works bottom-up. Children are processed before the parent checks whether all of them are
        /// hidden, so hiding spreads upward through several levels in one pass. Nodes are only
        /// marked invisible and are never removed, so the Children counts stay the same.
        /// </summary>
        private void ClearTree(ITreeViewNode node, Func<ITreeViewNode, bool> predicate)
        {
            if (predicate(node))
            {
                node.Visible = false;
            }

            foreach (var child in node.Children)
            {
                ClearTree(child, predicate);
            }

            // A node with no children is hidden only by the predicate, never by this rule.
            if (node.Children.Count > 0)
            {
                if (node.Children.All(c => !c.Visible))
                {
                    node.Visible = false;
                }
            }
        }

        /// <summary>
        /// Инициализирует и возвращает возможные состояния листа дерева
        /// </summary>
        /// <returns>Возможные состояния листа дерева</returns>
        private List<MultiBoxState> GetNodeStatesFromEntityType()
        {
            if (EntityRealType == typeof(FunctionalRight))
            {
                //В случае паспорта доступа
                return new List<MultiBoxState> { MultiBoxState.Unknown, MultiBoxState.Checked, MultiBoxState.Unchecked };
            }
            //В других случаях
            return new List<MultiBoxState> { MultiBoxState.Unchecked, MultiBoxState.Checked };
        }

        #endregion
    }

    /// <summary>
    /// Фабрика по созданию деревовидных списков
    /// </summary>
    public static class TreeViewEntityFactory
    {
        /// <summary>
        /// Создает деревовидный список для выбранного класса-сущности
        /// </summary>
        /// <param name="listEntityType">Тип класса-сущности</param>
        /// <returns>Деревовидный список для выбранного класса-сущности</returns>
        public static ISelectTreeEntity CreateTreeViewEntity(Type listEntityType)
        {
            if (listEntityType == null)
                throw new ArgumentNullException(nameof(listEntityType));

            // The first generic argument of the list type becomes T. For example, List<Role> gives
            // TreeViewEntity<Role, List<Role>>. A non-generic type yields a null argument, and
            // MakeGenericType then throws.
            return Activator.CreateInstance(typeof(TreeViewEntity<,>)
                .MakeGenericType(listEntityType.GetGenericArguments().FirstOrDefault(), listEntityType)) as ISelectTreeEntity;
        }

        /// <summary>
        /// Создает деревовидный список для выбранного класса-сущности
        /// </summary>
        /// <param name="listEntityType">Тип класса-сущности</param>
        /// <param name="specificTreeView">Тип элемента дерева</param>
        /// <returns>Деревовидный список для выбранного класса-сущности</returns>
        public static ISelectTreeEntity CreateTreeViewEntity(Type listEntityType, TreeViewType specificTreeView)
        {
            if (listEntityType == null)
                throw new ArgumentNullException(nameof(listEntityType));

            // The extra argument selects the TreeViewEntity(TreeViewType) constructor.
            return Activator.CreateInstance(typeof(TreeViewEntity<,>)
                .MakeGenericType(listEntityType.GetGenericArguments().FirstOrDefault(), listEntityType), specificTreeView) as ISelectTreeEntity;
        }
    }

    /// <summary>
    /// Базовый класс для построения деревовидных выпадающих списков и дерева прав доступа
    /// </summary>
    /// <typeparam name="T">Класс-сущность, из которого строится деревовидный список</typeparam>
    /// <typeparam name="TSet">Тип списка <typeparamref name="T"/></typeparam>
    public class TreeViewEntity<T, TSet> : BaseTreeEntity
        where T : class
        where TSet : IEnumerable<T>
    {
        /// <summary>
        /// Имя дерева с деревом прав
        /// </summary>
        protected new const string LIST_NAME = "TreeView";

        /// <summary>
        /// Конструктор без параметров <see cref="TreeViewEntity{T,TSet}"/>
        /// </summary>
        public TreeViewEntity()
            : this(String.Empty)
        {
            
        }

        public TreeViewEntity(TreeViewType specificTreeView)
            : this(String.Empty)
        {
            // Assigned after the chained constructor has validated the types and set the name, so
            // the inferred tree type is bypassed.
            _treeType = specificTreeView;
        }

        /// <summary>
        /// Конструктор <see cref="TreeViewEntity{T,TSet}"/>.
        /// </summary>
        /// <param name="name">Имя дерева</param>
        public TreeViewEntity(string name)
        {
            // TypeInitializationException is thrown if TSet is not a multi-select property type or
            // T is not a list entity type.
            if (!typeof(TSet).IsMultiSelectEntityProperty())
                throw new TypeInitializationException(typeof(TSet).FullName, null);
            if (!typeof(T).IsListEntityProperty())
                throw new TypeInitializationException(typeof(T).FullName, null);
            // LIST_NAME here is the "TreeView" declared in this class. For example, the name
            // "roles" gives "TreeView_roles". A null name gives "TreeView". A whitespace-only name
            // is appended unchanged, so "  " gives "TreeView  ".
            Name = LIST_NAME + (!String.IsNullOrWhiteSpace(name) ? "_" + name : name);
            EntityType = typeof(T);
        }

        /// <summary>
        /// Конструктор <see cref="TreeViewEntity{T,TSet}"/>.
        /// Для построения представления данных в деревовидном списке использует набор данных, заданный параметром <paramref name="entityList"/>
        /// </summary>
        /// <param name="name">Имя дерева</param>
        /// <param name="entityList">Набор данных</param>
        public TreeViewEntity(string name, IEnumerable<ITreeNode> entityList)
            : this(name)
        {
            EntityList = entityList;
            // EntityList is assigned before the check, so a rejected list is still stored on the
            // instance when the exception is thrown.
            if (entityList == null || !(EntityList.Any()))
                throw new ArgumentException(@"entityList should be not empty.", "entityList");
        }

        /// <summary>
        /// То же, что и конструктор <see cref="TreeViewEntity(string,System.Collections.Generic.IEnumerable{MiroLin.BL.ITreeNode})"/>,
        /// но без параметра <paramref name="name"/>
        /// </summary>
        /// <param name="entityList">Набор данных</param>
        public TreeViewEntity(IEnumerable<ITreeNode> entityList)
            : this(null, entityList)
        {

        }

        /// <summary>
        /// То же, что и конструктор <see cref="TreeViewEntity(string)"/>, но уже с возможностью отсутствия параметра <paramref name="name"/>
        /// и с заданным параметром <paramref name="entityListAccessor"/>.
        /// </summary>
        /// <param name="name">Имя дерева</param>
        /// <param name="entityListAccessor">Анонимный метод, возвращающий набор данных для построения представления данных в дереве.
        /// Принимает два <see cref="Type"/> параметра:
        /// первый - Тип-сущность;
        /// второй - Тип категории, которому принадлежит Тип-сущность (обычно, тип <see cref="Int32"/>).</param>
        public TreeViewEntity(string name, Func<Type, Type, System.Collections.IEnumerable> entityListAccessor)
            : this(name)
        {
            // A null accessor is rejected here. Through SetEntityListAccessor it would instead be
            // accepted and simply skipped when the tree is built.
            if (entityListAccessor == null)
                throw new ArgumentNullException(nameof(entityListAccessor));

            SetEntityListAccessor(entityListAccessor);
        }

        /// <summary>
        /// То же, что и конструктор <see cref="TreeViewEntity(string,System.Func{System.Type,System.Type,System.Collections.IEnumerable})"/>,
        /// но без параметра <paramref name="name"/>
        /// </summary>
        /// <param name="entityListAccessor">Анонимный метод, возвращающий набор данных для построения представления данных в дереве.</param>
        public TreeViewEntity(Func<Type, Type, System.Collections.IEnumerable> entityListAccessor ) : this(null, entityListAccessor)
        {

        }
    }
}
