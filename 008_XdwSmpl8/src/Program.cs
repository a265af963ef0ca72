using System;
using DravoNor.FB.DocuWorks.Toolkit;

namespace XdwSmpl8
{
    class Program
    {
        static int Main(string[] args)
        {
            int retVal = 0;

            //argument check.
            if (args.Length != 1)
            {
                // Wrong usage returns 0, the same as any failure.
                Console.Error.WriteLine("How to use : xdwsmpl8 document");
                return 0;
            }

            Xdwapi.XDW_DOCUMENT_HANDLE hDoc = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Xdwapi.XDW_OPEN_MODE_EX openmode = new Xdwapi.XDW_OPEN_MODE_EX();
            openmode.Option = Xdwapi.XDW_OPEN_UPDATE;
            openmode.AuthMode = Xdwapi.XDW_AUTH_NODIALOGUE;

            // must full path ( because of some functions use the flag AccessMode XDW_ACCESS_OPEN )
            string docu = System.IO.Path.GetFullPath(args[0]);

            // open a existing document.
            retVal = Xdwapi.XDW_OpenDocumentHandle(docu, ref hDoc, openmode);
            //error check.
            if (retVal < 0)
            {
                print_error(retVal);
                return 0;
            }
            //It checks the document type.
            retVal = check_document_type(hDoc);
            // The handle must be closed on every exit after a successful open; this path skips
            // print_error because check_document_type already wrote its own message or returned
            // the raw failure.
            if (retVal < 0)
            {
                Xdwapi.XDW_CloseDocumentHandle(hDoc);
                return 0;
            }

            //Sets the page number.
            retVal = set_pageform_attribute(hDoc);
            //error check.
            if (retVal < 0)
            {
                print_error(retVal);
                Xdwapi.XDW_CloseDocumentHandle(hDoc);
                return 0;
            }

            // The page-form attributes only take effect after this update, and the update must
            // come before saving or the file keeps the old page form.
            retVal = Xdwapi.XDW_UpdatePageForm(hDoc, Xdwapi.XDW_PAGEFORM_STAY);
            //error check.
            if (retVal < 0)
            {
                print_error(retVal);
                Xdwapi.XDW_CloseDocumentHandle(hDoc);
                return 0;
            }

            // Save a document.
            retVal = Xdwapi.XDW_SaveDocument(hDoc);
            //error check.
            if (retVal < 0)
            {
                print_error(retVal);
                Xdwapi.XDW_CloseDocumentHandle(hDoc);
                return 0;
            }
            // close a document.
            Xdwapi.XDW_CloseDocumentHandle(hDoc);

            // get the binder name.
            string binder_name = System.IO.Path.GetFileNameWithoutExtension(docu);
            // extetion xbd.
            binder_name += ".xbd";
            // must full path ( because of some functions use the flag AccessMode XDW_ACCESS_OPEN )
            string binder = System.IO.Path.GetFullPath(binder_name);

            // check whether the binder exist.
            if (System.IO.File.Exists(binder))
            {
                print_error(Xdwapi.XDW_E_FILE_EXISTS);
                return 0;
            }

            //Creates a binder.
            retVal = Xdwapi.XDW_CreateBinder(binder, null);
            //error check.
            if (retVal < 0)
            {
                print_error(retVal);
                return 0;
            }

            // open a created binder.
            retVal = Xdwapi.XDW_OpenDocumentHandle(binder, ref hDoc, openmode);
            if (retVal < 0)
            {
                print_error(retVal);
                return 0;
            }

            // insert a document into the binder
            retVal = Xdwapi.XDW_InsertDocumentToBinder(hDoc, 1, docu);
            // error check.
            if (retVal < 0)
            {
                print_error(retVal);
                Xdwapi.XDW_CloseDocumentHandle(hDoc);
                return 0;
            }

            //Sets the page number.
            retVal = set_pageform_attribute(hDoc);
            //error check.
            if (retVal < 0)
            {
                print_error(retVal);
                Xdwapi.XDW_CloseDocumentHandle(hDoc);
                return 0;
            }

            // Update (the attribute of) the document.
            retVal = Xdwapi.XDW_UpdatePageForm(hDoc, Xdwapi.XDW_PAGEFORM_STAY);
            //error check.
            if (retVal < 0)
            {
                print_error(retVal);
                Xdwapi.XDW_CloseDocumentHandle(hDoc);
                return 0;
            }

            // Save a (changed) document.
            retVal = Xdwapi.XDW_SaveDocument(hDoc);
            //error check.
            if (retVal < 0)
            {
                print_error(retVal);
                Xdwapi.XDW_CloseDocumentHandle(hDoc);
                return 0;
            }

            // close a document.
            Xdwapi.XDW_CloseDocumentHandle(hDoc);

            // return code of some function.
            if (retVal < 0)
            {
                return 0;
            }

            // Success is reported only here, as 1; every failure path returns 0, so callers must
            // treat 0, not a nonzero value, as failure.
            return 1;
        }

