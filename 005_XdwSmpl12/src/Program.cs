using System;

using DravoNor.FB.DocuWorks.Toolkit;

namespace XdwSmpl12
{
    class Program
    {
        static int Main(string[] args)
        {
	        if (args.Length != 1)
	        {
                print_usage();
		        return 0;
	        }

	        Xdwapi.XDW_DOCUMENT_HANDLE doc_handle = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Xdwapi.XDW_OPEN_MODE_EX open_mode = new Xdwapi.XDW_OPEN_MODE_EX();
            // The open options are set before the call because XDW_OpenDocumentHandle reads them
            // by value.
            open_mode.Option = 0;
            open_mode.AuthMode = 1;
        	
        	int ret = Xdwapi.XDW_OpenDocumentHandle(args[0], ref doc_handle, open_mode);

	        if (ret == 0)
	        {
		        int num = Xdwapi.XDW_GetDocumentSignatureNumber(doc_handle);
		        // A negative count is an error code rather than a count. Zero signatures skip the
		        // loop and print only the count.
		        if (num >= 0)
		        {
                    Console.WriteLine("The number of signatures : {0}", num);

			        // Signature indices passed to the toolkit run from 1 to num inclusive, not
			        // from 0.
			        for (int i = 1; i <= num; i++)
			        {
				        check_signature(doc_handle, i);
			        }
		        }
		        else
		        {
			        print_error(num);
		        }
        		
		        // The handle is closed only on the path where the open succeeded. Returning early
		        // from inside this block would leak it.
		        Xdwapi.XDW_CloseDocumentHandle(doc_handle);
	        }
	        else
	        {
		        print_error(ret);
                return 0;
	        }
            // Main returns 1 when the document opened, even if no signatures were found. It
            // returns 0 for wrong usage or a failed open.
            return 1;
        }

        static void check_signature(Xdwapi.XDW_DOCUMENT_HANDLE handle, int sig)
        {
            Console.WriteLine("{0}th signature :", sig);

            Xdwapi.XDW_SIGNATURE_MODULE_STATUS sig_module_status = new Xdwapi.XDW_SIGNATURE_MODULE_STATUS();
            int ret = Xdwapi.XDW_UpdateSignatureStatus(handle, sig, ref sig_module_status);
            if (ret != 0)
            {
                print_error(ret);

                // The module status filled by XDW_UpdateSignatureStatus is printed only for the
                // signature-module error code. The method then goes on to read the signature
                // information even when the status update failed, so one bad signature does not
                // hide the others.
                if (ret == unchecked((int)0x800E0010))
                {
                    print_module_error(sig_module_status.SignatureType, sig_module_status.ErrorStatus);
                }
            }

            Xdwapi.XDW_SIGNATURE_INFO_V5 sig_info = new Xdwapi.XDW_SIGNATURE_INFO_V5();
            object data = null;
            // The same sig_module_status is passed again and overwritten here, so the module error
            // printed below reflects this call rather than the status update above.
            ret = Xdwapi.XDW_GetSignatureInformation(handle, sig, ref sig_info, ref data, ref sig_module_status);

            if (ret == 0)
            {
                print_sig_info(sig_info);

                // SignatureType 100 and 102 are the only types with extra details. Any other type
                // prints only the common fields.
                if (sig_info.SignatureType == 100) //STAMP
                {
                    // data is boxed as a different structure depending on SignatureType. The cast
                    // is only valid inside the branch for the matching type, so a new signature
                    // type needs its own branch.
                    Xdwapi.XDW_SIGNATURE_STAMP_INFO_V5 stamp_info = (Xdwapi.XDW_SIGNATURE_STAMP_INFO_V5)data;
                    print_sig_stamp_info(stamp_info);
                }
                else if (sig_info.SignatureType == 102) //PKI
                {
                    Xdwapi.XDW_SIGNATURE_PKI_INFO_V5 pki_info = (Xdwapi.XDW_SIGNATURE_PKI_INFO_V5)data;
                    print_sig_pki_info(pki_info);
                    // A signature without a certificate object still prints its details but writes
                    // no file.
                    if (pki_info.SignerCert != null)
                    {
                        // The name is zero-padded to four digits, so signature 7 becomes
                        // "cert-0007.cer". Because it uses only the signature index, files written
                        // for different documents in the same working directory share names.
                        String certFileName = "cert-"+ sig.ToString("D4") +".cer";
                        // An existing file with the same name is left untouched and no certificate
                        // is written for this signature. CreateNew would throw if the file
                        // appeared between this check and the open.
                        if(!System.IO.File.Exists(certFileName))
                        {
                            System.IO.FileStream fs = new System.IO.FileStream(certFileName, System.IO.FileMode.CreateNew);
                            System.IO.BinaryWriter binWriter = new System.IO.BinaryWriter(fs);
                            // Export with X509ContentType.Cert writes the certificate alone, with
                            // no private key, in binary form.
                            binWriter.Write(pki_info.SignerCert.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert));
                            binWriter.Close();
                            fs.Close();
                        }
                    }
                }
            }
            else
            {
                print_error(ret);

                if (ret == unchecked((int)0x800E0010))
                {
                    print_module_error(sig_module_status.SignatureType, sig_module_status.ErrorStatus);
                }
            }
        }

