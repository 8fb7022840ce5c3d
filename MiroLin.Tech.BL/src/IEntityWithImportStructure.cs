using MiroLin.Tech.BL.ExportImport;

namespace MiroLin.Tech.BL
{
    /// <summary> Интерфейс для записей, которые можно выгрузить </summary>
    public interface IEntityWithImportStructure
    {
        /// <summary>
        /// Структура, которая хранит ключ, выгрузку и загрузку данных для данного запроса
        /// </summary>
        Structure ImportStructure { get; set; }
    }
}
