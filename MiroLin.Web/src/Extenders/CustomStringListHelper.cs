/*
 * Builds lists of CustomStringListItem value/caption pairs for selection lists: entity types,
 * licensed modules, user-defined-field entity types, per-entity code and convertible properties, a
 * fixed set of system types, and enums. The lists are read from EntityMetaDataManager,
 * ClassesByIdRegistry, the IoC container and the license. Entity lists are grouped by the module
 * whose base namespace prefixes the type's namespace. Nothing is cached, so each call rebuilds its
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Licenses;
using MiroLin.Web.Models;
using MiroLin.Tools;
using MiroLin.Web.Modularity;

namespace MiroLin.Web.Extenders
{
  public static class CustomStringListHelper
  {
    public static IList<CustomStringListItem> GetEntitiesList()
    {
      var modules = IocContainer.GetAll<Tech.BL.Modularity.IModuleDescriptor>();

      // Group is the localization key of the first module whose NameSpaceBase starts the type's
      // namespace, or null if none matches. The default string comparer sorts null groups first,
      // then by caption within each group.
      var result =
        EntityMetaDataManager.GetEntitiesTypes()
                             .Select(
                               t =>
                               new CustomStringListItem
                               {
                                 Value = ClassesByIdRegistry.GetIdByTypeAsStr(t),
                                 Name = LocalizationHelper.GetEntityCaption(t),
                                 Group = modules.FirstOrDefault(x => t.Namespace.StartsWith(x.NameSpaceBase, StringComparison.InvariantCulture))?.LocalizationNameKey
                               })
                             .AsEnumerable()
                             .OrderBy(x => x.Group)
                             .ThenBy(x => x.Name)
                             .ToList();
      return result;
    }

    /// <summary>
    /// Only repositories whose lower-cased area name is in Area2ModuleMap and whose mapped module
    /// the license allows are listed, in repository order. Each matching repository adds its own
    /// item.
    /// </summary>
    public static IList<CustomStringListItem> GetModuleList()
    {
      var licenseModules = IocContainer.Get<Tech.BL.Licenses.ILicense>().AllowedModules;

      List<CustomStringListItem> result = new List<CustomStringListItem>();
      var repositories = IocContainer.GetAll<IWebRepository>();
      foreach (IWebRepository repository in repositories)
      {
        var area2Module = repository.AreaName.ToLowerInvariant();
        string module;
        if (SXALicense.Area2ModuleMap.TryGetValue(area2Module, out module))
        {
          if (licenseModules.Contains(module))
          {
            result.Add(new CustomStringListItem { Value = module, Name = repository.GuiAreaName });
          }
        }
      }
      
      return result;
    }

    /// <summary>
    /// Fixed primitive types offered by GetSystemTypesList, kept in this order.
    /// </summary>
    private static readonly List<Type> _types = new List<Type> {
       typeof(string),
       typeof(bool),
       typeof(DateTime),
       typeof(decimal),
       typeof(Guid),
       typeof(byte),
       typeof(short),
       typeof(int),
       typeof(long)
     };

    /// <summary>
    /// Same as GetEntitiesList, except that Value is the assembly-qualified type name rather than
    /// the registry id.
    /// </summary>
    public static IList<CustomStringListItem> GetUdfsEntitiesList()
    {
      var modules = IocContainer.GetAll<Tech.BL.Modularity.IModuleDescriptor>();

      var result =
        EntityMetaDataManager.GetUdfsEntitiesTypes()
                             .Select(
                               t =>
                               new CustomStringListItem
                               {
                                 Value = t.AssemblyQualifiedName,
                                 Name = LocalizationHelper.GetEntityCaption(t),
                                 Group = modules.FirstOrDefault(x => t.Namespace.StartsWith(x.NameSpaceBase, StringComparison.InvariantCulture))?.LocalizationNameKey
                               })
                             .AsEnumerable()
                             .OrderBy(x => x.Group)
                             .ThenBy(x => x.Name)
                             .ToList();
      return result;
    }

    public static IDictionary<string, CustomStringListItem> GetEntitiesCodePropertiesList()
    {
      var dictionary = new Dictionary<string, CustomStringListItem>();
      // A type without the category attribute gives null, which differs from UndefinedCategory, so
      // it is kept. Only types explicitly marked UndefinedCategory are dropped.
      var types = EntityMetaDataManager.GetEntitiesTypes().Where(t => TypeReflection.GetCustomAttribute<BL.EntityUsage.EntityCategoryAttribute>(t)?.Category as Type != typeof(BL.EntityUsage.UndefinedCategory));

      foreach (var type in types)
      {
        // Prefers a "Code" property. Otherwise the type's own path is used, but only when its
        // PropertyType is string.
        var pInfo = PropertyPathInfo.TryCreatePropertyPathInfo(type, "Code");

        if (pInfo is null)
        {
          pInfo = new PropertyPathInfo(type);

          if (pInfo.PropertyType != typeof(string))
          {
            continue;
          }
        }

        // Keyed by registry id, so Add throws if two types share an id. Replace turns a caption
        // like "Order->Code" into "Order.Code".
        dictionary.Add(ClassesByIdRegistry.GetIdByTypeAsStr(type), new CustomStringListItem { Value = (string)pInfo, Name = LocalizationHelper.GetPropertyCaption(pInfo).Replace("->", ".") });
      }

      return dictionary;
    }


    public static IDictionary<string, List<CustomStringListItem>> GetEntitiesConvertablePropertiesList()
    {
      var dictionary = new Dictionary<string, List<CustomStringListItem>>();
      var types = EntityMetaDataManager.GetEntitiesTypes().Where(t => (TypeReflection.GetCustomAttribute<BL.EntityUsage.EntityCategoryAttribute>(t)?.Category as Type) != typeof(BL.EntityUsage.UndefinedCategory));

      foreach (var type in types)
      {
        var properties = type.GetExportImportFieldsConfig().GetConvertableProperties();

        // Types with a null or empty convertible-property list get no entry at all, rather than an
        // empty list.
        if (properties != null && properties.Count > 0)
        {
          dictionary.Add(ClassesByIdRegistry.GetIdByTypeAsStr(type), properties.Select(pInfo => new CustomStringListItem { Value = (string)pInfo, Name = LocalizationHelper.GetPropertyCaption(pInfo).Replace("->", ".") }).ToList());
        }
      }

      return dictionary;
    }

    public static List<CustomStringListItem> GetSystemTypesList()
    {
      // Value is the full name and Name the short name, e.g. typeof(int) gives "System.Int32" and
      // "Int32".
      return _types.ConvertAll(t => new CustomStringListItem
      {
        Value = t.FullName,
        Name = t.Name
      });
    }

    public static IList<CustomStringListItem> GetEnumTypesList()
    {
      // Value takes the second tuple element stored in the registry for each enum type.
      return
        ClassesByIdRegistry.IdByType
                           .Where(x => x.Key.IsEnum)
                           .Select(t => new CustomStringListItem { Value = t.Value.Item2, Name = t.Key.Name })
                           .ToList();
    }
  }
}
