/*
 * Builds dropdown trees of entity types: one root holding a node per module, category subtrees
 * under each module node, and entity leaves, with an optional node listing interface groups.
 * GetNewTypesTree does the building and uses InsertIntoBestPlaceInTree and TryFindAnyRoot to merge
 * category ancestor chains. The public getters go through memoized wrappers and pass the current
 * culture's LCID, which the building lambdas ignore. The converter-source tree builds its own copy
 * of the type tree, prunes it to entities that have code or convertible properties, renames them,
 * inserts conversion entries beside them, and appends lists of system types and enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;

namespace MiroLin.Web.Extenders
{
	public static class DropDownTreeHelper
	{
		//Dropdown tree for type selection.
		private static List<DropDownTreeData> GetAllTypesTree(bool withInterfaces = false, 
			bool withController = false)
		{
			return GetNewTypesTree(EntityMetaDataManager.GetEntitiesTypes, withInterfaces, withController);
		}

		private static List<DropDownTreeData> GetEntityUdfTypesTree()
		{
			return GetNewTypesTree(EntityMetaDataManager.GetUdfsEntitiesTypes, false, false);
		}

		/// <summary>
		/// Returns a one-element list holding the root; every module and category node hangs
		/// beneath it.
		/// </summary>
		private static List<DropDownTreeData> GetNewTypesTree(Func<IEnumerable<Type>> getTypesFunc, bool withInterfaces = false,
			bool withController = false)
		{
			var modules = IocContainer.GetAll<IModuleDescriptor>();
			
			// Only types whose category exists and carries the EntityDropDownSelection usage flag
			// are kept. The owning module is the first one whose NameSpaceBase prefixes the type's
			// namespace, so namespace A.B.C matches base A.B. Groups come out ordered by module
			// id.
			var items = from t in getTypesFunc()
				select new
				{
					Value = ClassesByIdRegistry.GetIdByTypeAsStr(t),
					Name = LocalizationHelper.GetEntityCaption(t),
					Group = modules.FirstOrDefault(x => t.Namespace.StartsWith(x.NameSpaceBase, StringComparison.InvariantCulture)),
					Type = t,
					Category = EntityCategoryHelper.GetEntityCategory(t)
				} into x
				where x.Category is { } y && y.HasUsageFlag(EntityUsage.EntityDropDownSelection)
				group x by x.Group.ModuleId into x
				orderby x.Key
				select x;

			var empty = EntityClassId.Any;
			var root = new DropDownTreeData(empty.Id.ToString(), empty.Code, 0, 
				DropDownTreeData.TreeItemTypeEnum.Root, new List<DropDownTreeData>());
			// Gets int.MaxValue as its Order, above the 0 given to every module node, so sorting
			// by Order puts it after them.
			var intTreeData = new DropDownTreeData("dropdown_interface_node", SR.Interfaces, int.MaxValue, 
				DropDownTreeData.TreeItemTypeEnum.Root, new List<DropDownTreeData>());

			foreach (var assemblyGroup in items)
			{
				var idStr = new EntityClassId(assemblyGroup.Key);

				var newtreeItem = new DropDownTreeData(idStr.Id.ToString(), idStr.Code, 0, 
					DropDownTreeData.TreeItemTypeEnum.Module, new List<DropDownTreeData>());
				root.AddItem(newtreeItem);

				// Items sharing a CategoryCode are placed using the first item's category object
				// only.
				foreach (var categoryGroup in assemblyGroup.GroupBy(x => x.Category.CategoryCode))
				{
					var foundRoot = InsertIntoBestPlaceInTree(categoryGroup.First().Category, newtreeItem);

					foreach (var item in categoryGroup.OrderBy(x => x.Category.EntityOrder))
					{
						// The type is looked up again from its id string, and entities with no
						// controller name are left out.
						if (withController && (ControllerTools.GetEntityControllerName(
							ClassesByIdRegistry.GetTypeById(item.Value)) == null)) continue;

						var model = new DropDownTreeData(item.Value, item.Name, item.Category.EntityOrder,
							DropDownTreeData.TreeItemTypeEnum.Entity, null);
						foundRoot.AddItem(model);

						if (!withInterfaces) continue;

						//Make chains by interfaces. make interface node as root
						var interfaces = item.Type.GetInterfaces()
							.Where(i => i.GetCustomAttribute<ClassIdAttribute>() != null);
						// The same leaf instance is added both under its category and under each
						// interface group. Groups are matched by class id string and created the
						// first time an interface is seen.
						foreach (var ifc in interfaces)
						{
							var interfaceGroupId = ClassesByIdRegistry.GetIdByTypeAsStr(ifc);
							var group = intTreeData.items.Find(i => i.Id.Equals(interfaceGroupId, StringComparison.InvariantCulture));
							if (group == null)
							{
								group = new DropDownTreeData(interfaceGroupId, ifc.Name + " ( " + LocalizationHelper.GetEntityCaption(ifc) + " )", 0,
									DropDownTreeData.TreeItemTypeEnum.InterfaceGroup, new List<DropDownTreeData>());
								intTreeData.items.Add(group);
							}

							group.items.Add(model);
						}
					}
				}
			}

			// Runs after every module is processed, so each group is complete before it is folded
			// into its own text. With three entities C, A, B the text ends in "[ A, B, C ]"; with
			// six it ends in "[ Many ( 6 ) entities. ]".
			if (withInterfaces)
			{
				foreach (var ifcRoot in intTreeData.items)
				{
					StringBuilder sb = PooledLargeStringBuilder.Get(1024);
					sb.Append(ifcRoot.Text).Append(" [ ");
					if (ifcRoot.items.Count > 5)
						sb.Append("Many ( ").Append(ifcRoot.items.Count.ToStringInvariant()).Append(" ) entities. ]");
					else
						sb.Append(string.Join(", ", (ifcRoot.items.OrderBy(i => i.Text).Select(i => i.Text)))).Append(" ]");
					ifcRoot.Text = sb.GetStringAndRelease();
					// Dropping the children turns each interface group into a leaf.
					ifcRoot.items = null;
				}
				
				root.items.Add(intTreeData);
			}
			
			root.OrderByRecursively(x => x.Order);
			
			return new List<DropDownTreeData> { root };
		}

		/// <summary>
		/// Returns the node for the category, reusing one already anywhere under masterRoot if it
		/// has the same CategoryUID. Otherwise it builds the missing ancestors and attaches them at
		/// the nearest ancestor already present, or directly under masterRoot. Example: for C with
		/// parent B and grandparent A, where only A exists, it creates B containing C, adds B under
		/// A, and returns C. The search is limited to one module node, so the same category under
		/// two modules gets separate nodes.
		/// </summary>
		private static DropDownTreeData InsertIntoBestPlaceInTree(IEntityCategory category, DropDownTreeData masterRoot)
		{
			var reqCategoryRoot = new DropDownTreeData(category.CategoryUID.ToString(),
				category.Display, 0, DropDownTreeData.TreeItemTypeEnum.Category, new List<DropDownTreeData>());
			if (TryFindAnyRoot(masterRoot, reqCategoryRoot.Id, out DropDownTreeData reqKnownCat))
				return reqKnownCat;

			// First pass: walk up the ancestors to find the closest one that already has a node.
			DropDownTreeData existingParent = null;
			var curSourceCategory = category.ParentCategory;
			while (curSourceCategory != null)
			{
				if (TryFindAnyRoot(masterRoot, curSourceCategory.CategoryUID.ToString(), out existingParent))
					break;
				curSourceCategory = curSourceCategory.ParentCategory;
			}

			// Second pass: wrap the chain in new parent nodes until the found ancestor is reached.
			var curChildNode = reqCategoryRoot;
			curSourceCategory = category.ParentCategory;
			while (curSourceCategory != null)
			{
				if (existingParent != null && curSourceCategory.CategoryUID.ToString() == existingParent.Id)
				{
					existingParent.AddItem(curChildNode);
					return reqCategoryRoot;
				}

				var newParent = new DropDownTreeData(curSourceCategory.CategoryUID.ToString(),
					curSourceCategory.Display, 0, DropDownTreeData.TreeItemTypeEnum.Category, new List<DropDownTreeData>());
				newParent.AddItem(curChildNode);
				curChildNode = newParent;
				curSourceCategory = curSourceCategory.ParentCategory;
			}

			masterRoot.AddItem(curChildNode);
			return reqCategoryRoot;
		}

		/// <summary>
		/// Depth-first search that checks each child before descending into it. It returns the
		/// first match and returns false when a node has no child list.
		/// </summary>
		private static bool TryFindAnyRoot(DropDownTreeData root, string requestedId, out DropDownTreeData searchRoot)
		{
			searchRoot = null;
			if (root.items == null) return false;
			foreach (var curr in root.items)
			{
				if (curr.Id == requestedId)
				{
					searchRoot = curr;
					return true;
				}

				if (TryFindAnyRoot(curr, requestedId, out DropDownTreeData res))
				{
					searchRoot = res;
					return true;
				}
			}

			return false;
		}

		private static readonly Func<int, bool, bool, List<DropDownTreeData>> s_GetLocalizedTypesTree 
            = CacheHelper.MemoizeGlobal((int _, bool withInterfaces, bool withController) => GetAllTypesTree(withInterfaces, withController), nameof(DropDownTreeHelper) + "#" + nameof(s_GetLocalizedTypesTree), true);

		public static IEnumerable<DropDownTreeData> GetTypesTree(bool withInterfaces = false, bool withController = false)
		{
			return s_GetLocalizedTypesTree(LocalizationHelper.CurrentUserCultureInfo.LCID, withInterfaces, withController);
		}

		private static readonly Func<int, List<DropDownTreeData>> s_GetLocalizedEntityUdfTypesTree
			= CacheHelper.MemoizeGlobal((int _) => GetEntityUdfTypesTree(), nameof(DropDownTreeHelper) + "#" + nameof(s_GetLocalizedEntityUdfTypesTree), true);

		public static IReadOnlyList<DropDownTreeData> GetUdfTypesTree()
		{
			return s_GetLocalizedEntityUdfTypesTree(LocalizationHelper.CurrentUserCultureInfo.LCID);
		}

		public static IEnumerable<DropDownTreeData> GetConverterSourcesTree()
		{
			return _getConverterSourcesTree();
		}

		/// <summary>
		/// Visits the node first and then its non-null children, depth-first. An action may change
		/// the visited node's own child list, because that list is only enumerated after the action
		/// returns.
		/// </summary>
		private static void ForEach(this DropDownTreeData treeItem, Action<DropDownTreeData> action)
		{
			if (treeItem == null || action == null) return;
			action(treeItem);
			if (treeItem.items == null) return;
			foreach (var child in treeItem.items)
			{
				if (child != null)
					child.ForEach(action);
			}
		}
		
		private static readonly Func<IEnumerable<DropDownTreeData>> _getConverterSourcesTree = CacheHelper.MemoizeLocal<IEnumerable<DropDownTreeData>>(() =>
		{
			var codesDic = CustomStringListHelper.GetEntitiesCodePropertiesList(); //which entities have a code property??
			var convertDic = CustomStringListHelper.GetEntitiesConvertablePropertiesList(); //which entities support conversion??

			//doing the template tree & fixing ids/names from properyList=>entities
			var fullTree = GetAllTypesTree();
			// fullTree comes from the uncached builder, so pruning it in place leaves the lists
			// behind GetTypesTree untouched.
			int removedCnt;
			// A single pass can leave a category empty after its parent was already visited, so
			// passes repeat until nothing is removed. Example: category K holds only entity E,
			// which is in neither dictionary. Pass 1 keeps K and then removes E, pass 2 removes
			// the now-empty K, and pass 3 removes nothing.
			do
			{
				removedCnt = 0;
				var root = fullTree.FirstOrDefault();
				root?.ForEach(treeItem =>
				{
					if (!(treeItem.items?.Count > 0)) return;

					//Removing from lower to higher of all entities that are not found in chageIds/convertableIds
					removedCnt += treeItem.items.RemoveAll(i =>
						i.ItemType == DropDownTreeData.TreeItemTypeEnum.Entity &&
						(!codesDic.ContainsKey(i.Id) && !convertDic.ContainsKey(i.Id)));

					//Removing all tree objects that are not entities and as no items left (since they are removable by the logic of this function)
					removedCnt += treeItem.items.RemoveAll(i =>
						i.ItemType != DropDownTreeData.TreeItemTypeEnum.Entity && !(i.items?.Count > 0));
				});
			} while (removedCnt > 0);
			
			//Picking the entities that supports conversion and creating them (ids & names modified)
			var toAdd = new Dictionary<DropDownTreeData, DropDownTreeData>();
			var rootFixing = fullTree.FirstOrDefault();
			rootFixing?.ForEach(treeItem =>
			{
				if (treeItem.ItemType == DropDownTreeData.TreeItemTypeEnum.Entity)
				{
					// The original id is kept, because the code entry can replace treeItem.Id
					// before the convertDic lookup.
					var curId = treeItem.Id;
					if (codesDic.ContainsKey(curId))
					{
						treeItem.Text = codesDic[curId].Name;
						treeItem.Id = codesDic[curId].Value;
					}

					if (convertDic.ContainsKey(curId))
					{
						convertDic[curId].ForEach(convItem =>
						{
							var entityItem = new DropDownTreeData(convItem.Value, convItem.Name, 0,
								DropDownTreeData.TreeItemTypeEnum.Entity, null);
							// Insertions are only collected here, since inserting into a parent's
							// list while ForEach is enumerating it would break the enumeration.
							// Each key is a new node, so Add never collides.
							toAdd.Add(entityItem, treeItem);
						});
					}
				}
			});

			//adding the previously created entities at the correct place in the hierarchy
			foreach (var pair in toAdd)
			{
				var insert = pair.Key;
				var after = pair.Value;
				var parent = after.GetParent();
				// Example: siblings with Order 1, 2 and 3 and a source at 2 become 1, 2 and 4, and
				// the new node takes 3 right after the source.
				parent.items.ForEach(i => i.Order = i.Order > after.Order ? i.Order + 1 : i.Order); //making place
				insert.Order = after.Order + 1;
				parent.items.Insert(parent.items.IndexOf(after) + 1, insert);
				insert.SetParent(parent); //attach to the parent
			}

			//ADD THE STUFF OF SYSTEM TYPES
			var SISystemTypesItems = CustomStringListHelper.GetSystemTypesList();
			var systemTypesListInTreeFormat = new DropDownTreeData(Guid.Empty.ToString(), SR.SysTypes, 0, DropDownTreeData.TreeItemTypeEnum.Root,
				SISystemTypesItems.Select(t => new DropDownTreeData(t.Value, t.Name, 0, DropDownTreeData.TreeItemTypeEnum.None, null)));
			// Added as a separate top-level entry beside the pruned root, not beneath it.
			fullTree.Add(systemTypesListInTreeFormat);

			// ADD THE STUFF OF ENUMS
			var enumsItems = CustomStringListHelper.GetEnumTypesList();
			var enumsListInTreeFormat = new DropDownTreeData(Guid.Empty.ToString(), SR.Enums, 0, DropDownTreeData.TreeItemTypeEnum.Root,
				enumsItems.Select(t => new DropDownTreeData(t.Value, t.Name, 0, DropDownTreeData.TreeItemTypeEnum.None, null)));
			fullTree.Add(enumsListInTreeFormat);

			// Holds three entries: the pruned type root, system types and enums.
			return fullTree;
		});
	}
}
