using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.BalanceEngine
{
    /// <summary>
    /// Виды записей в таблицу агрегированных остатков <see cref="BalanceBook"/>.
    /// </summary>
    public enum BalRecordType : byte
    {
        /// <summary>
        /// Начальный остаток 
        /// </summary>
        [Display(Name = "BalRecordType_Initial", ResourceType = typeof(SR))]
        Initial = 1,

        /// <summary>
        /// Корректировка 
        /// </summary>
        [Display(Name = "BalRecordType_Correction", ResourceType = typeof(SR))]
        Correction = 2

    }
}
