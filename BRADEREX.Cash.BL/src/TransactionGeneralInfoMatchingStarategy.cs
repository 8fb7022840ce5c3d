/*
 * Castle Windsor strategy that closes a generic implementation over three types: the requested
 * type's first generic argument, then the two arguments of its IBaseTransactionGeneralInfo<,>
 * closure.
 */
using System;
using Castle.Core;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Handlers;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data.Transaction;

namespace BRADEREX.Cash.BL
{
	internal class TransactionGeneralInfoMatchingStarategy : IGenericImplementationMatchingStrategy
	{
		public Type[] GetGenericArguments(ComponentModel model, CreationContext context)
		{
			var arg = context.RequestedType.GetGenericArguments()[0];
			var gen = arg.GetImplementedGenericInterface(typeof(IBaseTransactionGeneralInfo<,>)).GetGenericArguments();
			return new[] { arg, gen[0], gen[1] };
		}
	}
}
