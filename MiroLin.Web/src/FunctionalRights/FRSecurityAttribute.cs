using System;

namespace MiroLin.Web.FunctionalRights
{
	/// <summary>
	///   Мы максимально ограничиваем применение данного атрибута, т.к. добавление ФП к таким методам чревато
	///   переделками фронтенда, например на вебстроне.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Delegate)]
	public sealed class FRSecurityAttribute : Attribute
	{
	}
}
