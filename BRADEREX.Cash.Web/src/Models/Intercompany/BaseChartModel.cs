/*
 * Holds a chart as lists of vertices and edges and turns a list of chart actions into a JSON array
 * for the page. Subclasses supply the actions by overriding GetActions. GetActionsJSON then writes
 * each action's fields by hand, and the data field is produced per request by calling that
 * action's GetData with the current controller context. VertexSource is kept out of Newtonsoft
 * serialization, while the other public properties are included.
 */
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    public class BaseChartModel
    {
        public BaseChartModel()
        {
            this.Vertices = new List<ChartVertex>();
            this.Edges = new List<ChartEdge>();
        }

        public List<ChartVertex> Vertices { get; set; }

        public List<ChartEdge> Edges { get; set; }

        [JsonIgnore]
        public PropertyPathInfo VertexSource { get; set; }

        public string EdgeDataTemplateId { get; set; }

        public bool RouterMode { get; set; }

        public string Route { get; set; }

        /// <summary>
        /// The base returns an empty list, which GetActionsJSON turns into "[]". It is called again
        /// on every GetActionsJSON call, so any overridden list is rebuilt each time.
        /// </summary>
        protected virtual List<ChartAction> GetActions()
        {
            return new List<ChartAction>();
        }

        /// <summary>
        /// readonly and handler are written through JSON.ToString. The data value is spliced in as
        /// the raw string from GetData, so it must already be valid JSON text.
        /// </summary>
        public string GetActionsJSON(ControllerContext context)
        {
            var str = PooledStringBuilder.Get(512).Append('[');
            foreach (var action in this.GetActions())
            {
                str.Append('{');
                str.Append("\"readonly\": ").Append(JSON.ToString(action.ReadOnly)).Append(", ");
                str.Append("\"type\": \"").Append(action.Type.ToStringEnum().ToLowerInvariant()).Append("\", ");
                str.Append("\"name\": \"").Append(action.Name).Append("\", ");
                str.Append("\"url\": \"").Append(action.Url).Append("\", ");
                str.Append("\"handler\": ").Append(JSON.ToString(action.Handler)).Append(", ");
                str.Append("\"data\": ").Append(action.GetData.Invoke(context)).Append(' ');
                str.Append("}, ");
            }
            // Each object ends with ", ", so the trailing comma and spaces are trimmed before the
            // bracket is closed. With two actions the result is "[{...}, {...}]". With none, only
            // "[" is left before trimming, which gives "[]".
            return PooledStringBuilder.GetStringAndRelease(str).TrimEnd(' ', ',') + ']';
        }
    }

    public enum ChartActionType
    {
        Link,
        API
    }

    public class ChartVertex
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Group { get; set; }

        public string GroupDescription { get; set; }
    }

    public class ChartEdge
    {
        public string Id { get; set; }

        public string From { get; set; }

        public string To { get; set; }

        public object Data { get; set; }
    }

    public class ChartAction
    {
        public bool ReadOnly { get; set; }

        public ChartActionType Type { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public string Handler { get; set; }

        /// <summary>
        /// With no function set, the default returns the literal text null, so the output gets
        /// "data": null.
        /// </summary>
        public Func<ControllerContext, string> GetData { get; set; } = _ => "null";
    }
}
