/*
 * Turns a flag on while any disable scope is open. DisableGlimpse reuses one counting disposable,
 * so GlimpseLogDisabled goes back to false only when every open scope has been disposed.
 */
using System;

namespace MiroLin.BL.Logging
{
  public class GlimpseLogHelper
	{
		public bool GlimpseLogDisabled { get; set; }

		private GlimpseDisabler _disabler;
		public IDisposable DisableGlimpse()
		{
			_disabler = _disabler ?? new GlimpseDisabler(this);
			return _disabler.Disable();
		}

		protected sealed class GlimpseDisabler : IDisposable
		{
			private readonly GlimpseLogHelper _owner;
			private int _cnt;

			public GlimpseDisabler(GlimpseLogHelper owner)
			{
				_owner = owner;
			}

			public GlimpseDisabler Disable()
			{
				// Scopes nest: two Disable calls followed by one Dispose leave _cnt at 1, so the
				// flag stays true.
				_cnt++;
				_owner.GlimpseLogDisabled = true;

				return this;
			}

			public void Dispose()
			{
				_cnt--;
				if (_cnt == 0)
				{
					_owner.GlimpseLogDisabled = false;
				}
			}
		}
	}
  
}
