/*
 * Opens one DocuWorks document read-only, counts its signatures, and for each signature refreshes
 * its verification status before printing its common fields and, for stamp or PKI signatures,
 * their type-specific details. Main owns the document handle, runs the per-signature loop and
 * closes the handle afterwards. check_signature does the work for one signature and hands the
 * structures it fetches to the print helpers. Error codes go to print_error, and a
 * signature-module failure is further decoded from the module status by print_module_error. A PKI
 * signer certificate is also exported to a numbered file in the working directory unless that file
 * already exists.
 */
using System;

using DravoNor.FB.DocuWorks.Toolkit;

namespace XdwSmpl12
{
    class Program
    {
        /// <summary>
        /// Returns 1 whenever the document opened, even if reading the signature count failed
        /// afterwards; a wrong argument count or a failed open returns 0.
        /// </summary>
        static int Main(string[] args)
        {
	        // Exactly one argument, the document path, is accepted; any other count prints the
	        // usage line and exits.
	        if (args.Length != 1)
	        {
                print_usage();
		        return 0;
	        }

	        Xdwapi.XDW_DOCUMENT_HANDLE doc_handle = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Xdwapi.XDW_OPEN_MODE_EX open_mode = new Xdwapi.XDW_OPEN_MODE_EX();
            // The document is only read here, so it is opened with the read-only option.
            open_mode.Option = Xdwapi.XDW_OPEN_READONLY;
            open_mode.AuthMode = Xdwapi.XDW_AUTH_NODIALOGUE;
        	
        	// doc_handle is passed by ref so the library can fill it in; a return of 0 means the
        	// open succeeded and the handle is usable.
        	int ret = Xdwapi.XDW_OpenDocumentHandle(args[0], ref doc_handle, open_mode);

	        if (ret == 0)
	        {
		        // A negative result is an error code rather than a count, so the same value is
		        // passed to print_error instead.
		        int num = Xdwapi.XDW_GetDocumentSignatureNumber(doc_handle);
		        if (num >= 0)
		        {
                    Console.WriteLine("The number of signatures : {0}", num);

			        // Signature indices run from 1 through num inclusive; for num 3 signatures 1,
			        // 2 and 3 are checked, and for num 0 the loop body never runs.
			        for (int i = 1; i <= num; i++)
			        {
				        check_signature(doc_handle, i);
			        }
		        }
		        else
		        {
			        print_error(num);
		        }
        		
		        // The handle is closed only on the path where the open succeeded, after all
		        // signatures or the count error have been handled.
		        Xdwapi.XDW_CloseDocumentHandle(doc_handle);
	        }
	        else
	        {
		        print_error(ret);
                return 0;
	        }
            return 1;
        }

