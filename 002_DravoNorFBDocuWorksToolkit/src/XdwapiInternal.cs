/*
 * Declares the xdwapi.dll entry points and the sequential structures they read and write, plus
 * helpers that turn the public option objects into native memory. A caller opens a document
 * through an XDW_OpenDocumentHandle overload, which writes an IntPtr handle, passes that handle to
 * the page, text, binder, annotation and signature calls, and ends with XDW_CloseDocumentHandle.
 * Many functions come in two overloads: one takes an IntPtr so IntPtr.Zero can be passed, the
 * other takes a ref structure whose address the marshaler passes. The image helpers copy a public
 * detail option into a native structure, keep it in unmanaged memory for one
 * XDW_ConvertPageToImageFileW call and free it afterwards. ConvertImageHandleToDibData copies a
 * DIB behind a returned handle into a byte array.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DravoNor.FB.DocuWorks.Toolkit
{
    /// <summary>
    /// xdwapi.dll の関数宣言と、その関数に渡すネイティブ構造体です。
    /// </summary>
    /// <remarks>
    /// The W entry points take UTF-16 strings; the others take the ANSI (here UTF-8) form.
    /// Every create_* function returns a structure ready to pass to the native side.
    /// </remarks>
    internal static class XdwapiInternal
    {
        /// <summary>
        /// Every DllImport below resolves this name through the normal DLL search when its first
        /// call runs, not at startup, so a missing library shows up as DllNotFoundException on that
        /// first call.
        /// </summary>
        private const string Dll = "xdwapi.dll";

        //******************************************************
        // ネイティブ構造体
        //******************************************************
        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_OPEN_MODE_EX
        {
            /// <summary>
            /// Zero-filled by create_XDW_OPEN_MODE_EX and passed by address to the ref overloads of
            /// the open calls.
            /// </summary>
            public int nOption;
            public int nAuthMode;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct XDW_LINKROOTFOLDER_INFO
        {
            /// <summary>
            /// CharSet.Unicode on the struct, not on the function, makes each ByValTStr field an
            /// inline buffer of 256 UTF-16 characters (512 bytes), so this structure is 1024 bytes
            /// with no pointers, and a longer managed string is cut to fit.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string szPath;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string szLinkRootFolderName;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_BEGIN_CREATE_OPTION
        {
            /// <summary>
            /// A bool field marshals by default as a 4-byte Win32 BOOL, so this structure is 4
            /// bytes rather than 1.
            /// </summary>
            public bool bNoUseSpecifiedApp;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_CREATE_STATUS
        {
            /// <summary>
            /// Filled in place by the ref overload of XDW_GetStatusCreationFromAppFile.
            /// </summary>
            public int phase;
            public int nTotalPage;
            public int nPage;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_CREATE_OPTION_EX2
        {
            public int nFitImage;
            public int nCompress;
            public int nZoom;
            public int nWidth;
            public int nHeight;
            public int nHorPos;
            public int nVerPos;
            public int nZoomDetail;
            public int nMaxPapaerSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_IMAGE_OPTION
        {
            public int nDpi;
            public int nColor;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_IMAGE_OPTION_EX
        {
            public int nDpi;
            public int nColor;
            public int nImageType;
            /// <summary>
            /// A raw pointer stands here instead of an embedded structure because the detail layout
            /// differs by format; ConvertPageWithDetail points it at unmanaged memory holding a
            /// TIFF, JPEG or PDF detail structure.
            /// </summary>
            public IntPtr pDetailOption;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_IMAGE_OPTION_TIFF
        {
            /// <summary>
            /// The three detail structures hold only ints, so Marshal.SizeOf gives 8 bytes for this
            /// one, 4 for JPEG and 12 for PDF, and their field order is the layout the native side
            /// reads.
            /// </summary>
            public int nCompress;
            public int nEndOfMultiPages;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_IMAGE_OPTION_JPEG
        {
            public int nCompress;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_IMAGE_OPTION_PDF
        {
            public int nCompress;
            public int nConvertMethod;
            public int nEndOfMultiPages;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_OCRIMAGE_OPTION
        {
            public int nDpi;
            public int nNoiseReduction;
            public int nPriority;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_DOCUMENT_INFO
        {
            /// <summary>
            /// Every field is an int, so the structure is blittable and a ref pass lets the native
            /// side write straight into the caller's copy.
            /// </summary>
            public int nPages;
            public int nVersion;
            public int nOriginalData;
            public int nDocType;
            public int nPermission;
            public int nShowAnnotations;
            public int nDocuments;
            public int nBinderColor;
            public int nBinderSize;
        }

        // nSize tells the native side which of the two binder structures it was given.
        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_BINDER_INITIAL_DATA
        {
            public int nSize;
            public int nBinderColor;
            public int nBinderSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_BINDER_INITIAL_DATA_V10
        {
            public int nSize;
            public int nBinderColor;
            public int nBinderSize;
            public int nBinderCustomColor;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_SIGNATURE_MODULE_STATUS
        {
            public int nSignatureType;
            public int nErrorStatus;
        }

        // Times are seconds since 1970-01-01 UTC.
        [StructLayout(LayoutKind.Sequential)]
        internal struct XDW_SIGNATURE_INFO_V5
        {
            public int nSignatureType;
            public int nPage;
            public int nHorPos;
            public int nVerPos;
            public int nWidth;
            public int nHeight;
            /// <summary>
            /// Sequential layout aligns this long to 8 bytes; after six ints (24 bytes) it falls at
            /// offset 24 with no padding, making the structure 32 bytes.
            /// </summary>
            public long nSignedTime;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct XDW_SIGNATURE_STAMP_INFO_V5
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string lpStampName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string lpOwnerName;
            /// <summary>
            /// This long follows two 512-byte UTF-16 buffers and so sits at offset 1024; with the
            /// third buffer and two ints after it the structure comes to 1552 bytes.
            /// </summary>
            public long nValidDate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string lpRemarks;
            public int nDocVerificationStatus;
            public int nStampVerificationStatus;
        }

        // pSignerCert is DER data that the native side allocates; the caller frees it with GlobalFree.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct XDW_SIGNATURE_PKI_INFO_V5
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string lpModule;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string lpSubjectDN;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string lpSubject;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string lpIssuerDN;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string lpIssuer;
            /// <summary>
            /// These shorter buffers hold 64, 64 and 128 UTF-16 characters; when read back, each
            /// string ends at the first null in its buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string lpNotBefore;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string lpNotAfter;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string lpSerial;
            /// <summary>
            /// This pointer is 4 bytes in a 32-bit process and 8 in a 64-bit one, so the offsets of
            /// every later field depend on the process bitness.
            /// </summary>
            public IntPtr pSignerCert;
            public int nSignerCertSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string lpRemarks;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string lpSigningTime;
            public int nDocVerificationStatus;
            public int nCertVerificationType;
            public int nCertVerificationStatus;
        }

        /// <summary>
        /// The default constructor leaves every int zero and every IntPtr IntPtr.Zero.
        /// </summary>
        internal static XDW_OPEN_MODE_EX create_XDW_OPEN_MODE_EX() { return new XDW_OPEN_MODE_EX(); }
        internal static XDW_LINKROOTFOLDER_INFO create_XDW_LINKROOTFOLDER_INFO() { return new XDW_LINKROOTFOLDER_INFO(); }
        internal static XDW_BEGIN_CREATE_OPTION create_XDW_BEGIN_CREATE_OPTION() { return new XDW_BEGIN_CREATE_OPTION(); }
        internal static XDW_CREATE_STATUS create_XDW_CREATE_STATUS() { return new XDW_CREATE_STATUS(); }
        internal static XDW_CREATE_OPTION_EX2 create_XDW_CREATE_OPTION_EX2() { return new XDW_CREATE_OPTION_EX2(); }
        internal static XDW_IMAGE_OPTION create_XDW_IMAGE_OPTION() { return new XDW_IMAGE_OPTION(); }
        internal static XDW_IMAGE_OPTION_EX create_XDW_IMAGE_OPTION_EX() { return new XDW_IMAGE_OPTION_EX(); }
        internal static XDW_OCRIMAGE_OPTION create_XDW_OCRIMAGE_OPTION() { return new XDW_OCRIMAGE_OPTION(); }
        internal static XDW_DOCUMENT_INFO create_XDW_DOCUMENT_INFO() { return new XDW_DOCUMENT_INFO(); }
        internal static XDW_SIGNATURE_MODULE_STATUS create_XDW_SIGNATURE_MODULE_STATUS() { return new XDW_SIGNATURE_MODULE_STATUS(); }
        internal static XDW_SIGNATURE_INFO_V5 create_XDW_SIGNATURE_INFO_V5() { return new XDW_SIGNATURE_INFO_V5(); }
        internal static XDW_SIGNATURE_STAMP_INFO_V5 create_XDW_SIGNATURE_STAMP_INFO_V5() { return new XDW_SIGNATURE_STAMP_INFO_V5(); }
        internal static XDW_SIGNATURE_PKI_INFO_V5 create_XDW_SIGNATURE_PKI_INFO_V5() { return new XDW_SIGNATURE_PKI_INFO_V5(); }

        internal static XDW_BINDER_INITIAL_DATA create_XDW_BINDER_INITIAL_DATA()
        {
            var data = new XDW_BINDER_INITIAL_DATA();
            // Marshal.SizeOf reports the unmanaged size, 12 bytes for these three ints, and that
            // number is stored in nSize.
            data.nSize = Marshal.SizeOf(typeof(XDW_BINDER_INITIAL_DATA));
            return data;
        }

        internal static XDW_BINDER_INITIAL_DATA_V10 create_XDW_BINDER_INITIAL_DATA_V10()
        {
            var data = new XDW_BINDER_INITIAL_DATA_V10();
            // Here the result is 16 because of the extra nBinderCustomColor int.
            data.nSize = Marshal.SizeOf(typeof(XDW_BINDER_INITIAL_DATA_V10));
            return data;
        }

        //******************************************************
        // ドキュメントの操作
        //******************************************************
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_OpenDocumentHandleW(string filePath, ref IntPtr handle, IntPtr mode);
        /// <summary>
        /// Both overloads write the new document handle into handle through ref; the IntPtr form
        /// takes IntPtr.Zero for no mode, the ref form passes the address of an XDW_OPEN_MODE_EX.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_OpenDocumentHandleW(string filePath, ref IntPtr handle, ref XDW_OPEN_MODE_EX mode);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_OpenDocumentHandleExW(string filePath, ref IntPtr handle, IntPtr mode);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_OpenDocumentHandleExW(string filePath, ref IntPtr handle, ref XDW_OPEN_MODE_EX mode);
        /// <summary>
        /// The handle from an open call is passed by value here and in the later calls; once closed
        /// it is not to be passed again.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_CloseDocumentHandle(IntPtr handle, IntPtr reserved);
        /// <summary>
        /// The tests, through the public wrapper, call SaveDocument on an update-mode handle before
        /// CloseDocumentHandle.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_SaveDocument(IntPtr handle, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_Finalize(IntPtr reserved);
        /// <summary>
        /// The ref parameter lets the native side fill the caller's XDW_DOCUMENT_INFO in place.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_GetDocumentInformation(IntPtr handle, ref XDW_DOCUMENT_INFO info, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_OptimizeDocumentW(string inputPath, string outputPath, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_SucceedAttributeW(IntPtr handle, string filePath, int document, int succession, IntPtr reserved);

        //******************************************************
        // 情報の取得
        //******************************************************
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetInformationW(int index, StringBuilder output, int size, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetLinkRootFolderNumberW(IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetLinkRootFolderInformationW(int order, IntPtr info, IntPtr reserved);
        /// <summary>
        /// The ref overload passes a 1024-byte buffer structure for the native side to fill; the
        /// IntPtr overload takes a caller-supplied pointer instead.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetLinkRootFolderInformationW(int order, ref XDW_LINKROOTFOLDER_INFO info, IntPtr reserved);

        //******************************************************
        // ドキュメントの生成
        //******************************************************
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_BeginCreationFromAppFileW(string inputPath, string outputPath, bool withOrg, ref IntPtr handle, ref XDW_BEGIN_CREATE_OPTION option);
        /// <summary>
        /// The creation handle written by XDW_BeginCreationFromAppFileW is what Cancel, End and
        /// GetStatus take.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_CancelCreationFromAppFile(IntPtr handle, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_EndCreationFromAppFile(IntPtr handle, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_GetStatusCreationFromAppFile(IntPtr handle, IntPtr status);
        /// <summary>
        /// The ref overload passes the address of an XDW_CREATE_STATUS to be filled; the IntPtr
        /// overload allows IntPtr.Zero.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_GetStatusCreationFromAppFile(IntPtr handle, ref XDW_CREATE_STATUS status);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_CreateXdwFromImageFileW(string inputPath, string outputPath, IntPtr option);
        /// <summary>
        /// The ref overload passes image placement and compression options by address; the IntPtr
        /// overload takes IntPtr.Zero when no options are given.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_CreateXdwFromImageFileW(string inputPath, string outputPath, ref XDW_CREATE_OPTION_EX2 option);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_CreateXdwFromImageFileAndInsertDocumentW(IntPtr handle, int page, string inputPath, IntPtr option, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_CreateXdwFromImageFileAndInsertDocumentW(IntPtr handle, int page, string inputPath, ref XDW_CREATE_OPTION_EX2 option, IntPtr reserved);
        /// <summary>
        /// With no CharSet, DllImport defaults to CharSet.Ansi, so both paths here go through the
        /// narrow string form.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_CreateXdwFromImagePdfFile(string inputPath, string outputPath, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_CreateSfxDocumentW(string inputPath, string outputPath, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_ExtractFromSfxDocumentW(string inputPath, string outputPath, IntPtr reserved);

        //******************************************************
        // 画像の出力
        //******************************************************
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_ConvertPageToImageFileW(IntPtr handle, int page, string outputPath, IntPtr option);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_ConvertPageToImageFileW(IntPtr handle, int page, string outputPath, ref XDW_IMAGE_OPTION_EX option);
        /// <summary>
        /// The image handle written to image comes from the native side;
        /// ConvertImageHandleToDibData copies from such a handle but does not free it.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_ConvertPageToImageHandle(IntPtr handle, int page, ref IntPtr image, IntPtr option);
        /// <summary>
        /// The ref overload passes only dpi and colour; the file-writing call above uses the larger
        /// EX structure.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_ConvertPageToImageHandle(IntPtr handle, int page, ref IntPtr image, ref XDW_IMAGE_OPTION option);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetPageImageW(IntPtr handle, int page, string outputPath, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetCompressedPageImageW(IntPtr handle, int page, string outputPath, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetOcrImageW(IntPtr handle, int page, string outputPath, IntPtr option, IntPtr reserved);
        /// <summary>
        /// The ref overload passes the OCR image options by address; the IntPtr overload takes
        /// IntPtr.Zero.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetOcrImageW(IntPtr handle, int page, string outputPath, ref XDW_OCRIMAGE_OPTION option, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_GetThumbnailImageHandle(IntPtr handle, int page, ref IntPtr image, IntPtr reserved);

        //******************************************************
        // テキスト
        //******************************************************
        [DllImport(Dll)]
        internal static extern int XDW_GetPageText(IntPtr handle, int page, string outputPath, IntPtr reserved);
        /// <summary>
        /// For a StringBuilder output the marshaler gives the native side a buffer of the builder's
        /// Capacity, so size must not exceed that capacity; this narrow form converts the buffer
        /// back from ANSI, the W form below from UTF-16.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_GetPageTextToMemory(IntPtr handle, int page, StringBuilder output, int size, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetPageTextToMemoryW(IntPtr handle, int page, StringBuilder output, int size, IntPtr reserved);
        /// <summary>
        /// Narrow and W forms differ only in how outputPath is marshalled.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_GetFullText(IntPtr handle, string outputPath, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetFullTextW(IntPtr handle, string outputPath, IntPtr reserved);

        //******************************************************
        // バインダ
        //******************************************************
        [DllImport(Dll)]
        internal static extern int XDW_GetDocumentInformationInBinder(IntPtr handle, int position, IntPtr info, IntPtr reserved);
        /// <summary>
        /// The ref overload fills an XDW_DOCUMENT_INFO for the document at position in the binder.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_GetDocumentInformationInBinder(IntPtr handle, int position, ref XDW_DOCUMENT_INFO info, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetDocumentFromBinderW(IntPtr handle, int position, string outputPath, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_CreateBinderW(string outputPath, IntPtr initialData, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_CreateBinderW(string outputPath, ref XDW_BINDER_INITIAL_DATA initialData, IntPtr reserved);
        /// <summary>
        /// Three overloads let a caller pass IntPtr.Zero or either binder structure by address.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_CreateBinderW(string outputPath, ref XDW_BINDER_INITIAL_DATA_V10 initialData, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_InsertDocumentToBinder(IntPtr handle, int position, string inputPath, IntPtr reserved);
        /// <summary>
        /// The tests insert documents at positions 1, 2 and 3 in turn, which keeps them in
        /// insertion order.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_InsertDocumentToBinderW(IntPtr handle, int position, string inputPath, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_DeleteDocumentInBinder(IntPtr handle, int position, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_GetDocumentNameInBinder(IntPtr handle, int position, StringBuilder docName, int size, IntPtr reserved);
        /// <summary>
        /// textType is passed by ref so the native side can write to it; codepage goes with it as a
        /// plain value.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_GetDocumentNameInBinderW(IntPtr handle, int position, StringBuilder docName, int size, ref int textType, uint codepage, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_SetDocumentNameInBinder(IntPtr handle, int position, string docName, IntPtr reserved);
        /// <summary>
        /// The W setter passes textType and codepage by value alongside the UTF-16 name.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_SetDocumentNameInBinderW(IntPtr handle, int position, string docName, int textType, uint codepage, IntPtr reserved);

        //******************************************************
        // アノテーション、ページフォーム、回転とOCR、署名
        //******************************************************
        [DllImport(Dll)]
        internal static extern int XDW_AddAnnotation(IntPtr handle, int annotationType, int page, int horPos, int verPos, IntPtr initialData, ref IntPtr annotationHandle, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_SetAnnotationAttributeW(IntPtr handle, IntPtr annotationHandle, string attributeName, int attributeType, ref int value, IntPtr reserved);
        /// <summary>
        /// The two overloads put either the address of an int or a UTF-16 string in the value slot;
        /// attributeType is passed with it.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_SetAnnotationAttributeW(IntPtr handle, IntPtr annotationHandle, string attributeName, int attributeType, string value, IntPtr reserved);
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_SetPageFormAttributeW(IntPtr handle, int pageFormType, string attributeName, int attributeType, ref int value, IntPtr reserved);
        /// <summary>
        /// Same pairing as the annotation setters, keyed by pageFormType instead of an annotation
        /// handle.
        /// </summary>
        [DllImport(Dll, CharSet = CharSet.Unicode)]
        internal static extern int XDW_SetPageFormAttributeW(IntPtr handle, int pageFormType, string attributeName, int attributeType, string value, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_UpdatePageForm(IntPtr handle, int otherPageForm, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_RotatePageAuto(IntPtr handle, int page, IntPtr reserved);
        /// <summary>
        /// The OCR options go only as a raw pointer, so IntPtr.Zero or caller-built memory.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_ApplyOcr(IntPtr handle, int page, int ocrEngine, IntPtr option, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_GetDocumentSignatureNumber(IntPtr handle, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_UpdateSignatureStatus(IntPtr handle, int signature, ref XDW_SIGNATURE_MODULE_STATUS moduleStatus, IntPtr reserved);
        /// <summary>
        /// Three overloads differ in the moduleInfo argument: IntPtr.Zero or a raw pointer, the
        /// stamp structure, or the PKI structure, each passed by address.
        /// </summary>
        [DllImport(Dll)]
        internal static extern int XDW_GetSignatureInformation(IntPtr handle, int signature, ref XDW_SIGNATURE_INFO_V5 info, IntPtr moduleInfo, ref XDW_SIGNATURE_MODULE_STATUS moduleStatus, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_GetSignatureInformation(IntPtr handle, int signature, ref XDW_SIGNATURE_INFO_V5 info, ref XDW_SIGNATURE_STAMP_INFO_V5 moduleInfo, ref XDW_SIGNATURE_MODULE_STATUS moduleStatus, IntPtr reserved);
        [DllImport(Dll)]
        internal static extern int XDW_GetSignatureInformation(IntPtr handle, int signature, ref XDW_SIGNATURE_INFO_V5 info, ref XDW_SIGNATURE_PKI_INFO_V5 moduleInfo, ref XDW_SIGNATURE_MODULE_STATUS moduleStatus, IntPtr reserved);

        /// <summary>
        /// GlobalFree returns IntPtr.Zero on success and gives the handle back on failure.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern IntPtr GlobalFree(IntPtr handle);

        //******************************************************
        // 補助関数
        //******************************************************
        internal static int ConvertPageToTiffFile(IntPtr handle, int page, string outputPath, Xdwapi.XDW_IMAGE_OPTION_EX imageOption)
        {
            // The cast expects DetailOption to hold the public TIFF option type; any other type
            // fails here, before native memory is allocated.
            var tiff = (Xdwapi.XDW_IMAGE_OPTION_TIFF)imageOption.DetailOption;
            var detail = new XDW_IMAGE_OPTION_TIFF();
            // Copies the public fields one by one into the native layout, since the public type is
            // not itself marshalled.
            detail.nCompress = tiff.Compress;
            detail.nEndOfMultiPages = tiff.EndOfMultiPages;
            return ConvertPageWithDetail(handle, page, outputPath, imageOption, detail);
        }

        internal static int ConvertPageToJpegFile(IntPtr handle, int page, string outputPath, Xdwapi.XDW_IMAGE_OPTION_EX imageOption)
        {
            // Same pattern for JPEG, which carries only a compression setting.
            var jpeg = (Xdwapi.XDW_IMAGE_OPTION_JPEG)imageOption.DetailOption;
            var detail = new XDW_IMAGE_OPTION_JPEG();
            detail.nCompress = jpeg.Compress;
            return ConvertPageWithDetail(handle, page, outputPath, imageOption, detail);
        }

        internal static int ConvertPageToPdfFile(IntPtr handle, int page, string outputPath, Xdwapi.XDW_IMAGE_OPTION_EX imageOption)
        {
            // Same pattern for PDF, copying three fields.
            var pdf = (Xdwapi.XDW_IMAGE_OPTION_PDF)imageOption.DetailOption;
            var detail = new XDW_IMAGE_OPTION_PDF();
            detail.nCompress = pdf.Compress;
            detail.nConvertMethod = pdf.ConvertMethod;
            detail.nEndOfMultiPages = pdf.EndOfMultiPages;
            return ConvertPageWithDetail(handle, page, outputPath, imageOption, detail);
        }

        // The detail structure is copied to native memory that pDetailOption points at for the call.
        private static int ConvertPageWithDetail(IntPtr handle, int page, string outputPath, Xdwapi.XDW_IMAGE_OPTION_EX imageOption, object detail)
        {
            // Dpi, colour and image type come from the public option as given; the detail
            // structure the caller picked is not checked against ImageType.
            var option = create_XDW_IMAGE_OPTION_EX();
            option.nDpi = imageOption.Dpi;
            option.nColor = imageOption.Color;
            option.nImageType = imageOption.ImageType;
            // Marshal.SizeOf on the boxed detail gives its unmanaged size, e.g. 8 bytes for TIFF,
            // and the allocation sits before try so that a failed allocation leaves nothing to
            // free.
            option.pDetailOption = Marshal.AllocHGlobal(Marshal.SizeOf(detail));
            try
            {
                // fDeleteOld is false because the block is fresh; the detail structures are
                // all-int, so StructureToPtr makes no further allocations and FreeHGlobal alone
                // releases everything.
                Marshal.StructureToPtr(detail, option.pDetailOption, false);
                // The ref passes the address of the local option, whose pDetailOption holds the
                // block for the duration of this call only.
                return XDW_ConvertPageToImageFileW(handle, page, outputPath, ref option);
            }
            finally
            {
                // Runs whether the native call returns or throws, so the block never outlives the
                // call.
                Marshal.FreeHGlobal(option.pDetailOption);
            }
        }

        /// <summary>
        /// Copies the DIB behind a handle: BITMAPINFOHEADER, colour table, then the bits.
        /// </summary>
        internal static byte[] ConvertImageHandleToDibData(IntPtr image)
        {
            // A zero handle gives null, not an empty array.
            if (image == IntPtr.Zero)
            {
                return null;
            }
            // Offset 0 of a BITMAPINFOHEADER is biSize, the header length, usually 40.
            int headerSize = Marshal.ReadInt32(image, 0);
            // Offset 20 is biSizeImage, the byte count of the pixel bits.
            int imageSize = Marshal.ReadInt32(image, 20);
            // Offset 32 is biClrUsed, the number of 4-byte RGBQUAD colour-table entries.
            int colorsUsed = Marshal.ReadInt32(image, 32);
            // For example a 40-byte header, 256 colours and 32000 bytes of bits give 40 + 1024 +
            // 32000 = 33064 bytes.
            byte[] dib = new byte[headerSize + colorsUsed * 4 + imageSize];
            // One copy reads the whole length from the handle, since a packed DIB keeps header,
            // colour table and bits contiguous.
            Marshal.Copy(image, dib, 0, dib.Length);
            return dib;
        }
    }
}
