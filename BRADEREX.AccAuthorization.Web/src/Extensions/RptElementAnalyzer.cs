using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.Web.Extensions
{
    /// <summary>
    /// This class makes a *.cshtml.
    /// It receives rptDom as ReportLayout
    /// </summary>
    class RptElementAnalyzer
    {
        readonly TagBuilder _dataDiv = new TagBuilder("div");
        private readonly bool _isRefreshed;
        IReadOnlyCollection<ReportParameter> _reportParameters;
        IReadOnlyCollection<ReportField> _fields;
        private readonly IEnumerable<ReportElement> _elements;
        private readonly IEnumerable<IReportParameter> _defaultParameters;
        private readonly int _pageWidth;
        private readonly int _pageHeight;

        public RptElementAnalyzer(AccAuthLetterUserTemplate userTemplate, ReportLayout rptDOM)
        {
            // A non-null user template means the letter is being refreshed, so saved values and
            // suppressed flags override the layout defaults.
            _isRefreshed = userTemplate != null;
            if (userTemplate != null)
            {
                _reportParameters=
                    userTemplate.Params.Select(
                        p =>
                            new ReportParameter
                            {
                                Name = p.Name,
                                Value = p.Value,
                                Subsuffix = p.SubSuffix
                            }).ToList();
                _fields =
                    userTemplate.Fields.Select(f => new ReportField
                    {
                        Id = f.Name,
                        Suppressed = f.Suppressed,
                        Subsuffix = f.SubSuffix
                    }).ToList();
            }

            // If the layout's collections are not of these types the fields become null, and
            // GetLetter then returns an error text instead of markup.
            _elements = rptDOM.Fields as IEnumerable<ReportElement>;
            _defaultParameters = rptDOM.Parameters as IEnumerable<IReportParameter>;
            _pageWidth = rptDOM.PageWidth;
            _pageHeight = rptDOM.PageHeight;
        }


        /// <summary>
        /// Generate a hidden input
        /// </summary>
        /// <param name="fldname">Name of the field such Name or Value</param>
        /// <param name="fldvalue">Value of the field</param>
        /// <returns></returns>
        private string TagInputParam(string fldname, string fldvalue)
        {
            var output = new TagBuilder("input");
            var attrs = new Dictionary<string, string>()
            {
                {"id", "idParam_" + Index.ToStringInvariant() + "_" + fldname},
                {"type", "hidden"},
                {"name", "Entity.Params[" + Index.ToStringInvariant() + "]." + fldname},
                {"value", fldvalue},
                {"index", Index.ToStringInvariant()}
            };
            output.MergeAttributes(attrs);
            return output.ToString();
        }

        /// <summary>
        /// Generate a hidden input
        /// </summary>
        /// <param name="fldname">Name of the field such Name or Suppressed</param>
        /// <param name="fldvalue">Value of the field</param>
        /// <returns></returns>
        private string TagInputField(string fldname, string fldvalue)
        {
            var output = new TagBuilder("input");
            var attrs = new Dictionary<string, string>()
            {
                {"id", "idField_" + Index.ToStringInvariant() + "_" + fldname},
                {"type", "hidden"},
                {"name", "Entity.Fields[" + Index.ToStringInvariant() + "]." + fldname},
                {"value", fldvalue}
            };
            output.MergeAttributes(attrs);
            return output.ToString();
        }

        /// <summary>
        /// To get a value according to whether we refresh the document or not
        /// Used to build javascript part after a letter creation
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private string GetValue(ReportElement element)
        {
            // A fresh letter shows element names as placeholders, while a refreshed one shows
            // values.
            var value = _isRefreshed ? element.Value : element.Name;
            if (!element.IsParam)
                return value;
            if (!_isRefreshed)
                return value;
            // Only the first saved parameter with a matching name (case-sensitive) is used; with
            // none, the element's own value stays.
            var found = _reportParameters.Where(p => p.Name.Equals(element.Name, StringComparison.InvariantCulture)).ToList();
            if (found.Count > 0)
                value = found[0].Value;
            return value;
        }

        /// <summary>
        /// To get a suppressed flag according to whether we refresh the document or not
        /// Used to build javascript part after a letter creation
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private bool GetSuppressed(ReportElement element)
        {
            var value = element.Suppressed;
            if (!_isRefreshed)
                return value;
            // Only the first saved field with a matching Id is used; with none, the layout's flag
            // stays.
            var found = _fields.Where(f => f.Id.Equals(element.Id, StringComparison.InvariantCulture)).ToList();
            if (found.Count > 0)
                value = found[0].Suppressed;
            return value;
        }

        /// <summary>
        /// Shared counter for field inputs and then for parameter inputs; GetLetter resets it to 0
        /// before each pass.
        /// </summary>
        private int Index { get; set; } = 0;

        private void AddToDataDiv(ReportElement element)
        {
            // SubSuffix is always posted empty for fields.
            _dataDiv.InnerHtml += string.Format(Cult.Inv(), "{0}{1}{2}",
                TagInputField("Name", element.Id),
                TagInputField("Suppressed", GetSuppressed(element).ToString()),
                TagInputField("SubSuffix", string.Empty)
                );

        }

        private void SetupTag(ReportElement element, TagBuilder tag, bool notInside=true)
        {
            tag.SetInnerText(GetValue(element));
            if (GetSuppressed(element))
                tag.AddCssClass("LetterInvisible");
            // Must use the Index before SetupTag increments it, so it pairs the visible element
            // with its hidden Suppressed input, e.g. #idField_3_Suppressed for the fourth element.
            tag.MergeAttribute("field", "#idField_" + Index.ToStringInvariant() + "_Suppressed");
            if (element.IsParam)
                tag.MergeAttribute("param", element.Name);
            // Elements inside a block are positioned by the block's div, so only standalone
            // elements get their own offset and width.
            if (notInside)
                tag.MergeAttribute("style", "margin-left:" + element.Left.ToStringInvariant() + "px;width:" + element.Width.ToStringInvariant() + "px");
            tag.MergeAttribute("title", "[ " + GetValue(element) + " ]");

            AddToDataDiv(element);


            // Incremented last so the tag, its field reference and its hidden inputs all share one
            // index.
            Index++;
        }

        /// <summary>
        /// Set when a block consumed the enumerator up to its next element, telling GetLetter not
        /// to call MoveNext again and skip that element.
        /// </summary>
        private bool _isLastBlockPerformed;

        /// <summary>
        /// To build a ready to publish div-block or a separate div-element
        /// </summary>
        /// <param name="dom"></param>
        /// <returns></returns>
        private string GetTagString(IEnumerator<ReportElement> dom)
        {
            var tag = new TagBuilder("div");
            var currentElement = dom.Current;
            // On the first call Current is null after Reset, so the enumerator is advanced once;
            // an empty layout yields an empty string.
            if (currentElement == null)
            {
                if (!dom.MoveNext())
                    return string.Empty;
                currentElement = dom.Current;
            }

            var currentBlockId = currentElement.BlockId;

            // A BlockId above 0 groups consecutive elements into one div; 0 or less means a single
            // element.
            _isLastBlockPerformed = currentBlockId > 0; //to stop a loop performing out side this method after the loop performing inside
            if (_isLastBlockPerformed)
            {
                #region A div-block border

                var blockLeft = currentElement.Left;
                var blockWidth = currentElement.Width;

                var result = PooledStringBuilder.Get(512);

                System.Diagnostics.Contracts.Contract.Assume(dom.Current != null);

                // Consumes every consecutive element with the same BlockId; the block width grows
                // to the widest member, e.g. widths 80, 120, 100 give 120.
                while (currentBlockId == currentElement.BlockId)
                {
                    var innerTag = new TagBuilder("div");
                    if (currentElement.Width > blockWidth)
                        blockWidth = currentElement.Width;
                    SetupTag(currentElement, innerTag,false);
                    result.Append(innerTag.ToString());
                    // At the end of the elements the loop stops with Current still on the last
                    // element of the block.
                    if (!dom.MoveNext())
                    {
                        _isLastBlockPerformed = false;
                        break;
                    }
                    System.Diagnostics.Contracts.Contract.Assume(dom.Current != null);
                    currentElement = dom.Current;
                }

                tag.InnerHtml = PooledStringBuilder.GetStringAndRelease(result);
                tag.AddCssClass("LetterBlock");

                tag.MergeAttribute("style", "margin-left:" + blockLeft.ToStringInvariant()
                                            + "px;width:" + blockWidth.ToStringInvariant() + "px;");//  "margin-left:50px;width:120px;"
                #endregion
            }
            else
            {
                #region A div-element

                // A non-empty Sub list marks a subreport; otherwise parameters are user-editable
                // areas and other elements fixed areas.
                if (currentElement.Sub?.Count > 0)
                {
                    tag.AddCssClass("LetterSubreport");
                    tag.AddCssClass("LetterSubArea");
                }
                else
                {
                    tag.AddCssClass(currentElement.IsParam ? "LetterUserArea" : "LetterSubArea");
                }

                SetupTag(currentElement, tag);
                #endregion
            }

            return tag.ToString();
        }

        /// <summary>
        /// This method generate a document (*.cshtml/*.razor) from a letter-binding-file and an object-model an available here
        /// </summary>
        /// <returns></returns>
        internal MvcHtmlString GetLetter()
        {
            // Returns a message instead of throwing when the layout lacks fields or parameters.
            if (this._elements == null || this._defaultParameters == null)
                return new MvcHtmlString("The report document object model is wrong!");

            var viewInput = new TagBuilder("div");//a layer to-be-shown
            viewInput.AddCssClass("LetterA4Designer");

            viewInput.MergeAttribute("style", "width:" + _pageWidth.ToStringInvariant() + "px;height:" + _pageHeight.ToStringInvariant() + "px");
            var viewInputTag = new TagBuilder("div");
            viewInputTag.AddCssClass("LetterArea");


            Index = 0;
            var blockTags = this._elements.GetEnumerator();//get a block-like or simple report element 
            var resultElement = PooledStringBuilder.Get(512);
            
            blockTags.Reset();
            
            
            // do-while so the first element is read inside GetTagString; after a block the element
            // already current is handled without advancing.
            do
            {
                resultElement.Append(GetTagString(blockTags));
            }
            while (_isLastBlockPerformed || blockTags.MoveNext());
            viewInputTag.InnerHtml = resultElement.ToString();
            resultElement.Clear();//use it once again
            
            // Parameter inputs get their own index sequence starting at 0, separate from field
            // indices.
            Index = 0;
            // A refreshed letter posts back the saved parameters; a new one posts the layout
            // defaults.
            var parameters = _isRefreshed ? (IEnumerable<IReportParameter>)this._reportParameters : this._defaultParameters; 
            
            foreach (var parameter in parameters)
            {
                resultElement.AppendFormat(Cult.Inv(), "{0}{1}{2}",
                    TagInputParam("Name", parameter.Name),
                    TagInputParam("Value", parameter.Value),
                    TagInputParam("Subsuffix", parameter.Subsuffix??string.Empty)
                    );
                Index++;
            }

            _dataDiv.InnerHtml += resultElement.ToString();

            // The pooled builder is returned here and must not be used afterwards.
            PooledStringBuilder.Free(resultElement);
            viewInput.InnerHtml += viewInputTag.ToString();


            //a dialog for creating a letter
            // add a dialog and a context menu to the viewInput tag
            var tag = new TagBuilder("div");
            // The whole designer is wrapped in a hidden div; scripts are expected to show it after
            // setup.
            tag.AddCssClass("Canvas");
            tag.MergeAttribute("style", "display:none;");

            tag.InnerHtml =
                "<div id=\"dialog\" title=\"Enter your phrase:\"><textarea id=\"dlgText\" rows=\"10\" cols=\"22\"></textarea><p>" +
                "<label for=\"dlgCheckbox\">Suppressed</label><input id=\"dlgCheckbox\" type=\"checkbox\"/></p></div>";

            // add the viewInput tag to the hidden parent tag else one will get an error when some browser want to render it
            tag.InnerHtml += viewInput.ToString();

            //add read only fields such as Suppressed and Name
            tag.InnerHtml += _dataDiv.ToString();

            return MvcHtmlString.Create(tag.ToString());
        }
    }
}
