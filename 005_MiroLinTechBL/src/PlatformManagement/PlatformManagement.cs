namespace MiroLin.Tech.BL.PlatformManagement
{
    /// <summary>
    /// The platform's services as the administration sees them. A status is below zero when the service can't be
    /// reached, above zero when it runs, zero when it is stopped.
    /// </summary>
    public class PlatformManagement
    {
        public static PlatformManagement Instance { get; } = new PlatformManagement();

        public virtual float BatchTaskExecutorStatus { get; set; }
    }
}
