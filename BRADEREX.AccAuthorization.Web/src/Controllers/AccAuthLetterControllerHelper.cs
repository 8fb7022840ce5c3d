/*
 * Turns a letter's HTML into an EvoPdf document, and sends a letter's stored document for
 * electronic signature and later pulls back its status. PdfFileGeneration cuts the custom
 * pageheader and pagefooter blocks out of the body and turns them into header and footer elements.
 * A page-render callback then adds those elements, the company background pictures and page
 * numbers to each page. After conversion, stored pictures are drawn over the rectangles of the
 * mapped img tags, and delegatee attachments can be appended. Repositories and the template
 * processor arrive as Lazy values, so each is resolved on first use. Both signature methods
 * refresh the service token when CheckTokenValidity(180) is false and save entity changes inside a
 * transaction.
 */
using Castle.Core.Logging;
using Castle.Windsor;
using EvoPdf;
using Document = EvoPdf.Document;
using Kendo.Mvc.Extensions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ESignature.BatchTasks;
using MiroLin.Tech.BL.ESignature.General;
using MiroLin.Tech.BL.ESignature.Models;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Xml.Linq;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web.Models.ESign;
using BRADEREX.AccAuthorization.Web.Models.Letters;
using BRADEREX.GeneralSetup.BL;
using CastleHelper = MiroLin.BL.IocContainer;
using Castle.MicroKernel;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.PDF;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
	public class AccAuthLetterControllerHelper : IAccAuthLetterControllerHelper
	{

		/// <summary>
		/// One static font shared by every conversion for the page-number text; it is passed into
		/// the render callback rather than created per page.
		/// </summary>
		private static readonly Font _pageNumbersFont = new Font("Times New Roman", 10, GraphicsUnit.Point);
		private readonly Lazy<ILogger> _logger;
		private Lazy<UserTemplateProcessor> _userTemplateProcessor;
		private Lazy<IRepository<BRADEREX.GeneralSetup.BL.Employee, int>> _employeeRepository;
		private Lazy<IAccAuthLettersRepoFactory> _accAuthLettersRepoFactory;
		private Lazy<IViewRepository<AccAuthLetterVM, long>> _letterViewRepository;
		/// <summary>
		/// Page side margin: used in points for the html margin and the background offset, and as a
		/// plain number for lines, text and footer sizes.
		/// </summary>
		private const float PDF_DOC_MARGIN = 42;
		/// <summary>
		/// Header and footer side padding in px, ten more than the page margin.
		/// </summary>
		private const float PDF_DOC_MARGIN_PLUS10 = 52;

		protected ILogger Logger
		{
			get { return _logger.Value; }
		}

		protected UserTemplateProcessor UserTemplateProcessor
		{
			get { return _userTemplateProcessor.Value; }
		}

		protected IRepository<BRADEREX.GeneralSetup.BL.Employee, int> EmployeeRepository
		{
			get { return _employeeRepository.Value; }
		}

		protected IAccAuthLettersRepoFactory AccAuthLettersRepoFactory
		{
			get { return _accAuthLettersRepoFactory.Value; }
		}

		protected IRepository<AccAuthLetterUserTemplate, int> AccAuthLetterUserTemplateRepository
		{
			get { return AccAuthLettersRepoFactory.AccAuthLetterUserTemplateRepository; }
		}

		protected IRepository<LetterUserTemplate, int> LetterUserTemplateRepository
		{
			get { return AccAuthLettersRepoFactory.LetterUserTemplateRepository; }
		}

		protected IRepository<AccAuthLetter, long> LetterRepository
		{
			get { return AccAuthLettersRepoFactory.LetterRepository; }
		}

		protected IViewRepository<AccAuthLetterVM, long> LetterViewRepository
		{
			get { return _letterViewRepository.Value; }
		}

		/// <summary>
		/// Only stores the Lazy wrappers; nothing is resolved until a property is first read.
		/// </summary>
		public AccAuthLetterControllerHelper(
			Lazy<IAccAuthLettersRepoFactory> accAuthRepositories,
			Lazy<UserTemplateProcessor> userTemplateProcessor,
			Lazy<IRepository<BRADEREX.GeneralSetup.BL.Employee, int>> employeeRepo,
			Lazy<IViewRepository<AccAuthLetterVM, long>> letterViewRepository,
			Lazy<ILogger> logger)
		{
			_userTemplateProcessor = userTemplateProcessor;
			_accAuthLettersRepoFactory = accAuthRepositories;
			_employeeRepository = employeeRepo;
			_letterViewRepository = letterViewRepository;
			_logger = logger;
		}

		/// <summary>
		/// The factory and template processor are disposed only if their Lazy was already created.
		/// The other two fields are nulled, so reading EmployeeRepository or LetterViewRepository
		/// after Dispose throws NullReferenceException.
		/// </summary>
		public void Dispose()
		{
			LazyHelper.DisposeIfInited(ref _accAuthLettersRepoFactory);
			LazyHelper.DisposeIfInited(ref _userTemplateProcessor);
			_employeeRepository = null;
			_letterViewRepository = null;
		}

		/// <summary>
		/// The rule's default template wins when useRuleTemplate is set and the letter, its rule
		/// and that template all exist. Otherwise the template is looked up by description, and
		/// EntityNotFoundException is thrown if neither is found.
		/// </summary>
		public string GetLetterTemplate(long id, string templateName, bool useRuleTemplate = false)
		{
			LetterUserTemplate template = null;

			if (useRuleTemplate)
			{
				if (LetterRepository.Get(id)?.ByRule?.DefaultTemplate != null)
				{
					template = LetterRepository.Get(id).ByRule.DefaultTemplate;
				}
			}

			if (template == null)
			{
				// With duplicate descriptions, the first row the query returns is taken.
				template = LetterUserTemplateRepository.Queryable.FirstOrDefault(templ => templ.Description == templateName);
			}

			if (template == null)
			{
				throw new EntityNotFoundException("User Template Not Found");
			}

			return UserTemplateProcessor.GetTemplate(id, template.Id);
		}

		/// <summary>
		/// Lists all template descriptions and attaches the missing-attachment warning for the
		/// given ids.
		/// </summary>
		public LetterTemplatesViewModel GetLetterTemplatesModel(List<long> ids, string actionName = "ShowLetter", bool showTemplateByRuleLink = false, string byRuleTemplateActionName = "")
		{
			if (ids == null) throw new ArgumentNullException("ids");
			var templates = LetterUserTemplateRepository.Queryable.Select(template => template.Description).ToList();

			// Loads only the requested letters that lack a rule default template. When the flag is
			// off this stays null, so the link flag below becomes false.
			var lettersWithoutTemplateByRule =
				showTemplateByRuleLink
					? LetterRepository.Queryable
						.Where(letter => ids.Contains(letter.Id) &&
						 (letter.ByRule == null || (letter.ByRule.DefaultTemplate == null))).ToList()
					: null;

			var model = new LetterTemplatesViewModel
			{
				Ids = ids,
				Descriptions = templates,
				ActionName = actionName,
				ShowTemplateByRuleLink = lettersWithoutTemplateByRule?.Count == 0,
				ByRuleTemplateActionName = byRuleTemplateActionName,
				WarningMessage = PdfGenerationWarning(ids)
			};
			return model;
		}

		/// <summary>
		/// Same model built from the AccAuthLetter user templates, with a fixed action and no
		/// rule-template link.
		/// </summary>
		public LetterTemplatesViewModel GetLetterTemplatesModelCr(List<long> ids)
		{
			if (ids == null) throw new ArgumentNullException("ids");
			var templates = AccAuthLetterUserTemplateRepository.Queryable.Select(template => template.Description).ToList();
			var model = new LetterTemplatesViewModel
			{
				Ids = ids,
				Descriptions = templates,
				ActionName = "ShowLetterCr",
				WarningMessage = PdfGenerationWarning(ids)
			};
			return model;
		}

		/// <summary>
		/// Reads the first height attribute, assuming a quote follows "height=", and stops at the
		/// next quote or "p". For example, height="120px" reads "120" and returns 120. No attribute
		/// or unparsable text yields 0, so the minimum of 20 is returned.
		/// </summary>
		private static int GetMainElementHeight(string htmlString)
		{
			int elementHeight = 0;
			int heightAttrIndex = htmlString.IndexOf("height=", StringComparison.Ordinal);
			int startHeightIndex = heightAttrIndex + "height=\"".Length;
			int endHeightIndex = heightAttrIndex >= 0 && startHeightIndex <= htmlString.Length
				? htmlString.IndexOfAny("'\"p".ToCharArray(), startHeightIndex)
				: -1;
			if (startHeightIndex >= 0 && endHeightIndex > startHeightIndex)
			{
				int.TryParse(htmlString.Substring(startHeightIndex, endHeightIndex - startHeightIndex), out elementHeight);
			}
			return Math.Max(elementHeight, 20);
		}

		/// <summary>
		/// Builds a new Regex on every call.
		/// </summary>
		private static string PatternReplace(string input, string regPattern, string replacement)
		{
			Regex rgx = new Regex(regPattern);
			return rgx.Replace(input, replacement);
		}

		/// <summary>
		/// Header and footer blocks must use the exact form &lt;pageheader data-start-page="N"&gt;
		/// or the footer equivalent, with a quoted value; any other form is left in the body as
		/// ordinary markup.
		/// </summary>
		public Document PdfFileGeneration(string htmlContent, long letterId, bool addAttachments, Func<string, Uri> getUri, Func<long, AttachedFileStore> getFileById)
		{
			if (htmlContent == null) throw new ArgumentNullException("htmlContent");
			if (getUri == null) throw new ArgumentNullException("getUri");
			if (getFileById == null) throw new ArgumentNullException("getFileById");

			string headerHtmlContent = null;
			string footerHtmlContent = null;
			// Start pages default to 1. int.TryParse sets them to 0 when the value is unreadable,
			// and 0 makes the block appear on every page.
			int headerStartPage = 1, footerStartPage = 1;

			int headerTagStart = htmlContent.IndexOf("<pageheader data-start-page=", StringComparison.Ordinal);

			int headerTagEnd = -1, headerTagClose = -1;
			if (headerTagStart >= 0)
			{
				headerTagEnd = htmlContent.IndexOf(">", headerTagStart, StringComparison.Ordinal);
				// Skips the opening quote and drops the closing one. For <pageheader
				// data-start-page="2">, the prefix is 28 characters, the tag end is at offset 31,
				// so the substring starts at 29 with length 31-28-2=1, which is "2".
				int.TryParse(htmlContent.Substring(headerTagStart + "<pageheader data-start-page=".Length + 1,
					headerTagEnd - headerTagStart - "<pageheader data-start-page=".Length - 2),
					out headerStartPage);
				headerTagClose = htmlContent.IndexOf("</pageheader>", headerTagStart, StringComparison.Ordinal);
			}

			// The header is taken only when both tags exist and the opening tag ends before the
			// closing tag.
			if ((headerTagEnd >= 0) && (headerTagClose >= 0) && (headerTagEnd < headerTagClose))
			{
				headerHtmlContent = htmlContent.Substring(headerTagEnd + ">".Length, headerTagClose - headerTagEnd - ">".Length);
				// Removes the whole block, both tags included, so the header text is not rendered
				// again in the body.
				htmlContent = htmlContent.Remove(headerTagStart, headerTagClose - headerTagStart + "</pageheader>".Length);
			}

			HtmlToPdfElement headerHtmlElement = null;

			if (headerHtmlContent != null)
			{
				int elementHeight = GetMainElementHeight(headerHtmlContent);
				// The absolutely positioned div gets the same height the PDF element is given, so
				// the element and its content agree on size.
				headerHtmlContent = "<div style='padding-left: " + PDF_DOC_MARGIN_PLUS10.ToStringInvariant() + "px; padding-right: " + PDF_DOC_MARGIN_PLUS10.ToStringInvariant() + "px; position: absolute; height:" + elementHeight.ToStringInvariant() + "px;'>" + headerHtmlContent + "</div>";
				headerHtmlElement = new HtmlToPdfElement(headerHtmlContent, null)
				{
					Height = elementHeight,
					FitHeight = true
				};
			}

			int footerTagStart = htmlContent.IndexOf("<pagefooter data-start-page=", StringComparison.Ordinal);
			int footerTagEnd = -1, footerTagClose = -1;
			if (footerTagStart >= 0)
			{
				footerTagEnd = htmlContent.IndexOf(">", footerTagStart, StringComparison.Ordinal);
				int.TryParse(htmlContent.Substring(footerTagStart + "<pagefooter data-start-page=".Length + 1,
					footerTagEnd - footerTagStart - "<pagefooter data-start-page=".Length - 2),
					out footerStartPage);
				// The closing tag is searched from just past the opening tag, while footerTagStart
				// stays at its "<" as in the header branch.
				int footerContentStart = footerTagEnd + ">".Length;
				footerTagClose = htmlContent.IndexOf("</pagefooter>", footerContentStart, StringComparison.Ordinal);
			}

			if ((footerTagEnd >= 0) && (footerTagClose >= 0) && (footerTagEnd < footerTagClose))
			{
				footerHtmlContent = htmlContent.Substring(footerTagEnd + ">".Length, footerTagClose - footerTagEnd - ">".Length);
				htmlContent = htmlContent.Remove(footerTagStart, footerTagClose - footerTagStart + "</pagefooter>".Length);
				// Whitespace runs collapse to one space before the paragraph margins are zeroed,
				// so the three <p> forms below match predictably.
				footerHtmlContent = PatternReplace(footerHtmlContent, "\\s+", " ");
				footerHtmlContent = footerHtmlContent
					.Replace("<p>", "<p style='margin-top:0!important; margin-bottom:0!important; '>")
					.Replace("<p style=\"", "<p style=\"margin-top:0!important; margin-bottom:0!important; ")
					.Replace("<p style='", "<p style='margin-top:0!important; margin-bottom:0!important; ");
			}

			// A footer is static when it is absent or has neither page placeholder; only a
			// non-static one needs a variable element.
			bool isStaticFooter = footerHtmlContent == null || (!footerHtmlContent.Contains("[[PageNo]]") && !footerHtmlContent.Contains("[[TotPages]]"));

			HtmlToPdfElement footerElement = null;

			if (footerHtmlContent != null)
			{
				int elementHeight = GetMainElementHeight(footerHtmlContent);
				footerHtmlContent = "<div style='padding-left: " + PDF_DOC_MARGIN_PLUS10.ToStringInvariant() + "px; padding-right: " + PDF_DOC_MARGIN_PLUS10.ToStringInvariant() + "px; position: absolute; height:" + elementHeight.ToStringInvariant() + "px;'>" + footerHtmlContent + "</div>";

				if (!isStaticFooter)
				{
					// &p; and &P; are the tokens HtmlToPdfVariableElement fills per page with the
					// page number and the page count.
					footerHtmlContent = footerHtmlContent
						.Replace("[[PageNo]]", "&p;")
						.Replace("[[TotPages]]", "&P;");
					footerElement = new HtmlToPdfVariableElement(footerHtmlContent, null);
				}
				else
				{
					footerElement = new HtmlToPdfElement(footerHtmlContent, null);
				}

				footerElement.Height = elementHeight;
				footerElement.FitHeight = true;
			}

			// Empty paragraphs get a non-breaking space so they keep their line height in the PDF.
			// Entities in the markup are kept as written.
			string htmlContentDecoded = htmlContent
				.Replace("<p></p>", "<p>&nbsp;</p>")
				.Replace("<p><span></span></p>", "<p><span>&nbsp;</span></p>");

			// Wraps the body with left and right page margins and a font stylesheet link, which
			// resolves against the base URL passed to the converter.
			htmlContentDecoded = "<html style=\"margin: 0 " + PDF_DOC_MARGIN.ToStringInvariant() + "pt 0 " + PDF_DOC_MARGIN.ToStringInvariant() +
				"pt;\"><head><link rel=\"stylesheet\" href=\"/content/areas/braderex/letter-fonts.css\" /></head>" +
				"<body>" + htmlContentDecoded + "</body></html>";

			var pdf = new PdfConverter { PdfDocumentOptions = { ShowHeader = true } };
			pdf.SetLicenseKey();

			// Backgrounds come from the account owner company of the letter's first authorisation:
			// PICTURE files with the first-page role and the later-page role. A missing letter,
			// authorisation or company leaves both null, so no background is drawn.
			var letter = LetterRepository.Get(letterId);
			AttachedFileStore bg1Page = null, bg2Page = null;

			if (letter != null && letter.Authorisations.Count > 0)
			{
				var authorisation = letter.Authorisations.First();
				var company = CastleHelper.Get<IRepository<Company2Auth, int>>().Get(authorisation.Account.Master.AccOwner.Id);
				if (company != null)
				{
					bg1Page = company.Master.Files.FirstOrDefault(f => f.FileStore.Type.Name == "PICTURE" && f.FileStore.Role?.Code == "LETTER_BKGR_1ST")?.FileStore;
					bg2Page = company.Master.Files.FirstOrDefault(f => f.FileStore.Type.Name == "PICTURE" && f.FileStore.Role?.Code == "LETTER_BKGR_2ND")?.FileStore;
				}
			}

			// The lambda captures the background files and the header and footer elements, so
			// every page rendered by this converter receives them.
			pdf.PrepareRenderPdfPageEvent += eventParams => PrepareRenderPdfPageEvent(
					eventParams, bg1Page, bg2Page, headerHtmlElement, footerElement, _pageNumbersFont, headerStartPage, footerStartPage);

			// Mapping IMG elements makes the converter report each image's page rectangles after
			// conversion.
			pdf.HtmlElementsMappingOptions.HtmlElementSelectors = new[] { "IMG" };

			var pdfDocument = pdf.GetPdfDocumentObjectFromHtmlString(htmlContentDecoded, getUri("/").AbsoluteUri);

			#region Draw stored images over their mapped positions

			// Each mapped image whose src routes to a numeric id is redrawn from the stored file
			// over its rendered position. An image split across pages has one rectangle per page.
			foreach (var htmlImage in pdf.HtmlElementsMappingOptions.HtmlElementsMappingResult)
			{
				string src = htmlImage.HtmlElementOuterHtml;
				// XDocument.Parse needs well-formed XML, and img tags usually come without a
				// closing tag.
				if (src.IndexOf("</img>", StringComparison.Ordinal) == -1)
				{
					src += "</img>";
				}
				src = XDocument.Parse(src).Element("img").Attribute("src").Value;
				var req = new HttpRequest(null, getUri(src).AbsoluteUri, null);
				var resp = new HttpResponse(new StringWriter());
				var context = new HttpContext(req, resp);
				// A throwaway HttpContext lets the route table resolve the src URL; sources that
				// match no route, or have no numeric id, keep their rendered image.
				var routeData = RouteTable.Routes.GetRouteData(new HttpContextWrapper(context));

				if (routeData?.Values["id"] != null && long.TryParse(routeData.Values["id"].ToString(), out var imgId))
				{
					AttachedFileStore imageInfo = getFileById(imgId);
					var imgContent = imageInfo?.GetContentPrepared();
					if ((imgContent != null) && (imageInfo.Type.Name == "PICTURE"))
					{
						Image img;
						using (MemoryStream ms = new MemoryStream(imgContent))
						using (Image streamImg = Image.FromStream(ms))
						{
							// The copy into a new Bitmap detaches the picture from the stream,
							// since an Image from Image.FromStream needs its stream for its whole
							// life.
							img = new Bitmap(streamImg);
						}
						foreach (HtmlElementPdfRectangle rect in htmlImage.PdfRectangles)
						{
							PdfPage page = pdfDocument.Pages[rect.PageIndex];
							RectangleF pdfRect = rect.Rectangle;
							ImageElement imagePdfElement = new ImageElement(pdfRect.X, pdfRect.Y, pdfRect.Width, pdfRect.Height, img);
							page.AddElement(imagePdfElement);
						}
						img.Dispose();
					}
				}
			}
			#endregion

			if (addAttachments)
			{
				// Distinct ids of the letter's delegatees that have at least one master file;
				// their employee files are then loaded in last-name order.
				var delegatees = LetterRepository.Queryable.Where(letter => letter.Id == letterId)
					.SelectMany(let => let.Authorisations)
					.Where(accAuth => accAuth.Delegatee.Master.Files.Count > 0)
					.Select(accauth => accauth.Delegatee.Id).Distinct().ToList();
				var delegateeFiles = EmployeeRepository
					.Queryable
					.OrderBy(emp => emp.Contact.Person.Last)
					.Where(emp => delegatees.Contains(emp.Id))
					.Select(emp => new KeyValuePair<PersonName, ISet<EmployeeFileStore>>(emp.Contact.Person, emp.Files))
					.ToList();
				if (delegateeFiles.Count > 0)
				{
					PdfPage page = null;
					float endPos = 0;
					foreach (KeyValuePair<PersonName, ISet<EmployeeFileStore>> delegateeFile in delegateeFiles)
					{
						// Only files with content whose type is PDF or PICTURE are appended.
						var files =
							delegateeFile.Value.Where(
								fileStore =>
									fileStore?.FileStore?.GetContentPrepared() != null &&
									(fileStore.FileStore.Type.Name == "PDF" ||
									 fileStore.FileStore.Type.Name == "PICTURE"));
						foreach (var file in files)
						{
							// endPos is 0 before the first file and after any PDF, so a picture in
							// those cases starts on a new page. Pictures that follow one another
							// are stacked on the same page.
							if ((endPos == 0) && (file.FileStore.Type.Name != "PDF"))
							{
								page = pdfDocument.AddPage();
							}
							// The label is the delegatee's first and last name, drawn beside each
							// picture.
							page = InsertDelegateeFileToPdfLetter(delegateeFile.Key.First + " " + delegateeFile.Key.Last, file.FileStore, pdfDocument, page, endPos, out endPos);
						}
					}
				}
			}

			pdf.PrepareRenderPdfPageEvent -= eventParams => PrepareRenderPdfPageEvent(
					eventParams, bg1Page, bg2Page, headerHtmlElement, footerElement, _pageNumbersFont, headerStartPage, footerStartPage);
			return pdfDocument;
		}

		/// <summary>
		/// A PDF is appended as whole pages and returns endPos 0. A picture is placed at startPos
		/// on the given page, or on a new page if it would not fit. endPos returns 15 below the
		/// picture's bottom, where the next picture goes.
		/// </summary>
		private static PdfPage InsertDelegateeFileToPdfLetter(string name, AttachedFileStore fileInfo, Document document, PdfPage page, float startPos, out float endPos)
		{
			const int margin = 42;
			endPos = 0;
			using (var ms = new MemoryStream(fileInfo.GetContentPrepared()))
			{
				if (fileInfo.Type.Name == "PDF")
				{
					document.AppendDocument(new Document(ms));
				}
				else
				{
					Image image = Image.FromStream(ms);
					FrameDimension frames = new FrameDimension(image.FrameDimensionsList[0]);
					// For multi-frame images, only the first frame is used.
					if (image.GetFrameCount(frames) > 1)
					{
						image.SelectActiveFrame(frames, 0);
						image = new Bitmap(image);
					}
					// Fits the picture into the width left after both margins and a 100-wide name
					// column. For a page 595 wide and an image 1000 wide, the scale is
					// (595-84-100)/1000 = 0.411.
					float scaleFactor = (page.PageSize.Width - margin * 2 - 100) / image.Width;
					// The overflow check applies only when the picture is not first on the page; a
					// first picture is placed even if it is taller than the page.
					if ((startPos != 0) && (startPos + image.Height * scaleFactor > page.PageSize.Height - margin * 2))
					{
						page = document.AddPage();
						startPos = 0;
					}
					if (startPos > 0)
					{
						// A gray rule 8 above each picture except the first on a page separates
						// one delegatee's picture from the last.
						var line = new RectangleElement(PDF_DOC_MARGIN, startPos - 8, page.PageSize.Width - margin * 2, 0)
						{
							ForeColor = Color.Gray,
							LineStyle = { LineWidth = 1 }
						};
						page.AddElement(line);
					}
					ImageElement imageElement = new ImageElement(margin + 100, startPos, image.Width * scaleFactor, image);
					// EndPageBounds gives the bottom on the page where the element finished; the
					// 15 is the gap before the next picture.
					endPos = page.AddElement(imageElement).EndPageBounds.Bottom + 15;
					FontFamily fontFamily = new FontFamily("Times New Roman");
					Font font = new Font(fontFamily, 10, GraphicsUnit.Point);
					TextElement signer = new TextElement(PDF_DOC_MARGIN, startPos, name, font)
					{
						ForeColor = Color.Black,
						EmbedSysFont = true,
						TextAlign = HorizontalTextAlign.Left
					};
					page.AddElement(signer);
					image.Dispose();
					font.Dispose();
					fontFamily.Dispose();
				}
			}

			return page;
		}

		/// <summary>
		/// Runs one query per letter id and collects the master codes of delegatees that have no
		/// files. Distinct applies per letter only, so a code shared by two letters appears twice.
		/// Returns an empty string when there are none, otherwise the localized warning.
		/// </summary>
		private string PdfGenerationWarning(List<long> accAuthLetterIds)
		{
			var accAuths = new List<string>();
			foreach (var accAuthLetterId in accAuthLetterIds)
			{
				accAuths.AddRange(LetterRepository.Queryable.Where(letter => letter.Id == accAuthLetterId)
					.SelectMany(let => let.Authorisations)
					.Where(accAuth => accAuth.Delegatee.Master.Files.Count == 0)
					.Select(accAuth => accAuth.Delegatee.Master.Code)
					.Distinct().ToList());
			}
			if (accAuths.Count <= 0)
			{
				return string.Empty;
			}
			var delegateesString = string.Join(", ", accAuths);
			return SR.DelegateesWithoutAttachments(delegateesString);
		}

		/// <summary>
		/// Called for each page before rendering: page index 0 gets the first-page background and
		/// later pages the second. The header is added once the page number reaches
		/// headerStartPage.
		/// </summary>
		private static void PrepareRenderPdfPageEvent(
			PrepareRenderPdfPageParams eventParams,
			AttachedFileStore bg1Page,
			AttachedFileStore bg2Page,
			HtmlToPdfElement headerHtmlElement,
			HtmlToPdfElement footerElement,
			Font pageNumbersFont, int headerStartPage, int footerStartPage)
		{
			PdfPage page = eventParams.Page;
			if (page.Index == 0)
			{
				AddBackgroundToPage(page, bg1Page);
			}
			else if (page.Index > 0)
			{
				AddBackgroundToPage(page, bg2Page);
			}

			if (eventParams.PageNumber >= headerStartPage && headerHtmlElement != null)
			{
				page.AddHeaderTemplate(headerHtmlElement.Height);
				page.Header.AddElement(headerHtmlElement);
			}

			// Before footerStartPage, or with no footer element, the page still gets a footer
			// twice the margin high holding page numbers only. For example, footerStartPage 2
			// gives page 1 an 84-high footer with just the number.
			if (eventParams.PageNumber >= footerStartPage && footerElement != null)
			{
				page.AddFooterTemplate((float)footerElement.Height);
				DrawPageFooter(page.Footer, footerElement, pageNumbersFont);
			}
			else
			{
				page.AddFooterTemplate((float) PDF_DOC_MARGIN * 2);
				DrawPageFooter(page.Footer, null, pageNumbersFont);
			}
		}

		/// <summary>
		/// The page-number text is drawn right-aligned, a margin above the footer's bottom and 21
		/// short of its width. It is skipped only when no font is given, and PdfFileGeneration
		/// always passes the shared font.
		/// </summary>
		private static void DrawPageFooter(Template footerTemplate, HtmlToPdfElement footerHtmlElement, Font pageNumbersFont)
		{
			if (footerHtmlElement != null)
			{
				footerTemplate.AddElement(footerHtmlElement);
			}

			if (pageNumbersFont == null)
			{
				return;
			}

			// SR.PageNum is used as a format string; the page tokens are passed as its arguments
			// so the converter fills them per page.
			var htmlCodePaging = string.Format(Cult.Inv(), SR.PageNum, "&p;", "&P;");

			TextElement pageNumbers = new TextElement(0, footerTemplate.Height - PDF_DOC_MARGIN, htmlCodePaging, pageNumbersFont)
			{
				Width = footerTemplate.Width - 21,
				EmbedSysFont = true,
				TextAlign = HorizontalTextAlign.Right,
				ForeColor = Color.Black
			};

			footerTemplate.AddElement(pageNumbers);
		}

		private static void AddBackgroundToPage(PdfPage pdfPage, AttachedFileStore background)
		{
			var byteArray = background?.GetContentPrepared();

			// PDF backgrounds are skipped by file-name extension, matched case-insensitively; only
			// picture content is drawn.
			if ((byteArray == null) || background.Name.EndsWith(".pdf", true, System.Globalization.CultureInfo.CurrentCulture))
			{
				return;
			}

			var pageWidth = pdfPage.PageSize.Width;
			var pageHeight = pdfPage.PageSize.Height;

			var image = (Bitmap)new ImageConverter().ConvertFrom(byteArray);

			// The picture is stretched to the full page, ignoring its aspect ratio. It is shifted
			// up by the margin.
			var imageElement = new ImageElement(0, -PDF_DOC_MARGIN, pageWidth, pageHeight, image)
			{
				KeepAspectRatio = false,
				EnlargeEnabled = true
			};

			pdfPage.AddElement(imageElement);
			image.Dispose();
		}

		public EntityWithExtenders<AccAuthLetterVM, long> GetLetterViewTemplate(EntityWithExtenders<AccAuthLetterVM, long> entity)
		{
			return LetterViewRepository.CreateNewTemplateWithExtenders(entity);
		}

		public EntityWithExtenders<AccAuthLetter, long> GetLetterEntity(long id)
		{
			return LetterRepository.GetWithExtenders(id);
		}

		public AccAuthLetter GetLetterById(long id)
		{
			return LetterRepository.Get(id);
		}

		/// <summary>
		/// The predicate is a Func rather than an expression, so Where runs in memory: every letter
		/// is loaded, then filtered.
		/// </summary>
		public List<AccAuthLetter> GetLettersBy(Func<AccAuthLetter, bool> predicate)
		{
			return LetterRepository.Queryable.Where(predicate).ToList();
		}

		public void UpdateLetters(IList<AccAuthLetter> list)
		{
			LetterRepository.Update(list);
		}

		/// <summary>
		/// A missing letter and a letter without a signature document raise different not-found
		/// messages.
		/// </summary>
		public AttachedFileStore GetDocumentFromLetter(long letterId)
		{
			var letter = GetLetterById(letterId);

			if (letter != null)
			{
				return letter.DSignDocument?.FileStore ?? throw new EntityNotFoundException(SR.LetterDocNotFound);
			}

			throw new EntityNotFoundException(SR.LetterNotFound);
		}

		public void SendDSDocForSign(long letterId, ESignSendToDSSettingsModal settings)
		{
			if (settings == null) throw new ArgumentNullException(nameof(settings));

			var letter = GetLetterById(letterId);
			if (letter == null)
			{
				throw new EntityNotFoundException(SR.LetterNotFound);
			}

			var attachedFile = letter.DSignDocument?.FileStore;
			if (attachedFile == null)
			{
				throw new EntityNotFoundException(SR.LetterDocNotFound);
			}

			// Both branches of the name expression produce settings.DocName's value. The extension
			// is the stored file's type name.
			var eSignDoc = new ESignDocument
			{
				Name = settings.DocName != attachedFile.Name ? settings.DocName : attachedFile.Name,
				DocBase64 = Convert.ToBase64String(attachedFile.GetContentPrepared()),
				Extension = attachedFile.Type.Name
			};

			// The signature service is resolved from the container by its registered component
			// name.
			IESignature dsSign = CastleHelper.Get<IESignature>("DocuSignESignature");
			if (!dsSign.CheckTokenValidity(180))
			{
				Logger.Info("Updating JWT token before sending document to DS system...");
				try
				{
					// A token refresh failure is logged and rethrown, so nothing is sent.
					dsSign.UpdateJWTToken();
				}
				catch (Exception)
				{
					Logger.Error("Error in updating JWT token before sending document to DS system...");
					throw;
				}
			}

			string envelopeId = null;
			// The envelope id comes back through the out parameter and is stored below with
			// eSignDoc.Id as it stands after the call.
			dsSign.SendDocuments(settings.Subject, settings.Recipients, new List<ESignDocument> { eSignDoc }, out envelopeId);

			// The ids and Sent status are saved in one transaction after the send has returned. If
			// the send throws, the letter is left unchanged.
			CastleHelper.Get<ISessionHelper>().DoInTransaction(() =>
			{
				letter.DSignDocument.DocumentId = eSignDoc.Id;
				letter.DSignDocument.EnvelopeId = envelopeId;
				letter.DSignDocument.Status = ESignDocStatus.Sent;
				LetterRepository.Update(letter);
			});

			if (!settings.RunDocCheckStatusBatchTask) return;

			IESignBatchTasksHelper batchTaskHelper = CastleHelper.Get<IESignBatchTasksHelper>("DSignBatchTasksHelper");
			// The status-check task is given the letter repository's registered component name and
			// the DSignDocument, Status and FileStore property names. This tells it by name where
			// to write its results.
			var lettersHandler = CastleHelper.Kernel.GetHandler(typeof(IRepository<AccAuthLetter, long>));
			try
			{
				batchTaskHelper.RunDocCheckStatusTask(letterId, envelopeId, eSignDoc.Id, settings.CronExpression,
					lettersHandler.ComponentModel.Name, nameof(AccAuthLetter.DSignDocument), nameof(AccAuthLetterESignDocument.Status), nameof(AccAuthLetterESignDocument.FileStore));
			}
			catch (Exception)
			{
				Logger.Error("Error happened while trying to run DocuSign DocCheckStatus batch task...");
				throw;
			}
		}

		/// <summary>
		/// Compares the service's envelope status with the stored one. Only when they differ does
		/// it save the new status, with the signed content if completed, and report the caption.
		/// Otherwise it reports false and an empty string.
		/// </summary>
		public void CheckUpdateDSDocStatus(long letterId, out bool isStatusUpdated, out string updatedStatus)
		{
			var letter = GetLetterById(letterId);
			if (letter == null)
			{
				throw new EntityNotFoundException(SR.LetterNotFound);
			}

			var dSignDoc = letter.DSignDocument;
			if (dSignDoc == null)
			{
				throw new EntityNotFoundException(SR.LetterDocNotFound);
			}

			var dsSign = CastleHelper.Get<IESignature>("DocuSignESignature");
			if (!dsSign.CheckTokenValidity(180))
			{
				Logger.Info("Updating JWT token before checking&updating document status...");
				try
				{
					dsSign.UpdateJWTToken();
				}
				catch (Exception)
				{
					Logger.Error("Error in updating JWT token before checking&updating document status...");
					throw;
				}
			}

			var newStatus = dsSign.GetEnvelopeStatus(dSignDoc.EnvelopeId);

			if (newStatus != dSignDoc.Status)
			{
				byte[] signedDocContent = null;
				// The signed document is downloaded only on completion. For any other status,
				// the stored content is kept.
				if (newStatus == ESignDocStatus.Completed)
				{
					var signedDoc = dsSign.GetEnvelopeDocument(dSignDoc.EnvelopeId, dSignDoc.DocumentId);
					using (var ms = new MemoryStream())
					{
						signedDoc.CopyTo(ms);
						signedDocContent = ms.ToArray();
					}
				}

				// The download is finished before the transaction opens, so only the entity writes
				// run inside it.
				CastleHelper.Get<ISessionHelper>().DoInTransaction(() =>
				{
					dSignDoc.Status = newStatus;
					if (signedDocContent != null)
					{
						dSignDoc.FileStore.SetContent(signedDocContent);
					}
					LetterRepository.Update(letter);
				});

				isStatusUpdated = true;
				updatedStatus = newStatus.GetEnumElementCaption();
				return;
			}

			isStatusUpdated = false;
			updatedStatus = string.Empty;
		}
	}
}
