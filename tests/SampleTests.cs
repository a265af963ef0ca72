/*
 * Tests run the sample executables as child processes and check their exit codes, their stdout or
 * stderr text, and the document files they leave behind. Each test builds its input in a fresh
 * folder from `Run`'s image, page and document helpers, and may write an ini file that the run
 * reads. The toolkit's own calls then reopen the output to check page counts, text and binder
 * contents, while `Decode` turns hex fields from the document's text lines back into strings. A
 * sample that finishes its work exits with 1, and one that refuses its input exits with 0 and
 * writes the reason to stderr.
 */
using System;
using System.IO;
using System.Linq;
using DravoNor.FB.DocuWorks.Toolkit;
using Xunit;

namespace Tests
{
    public class SampleTests
    {
        /// <summary>
        /// Every sample is given three arguments, more than any of them takes, so each should print
        /// its own usage line to stderr and exit with 0.
        /// </summary>
        [Theory]
        [InlineData("XdwSmpl.exe", "How to use: xdwsmpl image [document]")]
        [InlineData("XdwSmpl10.exe", "How to use : xdwsmpl10")]
        [InlineData("XdwSmpl12.exe", "Usage : xdwsmpl12 file")]
        [InlineData("XdwSmpl5.exe", "How to use : xdwsmpl5 document")]
        [InlineData("XdwSmpl6.exe", "How to use : xdwsmpl6 document")]
        [InlineData("XdwSmpl8.exe", "How to use : xdwsmpl8 document")]
        public void WrongArgumentCountPrintsUsage(string exe, string usage)
        {
            var r = Run.Exe(exe, null, null, "a", "b", "c");
            Assert.Equal(0, r.Code);
            Assert.Equal(usage, r.Err.Trim());
        }

        /// <summary>
        /// Opens the document, reads its information and closes the handle before returning the
        /// page count. A failed open fails the test at once rather than returning a count.
        /// </summary>
        static int Pages(string path)
        {
            var h = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Assert.Equal(0, Xdwapi.XDW_OpenDocumentHandle(path, ref h, null));
            var info = new Xdwapi.XDW_DOCUMENT_INFO();
            Xdwapi.XDW_GetDocumentInformation(h, ref info);
            Xdwapi.XDW_CloseDocumentHandle(h);
            return info.Pages;
        }

        /// <summary>
        /// Reads the hex string two characters at a time as bytes and decodes them as UTF-8, so
        /// "4869" gives "Hi". An odd trailing character is dropped by the integer division.
        /// </summary>
        static string Decode(string hex) => System.Text.Encoding.UTF8.GetString(Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray());

        [Fact]
        public void XdwSmplMakesDocumentFromImage()
        {
            // `png` is the full path of the image, while the first run below passes only its file
            // name and relies on the working folder `dir`.
            string dir = Run.Dir(), png = Run.Image(dir, "scan.png", "Hello"), ini = Path.Combine(dir, "x.ini");
            // The "info 10" line points at `dir`, which is why the run without a document path
            // below writes scan.xdw into the test folder.
            File.WriteAllText(ini, $"info 10 {dir}\ninfo 11 {Run.Bin}/dwviewer.exe\n");
            var r = Run.Exe("XdwSmpl.exe", dir, ini, "scan.png", "doc.xdw");
            Assert.Equal(1, r.Code);
            Assert.Equal(1, Pages(Path.Combine(dir, "doc.xdw")));
            // Without a document path it goes to the default document folder, folder\name.xdw.
            Assert.Equal(1, Run.Exe("XdwSmpl.exe", dir, ini, png).Code);
            Assert.Equal(1, Pages(Path.Combine(dir, "scan.xdw")));
            // A second run with the same image targets the scan.xdw made just before, and the
            // sample refuses to overwrite it.
            r = Run.Exe("XdwSmpl.exe", dir, ini, png);
            Assert.Equal((0, "File exists."), (r.Code, r.Err.Trim()));
            // A missing image is reported on stderr, and the exit code is 0.
            r = Run.Exe("XdwSmpl.exe", dir, ini, "missing.png", "other.xdw");
            Assert.Equal((0, "File not found."), (r.Code, r.Err.Trim()));
        }