        private static void print_sig_info(Xdwapi.XDW_SIGNATURE_INFO_V5 sig_info)
        {
            Console.WriteLine("  Signature module : ");
	        // Unrecognised module types are still printed with their common fields rather than
	        // skipped.
	        switch(sig_info.SignatureType)
	        {
		        case 100:
                    Console.WriteLine("DocuWorks electronic signature");
			        break;
		        case 102:
            	    Console.WriteLine("Electronic Certificate");
			        break;
		        default:
            	    Console.WriteLine("Unknown module");
			        break;
	        }
            // Positions and sizes are stored in hundredths of a millimetre, so 2550 prints as
            // 25.5mm. The division by 100.0 keeps the fraction that integer division would drop.
            Console.WriteLine("   Position : {0} page(s). {1}mm from the left. {2}mm from the top.", sig_info.Page, sig_info.HorPos/100.0, sig_info.VerPos/100.0);
    	    Console.WriteLine("   Size : Width {0}mm Height {1}mm", sig_info.Width/100.0, sig_info.Height/100.0);
	        // ToLongDateString keeps only the date, so the time of signing is not shown here.
	        String signedTime = sig_info.SignedTime.ToLongDateString();
	        Console.WriteLine("   Date and Time: {0}", signedTime);
        }

        private static void print_sig_stamp_info(Xdwapi.XDW_SIGNATURE_STAMP_INFO_V5 stamp_info)
        {
            Console.WriteLine("    Signature Name : {0}", stamp_info.StampName);
    	    Console.WriteLine("    Owner Name : {0}", stamp_info.OwnerName );
	        String validDate = stamp_info.ValidDate.ToLongDateString();
            Console.WriteLine("    Expiration Date: {0}", validDate);
            Console.WriteLine("    Remarks : {0}", stamp_info.Remarks);
            Console.WriteLine("    The verification result of the document : ");
	        // Stamp signatures have four document states. PKI signatures use a different six-value
	        // table below, so the two switches cannot be shared.
	        switch(stamp_info.DocVerificationStatus)
	        {
		        case 0:
    		        Console.WriteLine("Validity Unknown");
			        break;
		        case 1:
    		        Console.WriteLine("Not modified");
			        break;
		        case 2:
    		        Console.WriteLine("Modified");
			        break;
		        case 3:
    		        Console.WriteLine("Problem");
			        break;
		        default:
    		        Console.WriteLine("Unknown status");
			        break;
	        }
	        Console.WriteLine("    The verification result of the Electronic Signature : ");
	        switch(stamp_info.StampVerificationStatus)
	        {
		        case 0:
    		        Console.WriteLine("Validity Unknown");
			        break;
		        case 1:
    		        Console.WriteLine("Trustworthy");
			        break;
		        case 2:
            	    Console.WriteLine("No trustworthy");
			        break;
		        default:
            	    Console.WriteLine("Unknown status");
			        break;
	        }
        }

