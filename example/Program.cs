/*
 * Prints the page count and size of the PDF named by the first argument and opens it, then
 * optionally checks whether a dropped scan's file outlives a forced collection.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace PDFMerge
{
    class Program
    {
        static void Main(string[] args)
        {
            SimplePDFDoc doc = new SimplePDFDoc(args[0]);
            Console.WriteLine("{0}: {1} pages, {2}", doc.FilePath, doc.NumPages, doc.PageSize);
            doc.OpenDocument();

            if (args.Length > 1)
            {
                ShowScan(args[1]);
                // The scan from ShowScan is unreachable by now, so collecting and waiting lets any
                // finalizer it has run before the file check.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Console.WriteLine("{0} still exists: {1}", args[1], File.Exists(args[1]));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ShowScan(string path)
        {
            SimplePDFDoc scan = new SimplePDFDoc(path, "Scan 1");
            Console.WriteLine("{0}: {1} pages, {2}", scan.FriendlyName, scan.NumPages, scan.PageSize);
        }
    }
}
