namespace MiroLin.BL
{
    /// <summary>Marks a service that hands out a group of repositories; its implementations are registered by NhibWindsorIocInstaller.</summary>
    public interface IRepositoryFactory
    {
    }
}
