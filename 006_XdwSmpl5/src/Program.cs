/*
 * Opens the one DocuWorks document named on the command line for update, with no authentication
 * dialog, and stamps every page with a text annotation carrying the current local date and time.
 * It then saves and closes the document. The page loop stops at the first failing page, and the
 * save is then skipped, but an opened handle is always closed. The exit code is 1 on full success,
 * and 0 on wrong usage or any negative API result.
 */
using System;
using System.IO;
using DravoNor.FB.DocuWorks.Toolkit;

namespace XdwSmpl5
{
	class Program
	{
		static int Main(string[] args)
		{
			int 			ret = 0;
			TextWriter[]	text;

			if (args.Length != 1) {
				text = new TextWriter[1];
				text[0] = Console.Error;
				for (int i = 0; i < text.Length; i++) {
					text[i].WriteLine("How to use : xdwsmpl5 document");
				}
				return 0;
			}

			// String conversion
			string FileName = System.IO.Path.GetFullPath(args[0]);

			// Open document handle
			Xdwapi.XDW_DOCUMENT_HANDLE handle = new Xdwapi.XDW_DOCUMENT_HANDLE();
			Xdwapi.XDW_OPEN_MODE_EX    mode = new Xdwapi.XDW_OPEN_MODE_EX();
			mode.Option   = Xdwapi.XDW_OPEN_UPDATE;
			mode.AuthMode = Xdwapi.XDW_AUTH_NODIALOGUE;
			// Negative results mean errors. Nothing was opened on failure, so there is no handle
			// to close.
			ret = Xdwapi.XDW_OpenDocumentHandle(FileName, ref handle, mode);
			if (ret < 0) {
				print_error(ret);
				return 0;
			}

			// Get document information
			Xdwapi.XDW_DOCUMENT_INFO dinfo = new Xdwapi.XDW_DOCUMENT_INFO();
			Xdwapi.XDW_GetDocumentInformation(handle, ref dinfo);
			int page_cnt = dinfo.Pages;

			// Confirmation date and time.
			DateTime time = DateTime.Now;
			// The timestamp is built once, so every page gets the same text, formatted for the
			// current culture.
			String str = time.ToLongDateString() + " " + time.ToLongTimeString();

			//  Add annotation to all pages.
			for (int i = 1; i <= page_cnt; i++) {
				ret = add_annotation(handle, i, str);
				if (ret < 0) {
					print_error(ret);
					break;
				}
			}

			// save the document
			if (ret >= 0) {
				ret = Xdwapi.XDW_SaveDocument(handle);
			}

			// close the document
			Xdwapi.XDW_CloseDocumentHandle(handle);

			if (ret < 0) {
				return 0;
			}
			return 1;
		}

		/***************************************************************************/
		/*  add_annotation                                                         */
		/***************************************************************************/
		static int add_annotation(Xdwapi.XDW_DOCUMENT_HANDLE handle, int page, string date_time)
		{
			// Add an annotation
			Xdwapi.XDW_ANNOTATION_HANDLE ah = new Xdwapi.XDW_ANNOTATION_HANDLE();
			// Places a text annotation at (500, 500) on the given page. ah receives its handle for
			// the attribute call that follows.
			int 	ret = Xdwapi.XDW_AddAnnotation(handle, Xdwapi.XDW_AID_TEXT, page, 500, 500, null, ref ah);
			if (ret < 0) {
				return ret;
			}

			// Set annotation attributes
			ret = Xdwapi.XDW_SetAnnotationAttribute(handle, ah, "%Text", Xdwapi.XDW_ATYPE_STRING, date_time);
			return ret;
		}

		/***************************************************************************/
		/*  print_error                                                            */
		/***************************************************************************/
		static void print_error(int code)
		{
			// Writes one message to standard error. Three open failures share one message, and any
			// unlisted code prints "Error.".
			TextWriter[]  text;
			int					i;

			text = new TextWriter[1];
			text[0] = Console.Error;

			for(i = 0; i < text.Length; i++){
				switch(code){
				case Xdwapi.XDW_E_NOT_INSTALLED:
					text[i].WriteLine("DocuWorks not installed.");
					break;
				case Xdwapi.XDW_E_FILE_NOT_FOUND:
					text[i].WriteLine("File not found.");
					break;
				case Xdwapi.XDW_E_ACCESSDENIED:
				case Xdwapi.XDW_E_INVALID_NAME:
				case Xdwapi.XDW_E_BAD_NETPATH:
					text[i].WriteLine("File not opened.");
					break;
				case Xdwapi.XDW_E_BAD_FORMAT:
					text[i].WriteLine("File bad format.");
					break;
				case Xdwapi.XDW_E_INVALID_ACCESS:
					text[i].WriteLine("Invalid access.");
					break;
				default:
					text[i].WriteLine("Error.");
					break;
				}
			}
		}
	}
}
