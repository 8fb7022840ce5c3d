using System;

namespace MiroLin.BL.Notifiers
{
    public static class EventNotifier
    {
        #region Events

        /// <summary>
        /// Событие очищения кэша меню/формы
        /// </summary>
        public static event EventHandler CleanMenuCacheEvent;

        #endregion Events

        #region Public methods

        /// <summary>
        /// Обработать событие очищения кэша меню/формы
        /// </summary>
        public static void DoCleanMenuCache()
        {
            // The event is raised with a null sender, so handlers must not rely on it.
            CleanMenuCacheEvent?.Invoke(null, EventArgs.Empty);
        }

        #endregion Public methods
    }
}