        [Fact]
        public void XdwSmpl10ListsLinkRootFolders()
        {
            string dir = Run.Dir(), ini = Path.Combine(dir, "x.ini");
            // Each linkroot line gives a path and a name, and the sample numbers them from 1 in
            // the order they appear.
            File.WriteAllText(ini, "linkroot /srv/a First\nlinkroot /srv/b Second\n");
            var r = Run.Exe("XdwSmpl10.exe", dir, ini);
            Assert.Equal(1, r.Code);
            Assert.Equal(" LinkRoot folder 1 : Path /srv/a,  Name First\n LinkRoot folder 2 : Path /srv/b,  Name Second\n", r.Out);
            // An ini file with no linkroot lines still lets the run succeed, but it prints the
            // empty-list message instead.
            File.WriteAllText(ini, "info 10 /tmp\n");
            r = Run.Exe("XdwSmpl10.exe", dir, ini);
            Assert.Equal((1, " No LinkRoot folders.\n"), (r.Code, r.Out));
        }

        [Fact]
        public void XdwSmpl5AnnotatesEveryPage()
        {
            string dir = Run.Dir(), page = Run.Page(Run.Image(dir, "p.png", "Page"));
            // The same page text is used three times, so the document has three pages.
            string doc = Run.Doc(Path.Combine(dir, "doc.xdw"), page, page, page);
            Assert.Equal(1, Run.Exe("XdwSmpl5.exe", dir, null, "doc.xdw").Code);
            var lines = File.ReadAllLines(doc);
            // One "anno " line per page shows that each page got exactly one annotation.
            Assert.Equal(3, lines.Count(l => l.StartsWith("anno ")));
            // The `%Text` attribute lines carry the annotation text hex-encoded in field 3, and
            // each one should contain the current year.
            var texts = lines.Where(l => l.StartsWith("aatt " + Run.Hex("%Text") + " 1 ")).Select(l => Decode(l.Split(' ')[3])).ToList();
            Assert.Equal(3, texts.Count);
            Assert.All(texts, t => Assert.Contains(DateTime.Now.Year.ToString(), t));
        }

