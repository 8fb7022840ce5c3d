/*
 * Resolves a cell template by its code from every ICustomCellTemplate<TModel> registered in the
 * IoC container. The lookup is built once per model type under a lock and reused afterwards.
 */
using System.Collections.Generic;
using MiroLin.BL;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class CustomCellTemplatesFactory<TModel>
        where TModel : class
    {
        private static readonly object _lockObj = new object();
        private static volatile Dictionary<string, ICustomCellTemplate> _dict;

        public CustomCellTemplatesFactory()
        {
        }

        public ICustomCellTemplate Instance(string code)
        {
            if (_dict != null)
            {
                return _dict[code];
            }

            lock (_lockObj)
            {
                if (_dict != null)
                {
                    return _dict[code];
                }

                var dict = new Dictionary<string, ICustomCellTemplate>();
                foreach (var cell in IocContainer.GetAll<ICustomCellTemplate<TModel>>())
                {
                    // Add throws on a duplicate code, and an unknown code throws
                    // KeyNotFoundException on lookup.
                    dict.Add(cell.GetCode(), cell);
                }

                // Assigned only after filling, so unlocked readers never get a partly built
                // dictionary.
                _dict = dict;
            }

            return _dict[code];
        }
    }
}