        private static void print_sig_pki_info(Xdwapi.XDW_SIGNATURE_PKI_INFO_V5 pki_info)
        {
    	    Console.WriteLine("    Module Name : {0}", pki_info.Module);
    	    Console.WriteLine("    Signer : {0} ({1})", pki_info.Subject, pki_info.SubjectDN);
    	    Console.WriteLine("    Certification Authority : {0} ({1})", pki_info.Issuer, pki_info.IssuerDN);
            // This prints the certificate validity range as NotBefore - NotAfter.
            Console.WriteLine("    Expiration Date : {0} - {1}", pki_info.NotBefore, pki_info.NotAfter);
            Console.WriteLine("    Serial Number : {0}", pki_info.Serial);
 	        Console.WriteLine("    Remarks : {0}", pki_info.Remarks);
            Console.WriteLine("    Signature time : {0}", pki_info.SigningTime);

            Console.WriteLine("    The verification result of the document : ");
            // Values 1, 2, 4 and 5 combine two facts: whether the file was edited and whether the
            // certificate was confirmed.
            switch (pki_info.DocVerificationStatus)
            {
                case 0:
                    Console.WriteLine("Not verified.");
                    break;
                case 1:
                    Console.WriteLine("The DocuWorks file has not been edited. The trustworthiness of the Certificate used for the signature cannot be confirmed.");
                    break;
                case 2:
                    Console.WriteLine("The DocuWorks file has been edited. The trustworthiness of the Certificate used for the signature cannot be confirmed.");
                    break;
                case 3:
                    Console.WriteLine("The DocuWorks file has one or more problems. Or the Certificate used for the signature is invalid.");
                    break;
                case 4:
                    Console.WriteLine("The DocuWorks file has not been edited. The trustworthiness of the Certificate used for the signature has been confirmed.");
                    break;
                case 5:
                    Console.WriteLine("The DocuWorks file has been edited. The trustworthiness of the Certificate used for the signature has been confirmed.");
                    break;
                default:
                    Console.WriteLine("Unknown status.");
                    break;
            }

            Console.WriteLine("    Verification Level : ");
            // Values 1 to 4 pair a trust level with offline or online revocation checking.
            switch (pki_info.CertVerificationType)
            {
                case 0:
                    Console.WriteLine("The trustworthiness level of the Certificate is low.");
                    break;
                case 1:
                    Console.WriteLine("The trustworthiness level of the Certificate is middle. Revocation is checked offline.");
                    break;
                case 2:
                    Console.WriteLine("The trustworthiness level of the Certificate is middle. Revocation is checked online.");
                    break;
                case 3:
                    Console.WriteLine("The trustworthiness level of the Certificate is high. Revocation is checked offline.");
                    break;
                case 4:
                    Console.WriteLine("The trustworthiness level of the Certificate is high. Revocation is checked online.");
                    break;
                default:
                    Console.WriteLine("Unknown level.");
                    break;
            }

            Console.WriteLine("    The verification result of the certificate : ");
            switch(pki_info.CertVerificationStatus)
            {
                case 0:
                    Console.WriteLine("Not verified.");
                    break;
                case 1:
                    Console.WriteLine("Valid.");
                    break;
                case 2:
                    Console.WriteLine("Cannot find Root Certificate.");
                    break;
                case 3:
                    Console.WriteLine("Failed to confirm revocation.");
                    break;
                case 4:
                    Console.WriteLine("Outside of the valid date.");
                    break;
                case 5:
                    Console.WriteLine("Date of signature is outside of the valid date of the Certificate.");
                    break;
                case 6:
                    Console.WriteLine("The Certificate is revoked.");
                    break;
                case 7:
                    Console.WriteLine("The Intermediate Certificate is revoked.");
                    break;
                case 8:
                    Console.WriteLine("The signature of the Certificate is invalid.");
                    break;
                case 9:
                    Console.WriteLine("The use of the key is invalid.");
                    break;
                default:
                    Console.WriteLine("Unknown status.");
                    break;
            }
        }

        /// <summary>
        /// Codes that are not listed fall to the generic "Error." message, so the caller cannot
        /// tell them apart by output.
        /// </summary>
        private static void print_error(int code)
        {
            switch (code)
	        {
		        // These HRESULT-style literals exceed int.MaxValue, so unchecked is needed to turn
		        // them into the negative int values the toolkit returns.
		        case unchecked((int)0x80040001):
                    Console.Error.WriteLine("DocuWorks not installed.");
			        break;
		        case unchecked((int)0x80070002):
                    Console.Error.WriteLine("File not found.");
			        break;
		        case unchecked((int)0x80070005):
		        case unchecked((int)0x8007007B):
		        case unchecked((int)0x800E0005):
                    Console.Error.WriteLine("File not opened.");
			        break;
		        case unchecked((int)0x8007000B):
                    Console.Error.WriteLine("File bad format.");
			        break;
		        case unchecked((int)0x80040003):
                    Console.Error.WriteLine("Invalid access.");
			        break;
		        case unchecked((int)0x800E0010):
                    Console.Error.WriteLine("Error unique to the signature module occurred.");
			        break;
		        default:
                    Console.Error.WriteLine("Error.");
			        break;
	        }
        }

