/*
 * Parses a path of the form area/controller/action#EntityName into its parts. The path is scanned
 * twice by GetPathParts: once lowercased to get the route segments, and once in its original case
 * to capture the entity name after '#'. From one to three segments are accepted, and a missing
 * controller is an error.
 */
using System;
using System.Collections.Generic;

namespace MiroLin.Tools
{
    public class UrlPathInfo
    {
        public const char REQUEST_PATH_DELIMETER_C = '/';
        public const string REQUEST_PATH_DELIMETER_S = "/";

        public string Area { get; }
        public string Controller { get; }
        public string Action { get; }
        /// <summary>
        /// Resolved on each read with Type.GetType, which yields null when the name does not
        /// resolve.
        /// </summary>
        public Type EntityType => Type.GetType(EntityFullName);
        public string EntityFullName { get; }

        /// <summary>
        /// The whole path is lowercased first, so Area, Controller and Action are always
        /// lowercase; EntityFullName keeps its original case.
        /// </summary>
        public UrlPathInfo(string path, bool mustHaveEntity = true)
        {
            if (path == null)
                throw new ArgumentNullException(nameof(path));
            var originalPath = path;
            path = path.ToLowerInvariant();

            // Example: "Sales/Order/Edit#My.Ns.Order" gives segments ["sales","order","edit"] from
            // the lowercased pass and entity "My.Ns.Order" from the original-case pass.
            var pathParts = GetPathParts(path, out _);
            GetPathParts(originalPath, out var entityName);
            // Only an empty string yields no segments; any other input gives at least one,
            // possibly an empty one.
            if (pathParts.Count == 0)
                throw new ArgumentException("Empty path", nameof(path));

            if (!string.IsNullOrEmpty(entityName))
                EntityFullName = entityName;
            else if (mustHaveEntity)
                throw new InvalidOperationException("Failed to retrieve entity name.");

            // A leading slash breaks the mapping. "/a/b" splits to ["", "a", "b"], so no branch
            // matches, Controller stays null and the check below throws. Four or more segments
            // throw the same way.
            if (pathParts.Count == 3 && pathParts[0].Length > 0)
            {
                Area = pathParts[0];
                Controller = pathParts[1];
                Action = pathParts[2];
            }
            else if (pathParts.Count == 2 && pathParts[0].Length > 0)
            {
                Area = pathParts[0];
                Controller = pathParts[1];
            }
            else if (pathParts.Count == 1)
            {
                // A bare segment such as "order#X" is a controller with an empty area.
                Controller = pathParts[0];
                Area = "";
            }

            // This also catches empty segments. "a//b" gives a controller of "", and "#X" gives a
            // single empty segment.
            if (string.IsNullOrEmpty(Controller))
                throw new InvalidOperationException("Failed to retrieve controller.");
        }

        private static List<string> GetPathParts(string path, out string entityName)
        {
            entityName = null;
            var pathParts = new List<string>();

            int lastIndex = 0;
            for (var i = 0; i < path.Length; i++)
            {
                char c = path[i];

                bool isSeparatorChar = c == REQUEST_PATH_DELIMETER_C;
                bool isStartOfEntityNameChar = c == '#';
                // The last character ends a segment only when it is not itself a separator. A
                // trailing slash, as in "a/b/", therefore adds no empty final segment.
                bool isLastChar = !isStartOfEntityNameChar && !isSeparatorChar && (i == path.Length - 1);

                if (isSeparatorChar || isStartOfEntityNameChar || isLastChar)
                {
                    // For the last character the length is one longer, so that character is
                    // included. In "ab", i=1 gives Substring(0, 2).
                    pathParts.Add(path.Substring(lastIndex, i - lastIndex + (isLastChar ? 1 : 0)));
                    if (isStartOfEntityNameChar)
                    {
                        // Everything after the first '#' is the entity name, including any later
                        // '/' or '#'. "a#" gives an empty name, which the constructor treats as
                        // missing.
                        entityName = path.Substring(i + 1, path.Length - i - 1);
                        break;
                    }

                    lastIndex = i + 1; // after separator
                }
            }

            return pathParts;
        }
    }
}
