using MiroLin.Web.Models.CardModel;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
    using MiroLin.BL;
    using MiroLin.Web;
    using System.Web.Mvc;
    using SR = ALRIMEX.Web.Main.SR;

    /// <summary>
    /// Default helper for module grid controllers; it adds no scripts to the index page and
    /// registers only the rich-text editor labels on the details page.
    /// </summary>
    public class BaseModuleGridControllerHelper<TEntity, TId> : IBaseModuleGridControllerHelper<TEntity, TId>
        where TEntity : IEntity<TId>
        where TId : System.IEquatable<TId>
    {
        #region Implementation of IBaseModuleGridControllerHelper

        /// <summary>
        /// Left empty so derived helpers can add index-page scripts; an override that adds nothing
        /// need not call this.
        /// </summary>
        public virtual void InitializeScriptsForIndex(ViewDataDictionary viewData)
        {
        }

        /// <summary>
        /// The labels are built again on each call from the SR resources, so they follow the
        /// culture in effect for the current request.
        /// </summary>
        public virtual void InitializeScriptsForDetails(ViewDataDictionary viewData)
        {
            // Each value is concatenated straight into a JavaScript string literal, so a
            // translation containing a double quote, a backslash or a line break ends the literal
            // early and breaks the whole script; such characters must be kept out of these
            // resources. The script writes into window.locale, which must already exist on the
            // page when it runs. The keys must match the editor's message names exactly, and any
            // key left out keeps the editor's own default text. Three labels come from
            // MiroLin.Tech.BL.SR and the cancel label reuses SR.Cancel.
            JavascriptHelper.AddCustomCardScript(viewData, "kendoEditorLocalization", @"window.locale[""kendoEditor""] =
                    {
                        ""modifyGroup"": """ + SR.ModifyGroup + @""",
                        ""empty"": """ + SR.Empty + @""",
                        ""bold"": """ + MiroLin.Tech.BL.SR.Bold + @""",
                        ""italic"": """ + MiroLin.Tech.BL.SR.Italic + @""",
                        ""underline"": """ + MiroLin.Tech.BL.SR.Underline + @""",
                        ""strikethrough"": """ + SR.Strikethrough + @""",
                        ""superscript"": """ + SR.Superscript + @""",
                        ""subscript"": """ + SR.Subscript + @""",
                        ""justifyCenter"": """ + SR.JustifyCenter + @""",
                        ""justifyLeft"": """ + SR.JustifyLeft + @""",
                        ""justifyRight"": """ + SR.JustifyRight + @""",
                        ""justifyFull"": """ + SR.JustifyFull + @""",
                        ""insertUnorderedList"": """ + SR.InsertUnorderedList + @""",
                        ""insertOrderedList"": """ + SR.InsertOrderedList + @""",
                        ""indent"": """ + SR.Indent + @""",
                        ""outdent"": """ + SR.Outdent + @""",
                        ""createLink"": """ + SR.CreateLink + @""",
                        ""unlink"": """ + SR.Unlink + @""",
                        ""insertImage"": """ + SR.InsertImage + @""",
                        ""insertHtml"": """ + SR.InsertHtml + @""",
                        ""fontName"": """ + SR.FontName + @""",
                        ""fontNameInherit"": """ + SR.FontNameInherit + @""",
                        ""fontSize"": """ + SR.FontSize + @""",
                        ""fontSizeInherit"": """ + SR.FontSizeInherit + @""",
                        ""formatBlock"": """ + SR.FormatBlock + @""",
                        ""style"": """ + SR.Style + @""",
                        ""emptyFolder"": """ + SR.EmptyFolder + @""",
                        ""uploadFile"": """ + SR.UploadFile + @""",
                        ""orderBy"": """ + SR.OrderBy + @""",
                        ""orderBySize"": """ + SR.OrderBySize + @""",
                        ""orderByName"": """ + SR.OrderByName + @""",
                        ""invalidFileType"": """ + SR.InvalidFileType + @""",
                        ""deleteFile"": """ + SR.DeleteFile + @""",
                        ""overwriteFile"": """ + SR.OverwriteFile + @""",
                        ""directoryNotFound"": """ + SR.DirectoryNotFound + @""",
                        ""imageWebAddress"": """ + SR.ImageWebAddress + @""",
                        ""imageAltText"": """ + SR.ImageAltText + @""",
                        ""linkWebAddress"": """ + SR.LinkWebAddress + @""",
                        ""linkText"": """ + SR.LinkText + @""",
                        ""linkToolTip"": """ + SR.LinkToolTip + @""",
                        ""linkOpenInNewWindow"": """ + SR.LinkOpenInNewWindow + @""",
                        ""dialogInsert"": """ + SR.DialogInsert + @""",
                        ""dialogButtonSeparator"": """ + SR.DialogButtonSeparator + @""",
                        ""dialogCancel"": """ + SR.Cancel + @"""
                    };");

        }

        #endregion
    }
} 
