using System;
using System.Linq.Expressions;

namespace MiroLin.BL
{
  /// <summary>
  /// Профиль для выражения правил сопоставления между классами {FilterParameter; FilterParameter}.
  /// </summary>
  public class FilterParameterAutoMapperProfile : global::AutoMapper.Profile
  {
    /// <summary>
    /// Создает экземпляр профиля AutoMapper между классами {Source; Destination}.
    /// </summary>
    public FilterParameterAutoMapperProfile()
    {
      // The copy is created through the constructor that takes a PropertyPathInfo, fed with the
      // source's PropertyPathInfo getter. AutoMapper then maps the remaining members onto that
      // instance.
      var m = CreateMap<FilterParameter, FilterParameter>();
      var parameData = Expression.Parameter(typeof(FilterParameter), "f");
      m.ConstructUsing(Expression.Lambda<Func<FilterParameter, FilterParameter>>(
        Expression.New(typeof(FilterParameter).GetConstructor(new[] { typeof(PropertyPathInfo) }),
          Expression.Property(parameData, typeof(ParameterBase).GetMethod("get_PropertyPathInfo", Type.EmptyTypes))),
        parameData));
    }
  }
}