        /// <summary>
        /// Updates a signature's verification status and then reads its information. A failed
        /// update is reported but does not stop the read that follows.
        /// </summary>
        static void check_signature(Xdwapi.XDW_DOCUMENT_HANDLE handle, int sig)
        {
            Console.WriteLine("{0}th signature :", sig);

            Xdwapi.XDW_SIGNATURE_MODULE_STATUS sig_module_status = new Xdwapi.XDW_SIGNATURE_MODULE_STATUS();
            // sig_module_status is filled in by the call and only matters when the call fails with
            // XDW_E_SIGNATURE_MODULE.
            int ret = Xdwapi.XDW_UpdateSignatureStatus(handle, sig, ref sig_module_status);
            if (ret != 0)
            {
                print_error(ret);

                // Only module errors carry a module type and module-specific status worth
                // decoding; other codes stop at the generic message.
                if (ret == Xdwapi.XDW_E_SIGNATURE_MODULE)
                {
                    print_module_error(sig_module_status.SignatureType, sig_module_status.ErrorStatus);
                }
            }

            // data is an object passed by ref so the call can return a type-specific detail
            // structure whose kind depends on SignatureType.
            Xdwapi.XDW_SIGNATURE_INFO_V5 sig_info = new Xdwapi.XDW_SIGNATURE_INFO_V5();
            object data = null;
            // sig_module_status is reused here, so any status left by the update above is
            // overwritten by this call.
            ret = Xdwapi.XDW_GetSignatureInformation(handle, sig, ref sig_info, ref data, ref sig_module_status);

            if (ret == 0)
            {
                print_sig_info(sig_info);

                // Stamp and PKI are the only types with extra details. Any other type prints only
                // the common fields.
                if (sig_info.SignatureType == Xdwapi.XDW_SIGNATURE_STAMP)
                {
                    // The detail object is cast to the stamp structure chosen by the SignatureType
                    // check above.
                    Xdwapi.XDW_SIGNATURE_STAMP_INFO_V5 stamp_info = (Xdwapi.XDW_SIGNATURE_STAMP_INFO_V5)data;
                    print_sig_stamp_info(stamp_info);
                }
                else if (sig_info.SignatureType == Xdwapi.XDW_SIGNATURE_PKI)
                {
                    Xdwapi.XDW_SIGNATURE_PKI_INFO_V5 pki_info = (Xdwapi.XDW_SIGNATURE_PKI_INFO_V5)data;
                    print_sig_pki_info(pki_info);
                    if (pki_info.SignerCert != null)
                    {
                        // The index is zero-padded to four digits, so signature 7 is written to
                        // cert-0007.cer, relative to the current working directory.
                        String certFileName = "cert-"+ sig.ToString("D4") +".cer";
                        // FileMode.CreateNew refuses to overwrite, so a file left by an earlier
                        // run is skipped rather than replaced.
                        if(!System.IO.File.Exists(certFileName))
                        {
                            System.IO.FileStream fs = new System.IO.FileStream(certFileName, System.IO.FileMode.CreateNew);
                            System.IO.BinaryWriter binWriter = new System.IO.BinaryWriter(fs);
                            // Exporting as X509ContentType.Cert yields the DER-encoded
                            // certificate, and BinaryWriter.Write(byte[]) writes those bytes as
                            // they are, with no length prefix.
                            binWriter.Write(pki_info.SignerCert.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert));
                            // The writer is closed first so its buffered bytes reach the stream
                            // before the stream itself is closed.
                            binWriter.Close();
                            fs.Close();
                        }
                    }
                }
            }
            else
            {
                print_error(ret);

                if (ret == Xdwapi.XDW_E_SIGNATURE_MODULE)
                {
                    print_module_error(sig_module_status.SignatureType, sig_module_status.ErrorStatus);
                }
            }
        }

        /// <summary>
        /// Prints the fields common to every signature type, with the module name chosen from
        /// SignatureType.
        /// </summary>
        private static void print_sig_info(Xdwapi.XDW_SIGNATURE_INFO_V5 sig_info)
        {
            // The label is written with WriteLine, so the module name appears on the line below
            // it.
            Console.WriteLine("  Signature module : ");
	        switch(sig_info.SignatureType)
	        {
		        case Xdwapi.XDW_SIGNATURE_STAMP:
                    Console.WriteLine("DocuWorks electronic signature");
			        break;
		        case Xdwapi.XDW_SIGNATURE_PKI:
            	    Console.WriteLine("Electronic Certificate");
			        break;
		        default:
            	    Console.WriteLine("Unknown module");
			        break;
	        }
            // Positions and sizes are divided by 100.0 and printed in millimetres; a stored value
            // of 2550 prints as 25.5. The double divisor keeps the fraction.
            Console.WriteLine("   Position : {0} page(s). {1}mm from the left. {2}mm from the top.", sig_info.Page, sig_info.HorPos/100.0, sig_info.VerPos/100.0);
    	    Console.WriteLine("   Size : Width {0}mm Height {1}mm", sig_info.Width/100.0, sig_info.Height/100.0);
	        // ToLongDateString prints only the date part of SignedTime, so no time of day appears
	        // on this line.
	        String signedTime = sig_info.SignedTime.ToLongDateString();
	        Console.WriteLine("   Date and Time: {0}", signedTime);
        }

