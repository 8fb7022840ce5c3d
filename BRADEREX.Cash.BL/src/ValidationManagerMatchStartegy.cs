/*
 * Castle Windsor strategy that closes a generic implementation over the requested type's first
 * generic argument plus the two arguments of the PaymentTransferBase<,> type it derives from.
 */
using System;
using Castle.Core;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Handlers;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.BL
{
	internal class ValidationManagerMatchStartegy : IGenericImplementationMatchingStrategy
	{
		public Type[] GetGenericArguments(ComponentModel model, CreationContext context)
		{
			var arg = context.RequestedType.GetGenericArguments()[0];
			var gen = arg.GetGenericSubclassLike(typeof(PaymentTransferBase<,>)).GetGenericArguments();
			return new[] { arg, gen[0], gen[1] };
		}
	}
}
