/*
 * Base for repositories: resolves the session helper and operation context from the IoC container
 * on first access and caches them per instance, and shares a batch size and separator arrays with
 * subclasses.
 */
using System.Diagnostics.CodeAnalysis;
using MiroLin.BL.Config;
using MiroLin.BL.XEye;

namespace MiroLin.BL
{
	/// <summary>
	/// Источник базовых сервисов
	/// </summary>
	public class RepositoryBase
	{
		private ISessionHelper? _ses;
		private IOprnContext? _otctx;

		protected RepositoryBase()
		{
		}

		protected internal ISessionHelper Ses
		{
			// Resolved once per repository instance; later reads reuse the cached field.
			[SuppressMessage("ReSharper", "ConstantConditionalAccessQualifier")]
			get => _ses ?? (_ses = IocContainer.Get<ISessionHelper>());
		}

		protected IOprnContext OperationCtx
		{
			[SuppressMessage("ReSharper", "ConstantConditionalAccessQualifier")]
			get => _otctx ?? (_otctx = IocContainer.Get<IOprnContext>());
		}

		/// <summary>
		/// Read from configuration on each access, not cached here.
		/// </summary>
		protected static int RepoBatchSize => ConfigProvider.RepoMaxBatchSize;

		internal static readonly object[] _emptyObjectArray = System.Array.Empty<object>();

		protected static readonly char[] _separators1 = {';'};
		protected static readonly char[] _separators2 = {',', ';'};
	}
}
