// Stand-in for the commercial Aspose.Pdf library, which cannot be had here: an HTML document is
// rendered to PDF with iTextSharp's HtmlWorker.
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;

namespace Aspose.Pdf
{
    public class PageInfo
    {
        public bool IsLandscape { get; set; }
    }

    public class HtmlLoadOptions
    {
        public HtmlLoadOptions(string basePath)
        {
        }

        public PageInfo PageInfo { get; } = new PageInfo();
    }

    public class Document
    {
        private readonly string html;
        private readonly HtmlLoadOptions options;

        public Document(Stream stream, HtmlLoadOptions options)
        {
            html = new StreamReader(stream).ReadToEnd();
            this.options = options;
        }

        public void Save(string path)
        {
            iTextSharp.text.Document pdf = new iTextSharp.text.Document(options.PageInfo.IsLandscape ? PageSize.A4.Rotate() : PageSize.A4);
            using (FileStream output = new FileStream(path, FileMode.Create))
            {
                PdfWriter.GetInstance(pdf, output);
                pdf.Open();
                pdf.Add(new Paragraph(" "));
                foreach (IElement element in HtmlWorker.ParseToList(new StringReader(html), new StyleSheet()))
                    pdf.Add(element);
                pdf.Close();
            }
        }
    }

    /// <summary>There is no licence to be had for the stand-in: every licence is refused.</summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is not valid.");
        }
    }
}
