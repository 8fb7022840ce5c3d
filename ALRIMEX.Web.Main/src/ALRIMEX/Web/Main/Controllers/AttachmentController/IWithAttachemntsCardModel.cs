/*
 * Lets a card model say whether it uses a file link id.
 */
namespace ALRIMEX.Web.Main.Controllers.AttachmentController
{
	public interface IWithAttachemntsCardModel
	{
		bool IsFileLinkIdUsed();
	}
}
