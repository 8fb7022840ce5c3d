namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public enum WidthType
    {
       /// <summary>
       /// Unit used with a width value.
       /// </summary>
       em, //em size in pixels
       px, //fixed measured in pixels
       PerCent  //in percent
    }
}
