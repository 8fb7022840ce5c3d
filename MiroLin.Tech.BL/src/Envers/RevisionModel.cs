namespace MiroLin.Tech.BL.Envers
{
    /// <summary>One revision of an audited entity as the audit grid shows it.</summary>
    public class RevisionModel
    {
        public int RevisionId { get; set; }
        public string RevisionNumber { get; set; }
        public string RevisionDateTime { get; set; }
        public string RevisionType { get; set; }
        public object EntityId { get; set; }
        public string UserCode { get; set; }
        public string SerialNumber { get; set; }
    }
}
