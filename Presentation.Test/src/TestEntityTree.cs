/*
 * Tests EntityTreeBuilder.GetEntityTreeListItemsCached, which returns a dictionary keyed by type
 * id whose value lists hold the tree items. CheckSingleFlag builds the Account tree for a grid
 * root and search usage with a given EntityTreeTypeFlag combination and flattens all the lists
 * into leaves. For each checked flag it then asserts presence when the flag is set and absence
 * when it is not, using helpers that look for UDF types, collection relations, collection entries
 * that have their own dictionary key, and not-mapped properties. TestEntityTreeFlags runs this
 * over several flag combinations, while TestEntityTreeForAllEntities only requires that building
 * every entity type's tree with all flags set does not throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;

using BRADEREX.GeneralSetup.BL;

namespace Presentation.Test
{
  [TestClass]
  public class TestEntityTree
  {
    [ClassInitialize]
    public static void MyClassInitialize(TestContext testContext)
    {
      // Runs once for the class: calls Create on the INhibConfigurationFactory resolved from the
      // container.
      IocContainer.Get<INhibConfigurationFactory>().Create();
    }

    [TestInitialize]
    public void MyTestInitialize()
    {
      InitTests.SetSuperCurrentUser();
    }

    #region static methods and properties

    /// <summary>
    /// Returns true at the first item whose type MappingConvention.IsUDF accepts. The type comes
    /// from EntityType when set, otherwise from the part of Value before the first '#' looked up in
    /// ClassesByIdRegistry. Items with no resolvable type are skipped, and an empty list gives
    /// false.
    /// </summary>
    private static bool CheckForUdfs(IEnumerable<EntityTreeItem> list)
    {
      foreach (var item in list)
      {
        var isUdf = false;
        if (item.EntityType != null)
          isUdf = MappingConvention.IsUDF(item.EntityType);
        else
        {
          //entity property may have eventproperty in value
          var valueArr = item.Value?.Split('#');
          // Split always returns at least one element, so this holds whenever Value is non-null;
          // for example "X#Y" yields "X" as the type id.
          if (valueArr != null && valueArr.Length > 0)
          {
            var type = ClassesByIdRegistry.GetTypeById(valueArr[0]);
            if (type != null)
              isUdf = MappingConvention.IsUDF(type);
          }
        }
        if (isUdf)
          return true;
      }

      return false;
    }

    private static bool CheckForCollection(IEnumerable<EntityTreeItem> leaves)
    {
      // Both Collection and CollectionInEvent relations count as collections.
      return leaves.Any(t => (t.RelationType == EntityTreeItemRelationType.Collection || t.RelationType == EntityTreeItemRelationType.CollectionInEvent));
    }

    /// <summary>
    /// A collection leaf counts only when its Value also appears as a key in the tree dictionary,
    /// meaning the tree holds an entry for that collection; if no collection leaf qualifies, the
    /// result is false.
    /// </summary>
    private static bool CheckForCollectionDetails(Dictionary<string /*TypeId*/, List<EntityTreeItem>> dict, IEnumerable<EntityTreeItem> leaves)
    {
      foreach (var item in leaves)
        if (item.RelationType == EntityTreeItemRelationType.Collection || item.RelationType == EntityTreeItemRelationType.CollectionInEvent)
        {
          if (dict.Any(t => t.Key == item.Value))
            return true;
        }

      return false;
    }

    private static bool CheckForNotMapped(IReadOnlyCollection<EntityTreeItem> leaves)
    {
      return leaves.Any(t => t.RelationType == EntityTreeItemRelationType.NotMapped);
    }
    #endregion

    private static void CheckSingleFlag(EntityTreeTypeFlag flag)
    {
      // Root and usage categories are fixed, so only the flag changes between calls.
      const MiroLin.BL.EntityConfiguration.EntityTreeRootCategory rootCategory = MiroLin.BL.EntityConfiguration.EntityTreeRootCategory.Grid;
      const MiroLin.BL.EntityConfiguration.EntityTreeUsageCategory usageCategory = MiroLin.BL.EntityConfiguration.EntityTreeUsageCategory.Search;

      var resultDict = EntityTreeBuilder.GetEntityTreeListItemsCached(typeof(Account), usageCategory, flag, rootCategory, true);
      // Flattening drops which key each leaf came from, which is why CheckForCollectionDetails
      // also receives the dictionary.
      var leaves = resultDict.SelectMany(t => t.Value).ToList(); // all leaves in tree

      // if all props we cannot use simple property --> result type is always entity
      if ((flag & EntityTreeTypeFlag.AllProperties) == EntityTreeTypeFlag.AllProperties)
      {
        Assert.IsTrue(leaves.Any(t => t.EntityType == typeof(Account) && t.RelationType == EntityTreeItemRelationType.AnyProperty));
      }

      // The UDF check runs both ways: with the flag, UDF leaves must appear; without it, none may.
      if ((flag & EntityTreeTypeFlag.AllPropertiesWithUdf) == EntityTreeTypeFlag.AllPropertiesWithUdf)
      {
        Assert.IsTrue(CheckForUdfs(leaves));
      }
      else
      {
        Assert.IsFalse(CheckForUdfs(leaves));
      }

      // Either collection flag alone requires collection leaves; with neither set, any collection
      // leaf fails the test.
      if ((flag & (EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInOwnCollectionRows | EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInTheirRows)) != EntityTreeTypeFlag.None)
      {
        Assert.IsTrue(CheckForCollection(leaves));
      }
      else
      {
        Assert.IsFalse(CheckForCollection(leaves));
      }

      // Only InTheirRows requires collection keys in the dictionary, so a call with
      // OwnCollectionRows alone expects collection leaves but no matching key.
      if ((flag & EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInTheirRows) == EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInTheirRows)
      {
        Assert.IsTrue(CheckForCollectionDetails(resultDict, leaves));
      }
      else
      {
        Assert.IsFalse(CheckForCollectionDetails(resultDict, leaves));
      }

      if ((flag & EntityTreeTypeFlag.NotMappedProperties) == EntityTreeTypeFlag.NotMappedProperties)
      {
        Assert.IsTrue(CheckForNotMapped(leaves));
      }
      else
      {
        Assert.IsFalse(CheckForNotMapped(leaves));
      }
    }

    [TestMethod]
    [TestCategory("Nightly")]
    public void TestEntityTreeFlags()
    {
      // NotMappedCollections and AllPropertyRecordFields have no assertion in CheckSingleFlag;
      // they only change the tree being built. This first call leaves out NotMappedProperties, so
      // not-mapped leaves must be absent.
      CheckSingleFlag(EntityTreeTypeFlag.AllProperties | EntityTreeTypeFlag.NotMappedCollections | EntityTreeTypeFlag.AllPropertiesWithUdf | EntityTreeTypeFlag.AllPropertyRecordFields
        | EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInTheirRows);
      CheckSingleFlag(EntityTreeTypeFlag.AllProperties | EntityTreeTypeFlag.AllPropertyRecordFields | EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInOwnCollectionRows
        | EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInTheirRows | EntityTreeTypeFlag.AllPropertiesWithUdf | EntityTreeTypeFlag.NotMappedCollections | EntityTreeTypeFlag.NotMappedProperties);

      CheckSingleFlag(EntityTreeTypeFlag.AllProperties);
      CheckSingleFlag(EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInOwnCollectionRows);
      CheckSingleFlag(EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInTheirRows);
      CheckSingleFlag(EntityTreeTypeFlag.AllPropertiesWithUdf);
      CheckSingleFlag(EntityTreeTypeFlag.AllProperties | EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInOwnCollectionRows);
      CheckSingleFlag(EntityTreeTypeFlag.NotMappedProperties | EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInOwnCollectionRows);
    }

    [TestMethod]
    [TestCategory("Nightly")]
    public void TestEntityTreeForAllEntities()
    {
      const MiroLin.BL.EntityConfiguration.EntityTreeRootCategory rootCategory = MiroLin.BL.EntityConfiguration.EntityTreeRootCategory.Grid;
      // There are no assertions; the test passes as long as building each entity type's tree
      // throws nothing.
      foreach (var type in EntityMetaDataManager.GetEntitiesTypes())
      {
        EntityTreeBuilder.GetEntityTreeListItemsCached(type, MiroLin.BL.EntityConfiguration.EntityTreeUsageCategory.Search, EntityTreeTypeFlag.AllProperties|EntityTreeTypeFlag.AllPropertyRecordFields|
        EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInOwnCollectionRows| EntityTreeTypeFlag.AllCollectionsWithAllPropertiesInTheirRows|EntityTreeTypeFlag.AllPropertiesWithUdf|
        EntityTreeTypeFlag.NotMappedCollections|EntityTreeTypeFlag.NotMappedProperties, rootCategory, true);
      }
    }
  }
}
