/*
 * Prints the index, path and name of each DocuWorks link-root folder to standard output, and
 * reports toolkit errors on standard error. Main first asks the toolkit for the folder count, then
 * fetches each folder's information by index, and print_error turns a negative toolkit code into a
 * message. The process exits with 0 after a usage or toolkit error and with 1 otherwise.
 */
using System;
using DravoNor.FB.DocuWorks.Toolkit;

namespace XdwSmpl10
{
    class Program
    {
        static int Main(string[] args)
        {
            // リンク元フォルダの情報を取得する

            if(args.Length != 0) { // 引数誤り
                Console.Error.WriteLine("How to use : xdwsmpl10");
                return 0;
            }

            // リンク元フォルダ数を取得する
            int folder = Xdwapi.XDW_GetLinkRootFolderNumber();
            // A negative value is a toolkit error code, not a folder count.
            if(folder < 0) { // エラーが発生した場合
                print_error(folder);
                return 0;
            }
            if(folder == 0) { // リンク元フォルダが存在しない場合
                Console.WriteLine(" No LinkRoot folders.");
                return 1;
            }

            // リンク元フォルダの情報を取得する
            int ret = 0;
            Xdwapi.XDW_LINKROOTFOLDER_INFO lrf_info = new Xdwapi.XDW_LINKROOTFOLDER_INFO();
            // Indexes run from 1 up to the count inclusive, and lrf_info is refilled through ref
            // on each pass, so with 2 folders indexes 1 and 2 are queried.
            for(int i = 1; i <= folder; i++) {
                ret = Xdwapi.XDW_GetLinkRootFolderInformation(i, ref lrf_info);
                if(ret < 0) { // エラーが発生した場合
                    print_error(ret);
                    // Breaking leaves ret negative, which the check below turns into exit code 0.
                    break;
                }

                // リンク元フォルダ情報を出力する
                Console.WriteLine(" LinkRoot folder {0} : Path {1},  Name {2}",
                    i, lrf_info.Path, lrf_info.LinkRootFolderName);
            }

            // エラーが発生した場合
            if (ret < 0) {
                return 0;
            }

            return 1;
        }

        // エラーメッセージ出力
        static void print_error(int code)
        {
            switch(code) {
              case Xdwapi.XDW_E_NOT_INSTALLED:
                Console.Error.WriteLine("DocuWorks not installed.");
                return;
              case Xdwapi.XDW_E_FILE_NOT_FOUND:
                Console.Error.WriteLine("File not found.");
                return;
              case Xdwapi.XDW_E_ACCESSDENIED:
              case Xdwapi.XDW_E_INVALID_NAME:
              case Xdwapi.XDW_E_BAD_NETPATH:
                Console.Error.WriteLine("File not opened.");
                return;
              case Xdwapi.XDW_E_BAD_FORMAT:
                Console.Error.WriteLine("File bad format.");
                return;
              case Xdwapi.XDW_E_INVALID_ACCESS:
                Console.Error.WriteLine("Invalid access.");
                return;
              // Any code not listed above gets the generic message.
              default:
                Console.Error.WriteLine("Error.");
                return;
            }
        }
    }
}
