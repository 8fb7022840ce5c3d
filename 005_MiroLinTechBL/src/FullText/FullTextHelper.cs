using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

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
    /// The full-text index of the application's screens, kept in memory: ReCreateIndex empties it, PopulateIndex adds the
    /// screens, Search finds those whose captions hold every word of the query.
    /// </summary>
    public static class FullTextHelper
    {
        private static readonly object _sync = new object();
        private static List<TaskFTIndexModel> _tasks = new List<TaskFTIndexModel>();

        public static void ReCreateIndex()
        {
            lock (_sync)
                _tasks = new List<TaskFTIndexModel>();
        }

        public static void PopulateIndex(IEnumerable<TaskFTIndexModel> tasks)
        {
            if (tasks == null) throw new ArgumentNullException(nameof(tasks));
            lock (_sync)
                _tasks.AddRange(tasks);
        }

        /// <summary>At most maxResults screens matching every word of the query (case does not matter), by caption; none for an empty query.</summary>
        public static IEnumerable<FullTextResult> Search(string query, int maxResults)
        {
            var words = (query ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return Enumerable.Empty<FullTextResult>();
            var compare = CultureInfo.InvariantCulture.CompareInfo;
            List<TaskFTIndexModel> tasks;
            lock (_sync)
                tasks = _tasks.ToList();
            return tasks
                .Where(t => t.Name != null && words.All(w => compare.IndexOf(t.Name, w, CompareOptions.IgnoreCase) >= 0))
                .OrderBy(t => t.Name, StringComparer.CurrentCultureIgnoreCase)
                .Take(maxResults)
                .Select(t => new FullTextResult { Id = t.Id, Name = t.Name, ControllerTypeName = t.ControllerTypeName })
                .ToList();
        }
    }
}
