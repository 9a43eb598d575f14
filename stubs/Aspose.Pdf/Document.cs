// Stand-in for the commercial Aspose.Pdf library: only the members WXPdfCompress calls, doing the
// work through PDFsharp (reading, optimizing, encrypting, writing) and Docnet/PDFium (rendering).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    public enum CryptoAlgorithm
    {
        AESx256
    }

    public enum SaveFormat
    {
        Pdf
    }

    public enum Permissions
    {
        None = 0
    }

    /// <summary>
    /// The licence of the commercial library: there is none here, so setting one always fails.
    /// </summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("No Aspose.Pdf licence can be set: this is a stand-in library.");
        }
    }

    public class Document
    {
        static Document()
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            }
        }

        /// <summary>
        /// A new, empty document.
        /// </summary>
        public Document()
        {
            Pdf = new PdfDocument();
            Pages = new PageCollection(this);
        }

        /// <summary>
        /// Opens the file with the password: the owner's opens it for changes; the user's opens it
        /// for reading, and its pages are copied into a new document.
        /// </summary>
        public Document(string path, string password)
        {
            Source = File.ReadAllBytes(path);
            Password = password ?? "";
            try
            {
                Pdf = PdfReader.Open(new MemoryStream(Source), Password, PdfDocumentOpenMode.Modify);
            }
            catch (PdfReaderException)
            {
                PdfDocument reading = PdfReader.Open(new MemoryStream(Source), Password, PdfDocumentOpenMode.Import);
                Pdf = new PdfDocument();
                foreach (PdfPage page in reading.Pages)
                {
                    Pdf.AddPage(page);
                }
            }
            Pages = new PageCollection(this);
        }

        internal PdfDocument Pdf { get; }

        /// <summary>
        /// The bytes and the password the document was opened from, for rendering.
        /// </summary>
        internal byte[] Source { get; }

        internal string Password { get; }

        public PageCollection Pages { get; }

        public void OptimizeResources(OptimizationOptions options)
        {
            Optimizer.Optimize(this, options);
        }

        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm algorithm)
        {
            Pdf.SecuritySettings.UserPassword = userPassword;
            Pdf.SecuritySettings.OwnerPassword = ownerPassword;
            Pdf.SecurityHandler.SetEncryptionToV5();
        }

        public void Save(string path)
        {
            Save(path, SaveFormat.Pdf);
        }

        /// <summary>
        /// Draws what was added to the pages, then writes the document; objects that nothing
        /// refers to are left out.
        /// </summary>
        public void Save(string path, SaveFormat format)
        {
            foreach (Page page in Pages)
            {
                page.Finish();
            }
            Pdf.Options.CompressContentStreams = true;
            Pdf.Options.FlateEncodeMode = PdfFlateEncodeMode.BestCompression;
            using (FileStream stream = File.Create(path))
            {
                Pdf.Save(stream);
            }
        }

        public class OptimizationOptions
        {
            public bool LinkDuplcateStreams { get; set; }
            public bool RemoveUnusedObjects { get; set; }
            public bool RemoveUnusedStreams { get; set; }
            public bool CompressImages { get; set; }
            public int ImageQuality { get; set; } = 100;
        }
    }

    /// <summary>
    /// The pages of a document, numbered from 1.
    /// </summary>
    public class PageCollection : IEnumerable<Page>
    {
        private readonly Document document;
        private readonly List<Page> pages = new List<Page>();

        internal PageCollection(Document document)
        {
            this.document = document;
            for (int i = 0; i < document.Pdf.PageCount; i++)
            {
                pages.Add(new Page(document, document.Pdf.Pages[i], i));
            }
        }

        public int Count => pages.Count;

        public Page this[int number] => pages[number - 1];

        public Page Add()
        {
            Page page = new Page(document, document.Pdf.AddPage(), pages.Count);
            pages.Add(page);
            return page;
        }

        public IEnumerator<Page> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Finds DejaVu Sans (Debian's fonts-dejavu-core) for the texts PDFsharp draws.
    /// </summary>
    internal class DejaVuFontResolver : IFontResolver
    {
        private const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo("DejaVuSans");
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(FontFile);
        }
    }
}
