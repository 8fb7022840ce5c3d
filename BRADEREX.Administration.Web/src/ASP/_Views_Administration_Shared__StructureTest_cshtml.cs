#pragma warning disable 1591

namespace ASP
{
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Administration/Shared/_StructureTest.cshtml")]
    public class _Views_Administration_Shared__StructureTest_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
WriteLiteral("    <div");

WriteLiteral(" class=\"structure-sandbox-import\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"import-raw-data\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"input-group\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"RowData\"");

WriteLiteral(" id=\"RowData\"");

WriteLiteral(" class=\"not-posted test-import-rowdata-value form-control\"");

WriteLiteral(" style=\"font-family: monospace\"");

WriteLiteral(" />\r\n                <span");

WriteLiteral(" class=\"input-group-btn\"");

WriteLiteral(">\r\n                    <a");

WriteLiteral(" class=\"btn btn-primary test-structure-import-button\"");

WriteLiteral(" href=\"\"");

WriteLiteral(" style=\"margin-left: 0px;\"");

WriteAttribute("title", Tuple.Create(" title=\"", 435), Tuple.Create("\"", 473)
, Tuple.Create(Tuple.Create("", 443), Tuple.Create<System.Object, System.Int32>(MiroLin.Tech.BL.SR.TestImport
, 443), false)
);

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"k-icon k-i-refresh\"");

WriteLiteral("></span>\r\n                        <span");

WriteLiteral(" class=\"btn-label\"");

WriteLiteral(">");
Write(MiroLin.Tech.BL.SR.TestImport);

WriteLiteral("</span>\r\n                    </a>\r\n                    <a");

WriteLiteral(" class=\"btn btn-secondary test-structure-import-file-button\"");

WriteLiteral(" href=\"\"");

WriteLiteral(" style=\"margin-left: 0px;\"");

WriteAttribute("title", Tuple.Create(" title=\"", 772), Tuple.Create("\"", 804)
, Tuple.Create(Tuple.Create("", 780), Tuple.Create<System.Object, System.Int32>(MiroLin.Tech.BL.SR.File
, 780), false)
);

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"k-icon k-i-file-add\"");

WriteLiteral("></span>\r\n                        <span");

WriteLiteral(" class=\"btn-label\"");

WriteLiteral(">");
Write(MiroLin.Tech.BL.SR.File);

WriteLiteral("</span>\r\n                    </a>\r\n                    <input");

WriteLiteral(" id=\"structure-sandbox-file-input\"");

WriteLiteral(" type=\"file\"");

WriteLiteral(" name=\"structure-sandbox-file-input-name\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(" />\r\n                </span>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"import-test-messages\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"alert alert-warning template\"");

WriteLiteral(" hidden>\r\n                <span");

WriteLiteral(" class=\"message\"");

WriteLiteral("></span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"alert alert-info template\"");

WriteLiteral(" hidden>\r\n                <span");

WriteLiteral(" class=\"message\"");

WriteLiteral("></span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"alert alert-danger template\"");

WriteLiteral(" hidden>\r\n                <span");

WriteLiteral(" class=\"message\"");

WriteLiteral("></span>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"structure-sandbox-import-cont\"");

WriteLiteral(">\r\n            <table");

WriteLiteral(" class=\"table table-hover table-condensed\"");

WriteLiteral(">\r\n                <thead>\r\n                    <tr>\r\n                        <th>");
           Write(MiroLin.Tech.BL.SR.Path);

WriteLiteral("</th>\r\n                        <th>");
           Write(MiroLin.Tech.BL.SR.Start);

WriteLiteral("</th>\r\n                        <th>");
           Write(MiroLin.Tech.BL.SR.Length);

WriteLiteral("</th>\r\n                        <th>");
           Write(MiroLin.Tech.BL.SR.Format);

WriteLiteral("</th>\r\n                        <th>");
           Write(MiroLin.Tech.BL.SR.DefaultValue);

WriteLiteral("</th>\r\n                        <th>");
           Write(MiroLin.Tech.BL.SR.Converters);

WriteLiteral("</th>\r\n                        <th>");
           Write(MiroLin.Tech.BL.SR.IsMandatory);

WriteLiteral("</th>\r\n                        <th>");
           Write(MiroLin.Tech.BL.SR.Value);

WriteLiteral("</th>\r\n                        <th>");
           Write(MiroLin.Tech.BL.SR.RawValue);

WriteLiteral("</th>\r\n                    </tr>\r\n                </thead>\r\n                <tbody");

