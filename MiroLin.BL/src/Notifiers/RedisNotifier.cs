/*
 * Static Redis pub/sub helper whose static constructor connects once. Every channel name is
 * prefixed with the NHibernate cache region prefix, or with "*" when no configuration factory is
 * registered, so with prefix app1 BATCH_TASK_CHANNEL becomes app1-batch_task_chat. While
 * GlobalFlags.ForceSysCache2DCache is set, the constructor stops before connecting, and Publish
 * and Subscribe return without doing anything.
 */
namespace MiroLin.BL.Notifiers
{
    using MiroLin.BL.Logging;
    using StackExchange.Redis;
    using System;

    public static class RedisNotifier
    {
        private static readonly ISubscriber _pubSub;

        public const string BATCH_TASK_CHANNEL = "batch_task_chat";
        public const string CLEAR_SETTING_CACHE_CANNEL = "clear_setting_cache_chat";
        public const string COMPLETE_JOB_NOTIFICATION = "complete_job_notification";
        public const string REINIT_SBY_TOKENS = "reinit_sby_tokens";
        public const string CLEAR_INITBAL_CACHE_CHANNEL = "clear_initbal_cache";
        public const string XEYE_INSTANCE_NOTIFICATION = "xeye_instance_notification";
        public const string RESET_UDFS_NOTIFICATION = "reset_udfs_notification";
        private static readonly string _chatPrefix;

        private static string GetCorrectChatName(string chat)
        {
            return $"{_chatPrefix}-{chat}";
        }

        static RedisNotifier()
        {
            if (GlobalFlags.ForceSysCache2DCache) // выключен у нас, тогда регистрация уведомлений не требуется
                return;
            _chatPrefix = IocContainer.HasImplementationFor(typeof(INhibConfigurationFactory)) ? IocContainer.Get<INhibConfigurationFactory>().Create().GetProperty("cache.region_prefix") : "*";
            var redis = IocContainer.Get<INhibSessionFactory>().RedisConn();
            // An exception thrown from a static constructor surfaces as
            // TypeInitializationException on first use, and the type stays unusable for the rest
            // of the process.
            if (null == redis)
                throw new RedisConnectionException(ConnectionFailureType.UnableToConnect, "Redis is not available");
            _pubSub = redis.GetSubscriber(null);
        }

        public static void Publish(string channel, string message)
        {
            if (GlobalFlags.ForceSysCache2DCache) // выключен у нас, тогда регистрация уведомлений не требуется
                return;
            _pubSub.Publish(GetCorrectChatName(channel), message, CommandFlags.None);
        }

        public static void Subscribe(string channel, Action<string> onMessageRecievedAction)
        {
            if (GlobalFlags.ForceSysCache2DCache) // выключен у нас, тогда регистрация уведомлений не требуется
                return;
            // Each message runs in a fresh IoC scope with Glimpse logging disabled, so services
            // the handler resolves are scoped to that one message. The RedisValue payload is
            // converted to string implicitly.
            Action<RedisChannel, RedisValue> action = (_, message) => 
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<GlimpseLogHelper>().DisableGlimpse())
                    onMessageRecievedAction(message);
            };
            _pubSub.Subscribe(GetCorrectChatName(channel), action, CommandFlags.None);
        }
        public static void Subscribe(string channel, Action onMessageRecievedAction)
        {
            if (GlobalFlags.ForceSysCache2DCache) // выключен у нас, тогда регистрация уведомлений не требуется
                return;
            // Same wrapping as above, but the payload is discarded and the handler takes no
            // arguments.
            Action<RedisChannel, RedisValue> action = (_, __) =>
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<GlimpseLogHelper>().DisableGlimpse())
                    onMessageRecievedAction();
            };
            _pubSub.Subscribe(GetCorrectChatName(channel), action, CommandFlags.None);
        }
    }

}
