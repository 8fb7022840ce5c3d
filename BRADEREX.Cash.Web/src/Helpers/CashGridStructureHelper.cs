/*
 * Builds tree-view node hierarchies used to set up cash grid rows. GetStructureTree and
 * GetAFBalanceStructureTree read flow and budget codes from IoC repositories and group them into
 * category tuples (code, name, debit flag, member codes). They pass each list to GetRootNode,
 * which builds one root per grid type, checks nodes that match existing rows, and inserts system
 * balance nodes loaded by AddSystemNodes. GetRowsTree rebuilds a saved, ordered row list into a
 * two-level tree and can take each top-level node's text and debit flag from a structure tree.
 * FillHint and GetBalanceRows work on the values of system nodes.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.Web.Helpers
{
    public class CashTreeNode : TreeViewNode
    {
        /// <summary>
        /// Id of the persisted CashGridRow; only GetRowsTree sets it, so structure nodes keep 0.
        /// </summary>
        public long Id { get; set; }
        public CashGridRowType Type { get; set; }
        /// <summary>
        /// True when the category's direction is debit; set on category nodes here and copied onto
        /// rows in GetRowsTree.
        /// </summary>
        public bool IsDebit { get; set; }
    }

    public static class CashGridStructureHelper
    {
        /// <summary>
        /// Returns two roots, Flow then Budget. Only the root whose type equals structureType is
        /// visible and has its nodes checked against rows. Categories become second-level nodes
        /// with their codes as leaves.
        /// </summary>
        public static List<CashTreeNode> GetStructureTree(CashGridType structureType, ISet<CashGridRow> rows)
        {
            var result = new List<CashTreeNode>();

            var flowCategories = new List<ValueTuple<string, string, bool, IEnumerable<string>>>();
            var flowCodes = IocContainer.Get<IRepository<FlowCode, int>>().Queryable.OrderBy(x => x.FlowSubcategory.FlowCategory.Id).ThenBy(x => x.Code);
            var flowGroups = flowCodes.GroupBy(x => x.FlowSubcategory.FlowCategory);
            foreach (var flowGroup in flowGroups)
            {
                // The debit flag comes from the first code's subcategory, so a category whose
                // subcategories have mixed directions takes the direction of its first code.
                flowCategories.Add((flowGroup.Key.Code, flowGroup.Key.Description,
                    flowGroup.First().FlowSubcategory.Direction == TrxDirection.Debit,
                    from x in flowGroup select x.Code));
            }
            result.Add(GetRootNode(structureType, CashGridType.Flow, flowCategories, rows));

            var budgetCategories = new List<ValueTuple<string, string, bool, IEnumerable<string>>>();
            var budgetCodes = IocContainer.Get<IRepository<BudgetCode, int>>().Queryable.OrderBy(x => x.Category.Id).ThenBy(x => x.Code);
            var budgetGroups = budgetCodes.GroupBy(x => x.Category);
            foreach (var budgetGroup in budgetGroups)
            {
                budgetCategories.Add((budgetGroup.Key.Code, budgetGroup.Key.Description,
                    budgetGroup.Key.Direction == BudgetCategoryDirection.Debit,
                    from x in budgetGroup select x.Code));
            }
            // Appends a fixed pseudo-category holding a single pseudo-code, always last and marked
            // non-debit, under the EmptyBudgetCode caption.
            budgetCategories.Add(("CPW_BCCAT_EMPTY", SR.EmptyBudgetCode, false, new List<string> { "CPW_BC_EMPTY" }));
            result.Add(GetRootNode(structureType, CashGridType.Budget, budgetCategories, rows));

            return result;
        }

        /// <summary>
        /// Groups every code by direction alone into DEBIT and CREDIT categories captioned
        /// Disbursement and Receipt, with codes ordered by code. Both roots are built without
        /// system nodes.
        /// </summary>
        public static List<CashTreeNode> GetAFBalanceStructureTree(CashGridType structureType, ISet<CashGridRow> rows)
        {
            var result = new List<CashTreeNode>();

            var flowCategories = new List<ValueTuple<string, string, bool, IEnumerable<string>>>();
            var flowCodes = IocContainer.Get<IRepository<FlowCode, int>>().Queryable.OrderBy(x => x.Code);
            // The grouping key is a bool, so there are at most two categories, and a direction
            // with no codes gets no category.
            var flowGroups = flowCodes.GroupBy(x => x.FlowSubcategory.Direction == TrxDirection.Debit);
            foreach (var flowGroup in flowGroups)
            {
                flowCategories.Add((flowGroup.Key ? "DEBIT" : "CREDIT", flowGroup.Key ? SR.Disbursement : SR.Receipt,
                    flowGroup.Key, from x in flowGroup select x.Code));
            }
            result.Add(GetRootNode(structureType, CashGridType.Flow, flowCategories, rows, false));

            var budgetCategories = new List<ValueTuple<string, string, bool, IEnumerable<string>>>();
            var budgetCodes = IocContainer.Get<IRepository<BudgetCode, int>>().Queryable.OrderBy(x => x.Code);
            var budgetGroups = budgetCodes.GroupBy(x => x.Category.Direction == BudgetCategoryDirection.Debit);
            foreach (var budgetGroup in budgetGroups)
            {
                budgetCategories.Add((budgetGroup.Key ? "DEBIT" : "CREDIT", budgetGroup.Key ? SR.Disbursement : SR.Receipt,
                    budgetGroup.Key, from x in budgetGroup select x.Code));
            }
            result.Add(GetRootNode(structureType, CashGridType.Budget, budgetCategories, rows, false));

            return result;
        }

        /// <summary>
        /// Builds one root. When isCurrent is false, the category and code checks short-circuit and
        /// system nodes are checked against an empty set, so nothing in that root is checked. With
        /// addSystem, system nodes are placed in this order: start balances first, operating
        /// balances right after the first debit category, then end balances, then AUTH_LIMIT and
        /// FINAL_AVAILABILITY.
        /// </summary>
        private static CashTreeNode GetRootNode(CashGridType strucType, CashGridType cashGridType, List<ValueTuple<string, string, bool, IEnumerable<string>>> groups, ISet<CashGridRow> rows, bool addSystem = true)
        {
            var isCurrent = strucType == cashGridType;
            var currentRows = isCurrent ? rows : new HashSet<CashGridRow>();

            var children = new List<ITreeViewNode>();
            var text = cashGridType.ToStringEnum();
            var rootNode = new CashTreeNode
            {
                Text = text,
                Value = text,
                Children = children,
                Visible = isCurrent
            };


            // Makes sure the operating-balance nodes are inserted only once. Example: for groups
            // credit A, debit B, debit C, the children are the BAL_START nodes, A, B, the BAL_OPER
            // nodes, C, and then the end nodes. With no debit group, the BAL_OPER nodes are never
            // added.
            var needSystem = false;
            if (addSystem)
            {
                needSystem = true;
                AddSystemNodes(children, currentRows, new[] { "BAL_START", "BAL_START_PART" });
            }

            foreach (var group in groups)
            {
                var (flowCategoryCode, flowCategoryName, direction, categoryCodes) = @group;

                List<ITreeViewNode> subChildren = new List<ITreeViewNode>();

                var flowCategoryNode = new CashTreeNode
                {
                    Value = flowCategoryCode,
                    Text = flowCategoryName,
                    IsDebit = direction,
                    Children = subChildren,
                    Visible = true,
                    Type = CashGridRowType.Category,
                    Checked = isCurrent && rows.Any(x => x.Value == flowCategoryCode)
                };
                foreach (var code in categoryCodes)
                {
                    subChildren.Add(new CashTreeNode
                    {
                        Value = code,
                        Text = code,
                        Visible = true,
                        Type = CashGridRowType.Code,
                        Checked = isCurrent && rows.Any(x => x.Value == code)
                    });
                }

                children.Add(flowCategoryNode);

                if (direction && needSystem)
                {
                    needSystem = false;
                    AddSystemNodes(children, currentRows, new[] { "BAL_OPER", "BAL_OPER_PART" });
                }
            }

            if (addSystem)
            {
                AddSystemNodes(children, currentRows, new[] { "BAL_END", "BAL_END_PART" });
                AddSystemNodes(children, currentRows, new[] { "AUTH_LIMIT", "FINAL_AVAILABILITY" });
            }

            return rootNode;
        }

        /// <summary>
        /// Loads the CashGridCode entries whose Id is in ids, sorted by Id (so BAL_START comes
        /// before BAL_START_PART), and adds one System node with a hint for each. Ids that are not
        /// found add nothing. A node is checked when some row's SystemCode has that Id.
        /// </summary>
        private static void AddSystemNodes(List<ITreeViewNode> nodes, ISet<CashGridRow> rows, string[] ids)
        {
            foreach (var code in IocContainer.Get<IRepository<CashGridCode, string>>()
                .Queryable.Where(x => ids.Contains(x.Id)).OrderBy(x => x.Id))
            {
                var item = new CashTreeNode
                {
                    Value = code.Id,
                    Text = code.Description,
                    Visible = true,
                    Type = CashGridRowType.System,
                    Checked = rows.Any(x => x.SystemCode?.Id == code.Id)
                };
                FillHint(item);
                nodes.Add(item);
            }
        }

        /// <summary>
        /// Rows are walked by Order. Category and System rows go to the top level; Code rows go
        /// under the last Category row seen, until a System row sends them back to the top level.
        /// Example: Category X, Code a, Code b, System S, Code c gives X{a, b}, then S, then c at
        /// the top level.
        /// </summary>
        public static TreeViewNode GetRowsTree(CashGridStructure structure, ISet<CashGridRow> rows, CashTreeNode strucTree, bool fillHints = false)
        {
            if (structure == null)
            {
                throw new ArgumentNullException(nameof(structure));
            }

            var children = new List<ITreeViewNode>();
            var res = new CashTreeNode
            {
                Text = structure.Code,
                Value = structure.Type.ToStringEnum(),
                Children = children,
                Visible = true
            };

            var currentChildren = children;
            foreach (var row in rows.OrderBy(x => x.Order))
            {
                // Searches only the direct children of strucTree, so a code nested under a
                // category is not found and falls back to the row's own caption or value.
                var strucNode = strucTree?.Children.FirstOrDefault(x => x.Value == row.Value || x.Value == row.SystemCode?.Id);
                var newNode = new CashTreeNode
                {
                    Id = row.Id,
                    Value = row.SystemCode?.Id ?? row.Value,
                    Text = strucNode?.Text ?? (string.IsNullOrEmpty(row.Caption) ? row.Value : row.Caption),
                    IsDebit = ((CashTreeNode)strucNode)?.IsDebit ?? row.IsDebit,
                    Visible = true,
                    Type = row.Type,
                    Description = row.Hint
                };
                if (fillHints)
                {
                    FillHint(newNode);
                }

                if (row.Type == CashGridRowType.Code)
                {
                    currentChildren.Add(newNode);
                }
                else
                {
                    children.Add(newNode);
                }

                // A Category row opens a new child list for the Code rows that follow it. Code
                // rows that come before any Category land at the top level, because
                // currentChildren starts as children.
                if (row.Type == CashGridRowType.Category)
                {
                    currentChildren = new List<ITreeViewNode>();
                    newNode.Children = currentChildren;
                }
                else if (row.Type == CashGridRowType.System)
                {
                    currentChildren = children;
                }
            }
            
            return res;
        }

        /// <summary>
        /// Fills Description from resources for the six balance ids only. Code nodes, and nodes
        /// that already have a description (such as a saved Hint copied in GetRowsTree), are left
        /// unchanged. Other system ids, such as AUTH_LIMIT, get no hint.
        /// </summary>
        private static void FillHint(CashTreeNode node)
        {
            if (node.Type == CashGridRowType.Code || !string.IsNullOrWhiteSpace(node.Description))
            {
                return;
            }
            switch ((string) node.Value)
            {
                case "BAL_START":
                    node.Description = SR.CpwHintBalStart;
                    break;
                case "BAL_START_PART":
                    node.Description = SR.CpwHintBalStartPart;
                    break;
                case "BAL_OPER":
                    node.Description = SR.CpwHintBalOper;
                    break;
                case "BAL_OPER_PART":
                    node.Description = SR.CpwHintBalOperPart;
                    break;
                case "BAL_END":
                    node.Description = SR.CpwHintBalEnd;
                    break;
                case "BAL_END_PART":
                    node.Description = SR.CpwHintBalEndPart;
                    break;
            }
        }

        /// <summary>
        /// Keeps only the System nodes for end balances, AUTH_LIMIT and FINAL_AVAILABILITY from a
        /// flat list. Cast throws if any element is not a CashTreeNode.
        /// </summary>
        public static IList<CashTreeNode> GetBalanceRows(IList<ITreeViewNode> rows)
        {
            return rows.Cast<CashTreeNode>().Where(x =>
                x.Type == CashGridRowType.System && (x.Value == "BAL_END" || x.Value == "BAL_END_PART" || x.Value == "AUTH_LIMIT" || x.Value == "FINAL_AVAILABILITY")
            ).ToList();
        }
    }
}
