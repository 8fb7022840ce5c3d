namespace MiroLin.Tech.BL.Config
{
    /// <summary>What the running program is (BATCHER, ODATA, ...); each program sets it at its start.</summary>
    public static class EnvConfigProvider
    {
        public static string AppName { get; set; }
    }
}
