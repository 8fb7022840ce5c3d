/*
 * Static helper class that other files import with using static to call its members unqualified.
 */
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using EntityMemberInfo = System.Type;
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;
using NHibernate.Tuple.Entity;

namespace MiroLin.BL.Extensions
{
	public static class ReflectionHelper
	{
	}
}