        /// <summary>
        /// Prints stamp details and two independent verification results: one for the document and
        /// one for the stamp itself. Any code not listed prints "Unknown status".
        /// </summary>
        private static void print_sig_stamp_info(Xdwapi.XDW_SIGNATURE_STAMP_INFO_V5 stamp_info)
        {
            Console.WriteLine("    Signature Name : {0}", stamp_info.StampName);
    	    Console.WriteLine("    Owner Name : {0}", stamp_info.OwnerName );
	        // As with the signed time, only the date part of the expiry is printed.
	        String validDate = stamp_info.ValidDate.ToLongDateString();
            Console.WriteLine("    Expiration Date: {0}", validDate);
            Console.WriteLine("    Remarks : {0}", stamp_info.Remarks);
            Console.WriteLine("    The verification result of the document : ");
	        switch(stamp_info.DocVerificationStatus)
	        {
		        case Xdwapi.XDW_SIGNATURE_STAMP_DOC_NONE:
    		        Console.WriteLine("Validity Unknown");
			        break;
		        case Xdwapi.XDW_SIGNATURE_STAMP_DOC_NOEDIT:
    		        Console.WriteLine("Not modified");
			        break;
		        case Xdwapi.XDW_SIGNATURE_STAMP_DOC_EDIT:
    		        Console.WriteLine("Modified");
			        break;
		        case Xdwapi.XDW_SIGNATURE_STAMP_DOC_BAD:
    		        Console.WriteLine("Problem");
			        break;
		        default:
    		        Console.WriteLine("Unknown status");
			        break;
	        }
	        Console.WriteLine("    The verification result of the Electronic Signature : ");
	        switch(stamp_info.StampVerificationStatus)
	        {
		        case Xdwapi.XDW_SIGNATURE_STAMP_STAMP_NONE:
    		        Console.WriteLine("Validity Unknown");
			        break;
		        case Xdwapi.XDW_SIGNATURE_STAMP_STAMP_TRUSTED:
    		        Console.WriteLine("Trustworthy");
			        break;
		        case Xdwapi.XDW_SIGNATURE_STAMP_STAMP_NOTRUST:
            	    Console.WriteLine("No trustworthy");
			        break;
		        default:
            	    Console.WriteLine("Unknown status");
			        break;
	        }
        }

