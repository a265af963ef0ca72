// Stand-in for the host's viewer (dwviewer.exe), a Windows program that can't be had here. It does
// the one job that DtoP asks of it: `dwviewer.exe <input> /spt <printer> <printer> <output.pdf>` opens
// the document or binder through the toolkit and prints it to a PDF, one page per page. With no
// arguments it exits.
using System;
using System.IO;
using DravoNor.FB.DocuWorks.Toolkit;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DwViewer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 5 || args[1] != "/spt")
            {
                return 0;
            }
            var handle = new Xdwapi.XDW_DOCUMENT_HANDLE();
            int ret = Xdwapi.XDW_OpenDocumentHandle(Path.GetFullPath(args[0]), ref handle, null);
            if (ret < 0)
            {
                Console.Error.WriteLine("dwviewer: cannot open {0} (0x{1:X8})", args[0], ret);
                return 1;
            }
            var info = new Xdwapi.XDW_DOCUMENT_INFO();
            Xdwapi.XDW_GetDocumentInformation(handle, ref info);
            var option = new Xdwapi.XDW_IMAGE_OPTION_EX { Dpi = 100, Color = Xdwapi.XDW_IMAGE_COLOR, ImageType = Xdwapi.XDW_IMAGE_PDF, DetailOption = new Xdwapi.XDW_IMAGE_OPTION_PDF() };
            string tmp = Path.Combine(Path.GetTempPath(), "dwviewer-" + Guid.NewGuid().ToString("N") + ".pdf");
            // A binder's pages count across its documents, in order.
            using (var output = new PdfDocument())
            {
                for (int page = 1; page <= info.Pages && ret >= 0; page++)
                {
                    ret = Xdwapi.XDW_ConvertPageToImageFile(handle, page, tmp, option);
                    if (ret >= 0)
                    {
                        using (var single = PdfReader.Open(tmp, PdfDocumentOpenMode.Import))
                        {
                            output.AddPage(single.Pages[0]);
                        }
                        File.Delete(tmp);
                    }
                }
                Xdwapi.XDW_CloseDocumentHandle(handle);
                if (ret < 0)
                {
                    Console.Error.WriteLine("dwviewer: cannot print {0} (0x{1:X8})", args[0], ret);
                    return 1;
                }
                output.Save(args[4]);
            }
            return 0;
        }
    }
}
