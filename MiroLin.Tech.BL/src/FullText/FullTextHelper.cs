using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.BL;
using NHibernate.Type;

namespace MiroLin.Tech.BL.FullText
{
    /// <summary>A screen (task) put in the full-text index: its task id ("area/controller/Index"), its captions and its controller.</summary>
    public class TaskFTIndexModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ControllerTypeName { get; set; }
    }

    /// <summary>A document the search found.</summary>
    public class FullTextResult
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ControllerTypeName { get; set; }
    }

    /// <summary>
    /// The full-text index of the application's screens and records, kept in memory: ReCreateIndex makes it again with the
    /// records of the searchable entities (those a FullTextFieldsContainer declares) read from the database, PopulateIndex adds
    /// the screens, Search finds the screens whose captions and the records whose fields hold every word of the query.
    /// </summary>
    public static class FullTextHelper
    {
        /// <summary>A record in the index: its entity, its id and the text of its fields.</summary>
        private class RecordFTIndexModel
        {
            public Type EntityType;
            public object Id;
            public string Text;
        }

        private static readonly object _sync = new object();
        private static List<TaskFTIndexModel> _tasks = new List<TaskFTIndexModel>();
        private static List<RecordFTIndexModel> _records = new List<RecordFTIndexModel>();

        /// <summary>The searchable entities: each entity type with its FullTextFieldsContainer classes.</summary>
        internal static readonly Lazy<ILookup<Type, Type>> SearchableTypes = new Lazy<ILookup<Type, Type>>(() =>
            Model.GetAssemblyTypesToInspectDef(t => !t.IsAbstract && t.BaseType?.IsGenericType == true && t.BaseType.GetGenericTypeDefinition() == typeof(FullTextFieldsContainer<>))
                .ToLookup(t => t.BaseType.GetGenericArguments()[0]));

        public static void ReCreateIndex()
        {
            var records = ReadRecords();
            lock (_sync)
            {
                _tasks = new List<TaskFTIndexModel>();
                _records = records;
            }
        }

        /// <summary>The records of each searchable mapped entity, with the text of their own string fields (the containers' default fields).</summary>
        private static List<RecordFTIndexModel> ReadRecords()
        {
            var session = IocContainer.Get<ISessionHelper>();
            var records = new List<RecordFTIndexModel>();
            foreach (var type in SearchableTypes.Value.Select(g => g.Key))
            {
                var metadata = session.SessionFactory.GetClassMetadata(type);
                var fields = metadata?.PropertyNames.Where((_, i) => metadata.PropertyTypes[i] is AbstractStringType).ToList();
                if (fields == null || fields.Count == 0)
                    continue;
                var hql = "select e.id, " + string.Join(", ", fields.Select(f => "e." + f)) + " from " + metadata.EntityName + " e";
                foreach (object[] row in session.CreateQuery(hql).List())
                    records.Add(new RecordFTIndexModel { EntityType = type, Id = row[0], Text = string.Join(" ", row.Skip(1).Where(v => v != null)) });
            }
            return records;
        }

        public static void PopulateIndex(IEnumerable<TaskFTIndexModel> tasks)
        {
            if (tasks == null) throw new ArgumentNullException(nameof(tasks));
            lock (_sync)
                _tasks.AddRange(tasks);
        }

        /// <summary>At most maxResults screens, by caption, then records whose card the user may open, matching every word of the query
        /// (case does not matter); none for an empty query.</summary>
        public static IEnumerable<FullTextResult> Search(string query, int maxResults)
        {
            var words = (query ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return Enumerable.Empty<FullTextResult>();
            var compare = CultureInfo.InvariantCulture.CompareInfo;
            bool Matches(string text) => text != null && words.All(w => compare.IndexOf(text, w, CompareOptions.IgnoreCase) >= 0);
            List<TaskFTIndexModel> tasks;
            List<RecordFTIndexModel> records;
            lock (_sync)
            {
                tasks = _tasks.ToList();
                records = _records;
            }
            var links = IocContainer.Get<IEntityLinksHelper>();
            return tasks
                .Where(t => Matches(t.Name))
                .OrderBy(t => t.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(t => new FullTextResult { Id = t.Id, Name = t.Name, ControllerTypeName = t.ControllerTypeName })
                .Concat(records.Where(r => Matches(r.Text))
                    .Select(r => new { Record = r, Link = links.GetDetailLink(r.EntityType) })
                    .Where(r => !string.IsNullOrEmpty(r.Link))
                    .Select(r => new FullTextResult { Id = r.Link + r.Record.Id, Name = r.Record.EntityType.GetEntityCaption() + ": " + r.Record.Text }))
                .Take(maxResults)
                .ToList();
        }
    }
}
