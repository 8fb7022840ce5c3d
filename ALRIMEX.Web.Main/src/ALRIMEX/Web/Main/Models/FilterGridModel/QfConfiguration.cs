namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    /// <summary>The quick filter's settings: whether it applies itself on load, and under which key the user's choice is kept.</summary>
    public class QfConfiguration
    {
        public bool AutoApplyDefault { get; private set; } = true;

        public string AutoApplyStorageKey { get; private set; }

        public QfConfiguration SetAutoApplyDefault(bool value)
        {
            AutoApplyDefault = value;
            return this;
        }

        public QfConfiguration SetAutoApplyStorageKey(string key)
        {
            AutoApplyStorageKey = key;
            return this;
        }
    }
}
