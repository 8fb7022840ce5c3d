using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MiroLin.BL;

namespace MiroLin.Web.Automapper
{
    /// <summary>
    /// Методы расширения для автомаппера.
    /// </summary>
    public static class MapperExtensions
    {
        /// <summary>
        /// Маппинг сабколлекции псевдо связки, которая несет в себе информацию о владельце этой связки.
        /// </summary>
        /// <param name="mapper">Маппер.</param>
        /// <param name="from">Набор, из которого делаем маппинг.</param>
        /// <param name="to">Набор, в который делаем маппинг.</param>
        /// <typeparam name="TCmpPseudo">Тип псевдо связки.</typeparam>
        /// <typeparam name="TId">Тип иднетификатора псевдо связки.</typeparam>
        /// <typeparam name="TOwner">Тип владельца псевдо связки.</typeparam>
        public static void MapCmpPseudoOwned<TCmpPseudo, TId, TOwner>(this IMapper mapper, ISet<TCmpPseudo> from, ISet<TCmpPseudo> to)
            where TCmpPseudo : CmpPsevdoOwned<TId, TOwner>, IEntity<TId> where TId : IEquatable<TId>
        {
            var needAdd = new List<TCmpPseudo>();
            var toUpdate = new List<TId>();
            IRepository<TCmpPseudo, TId> repo = IocContainer.Get<IRepository<TCmpPseudo, TId>>();

            foreach (var item in from)
            {
                // Entries are paired by Id, and each target is found with a linear scan, so the
                // cost grows with the size of both sets.
                var target = to.FirstOrDefault(x => x.Id.Equals(item.Id));
                // A missing match, or a match whose Id is still the default value, is treated as
                // new and gets a fresh template from the repository.
                if (target?.Id.Equals(default(TId)) ?? true)
                {
                    target = repo.CreateNewTemplate();
                    needAdd.Add(target);
                }
                else
                {
                    // The source Id is recorded so the removal pass below keeps the target entry
                    // that was matched.
                    toUpdate.Add(item.Id);
                }

                mapper.Map(item, target);
            }

            // The filter is copied to a list first because removing from the set while enumerating
            // it would invalidate the enumeration.
            foreach (var x in to.Where(x => !toUpdate.Contains(x.Id)).ToList())
            {
                to.Remove(x);
            }

            // New items are added only after the removal pass; their Id is not in toUpdate, so
            // adding them earlier would get them removed at once.
            foreach (var item in needAdd)
            {
                to.Add(item);
            }
        }
    }
}
