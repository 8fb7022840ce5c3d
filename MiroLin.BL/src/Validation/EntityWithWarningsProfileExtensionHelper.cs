/*
 * Extension that makes a mapping leave HasWarnings and XEyeState on the destination untouched.
 */
using AutoMapper;
using System.Linq.Expressions;
using MiroLin.BL.XEye;

namespace MiroLin.BL.Validation
{
	public static class EntityWithWarningsProfileExtensionHelper
	{
		/// <summary>
		/// It returns nothing, so it cannot be chained with further ForMember calls.
		/// </summary>
		public static void MapBusinessEntity<TSource, TDestination>(this IMappingExpression<TSource, TDestination> mapping) where TDestination : IEntityWithWarnAndXEye
		{
			mapping
				.ForMember(e => e.HasWarnings, opt => opt.Ignore())
				.ForMember(e => e.XEyeState, opt => opt.Ignore());
		}
	}
}
