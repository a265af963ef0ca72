/*
 * Converts one image file into a DocuWorks document through the Xdwapi toolkit and may then start
 * the viewer. Main checks the arguments, picks the output path, creates the document with the
 * image fitted, and starts the viewer only when the output path was given. Each toolkit failure is
 * reported on standard error by print_error. The exit code is 1 on success and 0 otherwise,
 * including for wrong usage.
 */
using System;
using System.IO;
using DravoNor.FB.DocuWorks.Toolkit;

namespace XdwSmpl
{
    class Program
    {
        private const int InformationDefaultDocumentPath = 10;
        private const int InformationViewerPath = 11;

        static int Main(string[] args)
        {
            int ret = 0;
            TextWriter error;
            // One argument (the image) or two (image and output document) are accepted; any other
            // count prints usage and returns 0, like a failure.
            if ((2 != args.Length) && (1 != args.Length)) {
                error = Console.Error;
                error.WriteLine("How to use: xdwsmpl image [document]");
                return 0;
            }

            string image_path = System.IO.Path.GetFullPath(args[0]);
            string xdw_path = null;
            if (2 == args.Length) {
                xdw_path = System.IO.Path.GetFullPath(args[1]);
            } else {
                ret = Xdwapi.XDW_GetInformation(InformationDefaultDocumentPath, ref xdw_path);
                if (ret < 0) {
                    print_error(ret);
                    return 0;
                }
                string file_name = System.IO.Path.GetFileNameWithoutExtension(image_path);
                // The output goes in the default document folder and takes the image's base name,
                // so an image photo.png becomes folder\photo.xdw.
                xdw_path += @"\"; xdw_path += file_name; xdw_path += ".xdw";
            }
            Xdwapi.XDW_CREATE_OPTION_EX2 option = new Xdwapi.XDW_CREATE_OPTION_EX2();
            option.FitImage = 1;
            ret = Xdwapi.XDW_CreateXdwFromImageFile(image_path, xdw_path, option);
            if (ret < 0) {
                print_error(ret);
                return 0;
            }
            if (2 == args.Length) {
                string xdwview_path = null;
                ret = Xdwapi.XDW_GetInformation(InformationViewerPath, ref xdwview_path);
                if (ret < 0) {
                    print_error(ret);
                    return 0;
                }
                // The viewer is started with no arguments, so the new document is not passed to
                // it.
                System.Diagnostics.Process.Start(xdwview_path);
            }
            return 1;
        }

        private static void print_error(int code)
        {
            TextWriter error = Console.Error;
            switch (code) {
                case Xdwapi.XDW_E_NOT_INSTALLED: error.WriteLine("DocuWorks not installed."); break;
                case Xdwapi.XDW_E_FILE_NOT_FOUND: error.WriteLine("File not found."); break;
                case Xdwapi.XDW_E_FILE_EXISTS: error.WriteLine("File exists."); break;
                // All four of these codes print the same message.
                case Xdwapi.XDW_E_INVALID_ACCESS: case Xdwapi.XDW_E_ACCESSDENIED: case Xdwapi.XDW_E_INVALID_NAME: case Xdwapi.XDW_E_BAD_NETPATH: error.WriteLine("File not opened."); break;
                case Xdwapi.XDW_E_BAD_FORMAT: error.WriteLine("File bad format."); break;
                default: error.WriteLine("Error."); break;
            }
        }
    }
}
