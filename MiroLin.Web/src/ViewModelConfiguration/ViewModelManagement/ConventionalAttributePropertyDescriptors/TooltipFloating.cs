namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
   /// <summary>
   /// Describes the setting of floating.
   /// </summary>
   public enum TooltipFloating : byte
   {
      /// <summary>
      /// Stored as byte; None means the tooltip does not float.
      /// </summary>
      None,
      Left,
      Right
   }
}
