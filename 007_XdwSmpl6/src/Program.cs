/*
 * Opens the DocuWorks document named on the command line for update, auto-rotates and OCRs each
 * page in turn, and saves only if at least one of those calls succeeded. The handle is then closed
 * and the library finalized. Exit code 1 means the last status was non-negative, while 0 means a
 * usage error or a failure.
 */
using System;
using System.IO;

using DravoNor.FB.DocuWorks.Toolkit;

namespace XdwSmpl6 {
    class Program {
        [STAThread]
        static int Main(string[] args) {
            Int32 result = 0;
            TextWriter tw;

            // A wrong argument count prints usage and exits with 0, the same code as a failure.
            if (args.Length != 1) {
                tw = Console.Error;
                tw.WriteLine("How to use : xdwsmpl6 document");
                return (0);
            }

            String full_path_name;
            full_path_name = Path.GetFullPath(args[0]);

            Xdwapi.XDW_DOCUMENT_HANDLE handle = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Xdwapi.XDW_OPEN_MODE_EX mode_ex = new Xdwapi.XDW_OPEN_MODE_EX();
            mode_ex.Option = Xdwapi.XDW_OPEN_UPDATE;
            mode_ex.AuthMode = Xdwapi.XDW_AUTH_NODIALOGUE;
            result = Xdwapi.XDW_OpenDocumentHandle(full_path_name, ref handle, mode_ex);
            if (result < 0) {
                print_error(result);
                return (0);
            }
            Xdwapi.XDW_DOCUMENT_INFO info = new Xdwapi.XDW_DOCUMENT_INFO();
            Xdwapi.XDW_GetDocumentInformation(handle, ref info);
            // Pages are numbered from 1, so an empty document skips the loop, skips saving and
            // exits with 1 because the open status was non-negative.
            int PAGES = info.Pages;
            Int32 flg = 0;

            for (int no = 1; no <= PAGES; no++) {
                // XDW_RotatePageAutoを使用するとページが回転しているかどうかわからない
                result = Xdwapi.XDW_RotatePageAuto(handle, no);

                // One success on any page is enough to mark the document for saving.
                if (result >= 0) {
                    flg = 1;
                }

                result = Xdwapi.XDW_ApplyOcr(handle, no, Xdwapi.XDW_OCR_ENGINE_DEFAULT, null);
                if (result >= 0) {
                    flg = 1;
                }
                // A cancel stops the remaining pages, but pages already changed are still saved if
                // flg was set.
                if (result == Xdwapi.XDW_E_CANCELED) {
                    print_error(result);
                    break;
                }
            }

            if (flg == 1) {
                result = Xdwapi.XDW_SaveDocument(handle);
            }

            // ハンドルクローズ
            Xdwapi.XDW_CloseDocumentHandle(handle);

            // finalize
            Xdwapi.XDW_Finalize();

            // Without a save, result holds the last rotate or OCR status, so a failing last page
            // gives exit 0.
            if (result < 0) {
                return (0);
            }

            return (1);
        }

        static void print_error(Int32 code) {
            TextWriter tw;
            tw = Console.Error;

            switch (code) {
                case Xdwapi.XDW_E_NOT_INSTALLED: tw.WriteLine("DocuWorks not installed."); break;
                case Xdwapi.XDW_E_FILE_NOT_FOUND: tw.WriteLine("File not found."); break;
                case Xdwapi.XDW_E_ACCESSDENIED:
                case Xdwapi.XDW_E_INVALID_NAME:
                case Xdwapi.XDW_E_BAD_NETPATH: tw.WriteLine("File not opened."); break;
                case Xdwapi.XDW_E_BAD_FORMAT: tw.WriteLine("File bad format."); break;
                case Xdwapi.XDW_E_INVALID_ACCESS: tw.WriteLine("Invalid access."); break;
                case Xdwapi.XDW_E_CANCELED: tw.WriteLine("Canceled."); break;
                // Codes print as 32-bit hex, so -1 prints 0xFFFFFFFF.
                default: tw.WriteLine("Error. code: 0x{0}", code.ToString("X")); break;
            }
        }
    }
}
