/*
 * Builds the rows for batch-editing currency rates of one quotation place on one date. It loads
 * the stored rates for that place and date and maps them to batch-edit view models. It then adds
 * blank placeholder rows for currency pairs that have no stored rate yet. The pairs come from the
 * place's from and to currency lists: every from/to combination when the place has no main
 * currency, otherwise each currency paired with the main currency. The constructor runs GetData
 * once and keeps the result, while GetColumnClientTemplate hands column template requests to a
 * shared grid helper.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BRADEREX.GeneralSetup.Web.Models.CurrencyRate;
using AutoMapper;

namespace BRADEREX.GeneralSetup.Web.Models.CurrencyRate.BatchEdit
{
    using CurrencyRate = BRADEREX.GeneralSetup.BL.CurrencyRate;

    public class CurrencyRateBatchEditGridModel
    {
        public IEnumerable<CurrencyRateBatchEditVM> CurrencyRates { get; private set; }

        /// <summary>
        /// The helper is only created on the first template request, so building the grid model
        /// alone never constructs it.
        /// </summary>
        protected Lazy<BaseGridModelHelper> Helper = new Lazy<BaseGridModelHelper>(() => new BaseGridModelHelper());


        public CurrencyRateBatchEditGridModel(int quotationPlaceId, DateTime date)
        {
            CurrencyRates = GetData(quotationPlaceId, date);
        }

        public string GetColumnClientTemplate(string name, Type type)
        {
            return Helper.Value.GetValueClientTemplateStr(name: name, type: type, entity: typeof(CurrencyRateBatchEditVM),
                                                                                 propertyName: name,
                                                                                 modifier: ViewColumnModifier.None,
                                                                                 showMode: GridShowMode.Grid);
        }

        /// <summary>
        /// Возвращает данные все пары валют для указанного котировочного места и даты. Если для пары валют отсутствует курс, то вернуть новый экземпляр
        /// с пустыми оставшимися свойствами
        /// </summary>
        public static IEnumerable<CurrencyRateBatchEditVM> GetData(int quotationPlaceId, DateTime date)
        {
            // The query runs later, when the mapper enumerates it on the next step.
            var rates = IocContainer.Get<IRepository<CurrencyRate, int>>().Queryable.Where(e => e.RateDate == date && e.QuotationPlace.Id == quotationPlaceId);

            var quotationPlace = IocContainer.Get<IRepository<BL.QuotationPlace, int>>().Get(quotationPlaceId, EagerLoadingMode.CascadeDetails);

            // The comparer passed here decides which rows count as the same pair, so the UnionWith
            // calls below add a generated row only when no equal row is already in the set.
            var list = new HashSet<CurrencyRateBatchEditVM>(ViewModelHelper.Mapper.Map<IEnumerable<CurrencyRateBatchEditVM>>(rates), new CurrencyFromToEqualityComparer());

            // Placeholder ids start at -1 and count down, giving each generated row its own
            // negative id.
            int id = -1;

            Func<BL.Currency, BL.Currency, CurrencyRateBatchEditVM> create = (BL.Currency currFrom, BL.Currency currTo) =>
            {
                // The closure decrements the captured id, so the first placeholder gets -1 and the
                // next -2. A row that UnionWith rejects as a duplicate still uses up an id,
                // because it is created before the set checks it.
                return new CurrencyRateBatchEditVM() { Id = id--, QuotationPlace = quotationPlace, CurrFrom = currFrom, CurrTo = currTo, RateDate = date };
            };

            // With no main currency, every from/to combination is a candidate. For example, 2 from
            // and 3 to currencies give 6 pairs, and generation is skipped when 6 or more rows were
            // already loaded.
            if (quotationPlace.MainCurrency == null)
            {
                if (list.Count < (quotationPlace.CurrenciesFrom.Count * quotationPlace.CurrenciesTo.Count))
                {
                    list.UnionWith(from currFrom in quotationPlace.CurrenciesFrom
                                   from currTo in quotationPlace.CurrenciesTo
                                   select create(currFrom, currTo));
                }
            }
            else
                if (quotationPlace.CurrenciesFrom.Count > 0 && quotationPlace.CurrenciesTo.Count > 0)
                {
                    // With a main currency, the candidates are from→main plus main→to. For
                    // example, 2 and 3 currencies give 5 pairs, and nothing is generated when the
                    // loaded rows already reach that count.
                    if (list.Count < (quotationPlace.CurrenciesFrom.Count + quotationPlace.CurrenciesTo.Count))
                    {
                        var listCurrFrom = quotationPlace.CurrenciesFrom.Select(e => create(e, quotationPlace.MainCurrency));
                        var listCurrTo = quotationPlace.CurrenciesTo.Select(e => create(quotationPlace.MainCurrency, e));
                        // Enumerable.Union here uses the view models' default equality, so the
                        // pair comparer only applies in UnionWith.
                        list.UnionWith(listCurrFrom.Union(listCurrTo));
                    }
                }
                else if (quotationPlace.CurrenciesFrom.Count > 0)
                {
                    if (list.Count < quotationPlace.CurrenciesFrom.Count)
                    {
                        list.UnionWith(from e in quotationPlace.CurrenciesFrom
                                       select create(e, quotationPlace.MainCurrency));
                    }
                }
                else if (list.Count < quotationPlace.CurrenciesTo.Count)
                {
                    list.UnionWith(from e in quotationPlace.CurrenciesTo
                                   select create(quotationPlace.MainCurrency, e));
                }

            return list;
        }
    }
}