        /// <summary>
        /// Returns a negative code when the handle is not a plain DocuWorks document, which keeps a
        /// binder passed on the command line from being inserted into a new binder.
        /// </summary>
        static int check_document_type(Xdwapi.XDW_DOCUMENT_HANDLE handle)
        {
            int retVal = 0;
            Xdwapi.XDW_DOCUMENT_INFO doc_info = new Xdwapi.XDW_DOCUMENT_INFO();

            // get the document type.
            retVal = Xdwapi.XDW_GetDocumentInformation(handle, ref doc_info);
            if (retVal < 0)
            {
                return retVal;
            }

            // check whether the document type.
            // ignore the binder document.
            if (doc_info.DocType != Xdwapi.XDW_DT_DOCUMENT)
            {
                Console.Error.WriteLine("Set DocuWorks document to the file.");
                return Xdwapi.XDW_E_INVALIDARG;
            }

            return retVal;
        }

        /// <summary>
        /// Used for both the document and the binder; the type read from the handle decides the
        /// text and alignment, so a binder gets "binder" text aligned right and a plain document
        /// is aligned left.
        /// </summary>
        static int set_pageform_attribute(Xdwapi.XDW_DOCUMENT_HANDLE handle)
        {
            int retVal = 0;
            Xdwapi.XDW_DOCUMENT_INFO doc_info = new Xdwapi.XDW_DOCUMENT_INFO();

            // get the document type.
            retVal = Xdwapi.XDW_GetDocumentInformation(handle, ref doc_info);
            if (retVal < 0)
            {
                return retVal;
            }

            string format_text = null;
            int alignment = Xdwapi.XDW_ALIGN_LEFT;

            // the DocuWorks document.
            if (doc_info.DocType == Xdwapi.XDW_DT_DOCUMENT)
            {
                format_text = "page number # in DocuWorks document";
                alignment = Xdwapi.XDW_ALIGN_LEFT;
            }
            else // the binder document.	
            {
                format_text = "page number # in DocuWorks binder";
                alignment = Xdwapi.XDW_ALIGN_RIGHT;
            }

            // Both attributes go to the page-number form; an error on the text skips the
            // alignment, and the alignment result is returned as is.
            retVal = Xdwapi.XDW_SetPageFormAttribute(
                    handle,
                    Xdwapi.XDW_PAGEFORM_PAGENUMBER,
                    "%Text",
                    Xdwapi.XDW_ATYPE_STRING,
                    format_text);
            if (retVal < 0)
            {
                return retVal;
            }
            retVal = Xdwapi.XDW_SetPageFormAttribute(
                    handle,
                    Xdwapi.XDW_PAGEFORM_PAGENUMBER,
                    "%Alignment",
                    Xdwapi.XDW_ATYPE_INT,
                    alignment);

            return retVal;
        }


        static void print_error(int code)
        {
            // Any code not listed falls to the generic "Error."
            switch (code)
            {
                case Xdwapi.XDW_E_NOT_INSTALLED:
                    Console.Error.WriteLine("DocuWorks not installed.");
                    break;

                case Xdwapi.XDW_E_FILE_NOT_FOUND:
                    Console.Error.WriteLine("File not found.");
                    break;

                case Xdwapi.XDW_E_ACCESSDENIED:
                case Xdwapi.XDW_E_INVALID_NAME:
                case Xdwapi.XDW_E_BAD_NETPATH:
                    Console.Error.WriteLine("File not opened.");
                    break;

                case Xdwapi.XDW_E_BAD_FORMAT:
                    Console.Error.WriteLine("File bad format.");
                    break;

                case Xdwapi.XDW_E_FILE_EXISTS:
                    Console.Error.WriteLine("File exists.");
                    break;

                case Xdwapi.XDW_E_INVALID_ACCESS:
                    Console.Error.WriteLine("Invalid access.");
                    break;

                default:
                    Console.Error.WriteLine("Error.");
                    break;
            }
        }
    }
}
