/*
 * Exposes the RedisConfig and RepoMaxBatchSize values of the ConnectCfg configuration section,
 * read afresh from the section object on each access.
 */
using System;
using System.Configuration;

using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace MiroLin.BL.Config
{
  public static class ConfigProvider
  {
    public static String RedisConfig => ConfigurationManager.GetSection("ConnectCfg").GetPropertyValue("RedisConfig").ToString();
    public static Int32 RepoMaxBatchSize => Convert.ToInt32(ConfigurationManager.GetSection("ConnectCfg").GetPropertyValue("RepoMaxBatchSize"));
  }
}
