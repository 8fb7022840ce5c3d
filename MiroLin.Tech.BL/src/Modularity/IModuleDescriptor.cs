/*
 * Declares a module's identity (id, namespace base, name and description keys with a
 * string-to-string function), and a direction converter that also exposes a public user profile.
 */
using System;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Modularity
{
    /// <summary>Identity and localized name of a module.</summary>
    public interface IModuleDescriptor
    {
        byte ModuleId { get; }
        Func<string, string> LocalizationFunc { get; }
        string LocalizationNameKey { get; }
        string LocalizationDescriptionKey { get; }
        string NameSpaceBase { get; }
    }

    public interface IDefaultDirectionConverter : MiroLin.BL.Direction.IDirectionConverter
    {
        UserProfile PublicUserProfile { get; }
    }
}