        /// <summary>
        /// Prints PKI certificate details followed by three decoded results: document status,
        /// verification level and certificate status. Each switch falls back to an "Unknown"
        /// message for codes it does not list.
        /// </summary>
        private static void print_sig_pki_info(Xdwapi.XDW_SIGNATURE_PKI_INFO_V5 pki_info)
        {
    	    Console.WriteLine("    Module Name : {0}", pki_info.Module);
    	    Console.WriteLine("    Signer : {0} ({1})", pki_info.Subject, pki_info.SubjectDN);
    	    Console.WriteLine("    Certification Authority : {0} ({1})", pki_info.Issuer, pki_info.IssuerDN);
            // NotBefore and NotAfter use default formatting, so the validity period is printed as
            // its start and end values joined by a dash.
            Console.WriteLine("    Expiration Date : {0} - {1}", pki_info.NotBefore, pki_info.NotAfter);
            Console.WriteLine("    Serial Number : {0}", pki_info.Serial);
 	        Console.WriteLine("    Remarks : {0}", pki_info.Remarks);
            Console.WriteLine("    Signature time : {0}", pki_info.SigningTime);

            Console.WriteLine("    The verification result of the document : ");
            // The document status combines two facts, whether the file was edited and whether
            // trust in the certificate was confirmed, so each pairing has its own code.
            switch (pki_info.DocVerificationStatus)
            {
                case Xdwapi.XDW_SIGNATURE_PKI_DOC_UNKNOWN:
                    Console.WriteLine("Not verified.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_DOC_GOOD:
                    Console.WriteLine("The DocuWorks file has not been edited. The trustworthiness of the Certificate used for the signature cannot be confirmed.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_DOC_MODIFIED:
                    Console.WriteLine("The DocuWorks file has been edited. The trustworthiness of the Certificate used for the signature cannot be confirmed.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_DOC_BAD:
                    Console.WriteLine("The DocuWorks file has one or more problems. Or the Certificate used for the signature is invalid.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_DOC_GOOD_TRUSTED:
                    Console.WriteLine("The DocuWorks file has not been edited. The trustworthiness of the Certificate used for the signature has been confirmed.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_DOC_MODIFIED_TRUSTED:
                    Console.WriteLine("The DocuWorks file has been edited. The trustworthiness of the Certificate used for the signature has been confirmed.");
                    break;
                default:
                    Console.WriteLine("Unknown status.");
                    break;
            }

            Console.WriteLine("    Verification Level : ");
            // The verification level pairs a trust level with whether revocation is checked
            // offline or online.
            switch (pki_info.CertVerificationType)
            {
                case Xdwapi.XDW_SIGNATURE_PKI_TYPE_LOW:
                    Console.WriteLine("The trustworthiness level of the Certificate is low.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_TYPE_MID_LOCAL:
                    Console.WriteLine("The trustworthiness level of the Certificate is middle. Revocation is checked offline.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_TYPE_MID_NETWORK:
                    Console.WriteLine("The trustworthiness level of the Certificate is middle. Revocation is checked online.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_TYPE_HIGH_LOCAL:
                    Console.WriteLine("The trustworthiness level of the Certificate is high. Revocation is checked offline.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_TYPE_HIGH_NETWORK:
                    Console.WriteLine("The trustworthiness level of the Certificate is high. Revocation is checked online.");
                    break;
                default:
                    Console.WriteLine("Unknown level.");
                    break;
            }

            Console.WriteLine("    The verification result of the certificate : ");
            // Certificate status names a single outcome, such as a missing root, failed revocation
            // check, an expired or revoked certificate, or a bad signature or key usage.
            switch(pki_info.CertVerificationStatus)
            {
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_UNKNOWN:
                    Console.WriteLine("Not verified.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_OK:
                    Console.WriteLine("Valid.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_NO_ROOT_CERTIFICATE:
                    Console.WriteLine("Cannot find Root Certificate.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_NO_REVOCATION_CHECK:
                    Console.WriteLine("Failed to confirm revocation.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_OUT_OF_VALIDITY:
                    Console.WriteLine("Outside of the valid date.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_OUT_OF_VALIDITY_AT_SIGNED_TIME:
                    Console.WriteLine("Date of signature is outside of the valid date of the Certificate.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_REVOKE_CERTIFICATE:
                    Console.WriteLine("The Certificate is revoked.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_REVOKE_INTERMEDIATE_CERTIFICATE:
                    Console.WriteLine("The Intermediate Certificate is revoked.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_INVALID_SIGNATURE:
                    Console.WriteLine("The signature of the Certificate is invalid.");
                    break;
                case Xdwapi.XDW_SIGNATURE_PKI_CERT_INVALID_USAGE:
                    Console.WriteLine("The use of the key is invalid.");
                    break;
                default:
                    Console.WriteLine("Unknown status.");
                    break;
            }
        }

        /// <summary>
        /// Writes a message for a library error code to standard error. The access-denied,
        /// invalid-name and bad-network-path codes share one message, and any unlisted code prints
        /// "Error.".
        /// </summary>
        private static void print_error(int code)
        {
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
		        case Xdwapi.XDW_E_INVALID_ACCESS:
                    Console.Error.WriteLine("Invalid access.");
			        break;
		        // This message is generic; callers follow it with print_module_error to show the
		        // module's own status.
		        case Xdwapi.XDW_E_SIGNATURE_MODULE:
                    Console.Error.WriteLine("Error unique to the signature module occurred.");
			        break;
		        default:
                    Console.Error.WriteLine("Error.");
			        break;
	        }
        }

        /// <summary>
        /// Decodes a module status in two steps: module selects which table the code is read
        /// against, since the same number can mean different things under the stamp and PKI
        /// modules. Each table includes its OK code, which prints a success line even though this
        /// is only called on the error path.
        /// </summary>
        private static void print_module_error(int module, int code)
        {
	        switch(module)
	        {
		        case Xdwapi.XDW_SIGNATURE_STAMP:
                    Console.Error.WriteLine("DocuWorks Electronic Signature : ");
			        switch (code)
			        {
				        case Xdwapi.XDW_SIGNATURE_STAMP_ERROR_NO_OPENING_CASE:
                            Console.Error.WriteLine("The processing failed because no open Electronic Signature Case exists.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_STAMP_ERROR_NO_SELFSTAMP:
                            Console.Error.WriteLine("My Electronic Signature is not available in the Electronic Signature Case.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_STAMP_ERROR_OUT_OF_VALIDITY:
                            Console.Error.WriteLine("The Electronic Signature is outside the valid date.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_STAMP_ERROR_INVALID_DATA:
                            Console.Error.WriteLine("The processing failed because of uncomformity of data such as document to attach the signature and Electronic Signature Case.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_STAMP_ERROR_OUT_OF_MEMORY:
                            Console.Error.WriteLine("The processing failed due to insufficient memory.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_STAMP_ERROR_UNKNOWN:
                            Console.Error.WriteLine("The processing failed due to unexpected error.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_STAMP_ERROR_OK:
                            Console.Error.WriteLine("The processing succeeded.");
					        break;
				        default:
                            Console.Error.WriteLine("Error.");
					        break;
			        }
			        break;
		        case Xdwapi.XDW_SIGNATURE_PKI:
                    Console.Error.WriteLine("Electronic Certificate module : ");
			        switch (code)
			        {
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_BAD_PLATFORM:
                            Console.Error.WriteLine("Executing environment is inappropriate.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_WRITE_REG_ERROR:
                            Console.Error.WriteLine("Writing operation to the registry failed.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_BAD_TRUST_LEVEL:
                            Console.Error.WriteLine("The set trustworthiness level is invalid.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_BAD_REVOKE_CHECK_TYPE:
                            Console.Error.WriteLine("The set verification method is invalid.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_BAD_AUTO_IMPORT_CERT_FLAG:
                            Console.Error.WriteLine("The value of auto registration flag of the Certificate is invalid.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_BAD_SIGN_CONFIG:
                            Console.Error.WriteLine("The setting of the signature is invalid.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_NO_IMAGE_FILE:
                            Console.Error.WriteLine("Image file does not exist.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_BAD_SIGN_CERT:
                            Console.Error.WriteLine("The selected Certificate can no longer be used.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_NO_SIGN_CERT:
                            Console.Error.WriteLine("The Certificate for signature is not selected.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_NOT_USE_PRIVATE_KEY:
                            Console.Error.WriteLine("Access to Private key failed.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_INVALID:
                            Console.Error.WriteLine("The Certificate is already revoked.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_BAD_SIGN:
                            Console.Error.WriteLine("The signature of the Certificate is invalid.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_REVOKE_CHECK_ERROR:
                            Console.Error.WriteLine("Revocation of the Certificate cannot be confirmed.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_OUT_OF_VALIDITY:
                            Console.Error.WriteLine("The Certificate is outside the valid date.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_NO_CERT:
                            Console.Error.WriteLine("The Certificate does not exist.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_FAILURE_IMPOPT_CERT:
                            Console.Error.WriteLine("Registration of the Certificate failed.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_NO_ROOT_CERT:
                            Console.Error.WriteLine("The Root Certificate does not exist.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_BAD_CERT_SIZE:
                            Console.Error.WriteLine("The Certificate size is invalid.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_BAD_ARG:
                            Console.Error.WriteLine("The argument is invalid.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_UNKNOWN:
                            Console.Error.WriteLine("Unknown error.");
					        break;
				        case Xdwapi.XDW_SIGNATURE_PKI_ERROR_OK:
					        Console.Error.WriteLine("The processing succeeded.");
					        break;
				        default:
					        Console.Error.WriteLine("Error.");
					        break;
			        }
			        break;
		        // A module value that is neither stamp nor PKI leaves code unread and prints only
		        // this line.
		        default:
			        Console.Error.WriteLine("Unknown signature module.");
			        break;
	        }
        }

        /// <summary>
        /// Usage goes to standard error, so it does not mix with the signature report on standard
        /// output.
        /// </summary>
        private static void print_usage()
        {
            Console.Error.WriteLine("Usage : xdwsmpl12 file");
        }
    }
}