        [Fact]
        public void XdwSmpl8NumbersPagesAndMakesBinder()
        {
            string dir = Run.Dir(), page = Run.Page(Run.Image(dir, "p.png", "Page"));
            string doc = Run.Doc(Path.Combine(dir, "doc.xdw"), page, page);
            Assert.Equal(1, Run.Exe("XdwSmpl8.exe", dir, null, "doc.xdw").Code);
            // Each "pfrm " line holds a page form text in hex after its five-character prefix, and
            // one is expected per page in page order.
            var forms = File.ReadAllLines(doc).Where(l => l.StartsWith("pfrm ")).Select(l => Decode(l.Substring(5)));
            Assert.Equal(new[] { "page number 1 in DocuWorks document", "page number 2 in DocuWorks document" }, forms);
            // The binder is written beside the input with the same base name and the .xbd
            // extension.
            string binder = Path.Combine(dir, "doc.xbd");
            var h = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Assert.Equal(0, Xdwapi.XDW_OpenDocumentHandle(binder, ref h, null));
            var info = new Xdwapi.XDW_DOCUMENT_INFO();
            Xdwapi.XDW_GetDocumentInformation(h, ref info);
            string name = null;
            Xdwapi.XDW_GetDocumentNameInBinder(h, 1, ref name);
            Xdwapi.XDW_CloseDocumentHandle(h);
            // The binder has type 1, holds one document named after the input file without its
            // extension, and that document has both pages.
            Assert.Equal((1, 1, 2, "doc"), (info.DocType, info.Documents, info.Pages, name));
            // The binder's single "doc " line embeds the inner document hex-encoded in field 2.
            // That document's page form for page 2 must have been rewritten to the binder wording,
            // so it is still hex inside the decoded text.
            string inner = Decode(File.ReadAllLines(binder).Single(l => l.StartsWith("doc ")).Split(' ')[2]);
            Assert.Contains(Run.Hex("page number 2 in DocuWorks binder"), inner);
            // The rerun fails because doc.xbd now exists.
            var r = Run.Exe("XdwSmpl8.exe", dir, null, "doc.xdw");
            Assert.Equal((0, "File exists."), (r.Code, r.Err.Trim()));
            // A binder as input is refused and no binder of its name is made.
            r = Run.Exe("XdwSmpl8.exe", dir, null, "doc.xbd");
            // The listing shows only the three files from before, so the refused run left nothing
            // behind.
            Assert.Equal((0, "Set DocuWorks document to the file."), (r.Code, r.Err.Trim()));
            Assert.Equal(new[] { "doc.xbd", "doc.xdw", "p.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
        }

        [Fact]
        public void XdwSmpl6RotatesAndRecognisesPages()
        {
            // Page 2 is drawn rotated 90 degrees and is given its own size arguments, which makes
            // it the page the sample has to turn.
            string dir = Run.Dir();
            string doc = Run.Doc(Path.Combine(dir, "doc.xdw"),
                Run.Page(Run.Image(dir, "p1.png", "The quick brown fox jumps over the lazy dog")),
                Run.Page(Run.Image(dir, "p2.png", "The quick brown fox jumps over the lazy dog", degrees: 90), 400, 1600));
            Assert.Equal(1, Run.Exe("XdwSmpl6.exe", dir, null, "doc.xdw").Code);
            // Field 3 of each "page " line is expected to stay 0 for the upright page and to
            // become 270 for the rotated one.
            Assert.Equal(new[] { "0", "270" }, File.ReadAllLines(doc).Where(l => l.StartsWith("page ")).Select(l => l.Split(' ')[3]));
            var h = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Assert.Equal(0, Xdwapi.XDW_OpenDocumentHandle(doc, ref h, null));
            // After rotation, recognition must find the phrase on both pages. This includes the
            // page that started sideways.
            for (int page = 1; page <= 2; page++)
            {
                string text = null;
                Assert.Equal(0, Xdwapi.XDW_GetPageTextToMemoryW(h, page, ref text));
                Assert.Contains("quick brown fox", text);
            }
            Xdwapi.XDW_CloseDocumentHandle(h);
        }

        /// <summary>A document with one stamp and one PKI signature whose certificate is valid from days to days from now.</summary>
        static string Signed(string dir, int fromDays, int toDays, bool edit = false)
        {
            // The digest below is taken from this body, so when `edit` is set the text added
            // afterwards makes both signatures see a changed document.
            string body = "XDWSTUB DOC\n" + Run.Page(Run.Image(dir, "p.png", "Contract"));
            var key = System.Security.Cryptography.RSA.Create();
            // Issuer and subject are the same name and the certificate is signed with its own key,
            // so it is self-signed. Its validity window is `fromDays` to `toDays` relative to the
            // current UTC time.
            var builder = new Mono.Security.X509.X509CertificateBuilder(3)
            {
                SerialNumber = new byte[] { 1, 2, 3, 4 }, IssuerName = "CN=Taro Yamada, O=Example", SubjectName = "CN=Taro Yamada, O=Example",
                NotBefore = DateTime.UtcNow.AddDays(fromDays), NotAfter = DateTime.UtcNow.AddDays(toDays), SubjectPublicKey = key,
            };
            byte[] cert = builder.Sign(key);
            // signer.cer is kept so a test can compare it with the certificate the sample exports.
            File.WriteAllBytes(Path.Combine(dir, "signer.cer"), cert);
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string digest = Run.Digest(body);
            // Type 100 is the stamp signature. Its numbers 2550 and 3000 come out as 25.5mm and
            // 30mm in the position line, and 1500 as 15mm in the size line. 86400 * 30 is thirty
            // days in seconds after the signing time.
            string stamp = $"sign 100 1 2550 3000 1500 1500 {now} {digest} {now + 86400 * 30} {Run.Hex("Approved")} {Run.Hex("Hanako")} {Run.Hex("ok")}\n";
            // Type 102 is the PKI signature, and it carries the DER certificate bytes hex-encoded
            // as its last field.
            string pki = $"sign 102 1 5000 3000 2000 1000 {now} {digest} {Run.Hex("PKI module")} {Run.Hex("signed")} {Run.Hex(cert)}\n";
            if (edit) body += $"text {Run.Hex("changed")}\n";
            File.WriteAllText(Path.Combine(dir, "signed.xdw"), body + stamp + pki);
            return "signed.xdw";
        }

        [Fact]
        public void XdwSmpl12ListsAndVerifiesSignatures()
        {
            string dir = Run.Dir();
            var r = Run.Exe("XdwSmpl12.exe", dir, null, Signed(dir, -1, 365));
            Assert.Equal(1, r.Code);
            // These lines cover both signatures: the stamp's position, size, names and check
            // result, then the PKI module, the signer and the validity verdict.
            foreach (string line in new[] { "The number of signatures : 2", "DocuWorks electronic signature", "Position : 1 page(s). 25.5mm from the left. 30mm from the top.",
                "Size : Width 15mm Height 15mm", "Signature Name : Approved", "Owner Name : Hanako", "Not modified\n", "Trustworthy", "Electronic Certificate",
                "Module Name : PKI module", "Signer : Taro Yamada (O=Example,CN=Taro Yamada)", "The DocuWorks file has not been edited.", "Valid." })
                Assert.Contains(line, r.Out);
            // The sample exports the second signature's certificate as cert-0002.cer, and its
            // bytes must match the one written by `Signed`.
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "signer.cer")), File.ReadAllBytes(Path.Combine(dir, "cert-0002.cer")));

