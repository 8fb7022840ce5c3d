namespace MiroLin.Tech.BL.DatabaseLock
{
    /// <summary>
    /// Contract for registering, unregistering and checking locks by resource name.
    /// </summary>
    public interface ILockedContext
    {
        void RegisterLock(string resource);
        void UnregisterLock(string resource);
        bool IsLockActive(string resource);
    }
}
