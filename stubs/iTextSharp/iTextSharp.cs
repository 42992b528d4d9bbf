// Stands in for iTextSharp (iTextSharp.text.pdf.PdfReader and the text extraction of
// iTextSharp.text.pdf.parser): only the members the program calls. The reading is handed on to
// PdfPig; a page's text comes line by line from its ContentOrderTextExtractor, lines separated by
// "\n". The file is read into memory at once, so it is never left open or locked. No type named
// Path is defined here.
using System.IO;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace iTextSharp.text.pdf
{
    public class PdfReader
    {
        internal readonly byte[] m_Bytes;

        public PdfReader(string filename)
        {
            m_Bytes = File.ReadAllBytes(filename);
            using (PdfDocument doc = PdfDocument.Open(m_Bytes))
                NumberOfPages = doc.NumberOfPages;
        }

        public int NumberOfPages { get; private set; }
    }
}

namespace iTextSharp.text.pdf.parser
{
    public interface ITextExtractionStrategy
    {
    }

    /// <summary>Text in the order the page's content draws it, one line per text line.</summary>
    public class SimpleTextExtractionStrategy : ITextExtractionStrategy
    {
    }

    public static class PdfTextExtractor
    {
        /// <summary>The text of one page (numbered from 1), lines separated by "\n".</summary>
        public static string GetTextFromPage(PdfReader reader, int pageNumber, ITextExtractionStrategy strategy)
        {
            using (PdfDocument doc = PdfDocument.Open(reader.m_Bytes))
                return ContentOrderTextExtractor.GetText(doc.GetPage(pageNumber)).Replace("\r\n", "\n");
        }
    }
}
