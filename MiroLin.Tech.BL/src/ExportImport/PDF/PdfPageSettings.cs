namespace MiroLin.Tech.BL.ExportImport.PDF
{
    public enum PageOrientation { Portrait, Landscape }

    /// <summary>Page layout of a PDF export; margins in points.</summary>
    public class PdfPageSettings : IBaseExportSettings<PdfPageSettings>
    {
        public PageOrientation PageOrientation { get; set; }
        public float LeftMargin { get; set; } = 36;
        public float TopMargin { get; set; } = 36;
        public float RightMargin { get; set; } = 36;
        public float BottomMargin { get; set; } = 36;
        public long? TemplateId { get; set; }
        public bool UseTemplate { get; set; }

        public PdfPageSettings GetDefaultSettings() => new PdfPageSettings();

        /// <summary>Negative margins (unset fields of a posted form) become zero.</summary>
        public void NormalizeSettings()
        {
            if (LeftMargin < 0) LeftMargin = 0;
            if (TopMargin < 0) TopMargin = 0;
            if (RightMargin < 0) RightMargin = 0;
            if (BottomMargin < 0) BottomMargin = 0;
        }
    }
}
