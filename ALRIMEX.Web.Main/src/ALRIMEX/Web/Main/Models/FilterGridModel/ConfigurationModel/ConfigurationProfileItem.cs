using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel
{
    /// <summary>A user profile a configuration can be saved for.</summary>
    public class ConfigurationProfileItem
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public UserProfileType Type { get; set; }
    }
}
