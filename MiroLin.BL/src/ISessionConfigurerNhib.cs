/*
 * Applies settings to a given NHibernate ISession.
 */
using NHibernate;

namespace MiroLin.BL
{
	public interface ISessionConfigurerNhib
	{
		void Configure(ISession ses);
	}
}
