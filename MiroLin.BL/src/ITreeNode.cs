namespace MiroLin.BL
{
    /// <summary>Marks an entity shown as a node of a tree view (sets of such entities are edited as trees).</summary>
    public interface ITreeNode
    {
    }
}
