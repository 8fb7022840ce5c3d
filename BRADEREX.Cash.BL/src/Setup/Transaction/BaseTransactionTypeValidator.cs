using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
    /// <summary>
    /// Базовый класс для валидации вида транзакции
    /// </summary>
    public class BaseTransactionTypeValidator<TTrType> : ValidationDefEx<TTrType>
        where TTrType: BaseTransactionType
    {
        /// <summary>
        /// Базовый конструктор
        /// </summary>
        public BaseTransactionTypeValidator()
        {
            // Code must be unique across rows of the same transaction type, and it may be neither
            // null nor empty.
            DefineUniqueIndex(x => x.Code);

            Define(x => x.Code)
                .NotNullableAndNotEmpty();
        }
    }
}
