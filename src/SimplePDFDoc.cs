/*
 * Wraps a PDF file path with its page count and first-page size in inches, both read once through
 * iTextSharp. Each constructor opens a reader, copies the values and closes the reader in finally,
 * even if reading fails. The two-argument constructor marks the file as scanner output with a
 * display name. The finalizer then deletes that file when the object is collected. OpenDocument
 * hands the path to the shell's default viewer.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Diagnostics;
using System.IO;

namespace PDFMerge
{
    public class SimplePDFDoc
    {
        int _numPages;
        string _filePath;
        string _PageSize;
        /// <summary>
        /// Only the two-argument constructor sets this to true, and it decides whether the
        /// finalizer deletes the file.
        /// </summary>
        bool _FromScanner = false;
        string _FriendlyName;

        public int NumPages
        {
            get { return _numPages; }
            set { _numPages = value; }
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public string PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        bool FromScanner
        {
            get { return _FromScanner; }
            set { _FromScanner = value; }
        }

        public string FriendlyName
        {
            get { return _FriendlyName; }
            set { _FriendlyName = value; }
        }

        /// <summary>
        /// This runs at an unpredictable time during garbage collection. Any delete failure, such
        /// as the file still being open, is swallowed.
        /// </summary>
        ~SimplePDFDoc()
        {
            if (FromScanner)
            {
                try
                {
                    File.Delete(FilePath);

                }
                catch (Exception)
                {
                    
                    
                }
            }
        }

        public SimplePDFDoc(string filePath)
        {
            PdfReader reader = new PdfReader(filePath);
            try
            {
                iTextSharp.text.Rectangle rect = reader.GetPageSizeWithRotation(1);

                // PDF points are 1/72 inch, so a 612x792 page gives "8.5x11". The size includes
                // rotation, so a rotated page swaps the two numbers.
                PageSize = String.Format("{0}x{1}", rect.Width / 72.0f, rect.Height / 72.0f);


                FilePath = filePath;
                NumPages = reader.NumberOfPages;
            }
            finally
            {
                reader.Close();
                reader = null;
            }
        }

        public SimplePDFDoc(string filePath, string name)
        {
            PdfReader reader = new PdfReader(filePath);
            try
            {
                iTextSharp.text.Rectangle rect = reader.GetPageSizeWithRotation(1);

                PageSize = String.Format("{0}x{1}", rect.Width / 72.0f, rect.Height / 72.0f);


                FilePath = filePath;
                NumPages = reader.NumberOfPages;

                FromScanner = true;

                FriendlyName = name;
            }
            finally
            {
                reader.Close();
                reader = null;
            }

            
        }


        public void OpenDocument()
        {
            Process p = new Process();
            p.StartInfo.FileName = FilePath;
            // Shell execution lets a .pdf path launch its associated application. Dispose releases
            // only the handle, not the launched viewer.
            p.StartInfo.UseShellExecute = true;
            p.Start();
            p.Dispose();
        }
    }
}
