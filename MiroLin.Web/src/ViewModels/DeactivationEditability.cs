using MiroLin.BL;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tools;
using System;

namespace MiroLin.Web.ViewModels
{
	/// <summary>
	/// Editability редактирования простых полей при деактивации
	/// </summary>
	public class DeactivationEditability : InterfaceEditabilityBuilder<IDeactivationInit>
	{
		/// <summary>
		/// Задать правила на доступность/недоступность к редактированию полей
		/// </summary>
		protected override IEntityEditabilityBuilderInitial<IDeactivationInit> Configure()
		{
			// в новой системе прав к полям прав нет, но
			// возможность редактирования только в деактивации или активации изначально
			// включено в общую деактивация/активация
			return SetRule2BeReadOnly(Term(_ => false), int.MaxValue - 100)
				.ApplyAlways()
				.ForAllFields()
				.WithExplainMessage(String.Empty);
		}
	}
}
