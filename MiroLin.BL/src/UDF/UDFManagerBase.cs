/*
 * Resolves the IUDFManager from the IoC container on first access, then returns the cached
 * instance.
 */
namespace MiroLin.BL.UDF
{
    public static class UDFManagerBase
    {
        private static IUDFManager _instance;

        public static IUDFManager Instance
        {
            get { return _instance ?? (_instance = IocContainer.Get<IUDFManager>()); }
        }
    }
}
