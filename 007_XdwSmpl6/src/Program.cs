using System;
using System.IO;

using DravoNor.FB.DocuWorks.Toolkit;

namespace XdwSmpl6 {
    class Program {
        /// <summary>
        /// These are negative HRESULT-style codes. unchecked is required because each hex literal
        /// exceeds Int32.MaxValue.
        /// </summary>
        const Int32 ERR_NOT_INSTALLED = unchecked((Int32)0x80040001);
        const Int32 ERR_FILE_NOT_FOUND = unchecked((Int32)0x80070002);
        const Int32 ERR_ACCESS_DENIED = unchecked((Int32)0x80070005);
        const Int32 ERR_INVALID_NAME = unchecked((Int32)0x8007007B);
        const Int32 ERR_BAD_NETPATH = unchecked((Int32)0x800E0005);
        const Int32 ERR_BAD_FORMAT = unchecked((Int32)0x8007000B);
        const Int32 ERR_INVALID_ACCESS = unchecked((Int32)0x80040003);
        const Int32 ERR_CANCELED = unchecked((Int32)0x80040005);

        [STAThread]
        static int Main(string[] args) {
            Int32 result = 0;
            TextWriter tw;

            if (args.Length != 1) {
                tw = Console.Error;
                tw.WriteLine("How to use : xdwsmpl6 document");
                // Wrong argument count returns 0, the same exit code as a failure.
                return (0);
            }

            String full_path_name;
            full_path_name = Path.GetFullPath(args[0]);

            Xdwapi.XDW_DOCUMENT_HANDLE handle = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Xdwapi.XDW_OPEN_MODE_EX mode_ex = new Xdwapi.XDW_OPEN_MODE_EX();
            mode_ex.Option = 1;
            mode_ex.AuthMode = 1;
            result = Xdwapi.XDW_OpenDocumentHandle(full_path_name, ref handle, mode_ex);
            if (result < 0) {
                print_error(result);
                return (0);
            }
            Xdwapi.XDW_DOCUMENT_INFO info = new Xdwapi.XDW_DOCUMENT_INFO();
            Xdwapi.XDW_GetDocumentInformation(handle, ref info);
            int PAGES = info.Pages;
            Int32 flg = 0;

            // Page numbers are 1-based, so the loop runs from 1 through PAGES inclusive.
            for (int no = 1; no <= PAGES; no++) {
                // XDW_RotatePageAutoを使用するとページが回転しているかどうかわからない
                result = Xdwapi.XDW_RotatePageAuto(handle, no);

                // A success from either rotation or OCR on any page marks the document for saving.
                if (result >= 0) {
                    flg = 1;
                }

                // This overwrites the rotation result. Only the OCR result is checked for
                // cancellation, and it is what decides the exit code when nothing gets saved.
                result = Xdwapi.XDW_ApplyOcr(handle, no, 1, null);
                if (result >= 0) {
                    flg = 1;
                }
                // Cancelling stops the remaining pages, but any work already done is still saved.
                if (result == ERR_CANCELED) {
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

            // Exit code 1 means success and 0 means failure or usage error. If a save was
            // attempted, its result decides this; otherwise the last OCR result does.
            if (result < 0) {
                return (0);
            }

            return (1);
        }

        static void print_error(Int32 code) {
            TextWriter tw;
            tw = Console.Error;

            switch (code) {
                case ERR_NOT_INSTALLED: tw.WriteLine("DocuWorks not installed."); break;
                case ERR_FILE_NOT_FOUND: tw.WriteLine("File not found."); break;
                case ERR_ACCESS_DENIED:
                case ERR_INVALID_NAME:
                case ERR_BAD_NETPATH: tw.WriteLine("File not opened."); break;
                case ERR_BAD_FORMAT: tw.WriteLine("File bad format."); break;
                case ERR_INVALID_ACCESS: tw.WriteLine("Invalid access."); break;
                case ERR_CANCELED: tw.WriteLine("Canceled."); break;
                // Codes not listed above are printed in hex, for example -2147024809 prints as
                // 80070057.
                default: tw.WriteLine("Error. code: 0x{0}", code.ToString("X")); break;
            }
        }
    }
}
