using System.Collections.Generic;

namespace MiroLin.Web.Widgets
{
   /// <summary>
   /// Provide an interface for dynamically created widgets
   /// </summary>
   public interface IVirtualWidgetProvider
   {
      /// <summary>
      /// Names accepted by GetVirtualWidget.
      /// </summary>
      IReadOnlyList<string> GetVirtualWidgetsNames();
      IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets();
      IWidgetHandler GetVirtualWidget(string widgetName);
   }
}
