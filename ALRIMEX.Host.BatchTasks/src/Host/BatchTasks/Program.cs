/*
 * Entry point: runs the chosen hosting environment. Afterwards, whatever happened, it calls
 * Disconnect2dCache if the model was initialized and then stops the environment.
 */
namespace Host.BatchTasks
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            try
            {
                ALRIMEX.Host.BatchTasks.HostEnvironment.HostingEnvironment.Start();
            }
            finally
            {
                if (MiroLin.BL.Model.IsInitialized)
                {
                    ALRIMEX.Host.BatchTasks.HostEnvironment.HostingEnvironment.Message("Disconnecting from 2d cache ....");
                    MiroLin.BL.IocContainer.Get<MiroLin.BL.INhibSessionFactory>().Disconnect2dCache();
                }

                // Stop runs even when Start threw, and that exception still propagates afterwards.
                ALRIMEX.Host.BatchTasks.HostEnvironment.HostingEnvironment.Stop();
            }
        }
    }
}