WriteLiteral(" class=\"structure-sandbox-import-tbody\"");

WriteLiteral(">\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        (function () {\r\n            $(\'.test-struct-panel .display-card-field\')\r\n  " +
"              .removeClass(\'disabled display-card-field input-block\')\r\n   " +
"             .addClass(\'editor-card-field\');//sandbox always active\r\n       " +
"     $(\'.structure-sandbox-import\').removeClass(\'form-control\');\r\n           " +
" $(\'.structure-sandbox-import\').parents(\'.control-row:first\').find(\'.labelCol" +
"\').remove();\r\n            $(\'.structure-sandbox-import-cont\').hide();\r\n\r\n  " +
"          $(\'.test-structure-import-file-button\').on(\'click\', function (e) {\r\n" +
"                e.preventDefault();\r\n                $(\'#structure-sandbox-" +
"file-input\').val(\'\');\r\n                $(\'#structure-sandbox-file-input\').t" +
"rigger(\'click\');\r\n            });\r\n            $(\'#structure-sandbox-file-i" +
"nput\').on(\'change\', function (e) {\r\n                e.preventDefault();\r\n   " +
"             var file = e.target.files[0];\r\n                var reader = ne" +
"w FileReader();\r\n                reader.readAsText(file, \'ascii\');//UTF-8\r\n " +
"               reader.onload = readerEvent => {\r\n                    var con" +
"tent = readerEvent.target.result.split(\'\\n\');\r\n                    if (cont" +
"ent.length > 0)\r\n                        $(\'.test-import-rowdata-value\').va" +
"l(content[0]);\r\n                }\r\n            });\r\n\r\n            var sho" +
"wMessages = function (reply) {\r\n                var showMessage = function (m" +
"essagesDiv, template, message) {\r\n                    if (message.property) {" +
"\r\n                        var vBox = $(\'.structure-field-raw-value[data-path=" +
"\"\' + message.property + \'\"]:first\').find(\'.field-validation-error:first\');\r" +
"\n                        if (vBox.length > 0)\r\n                            vBox" +
".removeClass(\'hidden\').find(\'.error-message:first\').text(message.message);\r\n  " +
"                      else\r\n                            showMessage(messagesDiv," +
" template, message.message);\r\n                    }\r\n                    e" +
"lse {\r\n                        var messageTemplate = template.clone();\r\n   " +
"                     messageTemplate.addClass(\'import-test-message\');\r\n     " +
"                   messageTemplate.find(\'span\').text(message.message ? messag" +
"e.message : message);\r\n                        messagesDiv.append(messageTem" +
"plate);\r\n                    }\r\n                };\r\n                va" +
"r messages = $(\".import-test-messages:first\");\r\n                var errorTemp" +
"late = messages.find(\".alert-danger.template:first\").clone().removeClass(\'tem" +
"plate\').removeAttr(\'hidden\');\r\n                var warningTemplate = messages" +
".find(\".alert-warning.template:first\").clone().removeClass(\'template\').removeAt" +
"tr(\'hidden\');\r\n                var infoTemplate = messages.find(\".alert-info.te" +
"mplate:first\").clone().removeClass(\'template\').removeAttr(\'hidden\');\r\n      " +
"          for (var err in reply.errors) {\r\n                    showMessage(me" +
"ssages, errorTemplate, reply.errors[err]);\r\n                }\r\n             " +
"   for (var warning in reply.warnings) {\r\n                    showMessage(mess" +
"ages, warningTemplate, reply.warnings[warning]);\r\n                }\r\n          " +
"      for (var info in reply.messages) {\r\n                    showMessage(mess" +
"ages, infoTemplate, reply.messages[info]);\r\n                }\r\n                " +
"for (var path in reply.validationErrors) {\r\n                    showMessage(me" +
"ssages, warningTemplate, { property: path, message: reply.validationErrors[pat" +
"h] });\r\n                }\r\n            }\r\n            var enableForPosting" +
" = function () {\r\n                $(\'form\').find(\'input:disabled,select:disa" +
"bled\').each(function (el) {\r\n                    $(this).prop(\"disabled\", fal" +
"se);\r\n                    $(this).removeClass(\"disabled\");\r\n               " +
"     $(this).addClass(\"enabled-for-posting\");\r\n                });\r\n         " +
"   };\r\n            var redisableEnabledForPosting = function () {\r\n           " +
"     $(\'form\').find(\'input.enabled-for-posting,select.enabled-for-posting\').ea" +
"ch(function (el) {\r\n                    $(this).prop(\"disabled\", true);\r\n    " +
"                $(this).addClass(\"disabled\");\r\n                    $(this).rem" +
"oveClass(\"enabled-for-posting\");\r\n                });\r\n            };\r\n     " +
"       var onSuccess = function (reply, textStatus, jqXHR) {\r\n                " +
"var renderField = function (field, indexSuffix/*for details*/) {\r\n            " +
"        var fieldPath = indexSuffix ? field.Path + \'#\' + indexSuffix : field.P" +
"ath;\r\n                    var fieldPositionsStart = (reply.fieldPositions && " +
"reply.fieldPositions[fieldPath]) ? reply.fieldPositions[fieldPath].Item1 : 0;\r" +
"\n                    if(reply.structure.DefaultRowType == 0)//fixed\r\n        " +
"                fieldPositionsStart++;//initially its zero-based\r\n           " +
"         var fieldPositionsLength = (reply.fieldPositions && reply.fieldPositio" +
"ns[fieldPath]) ? reply.fieldPositions[fieldPath].Item2 : 0;\r\n                " +
"    var fieldVal = (reply.fieldValues && reply.fieldValues[fieldPath]) ? reply." +
"fieldValues[fieldPath] : \"\";\r\n                    var esc = function (v) {\r\n" +
"                        return String(v).replace(/&/g, \'&amp;\').replace(/</g, \'&lt;\').replace(/>/g, \'&gt;\')" +
".replace(/\"/g, \'&quot;\').replace(/\'/g, \'&#39;\');\r\n                    };\r\n                    var html = `\r\n          " +
"                          <tr class=\"field-order-${esc(field.Order)}\" data-path=\"$" +
"{esc(fieldPath)}\">\r\n                                    <td><span class=\"field-na" +
"me\" title=\"${esc(field.LocalizedName)}\" data-toggle=\"tooltip\" data-container=\"body" +
"\">${esc(field.LocalizedFriendlyName + (indexSuffix || \'\'))}</span></td>\r\n          " +
"                          <td><span class=\"field-start\">${fieldPositionsStart" +
" || field.Start || 0}</span></td>\r\n                                    <td>" +
"<span class=\"field-length\">${fieldPositionsLength || field.Length || 0}</span" +
"></td>\r\n                                    <td>${esc(field.Format || \"\")}</td>\r\n  " +
"                                  <td>${esc(field.DefaultValue || \"\")}</td>\r\n    " +
"                                <td>${field.Converters.Count || 0}</td>\r\n    " +
"                                <td>${!!field.IsMandatory}</td>\r\n            " +
"                        <td>${esc(fieldVal)}</td>\r\n                                 " +
"   <td>\r\n                                        <div class=\"structure-field" +
"-raw-value\" has-error data-path=\"${esc(fieldPath)}\">\r\n                            " +
"                <input type=\"text\" class=\"structure-field-raw-value-input\" sty" +
"le=\"width: 100%;\" form-control input-validation-error disabled/>\r\n            " +
"                            <span class=\"has-error help-block field-validation" +
"-error hidden\">\r\n                                                <span class=\"" +
"error-message\"></span>\r\n                                            </span>\r" +
"\n                                        </div>\r\n                              " +
"      </td>\r\n                                </tr>`;\r\n                    $" +
"(\'.structure-sandbox-import-tbody\').append(html);\r\n                }\r\n       " +
"         var fields = reply.structure.Fields.filter(f => f.RowType != 4);//not" +
" overlapped\r\n                var overlappedFields = reply.structure.Fields.fi" +
"lter(f => f.RowType == 4);//overlapped\r\n                for (var o = 0; o < ov" +
"erlappedFields.length; ++o) {//insert overlapped fields into correct place\r\n  " +
"                  for (var i = 0; i < fields.length; ++i)\r\n                   " +
"     if (fields[i].Path == overlappedFields[o].OverlapSrcPath) {\r\n             " +
"               fields.splice(i + 1, 0, overlappedFields[o]);\r\n                 " +
"           break;\r\n                        }\r\n                }\r\n          " +
"      var fieldTypes = {\r\n                    Property: 0,\r\n                 " +
"   RowStart: 1,\r\n                    DetailStart: 2,\r\n                    De" +
"tailSeparator: 3,\r\n                    DetailEnd: 4,\r\n                    Dumm" +
"y: 5\r\n                };\r\n                var isCurrentDetail = false;\r\n    " +
"            var dummyIndex = 0;\r\n                for (var f in fields) {\r\n     " +
"               var field = fields[f];\r\n                    switch (field.Field" +
"Type) {\r\n                        case fieldTypes.DetailStart:\r\n              " +
"              isCurrentDetail = true;\r\n                            break;\r\n    " +
"                    case fieldTypes.DetailEnd:\r\n                            isCu" +
"rrentDetail = false;\r\n                            break;\r\n                     " +
"   case fieldTypes.Dummy:\r\n                            field.Path = \"dummy\" + d" +
"ummyIndex;\r\n                            dummyIndex++;\r\n                       " +
"     break;\r\n                    }\r\n                    if (field.FieldType ==" +
" fieldTypes.Property || field.FieldType == fieldTypes.Dummy) {\r\n               " +
"         if (isCurrentDetail)\r\n                            continue;\r\n         " +
"           }\r\n                    else\r\n                        continue;\r\n\r" +
"\n                    renderField(field);\r\n                }\r\n\r\n               " +
" for (var dc in reply.details) {\r\n                    var detailCollection = r" +
"eply.details[dc];\r\n                    for (var cnt = 0; cnt < detailCollectio" +
"n.Count; ++cnt)\r\n                        for (var df in detailCollection.Fiel" +
"ds) {\r\n                            var indexSuffix = \'[\' + cnt + \']\';\r\n             " +
"               var detailField = reply.structure.Fields.filter(f => f.Path == d" +
"etailCollection.Fields[df])[0];\r\n                            renderField(deta" +
"ilField, indexSuffix);\r\n                        }\r\n                }\r\n\r\n         " +
"       for (var path in reply.fieldPositions) {\r\n                    var delim" +
"iterLength = (reply.structure.DefaultDelimiter || \"\").length;\r\n               " +
"     if (reply.structure.DefaultRowType == 0)//fixed\r\n                        d" +
"elimiterLength = 0;\r\n                    var start = (reply.fieldPositions && " +
"reply.fieldPositions[path]) ? reply.fieldPositions[path].Item1 : 0;\r\n          " +
"          if (start == reply.lastFieldPos)//last element\r\n                   " +
"     delimiterLength = 0;\r\n                    var length = (reply.fieldPosit" +
"ions && reply.fieldPositions[path]) ? reply.fieldPositions[path].Item2 - delimi" +
"terLength : 0;\r\n                    var field = $(\'.structure-field-raw-value[" +
"data-path=\"\' + path + \'\"]:first\');\r\n                    var rawInput = fiel" +
"d.find(\'.structure-field-raw-value-input:first\');\r\n                    var ra" +
"wValue = reply.rawData.substr(start, length).trim();\r\n                    rawI" +
"nput.val(rawValue);\r\n                }\r\n                showMessages(reply);\r" +
"\n                $(\'.structure-sandbox-import-cont\').show();\r\n            };\r" +
"\n            var onError = function (jqXHR, textStatus, errorThrown) {\r\n      " +
"          console.error(errorThrown);\r\n            };\r\n            $(\".test" +
"-structure-import-button\").on(\'click\', function (e) {\r\n                e.pre" +
"ventDefault();\r\n                $(\'.structure-sandbox-import-tbody\').empty();" +
"\r\n                $(\'.import-test-message\').remove();\r\n                $(\'." +
"structure-sandbox-import-cont\').hide();\r\n                enableForPosting();\r" +
"\n                var structure = $(\'form\').serializeArray();\r\n                " +
"redisableEnabledForPosting();\r\n                $(\'[type=\"checkbox\"][value=\"fal" +
"se\"][name]\', $(\'#mainCardForm form\')).each(function () {\r\n                  " +
"  structure.push({ name: this.name, value: \'false\' })\r\n                });\r\n " +
"               structure.filter(d => d.name == \'RowData\')[0].value = utils.Bas" +
"e64.encode($(\'#RowData\').val());\r\n\r\n                $.ajax({\r\n             " +
"       method: \"POST\",\r\n                    url: location.origin + \'/administ" +
"rationm/administration/structure/TestImport\',\r\n                    data: struc" +
"ture\r\n                    //__RequestVerificationToken: $(\'input[name=\"__Reque" +
"stVerificationToken\"]\').val()\r\n                }).done(onSuccess).fail(onError)" +
";\r\n            });\r\n        })();\r\n    </script>\r\n");

        }
    }
}
#pragma warning restore 1591
