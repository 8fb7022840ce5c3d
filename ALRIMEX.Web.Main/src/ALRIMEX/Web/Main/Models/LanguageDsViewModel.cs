namespace ALRIMEX.Web.Main.Models
{
    /// <summary> 
    /// Модель для доменного справочника Language 
    /// </summary>
    public class LanguageDsViewModel
    {
        /// <summary> 
        /// Идентификатор
        /// </summary>
        public string Id { get; set; }

        /// <summary> 
        /// Удобочитаемый идентификатор (ссылка в кавычках)
        /// </summary>
        public string Url { get; set; }
        
        /// <summary> 
        /// Name that specifies language
        /// </summary>
        public string Name { get; set; }

        /// <summary> 
        /// Display name
        /// </summary>
        public string DisplayName { get; set; }
    }
}
