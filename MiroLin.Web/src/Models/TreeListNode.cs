/*
 * Tree nodes that describe property paths and are serialized to JSON for a front-end tree list.
 * BaseTreeListNode holds the path Id, names, hints and relation metadata. It computes its type
 * label, icon class and available formats from helpers each time they are read. TreeListNode adds
 * tree state flags and a Parent link that is kept out of the JSON; only the parent's Id is sent,
 * as parentId.
 */
using AutoMapper;
using MiroLin.BL.Attributes;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web;

namespace MiroLin.Web.Models
{
    [DebuggerDisplay("{Id}")]
    public class TreeListNode : BaseTreeListNode
    {
        [JsonProperty("parentId")]
        public string ParentId
        {
            // Null for a root node, because it has no Parent.
            get { return this.Parent?.Id; }
        }

        [JsonProperty("expanded")]
        public bool Expanded { get; set; }

        [JsonProperty("hasChildren")]
        public bool HasChildren { get; set; }

        [JsonProperty("required")]
        public bool Required { get; set; }

        [JsonProperty("isOptionalForLookup")]
        public bool IsOptionalForLookup { get; set; }

        // хотя это ViewModel, но тебуется для PropertyPathProvider на фронтэнде
        [JsonIgnore]
        public TreeListNode Parent { get; set; }
    }

    /// <summary>
    /// PropertyType is computed on read from Type, Id and SubEntityType, so these should be set
    /// before the node is serialized.
    /// </summary>
    public class BaseTreeListNode
    {
        // полный PropertyPath
        [JsonProperty("id")]
        public string Id { get; set; }

        // локализованное type user-friendly свойства
        [JsonProperty("propertyType")]
        public string PropertyType { get { return Type.GetLocalizedTypeForPropertyTree(Id, SubEntityType); } }
        
        [JsonProperty("propertyName")]
        public string PropertyName { get; set; }

        [JsonProperty("fullname")]
        public string FullName { get; set; }

        [JsonProperty("nonhieroglyphname")]
        public string NonHieroglyphName { get; set; }

        /// <summary>
        /// Derived from RelationType on every read, so changing RelationType changes the icon sent
        /// to the client.
        /// </summary>
        [JsonProperty("iconClass")]
        public string IconClass {  get { return ViewHelper.GetRelationIconByType(RelationType, false); } }

        [JsonProperty("isFromDetail")]
        public bool IsFromDetail { get; set; }

        // форматы для поля-структуры, получаем из настроек entity
        // Для того, чтобы не словить ошибку, пока ограничиваемся только Наборами значений (relationType 8)
        [JsonProperty("formats")]
        public string[] Formats
        {
            get
            {
                // Formats are looked up only for plain properties that do not come from a detail
                // and whose Id contains no "dummy" marker; all other nodes send null.
                if(this.RelationType != EntityTreeItemRelationType.Property || IsFromDetail || this.Id.Contains("dummy"))
                {
                    return null;
                }
                // A new array is built from the helper on each read of this property.
                return StructExportMetadataHelper.GetAvailableFormatsForProperty(this.Id).ToArray();
            }
        }

        [JsonProperty("sqlType")]
        public string SqlTypeName { get; set; }

        [JsonProperty("hint")]
        public string Hint { get; set; }

        [JsonProperty("hintDetailed")]
        public string HintDetailed { get; set; }

        // относится к EntityTreeItem
        [JsonIgnore]
        public EntityTreeItemRelationType RelationType { get; set; }

        // тип свойства
        [JsonIgnore]
        public Type Type { get; set; }

        // то же самое, Type
        [JsonIgnore]
        public Type EntityType { get; set; }

        [JsonIgnore]
        public Type SubEntityType { get; set; }

        /// <summary>
        /// для отправки информации о последней цепочке в дерево из метода получения инфо об этом PropertyPath
        /// </summary>
        [JsonProperty("additionalData")]
        public Dictionary<string, object> AdditionalData { get; set; } = new Dictionary<string, object>();
    }
}
