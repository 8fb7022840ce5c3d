namespace MiroLin.Tech.BL.Comments
{
    /// <summary>Serialized into Notification.Data for a comment notification: the comment text and the link to the commented entity.</summary>
    public class CommentNotificationDTO
    {
        public string Message { get; set; }
        public string Link { get; set; }
    }
}
