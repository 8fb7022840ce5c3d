/*
 * Seeds the ticket template repository with five predefined templates, each passed to the
 * repository's Update once. A local factory builds a generic base layout with shared header,
 * footer, page header and page footer markup. Two bank-entry templates start from fresh copies of
 * that base: one for a single entry and one grouped on three levels. Two more templates are built
 * from scratch: a sub-ticket for statement entries, and a file-statement template whose markup
 * embeds that sub-ticket by its Id and Code. Because the parent markup reads those values from the
 * sub-template object, the sub-template must be created and passed to Update first.
 */
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tools;
using System.Collections.Generic;

namespace Presentation.Test { 
    public partial class DBInitializerTHTests : IDBInitializer {
        /// <summary>
        /// Static, so it can run without an initializer instance. Every template gets IsPredefined
        /// = true. Nothing here checks for existing templates with the same Code, so any handling
        /// of repeated runs is left to Update.
        /// </summary>
        public static void InitDefaultTemplates() {
            // Resolves the repository from the container each time the method runs; all five
            // templates below go through this one instance.
            var templatesRepo = MiroLin.BL.IocContainer.Get<IRepository<TicketTemplate, long>>();

            // Local factory that returns a new TicketTemplate on each call, so later templates can
            // change their copy without touching one already saved. The content strings are
            // verbatim literals, so doubled quotes stand for single quotes in the HTML. The footer
            // is a four-cell table with a signature cell padded by blank paragraphs and a stamp
            // cell holding an inline data-URI image. The page footer and page header hold data
            // elements whose value attribute carries a token and whose inner text is a readable
            // label. The page header is set to start one page after the page footer.
            TicketTemplate GetBaseNew() => new TicketTemplate {
                ClassId = EntityClassId.Any.Id,
                IsDefault = false,
                IsPredefined = true,
                Mode = TicketMode.FullEntity,
                Code = "Base",
                Description = "For any type",
                Notes = "Could be selected for any type and used only for export all grid to document",
                GeneralInfoContent = null,
                PageFooterStartPage = 1,
                PageHeaderStartPage = 2,
                Groupings = null,

                HeaderContent = $@"<p style=""text-align:center;""><span style=""font - size:large;"">Contoso Report</span></p>",
                FooterContent = $@"<table style=""height:144.2px;""><tbody><tr style=""height:100%;""><td style=""width:25%;text-align:center;"">Place for sign:</td>
<td style=""width:25%;""><p>&nbsp;</p>
<p>&nbsp;</p>
<p>&nbsp;</p>
<p>&nbsp;</p>
<p>&nbsp;</p>
<p>&nbsp;</p>
<p>___________________________________</p>
</td>
<td style=""width:25%;text-align:center;"">Place for stamp:</td>
<td style=""width:25%;""><img src=""data:image/jpeg;base64,/9j/4AAQSkZJRgABAQAAAQABAAD/4QBgRXhpZgAASUkqAAgAAAACADEBAgAHAAAAJgAAAGmHBAABAAAALgAAAAAAAABQaWNhc2EAAAMAAJAHAAQAAAAwMjIwAqAEAAEAAACQAAAAA6AEAAEAAABhAAAAAAAAAP/bAIQAAwICCAsICggKCAgICAgNCAgICAgKCAgLCwgICAgICAgKCAgICAgKCAgICAgICggIBwgKCQoIBw0NCggMCAgJCAEDBAQGBQYIBgYKDQwMDQwMCAgMDAwICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgI/8AAEQgAYQCQAwERAAIRAQMRAf/EABsAAAMBAQEBAQAAAAAAAAAAAAAEBQMCBgEJ/8QANhAAAQIDBgQEBgEDBQAAAAAAAQIRAAMhBAUSMUFRImFxgQaRsdETMkKhwfDhI1LxFBVDU4L/xAAYAQADAQEAAAAAAAAAAAAAAAAAAQIDBP/EACERAQEBAQADAQEAAwEBAAAAAAABEQISITEDQRMiUWEE/9oADAMBAAIRAxEAPwD9JYAIACR05mH46Wp1ov8Alp1xdIqcYVJHxOT8ss/c+kV4k7Vec4iktjV3BFOT6xU45DP/AHK0f9f2/mH4cgG/5ozlesT/AI+Dap8Tp1SoGFfz5/gOWa+5RyUAedPWF4EeSp+fSJvpcojKq0RaRABABABABABACV43olHMmjc4244/6m1GVZJswupWFJyAz8veKtkTJVKTciEh2AbU8R9h2jPrpXjY3SpODEniYUGXoQ0T5DGCbYMBoMQLAEFnzrqYXjvsY+Tbxok4Usqq6ZVYnz0g8Bj4m28LlDcWBnbno8V4jGqcCmoQSCa1DAtDkwYXmXJLKqM4zw0L+kPyGFjdsxJdKjux29IcvN+hqL/Uk4ZidnUIfhKFay29CvlUD6+WcZXmw9MNEab5DAgAgAgDC32rCgq2y66RUmlUW7bAVH4iqk1SPy3LSNfLJiJ9X5UoD3O/7pHNbbWnwpOviV8pUNjGs50rXdnlJwMgJIO9R3ibMLS6JU7QSk9uTQ5VBVnnbyzvw9/WHoc4ZwqUS1VelOUGhwu3EKxKRMS3DwsoYddD9oNDS7ZiHPGC9auku+xgBsyyCpRU4OQOn+Yyu6mlpRCklSgBUPt3Bz6xpOqRGdcrf1EFmbDqGOxzHTKNN0Cx36pJwzQ2yvfRod4mHF5CwQ4LjQ79IysxT68SBABAEHxLMcoRuQfu0bcp6uLFllMPsOlafaM79HP/AF3aHwls2ME+na8ddqAVEKYllMDQYtjHXfjNYuCzTEqUlQYAeZ5Rx9e6qQ5el7hBAYknTlpFTjSvWO7vvZC6B8QrhMO8Yvm6daMjEOBjabEhXzJBitPCUy61D5F0P0rqD0itKwvOUAAFpMo6KHyvueQ0EIsazFKSUEfIkMwZiML4icgHpCxLpJQoAKAGKoToNiP7SdznFS4ZNUmZJVwutGqc68/cUh32erVktQUlw/f7jtGdmBtCMQBDvxJEyWpqCh83jflHazJy8/X+Yw79VXPxNv8AvRSAGYO7k1o+Ua8Qqk3pJSyV5FbkhOXV846J7iF27rZ/SC1Up6U+8c1ntpHmp034i1K0AJPQZDvHZxmMuz/hRHES1AwjD9avn42v+9ilQSCQ1S0L8+Nha0u6/CUKUtuGlMzC64VKesd7IVka7HN4x64w9ORHw3xaAaEA9YehMnXcU1QXBzlqyP7ptGiHMsoOIsoLFVJfiYZDbDtE0NkzBgBWqqnbkDo2w1glCZPlqlqxpcpGY5b9DpGsmqi5Y7YFJxDLbUdYyvo28IJXiSzOgEZpL9o2/OoMXZaHTXM1bmKH3jLuezjS22NC+FVTo2Y6GHz6Ujnwo5H9RwKdthzjadZKix14hWUoEtILankPp6nOI/Pqb7L2kolzEoyZMzWlWjr8ol6Dw8AEE0Zy56Ry9+6vPTztpWVrUp6VPYZDzjq45yM2XxjgwDKqlddIuT2FPw3YnXiOSQCR1oIx/wDoyfFwxfV8qTMZKqDPVzGU/PYNb2PxAcQQtOE0Y8zyib+a4tKWBm2w0jPNBS23cFVBwrGSh9n5QYC9nl4i6hhWmhcUI3HWDDMzSgnACMW3I6HkYNulUazr+FMb6FabHbtGtmk9G8YKczEOCDkaQ+biXnLK8uYUE0JcE7+xyjb1QtIsSSv4j1NDWn2jKqKWxXFiQTiTRaasoDMbEiHzN+g/Y7alYcaZp25RNmfCxxbLrQpnFBtSHz0WMp9jIkqQmpq2mZ9odvuLQTYlIlLKgylEJrsC79Oca39EMDIwyw4Lr4uiB7mNp3qel+5ZWCUVHV1e0YfrfLr0I8wi0PMxEYg+IjlHRuRN+qFheZOxEFnc8gMhGd6VNa+KLW6wkfTU9TE/nz69kuXRKIlpBzaveMus1UL2m/0JXhrTUVrB41WwxZzLUcSWJH7WEKWvuxulx177dCB5gw+KTW5bWVSwTmHH71iep7UfiQQvi6wtLZKGR/Bi+fpVNuy8COBbgimlRk2z7GH1E/D54ElQ4qZmmFg1RmScjC3V7rI2WqVAhE0h2GR1Yj0gBiRedcKgUKHkeh2hYFAiFgcTEg0IflCBO3XOldS4LNTbaKnXiVc3xZ1fCwID5DsIv877RhLw1dxTiUoMaBjtGn69Li0QACcmq+UYc+6bx9lJXOB3OI9BWO35wzevnzWSVbD0jh4mrvx4yyTEqmOsskuVR2bkYf16y77ElIJTkqvaOLr66W9qSG/d/wCTDhI/hpVVp2P5aNuviVyMFCFf/ASvK6gsbK0P76xpz1n0rEyx3msKwTOYc6sKA+8XJ5fCno7OkYuJJY1pSpOVdgNozvo9cP8AQUlSQySSCS+rE6CKlGiXKmJDy1fER/arOhYgHPKsMa2k32l2UDLVsr3iPEz6FA5EGDA+iJs/4BE5QxttmxJKXw4qEgaRfPoPPyrmmoU6WPMc46Ov02YnD9/TuEIeqs+gER+Xr6dT7kuyWocXzHJOR6xfdZ+L0yUMANqRy3201naVU/eR/EVz7GpPhxNVq0Jp5vF9dfwLcZmIAIAXt1gSsModDzipcKoi7NMlV+dG37lG0sScsd8pUkh2OQBoexNCfvE9c/0NbRKVhQkVAbE1CzMmmYrmYx9wzE4JACVDE5YOH8zyitUStV3oCgAtSC1ML6attBoaJRPFMSF6gGhaGHarbNGcp9eEvSDA+TL2UP8AiXB4hyL3WcpK+WQgDaUhShxy0hsnINPWDcKs5VzICgsPTIO4hW6lQKoUCLe9sfgFVLow0Tt1OcaznPYUruseBATrr11jK/VmYQEAEAfQYADCwsTLdcKFZcBOqfaNp+n8GEP9PPQCXC09z/LdIv8A1odyPE4yUCCN8u2o7xF5n8LTJnIWQcWTGjeW4EZ5n0a7lWU4yvEFEhVDTpyoIewazs1mmAipwgjIvnm/IZQecGmUpXVWXzcPemdPKDzg1lPxKQminGF3o+p1heUGmTLBRhJKXocn/PpCt31AwRaEISzu2p/y57CKnJJ1ovRajhQCTodOoH5NY1nMiofuq6MPEpis9+77xHXVGKUZmIAIAIAIAIAIXiBD+BhaLEhXzJB/d4udoTJvhdDulSk8qH+Y0/yc/wBDE3PPHyzfx6gwv8nAcrRaR9KVdh+Gh7xTfVT7RT+mPI6/+oP9SEszz9IHUDpB/qbkXdaDmoJ7t9oN5/hGZPhlOa1FR1hXrArSLMlIYAARne9VGrxJvkAEAEAEAEAEAEAEAEAEKgRIEVAIYEAEAEAEAEAEAf/Z"" alt="""" width=""200"" height=""200"" style=""display:block;margin-left:auto;margin-right:auto;"" /></td>
</tr>
</tbody></table>",
                PageFooterContent = @"Created by&nbsp;<data value=""[[#%CURRENT_USER%#Code]]"">[[#User.Code]]</data> (<data value=""[[#%CURRENT_USER%#Email]]"">[[#User.E-mail]]</data>) on&nbsp;<data value=""[[#%CURRENT_DATE_TIME%]]"">[[#Current Date with Time]]</data>",
                PageHeaderContent = @"<table style=""width:100%;""><tbody><tr style=""height:100%;""><td style=""width:91.5111%;"">My company name</td>
<td style=""width:8.48886%;""><data value=""[[#%PRODUCT_LOGO%]]"">[[#Product Logo]]</data></td>
</tr>
</tbody></table>"
            };
            // Saves the base template itself, with the Any class and FullEntity mode. The copies
            // below are separate objects returned by later calls to GetBaseNew.
            templatesRepo.Update(GetBaseNew());


            // Starts from a fresh base copy, so the bank entry template inherits the shared
            // header, footer and page content, and overrides only the fields set below.
            var BnkStatementTemplate = GetBaseNew();
            BnkStatementTemplate.Code = "Bank Entry";
            // The class id is read from the attribute on the BnkStatement type, which binds this
            // template to that entity type instead of EntityClassId.Any.
            BnkStatementTemplate.ClassId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(BnkStatement));
            // SingleEntity mode, unlike the base template's FullEntity mode.
            BnkStatementTemplate.Mode = TicketMode.SingleEntity;
            BnkStatementTemplate.Description = "For Bank Entry instance";
            // Clears the base notes so the base wording does not carry over to this template.
            BnkStatementTemplate.Notes = "";


            // The body opens with a single-value placeholder for the reconciliation state and a
            // Count placeholder over the Results ids. A two-row table follows: a label row, and a
            // row of Col placeholders over the entry's Results. Each data element pairs a value
            // attribute, which holds the property path, with the display label shown inside it.
            // The long run of centred dot paragraphs pads the body before the closing line. That
            // line shows who last modified the entry, their e-mail and the modification time.
            BnkStatementTemplate.GeneralInfoContent = @"<p>This is for bank entry with <span style=""color:#6600ff;"">rec state&nbsp;<data value=""[[#a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#RecState]]"">[[#Bank Entry.Reconciliation state]]</data></span></p>
<p><span style=""color:#000000;"">Also this entry has </span><data value=""[[#Count(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#Results.Id)]]"">[[#Count(Bank Entry.Results.Id)]]</data> rec results</p>
<table><tbody><tr style=""height:100%;""><td style=""width:20%;"">Is manual</td>
<td style=""width:20%;"">Discrepancy</td>
<td style=""width:20%;"">Rule Code</td>
<td style=""width:20%;"">Rec Date</td>
<td style=""width:20%;"">Rec Acc Code</td>
<td style=""width:20%;"">Recc Acc user Code</td>
</tr>
<tr style=""height:100%;""><td style=""width:20%;""><data value=""[[#Col(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#Results.Result.IsManual)]]"">[[#Col(Bank Entry.Results.Result.Manual)]]</data></td>
<td style=""width:20%;""><data value=""[[#Col(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#Results.Result.Discrepancy)]]"">[[#Col(Bank Entry.Results.Result.Discrepancy)]]</data></td>
<td style=""width:20%;""><data value=""[[#Col(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#Results.Result.Rule.Code)]]"">[[#Col(Bank Entry.Results.Result.Rule.Code)]]</data></td>
<td style=""width:20%;""><data value=""[[#Col(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#Results.Result.ReconciliationDate)]]"">[[#Col(Bank Entry.Results.Result.Reconciliation Date)]]</data></td>
<td style=""width:20%;""><data value=""[[#Col(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#Results.Result.Account.Master.Code)]]"">[[#Col(Bank Entry.Results.Result.Reconciliation Account &ndash; (Extender).Company Account.Code)]]</data></td>
<td style=""width:20%;""><data value=""[[#Col(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#Results.Result.Account.Master.CreatedBy.Code)]]"">[[#Col(Bank Entry.Results.Result.Reconciliation Account &ndash; (Extender).Company Account.User.Code)]]</data></td>
</tr>
</tbody></table>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p style=""text-align:center;"">.</p>
<p>&nbsp;</p>
<p>This entry was modified by&nbsp;<data value=""[[#a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#ModifiedBy.Code]]"">[[#Bank Entry.Modified by.Code]]</data> (<data value=""[[#a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#ModifiedBy.Email]]"">[[#Bank Entry.Modified by.E-mail]]</data>) on&nbsp;<data value=""[[#a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#ModificationDateTime]]"">[[#Bank Entry.Modification datetime]]</data></p>";
            // Saves the single bank entry template.
            templatesRepo.Update(BnkStatementTemplate);


            // Second copy of the base for the same BnkStatement class, this time in
            // GroupingInherit mode with grouping levels attached below.
            var BnkStatementGroupingTemplate = GetBaseNew();
            BnkStatementGroupingTemplate.Code = "Bank Entry Grouping";
            BnkStatementGroupingTemplate.ClassId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(BnkStatement));
            // GroupingInherit mode, which lets this template carry the grouping levels added
            // below.
            BnkStatementGroupingTemplate.Mode = TicketMode.GroupingInherit;
            BnkStatementGroupingTemplate.Description = "For Bank Entry Groups";
            BnkStatementGroupingTemplate.Notes = "";
            // Adds three grouping levels ordered 0, 1 and 2: direction (IsDebit), then account Id,
            // then cheque number. The first two levels set Header markup, while the third sets
            // Content markup. Placeholders inside a level use GroupBy for the current group key.
            // RowAll lists every row's value, RowDistinct lists each distinct value, and Col lists
            // values in a table column. For example, level 1's header lists the cheque numbers of
            // every entry in the account group, then the distinct ones, then the same values in a
            // one-column table.
            BnkStatementGroupingTemplate.Groupings.UnionWith(new HashSet<TicketGroupingTemplate>{

                new TicketGroupingTemplate
                {
                    // Level 0 builds its path with PropertyPathInfo.New, while the other levels
                    // use Create with an explicit value type and a null second argument. All three
                    // results are cast to string for GroupedBy.
                    Order = 0,
                    GroupedBy = (string)PropertyPathInfo.New<BnkStatement>(b => b.IsDebit),
                        Header = @"<p>1.</p>
<p>Grouped by direction.</p>
<p>Current group direction is <data value=""[[#GroupBy(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#IsDebit)]]""><span style=""background-color:#33ff99;"">[[#Bank Entry.Direction]]</span></data></p>
<p><data value=""[[#GroupBy(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#IsDebit)]]"">&nbsp;</data></p>
<p>&nbsp;</p>"
                },
                new TicketGroupingTemplate
                {
                    Order = 1,
                    GroupedBy = (string)PropertyPathInfo.Create<BnkStatement, long>(b => b.Account.Id, null),
                    Header = @"<p>2.</p>
<p>Let's group by Rec Account</p>
<p>Current Rec Acc Code is <data value=""[[#RowDistinct(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#Account.Master.Code)]]"">[[#RowDistinct(Bank Entry.Reconciliation Account &ndash; (Extender).Company Account.Code)]]</data></p>
<p>For this entries you have <span style=""background-color:#ffff00;"">all</span></p>
<p><data value=""[[#RowAll(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#ChequeNB)]]"">[[#RowAll(Bank Entry.Cheque No)]]</data></p>
<p>and <span style=""background-color:#ffff00;"">distinct</span></p>
<p><data value=""[[#RowDistinct(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#ChequeNB)]]"">[[#RowDistinct(Bank Entry.Cheque No)]]</data></p>
<p>and in table</p>
<table style=""width:357.4px;""><tbody><tr style=""height:100%;""><td style=""width:100%;""><data value=""[[#Col(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#ChequeNB)]]"">[[#Col(Bank Entry.Cheque No)]]</data></td>
</tr>
</tbody></table>
<p>&nbsp;</p>"
                },
                new TicketGroupingTemplate
                {
                    Order = 2,
                    GroupedBy = (string)PropertyPathInfo.Create<BnkStatement, string>(b => b.ChequeNB, null),
                    Content = @"<p>3.</p>
<p>And group by Checkue No</p>
<p>Val:&nbsp;<data value=""[[#GroupBy(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#ChequeNB)]]"">[[#Bank Entry.Cheque No]]</data></p>
<p>And direction is <data value=""[[#GroupBy(a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#IsDebit)]]""><span style=""background-color:#33ff99;"">[[#Bank Entry.Direction]]</span></data><span style=""background-color:#33ff99;""></span></p>"
                }
            });
            // Saves the grouping template with its three levels.
            templatesRepo.Update(BnkStatementGroupingTemplate);


            // Built directly rather than from GetBaseNew, so it has none of the base header,
            // footer or page content. IsSubTicket marks it as a template meant to be embedded in
            // another one. Its class id is read from the BnkFileStatementEntry type. The table has
            // four label cells and one row of placeholders: a single value for the description and
            // Col placeholders over EntryDetails. Non-editable text spans with k-immutable
            // attributes wrap the bracket delimiters around each label. Description is not set,
            // and C# string concatenation treats a null string as empty when it is used below.
            TicketTemplate SubTemplateForBnkStatementEntry = new TicketTemplate
            {
                Code = "bankStatementEntries",
                IsPredefined = true,
                ClassId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(BnkFileStatementEntry)),
                Mode = TicketMode.SingleEntity,
                IsSubTicket = true,
                GeneralInfoContent = @"<table><tbody><tr style=""height:100%;""><td style=""width:25%;"">Descr</td><td style=""width:25%;"">Instruction transaction Id</td><td style=""width:25%;"">end transaction Id</td><td style=""width:25%;"">Check number</td></tr><tr style=""height:100%;""><td style=""width:25%;""><text id=""propParent""><text id=""beforeProp""></text><data value=""[[#0c89df3b-d83d-4b6b-acf8-f24e4a1737b8#AdditionalInformation]]""><text contenteditable=""false"" k-immutable=""7CQonNmbyh"">[[#</text>(P) ⊙𝅘Description<text contenteditable=""false"" k-immutable=""Y2kkRnmybA"">]]</text></data><text id=""afterProp""></text></text></td><td style=""width:25%;""><text id=""propParent""><text id=""beforeProp""></text><data value=""[[#Col(0c89df3b-d83d-4b6b-acf8-f24e4a1737b8#EntryDetails.InstructionId)]]""><text contenteditable=""false"" k-immutable=""42DCqlxXau"">[[#</text>Col((A) ⊙ᗕ[Entry details]𝅘Instruction transaction Id)<text contenteditable=""false"" k-immutable=""2SyeFiE1lQ"">]]</text></data><text id=""afterProp""></text></text></td><td style=""width:25%;""><text id=""propParent""><text id=""beforeProp""></text><data value=""[[#Col(0c89df3b-d83d-4b6b-acf8-f24e4a1737b8#EntryDetails.EndToEndId)]]""><text contenteditable=""false"" k-immutable=""bUxMD2j64A"">[[#</text>Col((A) ⊙ᗕ[Entry details]𝅘End to end transaction Id)<text contenteditable=""false"" k-immutable=""oPBVQFcnqh"">]]</text></data><text id=""afterProp""></text></text></td><td style=""width:25%;""><text id=""propParent""><text id=""beforeProp""></text><data value=""[[#Col(0c89df3b-d83d-4b6b-acf8-f24e4a1737b8#EntryDetails.CheckNumber)]]""><text contenteditable=""false"" k-immutable=""IOcDtNA5Hz"">[[#</text>Col((A) ⊙ᗕ[Entry details]𝅘Check number)<text contenteditable=""false"" k-immutable=""K5sEWWqxAF"">]]</text></data><text id=""afterProp""></text></text></td></tr></tbody></table>",
            };
            // Must run before BnkFileStatementTemplate is built, because that template reads this
            // object's Id and Code when its markup is assembled.
            templatesRepo.Update(SubTemplateForBnkStatementEntry);



            // The markup is assembled by concatenation, with the sub-template's Id turned into a
            // string by ToStringInvariant. The embedded data element's value holds a single-quoted
            // object with the sub-ticket 'id' and a 'propertyPath' naming ParentStatement twice.
            // The label text is wrapped in U+FEFF zero-width no-break spaces and names the
            // sub-ticket by its Code and Description. Regular string literals are used here, so
            // quotes are escaped with backslashes instead of being doubled.
            TicketTemplate BnkFileStatementTemplate = new TicketTemplate {
                IsPredefined = true,
                Mode = TicketMode.SingleEntity,
                Code = "Bfs",
                Description = "With entries",
                ClassId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(BnkFileStatement)),
                GeneralInfoContent = "<p>Main</p><p><text id=\"propParent\"><text id=\"beforeProp\"></text><data value=\"[[#7b97eb76-c720-4c8c-95ed-24d1ab212754#IBANAccountId]]\"><text contenteditable=\"false\" k-immutable=\"FO7A8ruCpQ\">[[#</text>(P) ⊙𝅘IBAN account Id<text contenteditable=\"false\" k-immutable=\"c3goTkweT8\">]]</text></data><text id=\"afterProp\"></text></text></p><p>Entries</p><div><text id=\"propParent\"><text id=\"beforeProp\"></text><data contenteditable=\"false\" value=\"[[#{'id':'"
                    + StringExtentions.ToStringInvariant(SubTemplateForBnkStatementEntry.Id)
                    + "','propertyPath':'0c89df3b-d83d-4b6b-acf8-f24e4a1737b8#ParentStatement#ParentStatement'}]]\" k-immutable=\"f6V89i6up6\"><text>[[#</text>\uFEFFsubticket("
                    + SubTemplateForBnkStatementEntry.Code + " (" + SubTemplateForBnkStatementEntry.Description
                    + ") for #Bank Statement Entries | Parent statement (Setup))\uFEFF<text>]]</text></data><text id=\"afterProp\"></text></text></div><p>&nbsp;</p>"
            };
            // Saves the file statement template, the last of the five and the only one that refers
            // to another template.
            templatesRepo.Update(BnkFileStatementTemplate);
        }
    }
}
