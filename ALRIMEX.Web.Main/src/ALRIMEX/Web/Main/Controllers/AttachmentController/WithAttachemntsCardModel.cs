/*
 * Card model for attachment-capable cards: it always renders the DefaultCard view inside the
 * _CardFormLayout layout. By default it reports that file link ids are not used; subclasses can
 * override that.
 */
using MiroLin.Tech.BL;
using MiroLin.Web.Models.CardModel;
using System.Web;

namespace ALRIMEX.Web.Main.Controllers.AttachmentController
{
  /// <summary>
  ///   Мувель с возможностью поддержки приеплнных файлов
  /// </summary>
  public class
  WithAttachemntsCardModel<TCardConfiguration> : ConfiguredCardModel<TCardConfiguration>,
    IWithAttachemntsCardModel
  {
    public override string GetCardName()
    {
      return "DefaultCard";
    }


    public override string GetLayoutName()
    {
      return "_CardFormLayout";
    }

    public virtual bool IsFileLinkIdUsed() { return false; }
  }
}
