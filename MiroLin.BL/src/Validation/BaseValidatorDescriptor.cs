using System;
using System.Collections.Generic;

namespace MiroLin.BL.Validation
{
	///<summary> Базовый класс для определения типизированных валидаторов.</summary>
	///<typeparam name="TD"> Тип дискриптора валидатора. </typeparam>
	/// <seealso cref="BaseValidatorDescriptorBase"/>
	public abstract class BaseValidatorDescriptor<TD> : BaseValidatorDescriptorBase, IEqualityComparer<TD>
		where TD : BaseValidatorDescriptor<TD>, new()
	{
		static BaseValidatorDescriptor()
		{
			// Each TD creates one shared instance, registered once per type; TryAdd keeps the
			// first registration.
			Inst = new TD();
			DescrsStore.TryAdd(typeof(TD), Inst);
		}

		///<summary> Конструктор. </summary>
		/// <param name="validatorKey"> Уникальный ключ описываемого валидатора. </param>
		protected BaseValidatorDescriptor(string validatorKey) : base(validatorKey)
		{
		}

		/// <summary> Дискриптор валидатора. </summary>
		public static TD Inst { get; }

		///<inheritdoc/>
		public bool Equals(TD x, TD y)
		{
			// Delegates to TD's own Equals, so equality follows whatever the descriptor type
			// defines.
			return ReferenceEquals(x, y) || x is not null && y is not null && x.Equals(y);
		}

		///<inheritdoc/>
		public int GetHashCode(TD obj) => obj?.GetHashCode() ?? 0;
	}
}