            dir = Run.Dir();
            // A fresh folder is needed because `Signed` always writes to the same file names.
            r = Run.Exe("XdwSmpl12.exe", dir, null, Signed(dir, -1, 365, edit: true));
            Assert.Contains("Modified\n", r.Out);
            Assert.Contains("The DocuWorks file has been edited.", r.Out);

            // A document with no sign lines should make the sample print only the zero count.
            Run.Doc(Path.Combine(dir, "plain.xdw"), Run.Page(Run.Image(dir, "p.png", "Plain")));
            Assert.Equal("The number of signatures : 0\n", Run.Exe("XdwSmpl12.exe", dir, null, "plain.xdw").Out);
        }

        [Fact]
        public void SignatureOutsideValidityAndOutOfRange()
        {
            string dir = Run.Dir();
            // The certificate expired a day ago, so the sample reports the date problem on stdout
            // and also on stderr.
            var r = Run.Exe("XdwSmpl12.exe", dir, null, Signed(dir, -30, -1));
            Assert.Contains("Outside of the valid date.", r.Out);
            Assert.Contains("The Certificate is outside the valid date.", r.Err);
            var h = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Assert.Equal(0, Xdwapi.XDW_OpenDocumentHandle(Path.Combine(dir, "signed.xdw"), ref h, null));
            var status = new Xdwapi.XDW_SIGNATURE_MODULE_STATUS();
            // Updating the status of the PKI signature returns the module error, and `status`
            // still carries the signature type and the error status for the expired certificate.
            Assert.Equal(Xdwapi.XDW_E_SIGNATURE_MODULE, Xdwapi.XDW_UpdateSignatureStatus(h, 2, ref status));
            Assert.Equal((102, 15), (status.SignatureType, status.ErrorStatus));
            // The document has two signatures, so index 3 is out of range.
            Assert.Equal(Xdwapi.XDW_E_INVALIDARG, Xdwapi.XDW_UpdateSignatureStatus(h, 3, ref status));
            var info = new Xdwapi.XDW_SIGNATURE_INFO_V5();
            object data = null;
            // Signature indexes start at 1, so 0 is rejected as well.
            Assert.Equal(Xdwapi.XDW_E_INVALIDARG, Xdwapi.XDW_GetSignatureInformation(h, 0, ref info, ref data, ref status));
            Xdwapi.XDW_CloseDocumentHandle(h);
        }
    }
}
