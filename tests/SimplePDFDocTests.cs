/*
 * Tests SimplePDFDoc against PDFs that iTextSharp writes into temporary files: reading page data,
 * what a collected scan leaves on disk, rejecting a non-PDF file, and launching a viewer.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace PDFMerge
{
    public class SimplePDFDocTests
    {
        static string MakePdf(int pages)
        {
            string path = Path.GetTempFileName();
            // The 8.5x11 assertion below relies on this Letter page size.
            Document document = new Document(PageSize.Letter);
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            for (int i = 0; i < pages; i++)
            {
                document.NewPage();
                document.Add(new Paragraph("Page " + (i + 1)));
            }
            document.Close();
            return path;
        }

        /// <summary>
        /// Because this method is not inlined, both documents become unreachable once it returns,
        /// so the caller's forced collection can finalize them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string OpenAndDrop(string scannedPath, string otherPath)
        {
            new SimplePDFDoc(otherPath);
            return new SimplePDFDoc(scannedPath, "Scan 1").FriendlyName;
        }

        [Fact]
        public void ReadsPageCountSizeAndPath()
        {
            string path = MakePdf(3);
            SimplePDFDoc doc = new SimplePDFDoc(path);

            Assert.Equal(3, doc.NumPages);
            Assert.Equal("8.5x11", doc.PageSize);
            Assert.Equal(path, doc.FilePath);
        }

        [Fact]
        public void FinalizerDeletesOnlyScannedFile()
        {
            string scannedPath = MakePdf(1);
            string otherPath = MakePdf(1);

            Assert.Equal("Scan 1", OpenAndDrop(scannedPath, otherPath));
            GC.Collect();
            GC.WaitForPendingFinalizers();

            Assert.False(File.Exists(scannedPath));
            Assert.True(File.Exists(otherPath));
        }

        [Fact]
        public void RefusesFileThatIsNotPdf()
        {
            // GetTempFileName gives an empty file, and opening it is expected to fail with an
            // IOException or one of its subtypes.
            Assert.ThrowsAny<IOException>(() => new SimplePDFDoc(Path.GetTempFileName()));
        }

        [Fact]
        public void OpenDocumentHandsFileToDefaultViewer()
        {
            string path = MakePdf(1);
            string log = Path.GetTempFileName();
            string stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs"));
            // The stubs directory, four levels above the test output, goes first on the
            // colon-separated PATH so that a program there is found before the system one;
            // XDG_OPEN_LOG names its log.
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);

            new SimplePDFDoc(path).OpenDocument();

            // The viewer runs in its own process, so the log is polled up to 50 times at 100 ms
            // (about five seconds) before the assertion.
            for (int i = 0; i < 50 && !File.ReadAllText(log).Contains(path); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains(path, File.ReadAllText(log));
        }
    }
}
