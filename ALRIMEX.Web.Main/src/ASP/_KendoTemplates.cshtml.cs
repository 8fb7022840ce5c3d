namespace ASP
{
    #line 1 "..\..\Views\Shared\_KendoTemplates.cshtml"

    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;

    using System.ComponentModel.DataAnnotations;

    using MiroLin.BL;
    using MiroLin.Tech.BL.Config;
    using MiroLin.Tech.BL;

    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models;

    
    #line default
    #line hidden
    #line 1 "..\..\Views\Shared\_KendoTemplates.cshtml"
    
    #line default
    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_KendoTemplates.cshtml")]
    public class _Views_Shared__KendoTemplates_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Views_Shared__KendoTemplates_cshtml()
        {
        }
        public override void Execute()
        {





WriteLiteral("\r\n");






WriteLiteral("\r\n<script");

WriteLiteral(@" id=""sageToastTemplate"" type=""text/x-kendo-template"">
    <div class=""alert alert-#=data.type# #=data.notificationType == 'user' && !data.isRead ? 'unread' : ''#"" data-notitication-type=""#=data.notificationType#"" data-id=""#=data.id#"" data-type=""#=data.type#"">
        <div class=""row"">
            <h4 class=""alert-heading"" data-no-bubling=""true"">
                # if (data.titleHref) { #
                    <a class=""btn-goto-notif"" data-url=""#=data.titleHref#"" title=""#=data.titleDesc#"">#=data.title#</a>
                # } else { #
                    #=data.title#
                # } #
            </h4>
            # if (date) { #
                <time datetime=""#=date#"">
                    #=fullDateTime#
                </time>
            # } #
        </div>
        <div class=""alert-body"">
            # if (data.useCustomDataTemplate) { #
                #=kendo.Template.compile($(data.customData.htmlTemplateId).html())(data.customData)#
            # } else { #
                <ul class=""toast-body-details"">
                    # for (var i = 0; i < data.messages.length; i++) { #
                        <li>
                            <small>#=data.messages[i]#</small>
                        </li>
                    # } #
                </ul>
            # } #
        </div>
        # if (data.details) { #
            <div class=""toast-details"" data-no-bubling=""true"">
                <i>
                    <a class=""btn-goto-notif"" data-url=""#=data.detailsHref#"" title=""#=data.detailsTitle#"">
                        #=data.details#<span class=""glyphicon glyphicon-chevron-right""></span>
                    </a>
                </i>
            </div>
        # } #
        # if (!data.hideCloseBtn && !data.isClosed) { #
            <div class=""toast-controls"">
                <button type=""button"" class=""close"" data-dismiss=""toastr"" aria-label=""Close"" data-no-bubling=""true"">
                    <span aria-hidden=""true"">&times;</span>
                </button>
                <a class='control-btn mark-as-unread' title='Mark as unread'><span class='glyphicon glyphicon-envelope'></span></a>
            </div>
        # } #
    </div>
</script>

<script");

WriteLiteral(@" id=""autorecNotificationMessage"" type=""text/x-kendo-template"">
    <ul class=""auto-rec-notification-data"">
        # var rows = data.rows; #
        # for(var i = 0; i < rows.length; i++) { #
        # if(rows[i].value != null) {#
        <li>
            <span>#: rows[i].text #</span>
            <span class=""#= rows[i].cssClass #"">
                # if(rows[i].link) { #
                    <a class=""#= rows[i].cssClass #"" href=""#: rows[i].link #"">#: rows[i].value #</a>
                # } else { #
                #: rows[i].value #
                # }#
            </span>
        </li>
        # } #
        # } #
    </ul>
</script>

<script");

WriteLiteral(@" id=""alertDefinitionNotificationTemplate"" type=""text/x-kendo-template"">
    # if (data.text) { #
        <p>#=data.text#</p>
    # } #
    # if (data.ticketHtml) { #
        <div class=""ticketHtmlContent"">#=data.ticketHtml#</div>
    # } #
    # if (data.ticketUrl) { #
        <p><a href=""#=data.ticketUrl#"" class=""btn btn-secondary"">");

Write(ALRIMEX.Web.Main.SR.GetTicket);

WriteLiteral(@"</a></p>
    # } #
    # if (data.linkPerEntity) { #
        <span>");

Write(MiroLin.Tech.BL.SR.Links);

WriteLiteral(@":</span>
        <ul class=""alert-definition-links"">
            # for (const entLink of data.entsLinks) { #
                <li><a href=""#=entLink.value#"" class=""alert-link"">#:entLink.key#</a></li>
            # } #
        </ul>
    # } else { #
        <p><a href=""#=data.entsLink.href#"" class=""alert-link"">#=data.entsLink.text#</a></p>
    # } #
</script>

<script");

WriteLiteral(@" id=""batchHandledException"" type=""text/x-kendo-template"">
    <ul class=""auto-rec-notification-data"">
        # var rows = data.rows; #
        # for(var i = 0; i < rows.length; i++) { #
        <li>
            <span>#: rows[i].text #</span>           
        </li>
        # } #
    </ul>
</script>

<script");

WriteLiteral(@" id=""treeListCheckboxTemplate"" type=""text/x-kendo-template"">
    # if(data.additionalData.checkbox) {#
    <label class=""k-checkbox checkbox"" role=""presentation"">
        # if(data.additionalData.checked){ #
        <input type=""checkbox"" class=""columnCheckbox"" checked />
        # } else {#
        <input type=""checkbox"" class=""columnCheckbox"" />
        # }#
        <span class=""custom-checkmark""></span>
        <span class=""ep-icon #= data.iconClass #""></span>
        # if(data.isOptionalForLookup){ #
        <span class=""label label-info"">");

Write(MiroLin.Tech.BL.SR.OptionalShort);

WriteLiteral(@"</span>
        # } #
        <span class=""tree-node-name #= data.showRequired && data.required ? 'required': ''#"" title=""#: !!data.hint ? data.hint : data.fullname #"" data-nonhieroglyphname=""#: data.nonhieroglyphname #"">#: data.propertyName #</span>
    </label>
    # } else {#
    <span class=""ep-icon #: data.iconClass #""></span>
    <span class=""tree-node-name"" title=""#: !!data.hint ? data.hint : data.fullname #"" data-nonhieroglyphname=""#: data.nonhieroglyphname #"">#: data.propertyName #</span>
    # } #
</script>

<script");

WriteLiteral(@" id=""treeListSingleItemTemplate"" type=""text/x-kendo-template"">
    <span class=""ep-icon #: data.iconClass #""></span>
    <span class=""tree-node-name"" title=""#: data.fullname #"" data-nonhieroglyphname=""#: data.nonhieroglyphname #"">#: data.propertyName #</span>
</script>

<script");

WriteLiteral(@" id=""treeListHintTemplate"" type=""text/x-kendo-template"">
    #if (data.hint) {#
        <span class=""glyphicon glyphicon-quick-help label-help""
            data-container=""body""
            data-toggle=""tooltip""
            data-html=""true""
            data-template=""");

Write(@"<div class=""tooltip bigger"" role=""tooltip""><div class=""arrow""></div><div class=""tooltip-inner""></div></div>");

WriteLiteral(@"""
            title=""#= data.hint #"">
        </span>
    #} else {#
        <span></span>
    #}#
</script>

<script");

WriteLiteral(@" id=""commentTemplate"" type=""text/x-kendo-template"">
    <li class=""list-group-item comment-item"" data-id='#=data.comment.id#'>
        <div class=""media"">
            <div class=""media-body"">
                <div class=""media-heading"">
                    <div class=""clearfix"">
                        <b>#: data.comment.userName #</b>

                        # if (data.comment.isEdited === true) {#
                        <i>
                            (
                            <small class=""date-row-item text-warning"">Edited on:</small>
                            <small class=""date-row-item comment-edit-time "">#=kendo.toString(Date.toUserLocalFromUTC(kendo.parseDate(data.comment.editDate)), window.locale.dateFormatKendo + "" "" + window.locale.timeFormatKendo) #</small>
                            )
                        </i>
                        # } #

                        <small class=""comment-time pull-right"">#= kendo.toString(Date.toUserLocalFromUTC(kendo.parseDate(data.comment.createDate)), window.locale.dateFormatKendo + "" "" + window.locale.timeFormatKendo) #</small>
                    </div>
                </div>
                <div class=""comment-body clearfix"">
                    <span class=""comment-text pull-left"">#=utils.getHtmlNewLinesString(kendo.htmlEncode(data.comment.message))#</span>

                    # if (data.comment.isEditable) {#
                    # if (data.deleteUrl) {#
                    <a class=""control-btn  btn-delete-comment pull-right"" title=""#=window.locale.delete#"">
                        <span class=""glyphicon glyphicon-remove""></span>
                    </a>
                    # } #
                    # if (data.updateUrl) {#
                    <a class=""control-btn  btn-update-comment pull-right"" title=""#=window.locale.edit#"">
                        <span class=""glyphicon glyphicon-pencil""></span>
                    </a>
                    # } #
                    # } #
                </div>
                # if (data.comment.isEditable) {#
                <div class=""comment-edit hidden"">
                    <div>
                        <span class=""text-label-comment"">#: data.comment.message #</span>
                    </div>
                    <textarea rows=""1"" class=""form-control text-edit-comment"" placeholder=""#=window.locale.comments.commentEditPlaceholder#""></textarea>
                    <span class=""input-group-btn"">
                        <button class=""btn btn-default btn-shrink btn-edit-comment"">#=window.locale.save#</button>
                        <button class=""btn btn-default btn-shrink btn-cancel-edit-comment"">#=window.locale.slidingDate.cancel#</button>
                    </span>
                </div>
                # } #
            </div>
        </div>
    </li>
</script>

<script");

WriteLiteral(@" id=""detailPageConfigTemplate"" type=""text/x-kendo-template"">
    <div class=""col-md-12 detail-page"" style=""display:none;"">
        <div class=""form-group"">
            <label for=""#=data.labelId#"" class=""control-label text-label"">#=data.pageLabel#</label>
            <input type=""hidden"" class=""page-id"" name=""#=data.idName#"" value=""#=data.id#"" data-int-generated-guid=""#=data.intId#"" />
            <input type=""text"" class=""form-control page-label validate-hidden"" id=""#=data.labelId#"" name=""#=data.labelId#"" value=""#=data.labelValue#""
                   data-val=""true"" data-rule-required-when-advanced-details=""true"">
            <span class=""glyphicon glyphicon-remove cursor-pointer detail-page-remove"" title=""#=data.removeTitle#""></span>
        </div>
        <span class=""has-error help-block field-validation-valid"" data-valmsg-for=""#=data.labelId#"" data-valmsg-replace=""true""></span>
    </div>
</script>

<script");

WriteLiteral(@" id=""selectedColumnDropDownTemplate"" type=""text/x-kendo-template"">
    <div class=""#= blockClass #"">
        <label>
            #: title #
        </label>
        <input class=""#= inputClass #"" type=""hidden"" value="""" />
    </div>
</script>

<script");

WriteLiteral(" id=\"slidingDateTemplate\" type=\"text/html\">\r\n    <div class=\"slidingdatedialog\">\r\n        <div class=\"slidingdatecontent\">\r\n            #if (calculateRollingDate){ #\r\n            <div class=\"slidingdate-element slidingdate-date-container\" data-bind=\"invisible: hideDateContainer\">\r\n                <div class=\"slidingdate-result-label\">");

Write(Html.KendoTemplateEscape(MiroLin.BL.SR.ReferenceDate));

WriteLiteral(@":</div>
                <label class=""slidingdate-result-pull-right slidingdate-result-reference-date"" data-bind=""text: referenceDate""></label>
            </div>
            # } #
            <div class=""slidingdate-element slidingdate-calculated-container"">
                <input class=""slidingdate-option slidingdate-number""
                       data-role=""dropdownlist""
                       data-text-field=""text""
                       data-value-field=""value""
                       data-bind=""value: dateNumber.value, source: dateNumber.dataSource"" />
                <input class=""slidingdate-option slidingdate-day""
                       data-role=""dropdownlist""
                       data-text-field=""text""
                       data-value-field=""value""
                       data-bind=""value: dateDay.value, source: dateDay.dataSource"" />
                <br />
                <input class=""slidingdate-option slidingdate-shift""
                       data-role=""dropdownlist""
                       data-text-field=""text""
                       data-value-field=""value""
                       data-bind=""value: dateShift.value, source: dateShift.dataSource"" />
                <input class=""slidingdate-option slidingdate-unit""
                       data-role=""dropdownlist""
                       data-text-field=""text""
                       data-value-field=""value""
                       data-bind=""value: dateUnit.value, source: dateUnit.dataSource, events: { select: dateUnit.change }"" />
            </div>
            <div class=""slidingdate-element"">
                <label class=""slidingdate-result-label"">");

Write(MiroLin.Tech.BL.SR.Calendar);

WriteLiteral(@":</label>
                <input class=""""
                       data-role=""dropdownlist""
                       data-text-field=""text""
                       data-value-field=""value""
                       data-bind=""value: calendar.value, source: calendar.dataSource"" />
            </div>
            <div class=""slidingdate-element slidingdate-timelag-container"">
                <label class=""slidingdate-option"">
");

WriteLiteral("                    ");

Write(Html.KendoTemplateEscape(MiroLin.BL.SR.ApplyTimeLag));

WriteLiteral(@"
                </label>
                <input class=""slidingdate-option slidingdate-timelag-value""
                       data-role=""numerictextbox""
                       data-format=""n0""
                       data-bind=""value: timeLagValue.value"" />
                <input class=""slidingdate-option slidingdate-timelag-unit""
                       data-role=""dropdownlist""
                       data-text-field=""text""
                       data-value-field=""value""
                       data-bind=""value: timeLagUnit.value, source: timeLagUnit.dataSource"" />
            </div>
            <div class=""slidingdate-element slidingdate-formula-container"">
                <div class=""slidingdate-result-label"">");

Write(Html.KendoTemplateEscape(MiroLin.BL.SR.Formula));

WriteLiteral(@":</div>
                <span class=""slidingdate-result-pull-right slidingdate-result-formula"" data-bind=""text: textFormula""></span>
            </div>
            #if (calculateRollingDate){ #
            <div class=""slidingdate-element slidingdate-date-container"" data-bind=""invisible: hideDateContainer"">
                <div class=""slidingdate-result-label"">");

Write(Html.KendoTemplateEscape(MiroLin.BL.SR.RollingDate));

WriteLiteral(@":</div>
                <label class=""slidingdate-result-pull-right slidingdate-result-rolling-date"" data-bind=""text: rollingDate""></label>
            </div>
            # } #
            <div class=""slidingdate-element slidingdate-buttonpanel"">
                <a class=""btn btn-primary slidingdate-button slidingdate-accept-btn"">");

Write(MiroLin.Web.SR.Accept);

WriteLiteral("</a>\r\n                <a class=\"btn btn-default slidingdate-button slidingdate-cancel-btn pull-right\">");

Write(MiroLin.Web.SR.Cancel);

WriteLiteral("</a>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</script>");

        }
    }
}
#pragma warning restore 1591
