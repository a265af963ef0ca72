/*
 * Runs DtoP.exe as a separate process through Run on documents and a binder built with the
 * toolkit, then reads the PDF written beside the input and checks its pages and bookmarks. Convert
 * polls for that PDF; the last test calls the private AddBookmarksToPdf directly through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DravoNor.FB.DocuWorks.Toolkit;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Tests
{
    public class DtoPTests
    {
        /// <summary>Starts DtoP.exe with the file, as from the command line, and waits for a PDF with the outlines; DtoP ends with a message box, so it is then ended.</summary>
        static PdfDocument Convert(string input, int outlines, int seconds = 60)
        {
            string pdf = Path.ChangeExtension(input, ".pdf");
            using (var p = Run.Start("DtoP.exe", null, null, input))
            {
                try
                {
                    // seconds * 2 rounds of 500 ms: the default 60 gives 120 polls, the 8 in the
                    // refusal test gives 16.
                    for (int i = 0; i < seconds * 2; i++)
                    {
                        Thread.Sleep(500);
                        try
                        {
                            // Opening throws while the PDF is missing, stale or half-written; the
                            // empty catch keeps the polling going.
                            var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.ReadOnly);
                            if (doc.Outlines.Count >= outlines) return doc;
                        }
                        catch (Exception) { }
                    }
                    return null;
                }
                finally { p.Kill(); }
            }
        }

        static string Doc(string dir, string name, int pages)
        {
            string page = Run.Page(Run.Image(dir, name + ".png", name));
            return Run.Doc(Path.Combine(dir, name + ".xdw"), Enumerable.Repeat(page, pages).ToArray());
        }

        [Fact]
        public void DocumentBecomesPdf()
        {
            string dir = Run.Dir(), doc = Doc(dir, "report", 2);
            // A file that is not a PDF sits at the output path, so Convert succeeds only once DtoP
            // has replaced it.
            File.WriteAllText(Path.Combine(dir, "report.pdf"), "stale");
            var pdf = Convert(doc, 0);
            Assert.NotNull(pdf);
            Assert.Equal(2, pdf.PageCount);
        }

        [Fact]
        public void BinderBecomesPdfWithBookmarks()
        {
            string dir = Run.Dir(), binder = Path.Combine(dir, "set.xbd");
            Assert.Equal(0, Xdwapi.XDW_CreateBinder(binder, null));
            var h = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Assert.Equal(0, Xdwapi.XDW_OpenDocumentHandle(binder, ref h, new Xdwapi.XDW_OPEN_MODE_EX { Option = Xdwapi.XDW_OPEN_UPDATE }));
            int position = 1;
            // Positions 1, 2 and 3 keep the insertion order, so the pages total 3 + 5 + 2 = 10 and
            // the bookmarks fall on pages 1, 1 + 3 = 4 and 4 + 5 = 9.
            foreach (var (name, pages) in new[] { ("alpha", 3), ("beta", 5), ("gamma", 2) })
                Assert.Equal(0, Xdwapi.XDW_InsertDocumentToBinder(h, position++, Doc(dir, name, pages)));
            Assert.Equal(0, Xdwapi.XDW_SaveDocument(h));
            Xdwapi.XDW_CloseDocumentHandle(h);

            var pdf = Convert(binder, 3);
            Assert.NotNull(pdf);
            Assert.Equal(10, pdf.PageCount);
            // Each outline's page number is the 1-based index of its destination among the PDF's
            // pages; a destination not found gives -1 + 1 = 0.
            var marks = pdf.Outlines.Select(o => (o.Title, Array.IndexOf(pdf.Pages.Cast<PdfPage>().ToArray(), o.DestinationPage) + 1));
            Assert.Equal(new[] { ("alpha", 1), ("beta", 4), ("gamma", 9) }, marks);
        }

        [Fact]
        public void DocumentNamedAsBinderIsRefused()
        {
            string dir = Run.Dir(), fake = Path.Combine(dir, "fake.xbd");
            File.Move(Doc(dir, "fake", 1), fake);
            // Null means no readable PDF appeared within eight seconds.
            Assert.Null(Convert(fake, 0, seconds: 8));
            Assert.False(File.Exists(Path.Combine(dir, "fake.pdf")));
        }

        [Fact]
        public void BookmarkBeyondPrintedPagesIsSkipped()
        {
            string pdf = Path.Combine(Run.Dir(), "two.pdf");
            using (var doc = new PdfDocument()) { doc.AddPage(); doc.AddPage(); doc.Save(pdf); }
            var marks = new List<DtoP.Form1.BookmarkInfo> { new DtoP.Form1.BookmarkInfo { Title = "in", PageNumber = 2 }, new DtoP.Form1.BookmarkInfo { Title = "out", PageNumber = 3 } };
            // AddBookmarksToPdf is private and is reached by reflection, so an exception inside it
            // arrives wrapped in TargetInvocationException.
            using (var form = new DtoP.Form1())
                typeof(DtoP.Form1).GetMethod("AddBookmarksToPdf", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { pdf, marks });
            Assert.Equal(new[] { "in" }, PdfReader.Open(pdf, PdfDocumentOpenMode.ReadOnly).Outlines.Select(o => o.Title));
        }
    }
}
