namespace ALRIMEX.Web.Main.Models
{
    /// <summary>
    /// Элемент результата пакетной операции
    /// </summary>
    public class XEyeBatchResultItem
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Код
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Сообщение
        /// </summary>
        public string Message { get; set; }
    }
}
