/*
 * Creates components by generic type, by name or by Type, creates all components of a type, and
 * releases objects it was given back.
 */
using System;
using System.Collections.Generic;

namespace MiroLin.BL
{
	public interface ITypedFactory
	{
		T Create<T>(string componentName);
		T Create<T>();
		T Create<T>(Type componentType);
		IEnumerable<T> CreateAll<T>();
		void Release(object obj);
	}
}
