namespace RALRENEX.BL.Setup
{
    using BRADEREX.GeneralSetup.BL;
    using RALRENEX.BL.Setup.Parties;
    using RALRENEX.BL.Setup.Transaction;

    /// <summary>
    /// Фин.линия детально
    /// </summary>
    public interface IFinLineDetail
    {
        /// <summary>
        /// Имя глобал лимита 
        /// </summary>
        string Global { get; set; }

        /// <summary>
        /// Сумма в валюте
        /// </summary>
        decimal Amount { get; set; }

        /// <summary>
        /// Валюта
        /// </summary>
        Currency Currency { get; set; }

        /// <summary>
        /// Сумма по курсу НБУ
        /// </summary>
        decimal MainCcyAmount { get; set; }

        /// <summary>
        /// Тип транзакции
        /// </summary>
        DITransactionType TrnType { get; set; }

        /// <summary>
        /// Компания
        /// </summary>
        Company2DI Company { get; set; }

        /// <summary>
        /// Контрагент
        /// </summary>
        PartyBase2DI Counterparty { get; set; }

        /// <summary>
        /// Котировальская площадка
        /// </summary>
        QuotationPlace QP { get; set; }

        /// <summary>
        /// Курс сделки в QP
        /// </summary>
        decimal AppliedRate { get; set; }

        /// <summary>
        /// Направление котировки (<see cref="QuotationRateDirection"/>)
        /// </summary>
        string RateDirection { get; set; }

        /// <summary>
        /// Спот курс в QP
        /// </summary>
        string SpotRate { get; set; }
    }
}
