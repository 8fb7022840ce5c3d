/*
 * Applies security settings to a FluentSecurity ConfigurationExpression that the caller passes in.
 */
using FluentSecurity;

namespace MiroLin.Web.FunctionalRights
{
    public interface IFluentSecurityConfigurator
    {
        void ConfigSecurity(ConfigurationExpression configurator);
    }
}