        /// <summary>
        /// The meaning of code depends on module. The same number means different things for the
        /// two signature types, so each module has its own table.
        /// </summary>
        private static void print_module_error(int module, int code)
        {
	        switch(module)
	        {
		        case 100:
                    Console.Error.WriteLine("DocuWorks Electronic Signature : ");
			        switch (code)
			        {
				        case 1:
                            Console.Error.WriteLine("The processing failed because no open Electronic Signature Case exists.");
					        break;
				        case 2:
                            Console.Error.WriteLine("My Electronic Signature is not available in the Electronic Signature Case.");
					        break;
				        case 3:
                            Console.Error.WriteLine("The Electronic Signature is outside the valid date.");
					        break;
				        case 4:
                            Console.Error.WriteLine("The processing failed because of uncomformity of data such as document to attach the signature and Electronic Signature Case.");
					        break;
				        case 100:
                            Console.Error.WriteLine("The processing failed due to insufficient memory.");
					        break;
				        case 9999:
                            Console.Error.WriteLine("The processing failed due to unexpected error.");
					        break;
				        // In the DocuWorks signature module, 0 means success.
				        case 0:
                            Console.Error.WriteLine("The processing succeeded.");
					        break;
				        default:
                            Console.Error.WriteLine("Error.");
					        break;
			        }
			        break;
		        case 102:
                    Console.Error.WriteLine("Electronic Certificate module : ");
			        switch (code)
			        {
				        case 2:
                            Console.Error.WriteLine("Executing environment is inappropriate.");
					        break;
				        case 3:
                            Console.Error.WriteLine("Writing operation to the registry failed.");
					        break;
				        case 4:
                            Console.Error.WriteLine("The set trustworthiness level is invalid.");
					        break;
				        case 5:
                            Console.Error.WriteLine("The set verification method is invalid.");
					        break;
				        case 6:
                            Console.Error.WriteLine("The value of auto registration flag of the Certificate is invalid.");
					        break;
				        case 7:
                            Console.Error.WriteLine("The setting of the signature is invalid.");
					        break;
				        case 8:
                            Console.Error.WriteLine("Image file does not exist.");
					        break;
				        case 9:
                            Console.Error.WriteLine("The selected Certificate can no longer be used.");
					        break;
				        case 10:
                            Console.Error.WriteLine("The Certificate for signature is not selected.");
					        break;
				        case 11:
                            Console.Error.WriteLine("Access to Private key failed.");
					        break;
				        case 12:
                            Console.Error.WriteLine("The Certificate is already revoked.");
					        break;
				        case 13:
                            Console.Error.WriteLine("The signature of the Certificate is invalid.");
					        break;
				        case 14:
                            Console.Error.WriteLine("Revocation of the Certificate cannot be confirmed.");
					        break;
				        case 15:
                            Console.Error.WriteLine("The Certificate is outside the valid date.");
					        break;
				        case 16:
                            Console.Error.WriteLine("The Certificate does not exist.");
					        break;
				        case 17:
                            Console.Error.WriteLine("Registration of the Certificate failed.");
					        break;
				        case 18:
                            Console.Error.WriteLine("The Root Certificate does not exist.");
					        break;
				        case 19:
                            Console.Error.WriteLine("The Certificate size is invalid.");
					        break;
				        case 20:
                            Console.Error.WriteLine("The argument is invalid.");
					        break;
				        // In the Electronic Certificate module, 0 means an unknown error and 1
				        // means success, the reverse of the table above.
				        case 0:
                            Console.Error.WriteLine("Unknown error.");
					        break;
				        case 1:
					        Console.Error.WriteLine("The processing succeeded.");
					        break;
				        default:
					        Console.Error.WriteLine("Error.");
					        break;
			        }
			        break;
		        default:
			        Console.Error.WriteLine("Unknown signature module.");
			        break;
	        }
        }

        /// <summary>
        /// This is printed to standard error so the usage text does not mix with signature output
        /// on standard output.
        /// </summary>
        private static void print_usage()
        {
            Console.Error.WriteLine("Usage : xdwsmpl12 file");
        }
    }
}
