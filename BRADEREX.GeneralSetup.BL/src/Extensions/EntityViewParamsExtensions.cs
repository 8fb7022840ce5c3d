using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.GeneralSetup.BL.Extensions
{
	public static class EntityViewParamsExtensions
	{
		/// <summary>
		/// Cоздание конфигурации для поля, отображающего денежную сумму с правым выравниванием и указанием кода валюты отображения.
		/// Использует формат в JSON: [Сумма, Дебет/Кредит, Код валюты отображения, Количество знаков после запятой].
		/// </summary>
		/// <returns>Конфигурация поля</returns>
		/// <param name="amountPropertyExpression">Выражение для свойства, в котором хранится сумма</param>
		/// <param name="isDebitPropertyExpression">Выражение для свойства, в котором хранится сторона проводки (дебет/кредит)</param>
		/// <param name="currencyPropertyExpression">Выражение для свойства, в котором хранится валюта</param>
		/// <param name="propertyName">Свойство, по которому возможна сортировка и фильтрация</param>
		/// <param name="caption">Заголовок столбца</param>
		/// <param name="aggregate">Агрегатная функция</param>
		/// <param name="isRow">Включение строки в отчет</param>
		/// <param name="isFrozen">Фиксация левого края</param>
		/// <param name="directionConverter">сервис конвертации направления дебет в кредит и наоборот</param>
		/// <param name="useAmountSign">если true, то определяет сторону по знаку суммы</param>
		public static CalculatedColumnConfig<TEntity, TId, object> GetAmountFormattedColumnConfig<TEntity, TId>(
			Expression<Func<TEntity, object>> amountPropertyExpression,
			Expression<Func<TEntity, bool>> isDebitPropertyExpression,
			Expression<Func<TEntity, Currency>> currencyPropertyExpression, string propertyName, string caption, IDirectionConverter directionConverter,
			int aggregate = 0, bool isRow = false, bool isFrozen = false,
			bool useAmountSign = false)
			where TEntity: Entity<TId>
			where TId: IEquatable<TId>
		{
			if (currencyPropertyExpression == null)
			{
				throw new ArgumentNullException(nameof(currencyPropertyExpression));
			}

			if (isDebitPropertyExpression == null)
			{
				throw new ArgumentNullException(nameof(isDebitPropertyExpression));
			}

			// The currency ISO and decimals lambdas reuse this parameter so all four column
			// expressions bind the same entity argument.
			var param = currencyPropertyExpression.Parameters[0];
			var currencyIsoLambda = Expression.Lambda<Func<TEntity, string>>(
				Expression.Property(currencyPropertyExpression.Body, "Id"), param);
			var currencyDecimalsNumberLambda = Expression.Lambda<Func<TEntity, byte>>(
				Expression.Property(currencyPropertyExpression.Body, "DecimalsNumber"), param);

			// Order fixes the p[] indices read below: 0 amount, 1 isDebit, 2 currency ISO, 3
			// decimals number.
			var propExps = new[] { amountPropertyExpression, CastToUntyped(isDebitPropertyExpression), CastToUntyped(currencyIsoLambda), CastToUntyped(currencyDecimalsNumberLambda) };
			// Converters line up with propExps by index; only the debit/credit column gets one,
			// turning a typed symbol back into a direction value for filtering.
			var resultConverters = new Func<string, string>[]
			{
				null,
				debetCredit =>
				{
					directionConverter.TryConvertSymbolToDirection(nameof(MiroLin.BL.Direction.IDirection.IsDebit), ref debetCredit);
					return debetCredit;
				}
			};
			// Without the amount sign, columns 1 and 2 are excluded from the listed indices; with
			// it, the side comes from the sign alone.
			var ignoreAmount = useAmountSign ? null : new[] { 1, 2 };

			return new CalculatedColumnConfig<TEntity, TId, object>(
				MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters.GetNewCalcColumn<TEntity, TId>(propExps,
					(p, _) =>
					{
						// With useAmountSign the amount is shown unsigned and its sign decides the
						// side, e.g. -150 shows as 150 debit.
						var amount = (useAmountSign && p[0] != null) ? (decimal?)Math.Abs((decimal)p[0]) : p[0] as decimal?;
						// A zero amount counts as credit, because only a negative value is debit.
						var isDebit = (useAmountSign && p[0] != null) ? (decimal)p[0] < 0 : (bool)p[1];
						var currencyIso = p[2] as string;
						var currencyDecNumb = p[3] as byte?;
						return directionConverter.GetFormattedAmountWithDirectionSymbolJSON(amount, isDebit, currencyIso, currencyDecNumb);
					},
					propertyName, caption, " ", ignoreAmount, aggregate: aggregate, resultConverters: resultConverters, isForReport: isRow, isFrozen: isFrozen),
				CustomCalcColumnViewType.AmountFormatted);
		}

		/// <summary>
		/// В зависимости от isDebit берется значение amount со знаком или нет
		/// </summary>
		public static decimal AmountAccordingToDirection(decimal amount, bool isDebit)
		{
			// Debit amounts are negated, e.g. 100 debit gives -100 and 100 credit stays 100.
			var multiplySign = isDebit ? -1 : 1;
			return amount * multiplySign;
		}

		/// <summary>
		/// Boxes a typed body to object so bool and byte lambdas can share one array with the
		/// amount expression.
		/// </summary>
		private static Expression<Func<TEntity, object>> CastToUntyped<TEntity, TFromType>(Expression<Func<TEntity, TFromType>> oriExpression)
		{
			return Expression.Lambda<Func<TEntity, object>>(Expression.Convert(oriExpression.Body, typeof(object)), oriExpression.Parameters);
		}
	}
}
