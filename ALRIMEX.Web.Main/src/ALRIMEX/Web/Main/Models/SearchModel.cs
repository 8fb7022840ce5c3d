using MiroLin.Tech.BL.FullText;
using System.Collections.Generic;
using System.Linq;

namespace ALRIMEX.Web.Main.Models
{
    /// <summary> 
    /// Модель полнотекстового поиска
    /// </summary>
    public class SearchModel
    {

        /// <summary> 
        /// Конструктор </summary> 
        /// <param name="query">поисковый запрос</param>
        public SearchModel(string query)
        {
            // Documents stays null until Init is called.
            Query = query;
        }

        /// <summary> 
        /// Инициализация 
        /// </summary>
        /// <param name="urlPrefix">префикс для ссылок</param>
        public void Init(string urlPrefix)
        {
            // At most 20 results are fetched, and ToList runs the search once here instead of each
            // time the view enumerates.
            var searchQuery = FullTextHelper.Search(Query, 20);
            Documents = searchQuery.ToList();

            UrlPrefix = urlPrefix;
        }

        /// <summary> 
        /// Префикс для ссылок
        /// </summary>
        public string UrlPrefix { get; set; }

        /// <summary> 
        /// Поисковый запрос
        /// </summary> 
        public string Query { get; private set; }

        /// <summary> 
        /// Список документов ответа
        /// </summary> 
        public List<FullTextResult> Documents { get; private set; }
    }
}
