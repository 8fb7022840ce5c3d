using System.Configuration;

namespace MiroLin.BL.Config
{
  /// <summary>The ConnectCfg section ConfigProvider reads: the Redis connection and the repository batch size.</summary>
  public class ConnectCfgSection : ConfigurationSection
  {
    [ConfigurationProperty("RedisConfig")]
    public string RedisConfig => (string)this["RedisConfig"];

    [ConfigurationProperty("RepoMaxBatchSize", DefaultValue = 1000)]
    public int RepoMaxBatchSize => (int)this["RepoMaxBatchSize"];
  }
}
