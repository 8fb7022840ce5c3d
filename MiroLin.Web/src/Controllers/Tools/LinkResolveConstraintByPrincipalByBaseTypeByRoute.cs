/*
 * Picks one controller handler from the container's candidates for a link. With several
 * candidates, each one whose implementation inherits the configured base type is scored, gaining
 * points for a matching area, a matching controller name and the PrincipalEntityController
 * attribute. The highest score wins, with ties going to the first candidate, and when every score
 * is zero the first candidate is returned. Equals and GetHashCode cover all four constructor
 * values, so two constraints built from the same values compare equal.
 */
using System;
using MiroLin.BL;
using Castle.MicroKernel;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tools;

namespace MiroLin.Web.Controllers.Tools
{
	/// <summary>
	/// Извлекает котроллер по базовому типу сущности и области, а также по рутам. Зарезолвленный контроллер тот, чей имя компонента лучше всего совпало с областью и контроллером.
	/// Если все контроллеры не зерезолвлены - возвращает первый(без учета приоритетов в контейнере)
	/// </summary>
	public class LinkResolveConstraintByPrincipalByBaseTypeByRoute : ILinkResolveConstraint
	{
		/// <summary>
		/// Конструктор класса <see cref="LinkResolveConstraintByPrincipalByBaseTypeByRoute"/>.
		/// </summary>
		/// <param name="entityName">Имя сущности</param>
		/// <param name="baseType">Базовый тип</param>
		/// <param name="area">Область</param>
		/// <param name="controller">Контроллер</param>
		public LinkResolveConstraintByPrincipalByBaseTypeByRoute(string entityName, Type baseType, string area, string controller)
		{
		    _baseType = baseType ?? throw new ArgumentNullException("baseType");
		    // Interfaces are rejected because matching walks BaseType chains, and those chains
		    // never reach an interface.
		    if (baseType.IsInterface)
		    {
		        throw new ArgumentException("Interfaces is not supported");
		    }
		    _entityName = entityName ?? throw new ArgumentNullException("entityName");
		    _area = area ?? throw new ArgumentNullException("area");
		    _controller = controller ?? throw new ArgumentNullException("controller");
		}

		/// <summary>
		/// Метод Resolve.
		/// </summary>
		/// <param name="candidates">Кандидаты</param>
		/// <returns>IHandler</returns>
		public IHandler Resolve(IReadOnlyCollection<IHandler> candidates)
		{
		    if (candidates == null)
		    {
		        throw new ArgumentNullException("candidates");
		    }

		    // Zero candidates give null, and a single candidate is returned without any base-type
		    // check.
		    switch (candidates.Count)
		    {
		        case 0:
		            return null;
		        case 1:
		            return candidates.First();
		        default:
		            return GetBestHandler(candidates);
		    }
		}

        private IHandler GetBestHandler(IReadOnlyCollection<IHandler> candidates)
        {
            // Comparison uses open generic definitions, so a closed generic base type matches
            // implementations derived from any closing of the same definition.
            Type targetType = _baseType.IsGenericType ? _baseType.GetGenericTypeDefinition() : _baseType;

            List<int> scores = new List<int>(candidates.Count);

            foreach (var handler in candidates)
            {

                Type h = handler.ComponentModel.Implementation;
                bool correct = false;
                // Walks the implementation's base chain up to object; after replacing h with its
                // generic definition, the walk continues from that definition's base type.
                for (; h != null && h != typeof(object); h = h.BaseType)
                {
                    if (h.IsGenericType)
                        h = h.GetGenericTypeDefinition();

                    if (h == targetType)
                    {
                        correct = true;
                        break;
                    }
                }
                if (!correct)
                {
                    // The zero keeps scores aligned by position with candidates, which the final
                    // IndexOf and ElementAt rely on.
                    scores.Add(0);
                    continue;
                }
                int score = 0;
                UrlPathInfo urlPathInfo = new UrlPathInfo(handler.ComponentModel.Name, true);
                // The constructor values are lower-cased, but the comparison itself is
                // case-sensitive, so the parsed area and controller must match in lower case.
                if (string.Equals(urlPathInfo.Area, _area.ToLowerInvariant(), StringComparison.InvariantCulture))
                {
                    score = score + 1;
                }
                if (string.Equals(urlPathInfo.Controller, _controller.ToLowerInvariant(), StringComparison.InvariantCulture))
                {
                    score = score + 2;
                }
                // The weights 1, 2 and 4 make each combination distinct: for example, controller
                // plus attribute scores 6, and the attribute alone at 4 beats area plus controller
                // at 3.
                if (handler.ComponentModel.Implementation.HasAttribute<PrincipalEntityControllerAttribute>())
                {
                    score = score + 4;
                }
                scores.Add(score);
            }

            int maxScore = scores.Max();

            // Scores are never negative, so this branch runs only when every candidate scored
            // zero, either because of a wrong base type or because nothing matched.
            if (maxScore <= 0)
            {
                return candidates.FirstOrDefault();
            }

            // IndexOf finds the first maximum, so a tie goes to the earliest candidate in
            // collection order.
            int index = scores.IndexOf(maxScore);
            return candidates.ElementAt(index);
        }

		/// <summary>
		/// Возвращает хеш текущего экземпляра.
		/// </summary>
		/// <returns>Хеш</returns>
		public override int GetHashCode()
		{
		    // Combines the same four fields that Equals compares, seeded with 17*23 and multiplied
		    // by 23 at each step.
		    return ((((unchecked(17*23) + _entityName.GetHashCode())
		        *23 + _baseType.GetHashCode())
		        *23 + _area.GetHashCode())
		        *23 + _controller.GetHashCode());
		}

		/// <summary>
		/// Является ли заданный объект равным текущему.
		/// </summary>
		/// <param name="obj">Заданный объект</param>
		/// <returns>true - если является</returns>
		public override bool Equals(object obj)
		{
		    // Names compare with ==, which is case-sensitive, so constraints that differ only in
		    // letter case are unequal.
		    var other = obj as LinkResolveConstraintByPrincipalByBaseTypeByRoute;
		    return
		        other != null
		            && _entityName == other._entityName
		        && _baseType == other._baseType
		        && _area == other._area
		        && _controller == other._controller;
		}

	    #region Поля

		private readonly string _entityName;
		private readonly Type _baseType;
		private readonly string _area;
		private readonly string _controller;

		#endregion
	}
}
