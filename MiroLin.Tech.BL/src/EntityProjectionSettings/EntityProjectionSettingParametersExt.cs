using System;
using MiroLin.BL;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public static class EntityProjectionSettingParametersExt
    {
        /// <summary>Ties the setting to the entity type (by its class id) and to the screen the suffix names.</summary>
        public static T SetPathAndSuffix<T>(this T setting, Type entityType, string entityPathSuffix) where T : EntityProjectionSettingParameters
        {
            if (setting == null) throw new ArgumentNullException(nameof(setting));
            setting.EntityPath = ClassesByIdRegistry.GetIdByTypeAsStr(entityType);
            setting.EntityPathSuffix = entityPathSuffix;
            return setting;
        }

        /// <summary>The same for the setting of a card (the entity with its extenders).</summary>
        public static EntityWithExtenders<T, TId> SetPathAndSuffix<T, TId>(this EntityWithExtenders<T, TId> card, Type entityType, string entityPathSuffix)
            where T : EntityProjectionSettingParameters, IEntity<TId> where TId : IEquatable<TId>
        {
            card.Entity.SetPathAndSuffix(entityType, entityPathSuffix);
            return card;
        }
    }
}
