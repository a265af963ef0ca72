/*
 * Tests call the toolkit's functions directly and check their return codes, the values written
 * through their `ref` parameters and the files they write. Most tests build a document with `Run`
 * in a fresh folder, open it through `Open`, act on it, and for updates save before closing.
 * Results are then checked either by reopening the file or by reading the text lines of the stored
 * document. Outside tools are run through `Run.Cmd`: ImageMagick's identify for image format and
 * size, and pdfinfo for PDF page size.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DravoNor.FB.DocuWorks.Toolkit;
using PdfSharp.Pdf;
using Xunit;
using static DravoNor.FB.DocuWorks.Toolkit.Xdwapi;

namespace Tests
{
    /// <summary>The toolkit's public calls, in this process, on the host stand-in.</summary>
    public class ToolkitTests
    {
        /// <summary>
        /// Opens with the given option, read-only unless told otherwise, and fails the test if the
        /// open does not return 0.
        /// </summary>
        static XDW_DOCUMENT_HANDLE Open(string path, int option = XDW_OPEN_READONLY)
        {
            var h = new XDW_DOCUMENT_HANDLE();
            Assert.Equal(0, XDW_OpenDocumentHandle(path, ref h, new XDW_OPEN_MODE_EX { Option = option }));
            return h;
        }

        /// <summary>
        /// Each call fetches fresh information, so values read after a save or a binder change
        /// reflect that change.
        /// </summary>
        static XDW_DOCUMENT_INFO Info(XDW_DOCUMENT_HANDLE h)
        {
            var info = new XDW_DOCUMENT_INFO();
            Assert.Equal(0, XDW_GetDocumentInformation(h, ref info));
            return info;
        }

        /// <summary>
        /// Every page repeats the same image, so each page holds the same phrase that the text
        /// tests search for.
        /// </summary>
        static string Doc(string dir, string name, int pages = 1)
        {
            string page = Run.Page(Run.Image(dir, name + ".png", "The quick brown fox jumps over the lazy dog"));
            return Run.Doc(Path.Combine(dir, name + ".xdw"), Enumerable.Repeat(page, pages).ToArray());
        }

        /// <summary>
        /// The format string yields the image format, width and height separated by spaces, for
        /// example "PNG 2133 533".
        /// </summary>
        static string Identify(string file) => Run.Cmd("identify", $"-format \"%m %w %h\" \"{file}\"").Trim();

        [Fact]
        public void OpenSaveAndErrors()
        {
            string dir = Run.Dir(), doc = Doc(dir, "d", 2);
            var h = Open(doc);
            Assert.Equal((2, 0, 1), (Info(h).Pages, Info(h).DocType, Info(h).Documents));
            // A read-only handle refuses to save and returns `XDW_E_INVALID_ACCESS`.
            Assert.Equal(XDW_E_INVALID_ACCESS, XDW_SaveDocument(h));
            Assert.Equal(0, XDW_CloseDocumentHandle(h));
            var hx = new XDW_DOCUMENT_HANDLE();
            // Opening with the update option through the Ex call allows the save that failed
            // above.
            Assert.Equal(0, XDW_OpenDocumentHandleEx(doc, ref hx, new XDW_OPEN_MODE_EX { Option = XDW_OPEN_UPDATE }));
            Assert.Equal(0, XDW_SaveDocument(hx));
            XDW_CloseDocumentHandle(hx);
            // A missing file, a file that is not a document, and a null handle reference each fail
            // with their own error code.
            Assert.Equal(XDW_E_FILE_NOT_FOUND, XDW_OpenDocumentHandle(Path.Combine(dir, "none.xdw"), ref h, null));
            Assert.Equal(XDW_E_BAD_FORMAT, XDW_OpenDocumentHandle(Path.Combine(dir, "d.png"), ref h, null));
            XDW_DOCUMENT_HANDLE none = null;
            Assert.Equal(XDW_E_INVALIDARG, XDW_OpenDocumentHandle(doc, ref none, null));
            // `XDW_Finalize` is called last because every handle in this test has already been
            // closed.
            Assert.Equal(0, XDW_Finalize());
        }

        [Fact]
        public void HostInformationAndLinkRoots()
        {
            string folder = null;
            // The input folder path comes back through the `ref` string and is expected to be
            // /tmp.
            Assert.Equal(0, XDW_GetInformation(XDW_GI_DWINPUTPATH, ref folder));
            Assert.Equal("/tmp", folder);
            // The failed lookup leaves `folder` holding /tmp, so a failure does not clear the
            // `ref` value.
            Assert.Equal(XDW_E_INFO_NOT_FOUND, XDW_GetInformation(XDW_GI_TASKSPACEPATH, ref folder));
            Assert.Equal("/tmp", folder);
            // There is one link root folder, so index 1 works and index 2 is rejected.
            Assert.Equal(1, XDW_GetLinkRootFolderNumber());
            var lrf = new XDW_LINKROOTFOLDER_INFO();
            Assert.Equal(0, XDW_GetLinkRootFolderInformation(1, ref lrf));
            Assert.Equal(("/tmp", "Temporary"), (lrf.Path, lrf.LinkRootFolderName));
            Assert.Equal(XDW_E_INVALIDARG, XDW_GetLinkRootFolderInformation(2, ref lrf));
        }

        [Fact]
        public void DocumentsFromImagesAndPdf()
        {
            string dir = Run.Dir(), doc = Doc(dir, "d", 2), img = Run.Image(dir, "small.png", "Inserted", 300, 150);
            var h = Open(doc, XDW_OPEN_UPDATE);
            // Position 0 inserts before the first page. Position 2 then puts the second copy after
            // what is now page 2, which makes the pages alternate between the inserted image and
            // the original.
            Assert.Equal(0, XDW_CreateXdwFromImageFileAndInsertDocument(h, 0, img, new XDW_CREATE_OPTION_EX2()));
            Assert.Equal(0, XDW_CreateXdwFromImageFileAndInsertDocument(h, 2, img, null));
            // The document has three pages at this point, so position 9 is out of range.
            Assert.Equal(XDW_E_INVALIDARG, XDW_CreateXdwFromImageFileAndInsertDocument(h, 9, img, null));
            Assert.Equal(XDW_E_FILE_NOT_FOUND, XDW_CreateXdwFromImageFileAndInsertDocument(h, 0, Path.Combine(dir, "none.png"), null));
            Assert.Equal(0, XDW_SaveDocument(h));
            XDW_CloseDocumentHandle(h);
            // Field 1 of each "page " line matches the inserted image at positions 1 and 3, and
            // the original at positions 2 and 4.
            Assert.Equal(new[] { "5080", "27093", "5080", "27093" }, File.ReadAllLines(doc).Where(l => l.StartsWith("page ")).Select(l => l.Split(' ')[1]));

            string pdf = Path.Combine(dir, "in.pdf"), outDoc = Path.Combine(dir, "pdf.xdw");
            // PdfSharp writes three blank pages, and each becomes one page of the document.
            using (var p = new PdfDocument()) { p.AddPage(); p.AddPage(); p.AddPage(); p.Save(pdf); }
            Assert.Equal(0, XDW_CreateXdwFromImagePdfFile(pdf, outDoc));
            h = Open(outDoc);
            Assert.Equal(3, Info(h).Pages);
            XDW_CloseDocumentHandle(h);
            // Conversion does not overwrite an existing output file.
            Assert.Equal(XDW_E_FILE_EXISTS, XDW_CreateXdwFromImagePdfFile(pdf, outDoc));
            // A PNG given as PDF input and a document given as image input are both rejected as
            // bad format.
            Assert.Equal(XDW_E_BAD_FORMAT, XDW_CreateXdwFromImagePdfFile(img, Path.Combine(dir, "x.xdw")));
            Assert.Equal(XDW_E_BAD_FORMAT, XDW_CreateXdwFromImageFile(doc, Path.Combine(dir, "y.xdw"), null));
        }

        [Fact]
        public void DocumentsFromApplicationFiles()
        {
            // The Japanese first line checks that non-ASCII text keeps its content through
            // creation and extraction.
            string dir = Run.Dir(), txt = Path.Combine(dir, "memo.txt"), png = Run.Image(dir, "scan.png", "Scan");
            File.WriteAllText(txt, "会議のメモ\nsecond line");
            var ch = new XDW_CREATE_HANDLE();
            // The `true` argument keeps the original data, which is why `OriginalData` below is 1.
            Assert.Equal(0, XDW_BeginCreationFromAppFile(txt, Path.Combine(dir, "memo.xdw"), true, ref ch));
            var status = new XDW_CREATE_STATUS();
            Assert.Equal(0, XDW_GetStatusCreationFromAppFile(ch, ref status));
            // The status reports the whole job finished, one page out of one.
            Assert.Equal((XDW_CRTP_FINISHED, 1, 1), (status.Phase, status.TotalPage, status.Page));
            Assert.Equal(0, XDW_EndCreationFromAppFile(ch));
            var h = Open(Path.Combine(dir, "memo.xdw"));
            string text = null;
            Assert.Equal(0, XDW_GetPageTextToMemoryW(h, 1, ref text));
            Assert.Equal("会議のメモ\nsecond line", text);
            // A value of 1 shows that the source file was kept inside the document.
            Assert.Equal(1, Info(h).OriginalData);
            XDW_CloseDocumentHandle(h);

            // A cancelled creation leaves no output file.
            Assert.Equal(0, XDW_BeginCreationFromAppFile(png, Path.Combine(dir, "scan.xdw"), false, ref ch, true));
            Assert.Equal(0, XDW_CancelCreationFromAppFile(ch));
            Assert.False(File.Exists(Path.Combine(dir, "scan.xdw")));
            string pdf = Path.Combine(dir, "two.pdf");
            using (var p = new PdfDocument()) { p.AddPage(); p.AddPage(); p.Save(pdf); }
            // The status reports the two PDF pages in `TotalPage`.
            Assert.Equal(0, XDW_BeginCreationFromAppFile(pdf, Path.Combine(dir, "two.xdw"), false, ref ch));
            Assert.Equal(0, XDW_GetStatusCreationFromAppFile(ch, ref status));
            Assert.Equal(2, status.TotalPage);
            Assert.Equal(0, XDW_EndCreationFromAppFile(ch));
            // The reused output path from the previous step now exists, and a null handle
            // reference is rejected before any file is written.
            Assert.Equal(XDW_E_FILE_EXISTS, XDW_BeginCreationFromAppFile(pdf, Path.Combine(dir, "two.xdw"), false, ref ch));
            XDW_CREATE_HANDLE none = null;
            Assert.Equal(XDW_E_INVALIDARG, XDW_BeginCreationFromAppFile(pdf, Path.Combine(dir, "three.xdw"), false, ref none));
        }

        [Fact]
        public void PageImages()
        {
            string dir = Run.Dir(), doc = Doc(dir, "d");
            var h = Open(doc);
            string F(string n) => Path.Combine(dir, n);
            // With no options the page renders at 1067 by 267. The 50 dpi output is half of that,
            // 533 by 133, and the 200 dpi output is double, 2133 by 533, which places the default
            // at 100 dpi.
            Assert.Equal(0, XDW_ConvertPageToImageFile(h, 1, F("a.bmp"), null));
            Assert.Equal("BMP3 1067 267", Identify(F("a.bmp")));
            Assert.Equal(0, XDW_ConvertPageToImageFile(h, 1, F("b.bmp"), new XDW_IMAGE_OPTION_EX { Dpi = 50 }));
            Assert.Equal("BMP3 533 133", Identify(F("b.bmp")));
            Assert.Equal(0, XDW_ConvertPageToImageFile(h, 1, F("c.tif"), new XDW_IMAGE_OPTION_EX { Dpi = 200, ImageType = XDW_IMAGE_TIFF, DetailOption = new XDW_IMAGE_OPTION_TIFF() }));
            Assert.Equal("TIFF 2133 533", Identify(F("c.tif")));
            Assert.Equal(0, XDW_ConvertPageToImageFile(h, 1, F("d.jpg"), new XDW_IMAGE_OPTION_EX { ImageType = XDW_IMAGE_JPEG, DetailOption = new XDW_IMAGE_OPTION_JPEG() }));
            Assert.Equal("JPEG 1067 267", Identify(F("d.jpg")));
            // 767.99 by 191.99 points at 72 points per inch is about 10.67 by 2.67 inches, the
            // same page as 1067 by 267 pixels at 100 dpi.
            Assert.Equal(0, XDW_ConvertPageToImageFile(h, 1, F("e.pdf"), new XDW_IMAGE_OPTION_EX { ImageType = XDW_IMAGE_PDF, DetailOption = new XDW_IMAGE_OPTION_PDF() }));
            Assert.Contains("Page size:       767.99 x 191.99 pts", Run.Cmd("pdfinfo", F("e.pdf")));
            // A `DetailOption` that is not one of the image option types is rejected. So is page 2
            // of this one-page document.
            Assert.Equal(XDW_E_INVALIDARG, XDW_ConvertPageToImageFile(h, 1, F("f.png"), new XDW_IMAGE_OPTION_EX { DetailOption = "other" }));
            Assert.Equal(XDW_E_INVALIDARG, XDW_ConvertPageToImageFile(h, 2, F("g.bmp"), null));

            byte[] dib = null;
            // The 50 dpi buffer is a bare DIB: a 40-byte header with width at offset 4 and height
            // at offset 8, then the pixels. Its length is 40 plus the image size stored at offset
            // 20, so there is no file header and no color table.
            Assert.Equal(0, XDW_ConvertPageToImageHandle(h, 1, ref dib, new XDW_IMAGE_OPTION { Dpi = 50 }));
            Assert.Equal((40, 533, 133), (BitConverter.ToInt32(dib, 0), BitConverter.ToInt32(dib, 4), BitConverter.ToInt32(dib, 8)));
            Assert.Equal(40 + BitConverter.ToInt32(dib, 20), dib.Length);
            dib = null;
            Assert.Equal(0, XDW_GetThumbnailImageHandle(h, 1, ref dib));
            // The thumbnail width of 107 is about a tenth of the 1067 width at 100 dpi.
            Assert.Equal(107, BitConverter.ToInt32(dib, 4));

            // `XDW_GetPageImage` writes a PNG at the doubled size, 2133 by 533. The compressed
            // image, in contrast, is the source PNG byte for byte.
            Assert.Equal(0, XDW_GetPageImage(h, 1, F("page.png")));
            Assert.Equal("PNG 2133 533", Identify(F("page.png")));
            Assert.Equal(0, XDW_GetCompressedPageImage(h, 1, F("orig.png")));
            Assert.Equal(File.ReadAllBytes(F("d.png")), File.ReadAllBytes(F("orig.png")));
            // At 150 dpi the OCR image is 1600 by 400, one and a half times the 100 dpi size.
            Assert.Equal(0, XDW_GetOcrImage(h, 1, F("ocr.tif"), new XDW_OCRIMAGE_OPTION { Dpi = 150 }));
            Assert.Equal("TIFF 1600 400", Identify(F("ocr.tif")));
            XDW_CloseDocumentHandle(h);
        }

        [Fact]
        public void PageText()
        {
            string dir = Run.Dir(), doc = Path.Combine(dir, "t.xdw");
            // Each page carries its own "text " line in hex after the page data, which is what the
            // text calls read back.
            Run.Doc(doc, Run.Page(Run.Image(dir, "p.png", "x")) + "text " + Run.Hex("日本語 text") + "\n", Run.Page(Run.Image(dir, "p.png", "x")) + "text " + Run.Hex("second") + "\n");
            var h = Open(doc);
            string s = null;
            Assert.Equal(0, XDW_GetPageTextToMemoryW(h, 1, ref s));
            Assert.Equal("日本語 text", s);
            // The non-W call returns the same string for plain ASCII text.
            Assert.Equal(0, XDW_GetPageTextToMemory(h, 2, ref s));
            Assert.Equal("second", s);
            // The document has only two pages, so page 3 is rejected.
            Assert.Equal(XDW_E_INVALIDARG, XDW_GetPageTextToMemory(h, 3, ref s));
            Assert.Equal(0, XDW_GetPageText(h, 2, Path.Combine(dir, "p2.txt")));
            Assert.Equal("second", File.ReadAllText(Path.Combine(dir, "p2.txt")));
            Assert.Equal(0, XDW_GetFullText(h, Path.Combine(dir, "all.txt")));
            // The full text ends each page with a newline. The W variant writes the same text
            // encoded as UTF-16 little-endian.
            Assert.Equal("日本語 text\nsecond\n", File.ReadAllText(Path.Combine(dir, "all.txt")));
            Assert.Equal(0, XDW_GetFullTextW(h, Path.Combine(dir, "allw.txt")));
            Assert.Equal("日本語 text\nsecond\n", File.ReadAllText(Path.Combine(dir, "allw.txt"), Encoding.Unicode));
            XDW_CloseDocumentHandle(h);
        }

        [Fact]
        public void Binders()
        {
            string dir = Run.Dir(), a = Doc(dir, "a", 2), b = Doc(dir, "b", 1);
            // The base initial data records color 5 and size 3, and the V10 form also records a
            // custom color 4. The second create fails because the V10 binder already exists.
            Assert.Equal(0, XDW_CreateBinder(Path.Combine(dir, "base.xbd"), new XDW_BINDER_INITIAL_DATA { BinderColor = 5, BinderSize = 3 }));
            Assert.Equal(0, XDW_CreateBinder(Path.Combine(dir, "v10.xbd"), new XDW_BINDER_INITIAL_DATA_V10 { BinderColor = 7, BinderSize = 1, BinderCustomColor = 4 }));
            Assert.Equal(XDW_E_FILE_EXISTS, XDW_CreateBinder(Path.Combine(dir, "v10.xbd"), null));
            var h = Open(Path.Combine(dir, "base.xbd"));
            Assert.Equal((5, 3, 1), (Info(h).BinderColor, Info(h).BinderSize, Info(h).DocType));
            XDW_CloseDocumentHandle(h);
            // The V10 binder's header line stores color, size and custom color in that order.
            Assert.Contains("XDWSTUB BINDER 7 1 4", File.ReadAllText(Path.Combine(dir, "v10.xbd")));

            h = Open(Path.Combine(dir, "v10.xbd"), XDW_OPEN_UPDATE);
            // Inserting `b` at 1 after `a` puts `b` first and moves `a` to position 2. That is why
            // document 2 below has two pages and the binder has three in all.
            Assert.Equal(0, XDW_InsertDocumentToBinderW(h, 1, a));
            Assert.Equal(0, XDW_InsertDocumentToBinder(h, 1, b));
            // With two documents, position 4 is out of range.
            Assert.Equal(XDW_E_INVALIDARG, XDW_InsertDocumentToBinder(h, 4, b));
            // Setting the name with the Unicode type and reading it back returns both the name and
            // the type.
            Assert.Equal(0, XDW_SetDocumentNameInBinderW(h, 2, "書類A", XDW_TEXT_UNICODE, 0));
            string name = null; int type = 0;
            Assert.Equal(0, XDW_GetDocumentNameInBinderW(h, 2, ref name, ref type, 0));
            Assert.Equal(("書類A", XDW_TEXT_UNICODE), (name, type));
            Assert.Equal(0, XDW_SetDocumentNameInBinder(h, 1, "first"));
            Assert.Equal(0, XDW_GetDocumentNameInBinder(h, 1, ref name));
            Assert.Equal("first", name);
            var info = new XDW_DOCUMENT_INFO();
            Assert.Equal(0, XDW_GetDocumentInformationInBinder(h, 2, ref info));
            Assert.Equal((2, 0), (info.Pages, info.DocType));
            Assert.Equal(3, Info(h).Pages);
            // Extracting document 2 gives back `a` unchanged, compared as text.
            Assert.Equal(0, XDW_GetDocumentFromBinder(h, 2, Path.Combine(dir, "out.xdw")));
            Assert.Equal(File.ReadAllText(a), File.ReadAllText(Path.Combine(dir, "out.xdw")));
            // After `b` is deleted only one document is left, so deleting at 2 fails.
            Assert.Equal(0, XDW_DeleteDocumentInBinder(h, 1));
            Assert.Equal(XDW_E_INVALIDARG, XDW_DeleteDocumentInBinder(h, 2));
            Assert.Equal(0, XDW_SaveDocument(h));
            XDW_CloseDocumentHandle(h);
            h = Open(Path.Combine(dir, "v10.xbd"));
            // After the save, `a` is the only document with its two pages, and it keeps the name
            // it was given at position 2.
            Assert.Equal((1, 2), (Info(h).Documents, Info(h).Pages));
            Assert.Equal(0, XDW_GetDocumentNameInBinder(h, 1, ref name));
            Assert.Equal("書類A", name);
            XDW_CloseDocumentHandle(h);
        }

        [Fact]
        public void WholeDocumentTransforms()
        {
            // The source document carries only a `%Title` attribute, which is copied into `doc`
            // below.
            string dir = Run.Dir(), doc = Doc(dir, "d"), src = Path.Combine(dir, "src.xdw");
            File.WriteAllText(src, "XDWSTUB DOC\nattr " + Run.Hex("%Title") + " " + Run.Hex("Quarterly") + "\n");
            // Optimizing this document produces a file with the same text.
            Assert.Equal(0, XDW_OptimizeDocument(doc, Path.Combine(dir, "opt.xdw")));
            Assert.Equal(File.ReadAllText(doc), File.ReadAllText(Path.Combine(dir, "opt.xdw")));
            var h = Open(doc, XDW_OPEN_UPDATE);
            // After the save, the copied attribute appears as an "attr " line in the target file.
            Assert.Equal(0, XDW_SucceedAttribute(h, src, 0, 1));
            Assert.Equal(0, XDW_SaveDocument(h));
            XDW_CloseDocumentHandle(h);
            Assert.Contains("attr " + Run.Hex("%Title") + " " + Run.Hex("Quarterly"), File.ReadAllText(doc));
            // Wrapping the document as a self-extracting file and extracting it again restores the
            // exact bytes.
            Assert.Equal(0, XDW_CreateSfxDocument(doc, Path.Combine(dir, "d.exe")));
            Assert.Equal(0, XDW_ExtractFromSfxDocument(Path.Combine(dir, "d.exe"), Path.Combine(dir, "back.xdw")));
            Assert.Equal(File.ReadAllBytes(doc), File.ReadAllBytes(Path.Combine(dir, "back.xdw")));
            // A plain document cannot be extracted, and a missing source cannot be wrapped.
            Assert.Equal(XDW_E_BAD_FORMAT, XDW_ExtractFromSfxDocument(doc, Path.Combine(dir, "bad.xdw")));
            Assert.Equal(XDW_E_FILE_NOT_FOUND, XDW_CreateSfxDocument(Path.Combine(dir, "none.xdw"), Path.Combine(dir, "n.exe")));
        }
    }
}
