namespace DravoNor.FB.DocuWorks.Toolkit
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Provides the interface to the DocuWorks DLLs to read and write
    /// fields and properties.
    /// </summary>
    /// <remarks>
    /// This file is written in C#. However, the comments and format match
    /// with the C++ header file.
    /// </remarks>
    public partial class Xdwapi
    {
        //==============================================================
        // Immutable values.

        // Define values used by the XDW_GetInformation function.

        // Get version information.
        public const int XDW_GI_VERSION = 1;

        // Get application installation path.
        public const int XDW_GI_INSTALLPATH = 2;

        // Get application execution path.
        public const int XDW_GI_BINPATH = 3;

        // Get standard plug-in storage path.
        public const int XDW_GI_PLUGINPATH = 4;

        // Get path for the folder that serves as the foundation of all
        // destinations.
        public const int XDW_GI_FOLDERROOTPATH = 5;

        // Get path for the personal folder.
        public const int XDW_GI_USERFOLDERPATH = 6;

        // Get path for the system folder.
        public const int XDW_GI_SYSTEMFOLDERPATH = 7;

        // Get path for the received folder.
        public const int XDW_GI_RECEIVEFOLDERPATH = 8;

        // Get path for the sending folder.
        public const int XDW_GI_SENDFOLDERPATH = 9;

        // Get application execution path.
        public const int XDW_GI_DWINPUTPATH = 10;

        // Get application execution path.
        public const int XDW_GI_DWDESKPATH = 11;

        // Get application execution path.
        public const int XDW_GI_DWVIEWERPATH = 12;

        // Get application execution path.
        public const int XDW_GI_DWVLTPATH = 13;

        // Get path for task space (dp14.1 RAID will ignore the request) 
        public const int XDW_GI_TASKSPACEPATH = 14;

        // Get OCR enabler status (dp14.1 RAID will ignore the request)
        public const int XDW_GI_OCRENABLER_STATE = 15;

        // Define values related to page generation type (XDW_PAGEGEN_T)
        // Invalid.
        public const int XDW_PGT_NULL = 0;

        // From document page.
        public const int XDW_PGT_FROMIMAGE = 1;

        // From application.
        public const int XDW_PGT_FROMAPPL = 2;

        // Define values related to length of path name.
        // Length of path name.
        public const int XDW_MAXPATH = 255;

        // Length of path name temporarily.
        public const int XDW_MAXINPUTIMAGEPATH = 127;

        // Define values for the argument 'OpenFlag' (INT) for
        // XDW_OpenDocument, XDW_CreateDocument, XDW_CreateDocumentEx, and
        // XDW_SaveAsDocument functions.
        // Opens a document in read-only mode.
        public const int XDW_OPEN_READONLY = 0;

        // Opens a document for update.
        public const int XDW_OPEN_UPDATE = 1;

        // Define values related to authentication flag (XDW_AUTH_FLAG)
        // authentication none.
        public const int XDW_AUTH_NONE = 0;

        // authentication without dialog
        public const int XDW_AUTH_NODIALOGUE = 1;

        // conditional dialog authentication
        public const int XDW_AUTH_CONDITIONAL_DIALOGUE = 2;

        // Define values related to user authority flag(XDW_PERM_FLAG)
        // document edit
        public const int XDW_PERM_DOC_EDIT = 2;

        // annotation edit
        public const int XDW_PERM_ANNO_EDIT = 4;

        // print
        public const int XDW_PERM_PRINT = 8;

        // data copy
        public const int XDW_PERM_COPY = 16;

        // Define values for the document types (XDW_DOCTYPE)
        // Document file.
        public const int XDW_DT_DOCUMENT = 0;

        // Binder file.
        public const int XDW_DT_BINDER = 1;

        // Define values for the document rotation (XDW_ROTATION).
        public const int XDW_ROT_0 = 0;

        /// <summary>
        /// Rotation is given in degrees, and only multiples of 90 are defined.
        /// </summary>
        public const int XDW_ROT_90 = 90;

        public const int XDW_ROT_180 = 180;

        public const int XDW_ROT_270 = 270;

        // Define values for XDW_CREATEDOC::dwCreateFlag
        public const int XDW_CREATE_FITDEF = 0;

        /// <summary>
        /// Create flags are plain values from 0 to 4, not bit flags.
        /// </summary>
        public const int XDW_CREATE_FIT = 1;
        /// <summary>
        /// User-defined size, on its own or combined with fitting.
        /// </summary>
        public const int XDW_CREATE_USERDEF = 2;
        public const int XDW_CREATE_USERDEF_FIT = 3;

        // 複数BMP使用(用紙全体の大きさではない)
        public const int XDW_CREATE_FITDEF_DIVIDEBMP = 4;

        // Define values for data compression type (XDW_COMPRESS_TYPE) when
        // saving a document.
        // normal compression
        public const int XDW_COMPRESS_NORMAL = 0;

        // lossless/high quality compression
        public const int XDW_COMPRESS_LOSSLESS = 1;

        // lossless/high quality compression
        public const int XDW_COMPRESS_HIGHQUALITY = 2;

        // high-rate compression
        public const int XDW_COMPRESS_HIGHCOMPRESS = 3;

        // no compression
        public const int XDW_COMPRESS_NOCOMPRESS = 4;

        // JPEG compression
        public const int XDW_COMPRESS_JPEG = 5;

        // PackBits compression
        public const int XDW_COMPRESS_PACKBITS = 6;

        // G4 compression
        public const int XDW_COMPRESS_G4 = 7;

        // MRC (standard compression)
        public const int XDW_COMPRESS_MRC_NORMAL = 8;

        // MRC (lossless/high quality compression
        public const int XDW_COMPRESS_MRC_HIGHQUALITY = 9;

        // MRC (high compression)
        public const int XDW_COMPRESS_MRC_HIGHCOMPRESS = 10;

        // use last MRC compression
        public const int XDW_COMPRESS_MRC = 11;

        // JPEG Progrssive (used when saving)
        public const int XDW_COMPRESS_JPEG_TTN2 = 12;

        // Define values for the data conversion method (XDW_CONVERT_TYPE)
        // when saving a DocuWorks 3.0 or earlier document.
        // Disable MRC compression.
        public const int XDW_CONVERT_MRC_ORIGINAL = 0;

        // Enable MRC compression.
        public const int XDW_CONVERT_MRC_OS = 1;

        // Define values for the external file image type (XDW_IMAGE_TYPE)
        // when using the XDW_ExportExternalFile function.
        // Device independent bitmap.
        public const int XDW_IMAGE_DIB = 0;

        // TIFF.
        public const int XDW_IMAGE_TIFF = 1;

        // JPEG.
        public const int XDW_IMAGE_JPEG = 2;

        // PDF(Adobe Portable Document Format).
        public const int XDW_IMAGE_PDF = 3;

        // Define values for XDW_AID_LINE::nHorPos
        public const int XDW_CREATE_HCENTER = 0;

        /// <summary>
        /// Horizontal values are numbered centre 0, left 1, right 2. The XDW_ALIGN_* horizontal
        /// values use a different order (left 0, centre 1, right 2), so the two sets cannot be
        /// swapped for each other.
        /// </summary>
        public const int XDW_CREATE_LEFT = 1;
        public const int XDW_CREATE_RIGHT = 2;

        // Define values for XDW_AID_LINE::nVerPos
        public const int XDW_CREATE_VCENTER = 0;

        /// <summary>
        /// Vertical values are numbered centre 0, top 1, bottom 2. XDW_ALIGN_* puts centre at 2, so
        /// these values are not interchangeable with those.
        /// </summary>
        public const int XDW_CREATE_TOP = 1;
        public const int XDW_CREATE_BOTTOM = 2;

        // Define values for XDW_AID_LINE::dwLineProperty
        // Normal line
        public const int XDW_LINE_NONE = 0;

        // Begin with an arrowhead
        public const int XDW_LINE_BEGINNING = 1;

        // End with an arrowhead
        public const int XDW_LINE_ENDING = 2;

        // Begin with an arrowhead and end with an arrowhead
        public const int XDW_LINE_BOTH = 3;

        // Define values for XDW_CreatePolyline/Polygon::dwLineType
        // Polyline(thick)
        public const int XDW_LINE_WIDE_POLYLINE = 0;

        // Polyline
        public const int XDW_LINE_POLYLINE = 1;

        // Polygon
        public const int XDW_LINE_POLYGON = 2;

        // Define values for XDW_AID_LINE::nBorderType
        // Solid line
        public const int XDW_BORDER_TYPE_SOLID = 0;

        // Dot line
        public const int XDW_BORDER_TYPE_DOT = 1;

        // Dash line
        public const int XDW_BORDER_TYPE_DASH = 2;

        // Dash-dot line
        public const int XDW_BORDER_TYPE_DASHDOT = 3;

        // Double line
        public const int XDW_BORDER_TYPE_DOUBLE = 4;

        // Define values for XDW_GetPageInformaton::GetMode,
        // XDW_GetTimeStampInfo::type,
        // XDW_GetItemInfoXXX::nStampType of page setting
        public const int XDW_STAMP_AUTO = 0;

        /// <summary>
        /// Shares the values 0 and 1 with the basis-year constants below, so the field being set
        /// decides what the number means.
        /// </summary>
        public const int XDW_STAMP_MANUAL = 1;

        /* 年号表記しない */
        public const int XDW_STAMP_NO_BASISYEAR = 0;

        /* 年号表記する */
        public const int XDW_STAMP_BASISYEAR = 1;

        // Define values for XDW_GetPageInformaton::*DateStyle fields
        // Year-Month-Date (not display as YMD in Japanese)
        public const int XDW_STAMP_DATE_YMD = 0;

        // Date-Month-Year
        public const int XDW_STAMP_DATE_DMY = 1;

        // Define values for XDW_AID_PAGEFORM::nPageFormType
        // header band/page setting
        public const int XDW_PAGEFORM_HEADER = 0;

        // footer band/page setting
        public const int XDW_PAGEFORM_FOOTER = 1;

        // top header image/page setting
        public const int XDW_PAGEFORM_TOPIMAGE = 2;

        // bottom footer image/page setting
        public const int XDW_PAGEFORM_BOTTOMIMAGE = 3;

        // page number/page setting
        public const int XDW_PAGEFORM_PAGENUMBER = 4;

        // Define values for XDW_CreateStamp::*Manual
        public const int XDW_PAGEFORM_STAY = 0;

        /// <summary>
        /// Values for whether the page setting stays or is removed.
        /// </summary>
        public const int XDW_PAGEFORM_REMOVE = 1;

        // Define values for XDW_CreatePageForm::nHorPos,
        // XDW_CreatePageForm::nTimeStampAlignment
        public const int XDW_ALIGN_LEFT = 0;

        /// <summary>
        /// Horizontal alignment is numbered left 0, centre 1, right 2.
        /// </summary>
        public const int XDW_ALIGN_HCENTER = 1;
        public const int XDW_ALIGN_RIGHT = 2;

        // Define values for XDW_CreatePageForm::nVerPos,
        // XDW_CreatePageForm::nDateAlignment
        public const int XDW_ALIGN_TOP = 0;

        /// <summary>
        /// Vertical alignment is numbered top 0, bottom 1, centre 2, with centre last unlike the
        /// horizontal order.
        /// </summary>
        public const int XDW_ALIGN_BOTTOM = 1;
        public const int XDW_ALIGN_VCENTER = 2;

        // Define values for XDW_PageRange::nRangeMode
        public const int XDW_PAGERANGE_ALL = 0;

        /// <summary>
        /// When this is chosen, the range is given by the beginning and ending page values.
        /// </summary>
        public const int XDW_PAGERANGE_SPECIFIED = 1;

        // Define values for XDW_CreateReport callback function
        public const int XDW_CRTP_BEGINNING = 1;

        // not implemented (win32 only)
        public const int XDW_CRTP_PRINTING = 2;

        /// <summary>
        /// Report callback stages, listed in the order they occur.
        /// </summary>
        public const int XDW_CRTP_PAGE_CREATING = 3;
        public const int XDW_CRTP_ORIGINAL_APPENDING = 4;
        public const int XDW_CRTP_WRITING = 5;
        public const int XDW_CRTP_ENDING = 6;
        public const int XDW_CRTP_CANCELING = 7;

        /// <summary>
        /// Reported when report creation has finished.
        /// </summary>
        public const int XDW_CRTP_FINISHED = 8;

        // Cancel request from users
        public const int XDW_CRTP_CANCELED = 9;

        // Define values for the annotation IDs (XDW_ANNOTATION_ID)
        // Memo.
        public const int XDW_AID_FUSEN = 0x801A;

        // Label.
        public const int XDW_AID_TEXT = 0x8011;

        // Stamp.
        public const int XDW_AID_STAMP = 0x8033;

        // Straight line.
        public const int XDW_AID_STRAIGHTLINE = 0x803C;

        // Rectangle.
        public const int XDW_AID_RECTANGLE = 0x803D;

        // Ellipse/(ellipse) arc.
        public const int XDW_AID_ARC = 0x803E;

        // Polyline.
        public const int XDW_AID_POLYGON = 0x8042;

        // Marker.
        public const int XDW_AID_MARKER = 0x801B;

        // Link.
        public const int XDW_AID_LINK = 0xC02F;

        // Page setting.
        public const int XDW_AID_PAGEFORM = 0x802E;

        // OLE object.
        public const int XDW_AID_OLE = 0x800F;

        // Bitmap.
        public const int XDW_AID_BITMAP = 0x803F;

        // Received stamp.
        public const int XDW_AID_RECEIVEDSTAMP = 0x8040;

        // Custom attribute.
        public const int XDW_AID_CUSTOM = 0x8045;

        // Title.
        public const int XDW_AID_TITLE = 0x8046;

        // Group.
        public const int XDW_AID_GROUP = 0x8047;

        // Define values for the annotation attribute types (XDW_ATTRIBUTE_TYPE)
        // Integer.
        public const int XDW_ATYPE_INT = 0;

        // String.
        public const int XDW_ATYPE_STRING = 1;

        // Date.
        public const int XDW_ATYPE_DATE = 2;

        // Boolean.
        public const int XDW_ATYPE_BOOL = 3;

        // Octet string.
        public const int XDW_ATYPE_OCTS = 4;

        // OLE data.
        public const int XDW_ATYPE_OTHER = 999;

        // Define values for the propagate properties (XDW_PROPERTY_DTYPE)
        // Summary information.
        public const int XDW_SUMMARY_INFO = 1;

        // User-defined information.
        public const int XDW_USER_DEF = 2;

        // Annotation.
        public const int XDW_ANNOTATION = 4;

        // Define values for the document size type (XDW_SIZE_TYPE)
        // User-defined.
        public const int XDW_SIZE_FREE = 0;

        // A3 portrait.
        public const int XDW_SIZE_A3_PORTRAIT = 1;

        // A3 landscape.
        public const int XDW_SIZE_A3_LANDSCAPE = 2;

        // A4 portrait.
        public const int XDW_SIZE_A4_PORTRAIT = 3;

        // A4 landscape.
        public const int XDW_SIZE_A4_LANDSCAPE = 4;

        // A5 portrait.
        public const int XDW_SIZE_A5_PORTRAIT = 5;

        // A5 landscape.
        public const int XDW_SIZE_A5_LANDSCAPE = 6;

        // B4 portrait.
        public const int XDW_SIZE_B4_PORTRAIT = 7;

        // B4 landscape.
        public const int XDW_SIZE_B4_LANDSCAPE = 8;

        // B5 portrait.
        public const int XDW_SIZE_B5_PORTRAIT = 9;

        // B5 landscape.
        public const int XDW_SIZE_B5_LANDSCAPE = 10;

        // Define values for the binder color
        // Binder color: 0
        public const int XDW_BINDER_COLOR_0 = 0;

        // Binder color: 1
        public const int XDW_BINDER_COLOR_1 = 1;

        // Binder color: 2
        public const int XDW_BINDER_COLOR_2 = 2;

        // Binder color: 3
        public const int XDW_BINDER_COLOR_3 = 3;

        // Binder color: 4
        public const int XDW_BINDER_COLOR_4 = 4;

        // Binder color: 5
        public const int XDW_BINDER_COLOR_5 = 5;

        // Binder color: 6
        public const int XDW_BINDER_COLOR_6 = 6;

        // Binder color: 7
        public const int XDW_BINDER_COLOR_7 = 7;

        // Binder color: 8
        public const int XDW_BINDER_COLOR_8 = 8;

        // Binder color: 9
        public const int XDW_BINDER_COLOR_9 = 9;

        // Binder color: 10
        public const int XDW_BINDER_COLOR_10 = 10;

        // Binder color: 11
        public const int XDW_BINDER_COLOR_11 = 11;

        // Binder color: 12
        public const int XDW_BINDER_COLOR_12 = 12;

        // Binder color: 13
        public const int XDW_BINDER_COLOR_13 = 13;

        // Binder color: 14
        public const int XDW_BINDER_COLOR_14 = 14;

        // Binder color: 15
        public const int XDW_BINDER_COLOR_15 = 15;

        // Binder color: user-defined
        public const int XDW_BINDER_COLOR_CUSTOM = 255;

        // Define values for noise reduction levels (XDW_NOISE_LEVEL)
        // Do not reduce.
        public const int XDW_REDUCENOISE_NONE = 0;

        // Normal.
        public const int XDW_REDUCENOISE_NORMAL = 1;

        // Weak.
        public const int XDW_REDUCENOISE_WEAK = 2;

        // Strong.
        public const int XDW_REDUCENOISE_STRONG = 3;

        // Define values for processing priority type (XDW_PRIORITY_TYPE)
        // Not set.
        public const int XDW_PRIORITY_NONE = 0;

        // Speed priority.
        public const int XDW_PRIORITY_SPEED = 1;

        // Recognition priority.
        public const int XDW_PRIORITY_RECOGNITION = 2;

        // Define values for the OCR engine type (XDW_OCR_ENGINE)
        // Use the set OCR engine.
        public const int XDW_OCR_ENGINE_DEFAULT = 1;

        // Use the Winreader II OCR engine.
        public const int XDW_OCR_ENGINE_WRP = 2;

        // Use the FRE OCR engine.
        public const int XDW_OCR_ENGINE_FRE = 3;

        // Use the FRE multilanguage OCR engine.
        public const int XDW_OCR_ENGINE_FRE_MULTI = 4;

        // Define values for the OCR language type (XDW_OCR_LANGUAGE)
        // Language of the optical character (not determined).
        public const int XDW_OCR_LANGUAGE_AUTO = -1;

        // Language of the optical character (Japanese).
        public const int XDW_OCR_LANGUAGE_JAPANESE = 0;

        // Language of the optical character (English).
        public const int XDW_OCR_LANGUAGE_ENGLISH = 1;

        // Language bit mask of the optical character (English).
        public const int XDW_OCR_MULTIPLELANGUAGES_ENGLISH = 0x0002;

        // Language bit mask of the optical character (French).
        public const int XDW_OCR_MULTIPLELANGUAGES_FRENCH = 0x0004;

        // Language bit mask of the optical character (Simplified Chinese).
        public const int XDW_OCR_MULTIPLELANGUAGES_SIMPLIFIED_CHINESE = 0x0008;

        // Language bit mask of the optical character (Traditional Chinese).
        public const int XDW_OCR_MULTIPLELANGUAGES_TRADITIONAL_CHINESE = 0x0010;

        // Language bit mask of the optical character (Thai).
        public const int XDW_OCR_MULTIPLELANGUAGES_THAI = 0x0020;

        // Language bit mask of the optical character (Japanese).
        public const int XDW_OCR_MULTIPLELANGUAGES_JAPANESE = 0x0040;

        // Language bit mask of the optical character (Korean).
        public const int XDW_OCR_MULTIPLELANGUAGES_KOREAN = 0x0080;

        // Language bit mask of the optical character (Vietnamese).
        public const int XDW_OCR_MULTIPLELANGUAGES_VIETNAMESE = 0x0100;

        // Language bit mask of the optical character (Indonesian).
        public const int XDW_OCR_MULTIPLELANGUAGES_INDONESIAN = 0x0200;

        // Language bit mask of the optical character (Malay).
        public const int XDW_OCR_MULTIPLELANGUAGES_MALAY = 0x0400;

        // Language bit mask of the optical character (Tagalog).
        public const int XDW_OCR_MULTIPLELANGUAGES_TAGALOG = 0x0800;

        // Define values for the optical character of the document format (XDW_OCR_FORMTYPE)
        // Automatically recognize document format.
        public const int XDW_OCR_FORM_AUTO = 0;

        // Document with lines.
        public const int XDW_OCR_FORM_TABLE = 1;

        // Document with written text.
        public const int XDW_OCR_FORM_WRITING = 2;

        // Define values for optical character of the column type (XDW_OCR_COLUMN)
        // Automatically recognize column type.
        public const int XDW_OCR_COLUMN_AUTO = 0;

        // Horizontal single column.
        public const int XDW_OCR_COLUMN_HORIZONTAL_SINGLE = 1;

        // Horizontal multiple columns.
        public const int XDW_OCR_COLUMN_HORIZONTAL_MULTI = 2;

        // Vertical single column.
        public const int XDW_OCR_COLUMN_VERTICAL_SINGLE = 3;

        // Vertical multiple columns.
        public const int XDW_OCR_COLUMN_VERTICAL_MULTI = 4;

        // Define values for optical character of the column type (XDW_OCR_DOCTYPE)
        // Automatically recognize document type.
        public const int XDW_OCR_DOCTYPE_AUTO = 0;

        // Document includes some horizontal single columns.
        public const int XDW_OCR_DOCTYPE_HORIZONTAL_SINGLE = 1;

        // Document includes plain sentences.
        public const int XDW_OCR_DOCTYPE_PLAINTEXT = 2;

        // Define values for OCR engine level (XDW_OCR_ENGINE_LEVEL)
        // Speed. This saves time when making documents, but this makes recognized text form less precise.
        public const int XDW_OCR_ENGINE_LEVEL_SPEED = 1;

        // Standard. This saves time and has a high correct recognition rate when making documents.
        public const int XDW_OCR_ENGINE_LEVEL_STANDARD = 2;

        // Accuracy. This gives a high correct recognition rate when making documents with recognized text form, but this takes more time.
        public const int XDW_OCR_ENGINE_LEVEL_ACCURACY = 3;

        // Define values for mixed language rate of engine setting item (XDW_OCR_MIXEDRATE)
        // Mixed rate: Japanese is high.
        public const int XDW_OCR_MIXEDRATE_JAPANESE = 1;

        // Mixed rate: Balanced.
        public const int XDW_OCR_MIXEDRATE_BALANCED = 2;

        // Mixed rate: English or alphabet is high.
        public const int XDW_OCR_MIXEDRATE_ENGLISH = 3;

        // Define values for preprocessing priority (XDW_OCR_PREPROCESS_PRIORITY)
        // Monochrome speed priority.
        public const int XDW_OCR_PREPROCESS_PRIORITY_MONO_SPEED = 0;

        // Monochrome accuracy priority.
        public const int XDW_OCR_PREPROCESS_PRIORITY_MONO_ACCURACY = 1;

        // Color.
        public const int XDW_OCR_PREPROCESS_PRIORITY_COLOR = 2;

        // Define values for security type (XDW_PROTECT_TYPE)
        // password
        public const int XDW_PROTECT_PSWD = 1;

        // 128bit password
        public const int XDW_PROTECT_PSWD128 = 3;

        // PKI
        public const int XDW_PROTECT_PKI = 4;

        // Stamp
        public const int XDW_PROTECT_STAMP = 5;

        // Context service
        public const int XDW_PROTECT_CONTEXT_SERVICE = 6;

        // 256-bit AES password
        public const int XDW_PROTECT_PSWD256 = 7;

        // 256-bit AES PKI
        public const int XDW_PROTECT_PKI256 = 8;

        // Define values for get page thumbnail type (XDW_GPTI_TYPE)
        // EMF
        public const int XDW_GPTI_TYPE_EMF = 0;

        // OCR text
        public const int XDW_GPTI_TYPE_OCRTEXT = 1;

        // Define values for the external file image type (XDW_IMAGE_TYPE)
        // when using the XDW_CreateDocumentEx function.
        // Monochrome.
        public const int XDW_IMAGE_MONO = 0;

        // Color.
        public const int XDW_IMAGE_COLOR = 1;

        // Monochrome (high quality).
        public const int XDW_IMAGE_MONO_HIGHQUALITY = 2;

        // Define values for signature type(XDW_SIGNATURE_TYPE)
        // Stamp.
        public const int XDW_SIGNATURE_STAMP = 100;

        // PKI
        public const int XDW_SIGNATURE_PKI = 102;

        // Define values for signature STAMP_DOC_XXX of ST_XDW_CHECK_SIGNATURE_STAMP_INFO structure
        // Check not completed
        public const int XDW_SIGNATURE_STAMP_DOC_NONE = 0;

        // Not forged/not edited
        public const int XDW_SIGNATURE_STAMP_DOC_NOEDIT = 1;

        // Forged/edited
        public const int XDW_SIGNATURE_STAMP_DOC_EDIT = 2;

        // Sign check result bad
        public const int XDW_SIGNATURE_STAMP_DOC_BAD = 3;

        // Define values for signature STAMP_STAMP_XXX of ST_XDW_CHECK_SIGNATURE_STAMP_INFO structure
        // Check not completed
        public const int XDW_SIGNATURE_STAMP_STAMP_NONE = 0;

        // Certificate is effective
        public const int XDW_SIGNATURE_STAMP_STAMP_TRUSTED = 1;

        // Certificate is not recorded
        public const int XDW_SIGNATURE_STAMP_STAMP_NOTRUST = 2;

        // Define values for returned value XDW_E_CHECK_SIGNATURE_STAMP_DOC_FORGED ERROR_CODE of XDW_CheckSignatureStamp
        // OK
        public const int XDW_SIGNATURE_STAMP_ERROR_OK = 0;

        // Target document not opened
        public const int XDW_SIGNATURE_STAMP_ERROR_NO_OPENING_CASE = 1;

        // Certificate of target document is not owned
        public const int XDW_SIGNATURE_STAMP_ERROR_NO_SELFSTAMP = 2;

        // Outside validity of certificate or itself not yet completed
        public const int XDW_SIGNATURE_STAMP_ERROR_OUT_OF_VALIDITY = 3;

        // Certificate is forged
        public const int XDW_SIGNATURE_STAMP_ERROR_INVALID_DATA = 4;

        // No memory
        public const int XDW_SIGNATURE_STAMP_ERROR_OUT_OF_MEMORY = 100;

        // Other
        public const int XDW_SIGNATURE_STAMP_ERROR_UNKNOWN = 9999;

        // Define values for signature PKI_DOC_XXX of ST_XDW_CHECK_SIGNATURE_PKI_INFO structure
        // Check not completed
        public const int XDW_SIGNATURE_PKI_DOC_UNKNOWN = 0;

        // Not forged/not edited
        public const int XDW_SIGNATURE_PKI_DOC_GOOD = 1;

        // Forged/edited
        public const int XDW_SIGNATURE_PKI_DOC_MODIFIED = 2;

        // Check result bad
        public const int XDW_SIGNATURE_PKI_DOC_BAD = 3;

        // Not forged/not edited and certificate is effective
        public const int XDW_SIGNATURE_PKI_DOC_GOOD_TRUSTED = 4;

        // Forged/edited and certificate is effective
        public const int XDW_SIGNATURE_PKI_DOC_MODIFIED_TRUSTED = 5;

        // Define values for signature PKI_TYPE_XXX of ST_XDW_CHECK_SIGNATURE_PKI_INFO structure
        // Verification level low
        public const int XDW_SIGNATURE_PKI_TYPE_LOW = 0;

        // Verification level medium/local database
        public const int XDW_SIGNATURE_PKI_TYPE_MID_LOCAL = 1;

        // Verification level medium/network
        public const int XDW_SIGNATURE_PKI_TYPE_MID_NETWORK = 2;

        // Recognition level high/local database
        public const int XDW_SIGNATURE_PKI_TYPE_HIGH_LOCAL = 3;

        // Recognition level high/network
        public const int XDW_SIGNATURE_PKI_TYPE_HIGH_NETWORK = 4;

        // Define values for signature PKI_CERT_XXX of ST_XDW_CHECK_SIGNATURE_PKI_INFO structure
        // Check not completed
        public const int XDW_SIGNATURE_PKI_CERT_UNKNOWN = 0;

        // No problem
        public const int XDW_SIGNATURE_PKI_CERT_OK = 1;

        // Root CA certificate is not recorded
        public const int XDW_SIGNATURE_PKI_CERT_NO_ROOT_CERTIFICATE = 2;

        // Failed in revocation check
        public const int XDW_SIGNATURE_PKI_CERT_NO_REVOCATION_CHECK = 3;

        // Outside validity
        public const int XDW_SIGNATURE_PKI_CERT_OUT_OF_VALIDITY = 4;

        // Outside validity at sign time
        public const int XDW_SIGNATURE_PKI_CERT_OUT_OF_VALIDITY_AT_SIGNED_TIME = 5;

        // Sign/CA certificate is revoked
        public const int XDW_SIGNATURE_PKI_CERT_REVOKE_CERTIFICATE = 6;

        // Intermediate certificate is revoked
        public const int XDW_SIGNATURE_PKI_CERT_REVOKE_INTERMEDIATE_CERTIFICATE = 7;

        // Invalid sign
        public const int XDW_SIGNATURE_PKI_CERT_INVALID_SIGNATURE = 8;

        // Invalid certificate usage
        public const int XDW_SIGNATURE_PKI_CERT_INVALID_USAGE = 9;

        // Undefined error
        public const int XDW_SIGNATURE_PKI_CERT_UNDEFINED_ERROR = 10;

        // Define values for returned value XDW_E_CHECK_SIGNATURE_PKI_CERT_NG XDW_SIGNATURE_PKI_ERROR_XXX of XDW_CheckSignaturePKI
        // Other error
        public const int XDW_SIGNATURE_PKI_ERROR_UNKNOWN = 0;

        // OK
        public const int XDW_SIGNATURE_PKI_ERROR_OK = 1;

        // Other error
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_PLATFORM = 2;

        // Registry writing error
        public const int XDW_SIGNATURE_PKI_ERROR_WRITE_REG_ERROR = 3;

        // Winre frame work version mismatch
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_TRUST_LEVEL = 4;

        // Selected Winre frame work version
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_REVOKE_CHECK_TYPE = 5;

        // Auto import not supporting
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_AUTO_IMPORT_CERT_FLAG = 6;

        // Not supporting mode in Winre OFFICE
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_SIGN_CONFIG = 7;

        // Select trust as verification target
        public const int XDW_SIGNATURE_PKI_ERROR_NO_IMAGE_FILE = 8;

        // Select local/network as revocation check target
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_SIGN_CERT = 9;

        // Select auto import as verification target
        public const int XDW_SIGNATURE_PKI_ERROR_NO_SIGN_CERT = 10;

        // Not connected
        public const int XDW_SIGNATURE_PKI_ERROR_NOT_USE_PRIVATE_KEY = 11;

        // Selected Winre OFFICE which support stamp by Winre main body
        public const int XDW_SIGNATURE_PKI_ERROR_INVALID = 12;

        // Selected Winre OFFICE which support PKI stamp by trust setting in Winre office crrection
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_SIGN = 13;

        // Document file doesn't exist
        public const int XDW_SIGNATURE_PKI_ERROR_REVOKE_CHECK_ERROR = 14;

        // Certificate of target document is invalid
        public const int XDW_SIGNATURE_PKI_ERROR_OUT_OF_VALIDITY = 15;

        // Outside validity of revocation check or certificate
        public const int XDW_SIGNATURE_PKI_ERROR_NO_CERT = 16;

        // Not owning certificate
        public const int XDW_SIGNATURE_PKI_ERROR_FAILURE_IMPOPT_CERT = 17;

        // Failed in auto import
        public const int XDW_SIGNATURE_PKI_ERROR_NO_ROOT_CERT = 18;

        // Not mounted in Winre OFFICE
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_CERT_SIZE = 19;

        // Root certificate is not connected to supplier certificate
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_ARG = 20;

        // Inner error of Winre function
        public const int XDW_SIGNATURE_PKI_ERROR_BAD_CERT_FORMAT = 21;

        // Define values for returned value XDW_E_CHECK_SIGNATURE_PKI_CERT_ERR XDW_SECURITY_PKI_ERROR_XXX of XDW_CheckSecurityPkiSign
        // Other error
        public const int XDW_SECURITY_PKI_ERROR_UNKNOWN = 0;

        // OK
        public const int XDW_SECURITY_PKI_ERROR_OK = 1;

        // Winre OFFICE which doesn't support authentication
        public const int XDW_SECURITY_PKI_ERROR_BAD_PLATFORM = 2;

        // Registry writing error
        public const int XDW_SECURITY_PKI_ERROR_WRITE_REG_ERROR = 3;

        // Security framework version mismatch
        public const int XDW_SECURITY_PKI_ERROR_BAD_TRUST_LEVEL = 4;

        // Selected security framework version
        public const int XDW_SECURITY_PKI_ERROR_BAD_REVOKE_CHECK_TYPE = 5;

        // Certificate unused in Winre main body
        public const int XDW_SECURITY_PKI_ERROR_REVOKED = 6;

        // Verification target is not selected
        public const int XDW_SECURITY_PKI_ERROR_BAD_SIGN = 7;

        // Revocation information target is not selected
        public const int XDW_SECURITY_PKI_ERROR_REVOKE_CHECK_ERROR = 8;

        // Document file doesn't exist
        public const int XDW_SECURITY_PKI_ERROR_OUT_OF_VALIDITY = 9;

        // Certificate of target document is not owned
        public const int XDW_SECURITY_PKI_ERROR_NO_CERT = 10;

        // Certificate of Winre frame work version mismatch
        public const int XDW_SECURITY_PKI_ERROR_FAILURE_IMPORT_CERT = 11;

        // Selected Winre frame work version
        public const int XDW_SECURITY_PKI_ERROR_NO_ROOT_CERT = 12;

        // Outside validity of revocation check or certificate
        public const int XDW_SECURITY_PKI_ERROR_BAD_CERT_FORMAT = 13;

        // Not owning certificate
        public const int XDW_SECURITY_PKI_ERROR_BAD_CERT_USAGE = 14;

        // Failed in auto import
        public const int XDW_SECURITY_PKI_ERROR_CA_CERT_IS_REVOKED = 15;

        // Not mounted in Winre OFFICE
        public const int XDW_SECURITY_PKI_ERROR_TOO_MANY_CERT = 16;

        // Define values for search method of XDW_FindOption::Option
        // Ignore uppercase-lowercase distinction
        public const int XDW_IGNORE_CASE = 0x0002;

        // Ignore full-width/half-width distinction
        public const int XDW_IGNORE_WIDTH = 0x0004;

        // Ignore hiragana/katakana distinction
        public const int XDW_IGNORE_HIRAKATA = 0x0008;

        // Conduct search for STARCH setting page of DocuWorks 5.0
        public const int XDW_STARCH = 0x0001;

        // STARCH setting off
        public const int XDW_STARCH_OFF = 0;

        // Define values for search text type of XDW_FindOption::TextType
        public const int XDW_TEXT_UNKNOWN = 0x00000000;
        /// <summary>
        /// These text types are plain values, not flags. UNICODE_IFNECESSARY (3) has the same bits
        /// as MULTIBYTE | UNICODE, so it cannot be built by OR-ing the other two.
        /// </summary>
        public const int XDW_TEXT_MULTIBYTE = 0x00000001;
        /// <summary>
        /// Unicode search text.
        /// </summary>
        public const int XDW_TEXT_UNICODE = 0x00000002;
        /// <summary>
        /// Unicode is used only when it is needed.
        /// </summary>
        public const int XDW_TEXT_UNICODE_IFNECESSARY = 0x00000003;

        // Define values for XDW_FindStringInPage::Status
        public const int XDW_FOUND_RECT_STATUS_HIT = 0;   // Found target string

        /// <summary>
        /// Reported for a page on which the target string was not found.
        /// </summary>
        public const int XDW_FOUND_RECT_STATUS_PAGE = 1;  // Not found target string

        // Define values for XDW_CreateDocumentEx flags
        public const int XDW_CREATE_DEFAULT_SIZE = 0;
        /// <summary>
        /// Values for the document size used at creation.
        /// </summary>
        public const int XDW_CREATE_A3_SIZE = 1;
        /// <summary>
        /// Creation size option, the third of the three values.
        /// </summary>
        public const int XDW_CREATE_2A0_SIZE = 2;

        // Define attribute names for link annotations.

        // (string) Display string of link.
        public const string XDW_ATN_Text = "%Text";

        // (string) Character type name of character string of display.9
        public const string XDW_ATN_FontName = "%FontName";

        // (int) Character style of character string of display.
        public const string XDW_ATN_FontStyle = "%FontStyle";

        // (int) Character size of character string of display.
        public const string XDW_ATN_FontSize = "%FontSize";

        // (int) Character color of character string of display.
        public const string XDW_ATN_ForeColor = "%ForeColor";

        /// <summary>
        /// Font pitch-and-family of the display string, kept alongside the other font attributes.
        /// </summary>
        public const string XDW_ATN_FontPitchAndFamily = "%FontPitchAndFamily";

        /// <summary>
        /// Font character set of the display string.
        /// </summary>
        public const string XDW_ATN_FontCharSet = "%FontCharSet";

        // (int) Background color.
        public const string XDW_ATN_BackColor = "%BackColor";

        // (string) Tool tip text.
        public const string XDW_ATN_Caption = "%Caption";

        // (string) Universal resource locator of linking destination.
        public const string XDW_ATN_Url = "%Url";

        // (string) File path of document linking destination.
        public const string XDW_ATN_XdwPath = "%XdwPath";

        // (int) Icon display.
        public const string XDW_ATN_ShowIcon = "%ShowIcon";

        // (Link type).
        public const string XDW_ATN_LinkType = "%LinkType";

        // (int) Page number link destination of link destination document.
        public const string XDW_ATN_XdwPage = "%XdwPage";

        // (boolean) Tool tip display.
        public const string XDW_ATN_Tooltip = "%Tooltip";

        // (string) Arbitrary tool tip text.
        public const string XDW_ATN_Tooltip_String = "%TooltipString";

        // (string) File path of document linking destination (Relative Path).
        public const string XDW_ATN_XdwPath_Relative = "%XdwPathRelative";

        // (annotation linking) (string) Annotation that is the object of annotation linking
        public const string XDW_ATN_XdwLink = "%XdwLink";

        // (annotation linking) (string) Title of linking destination annotation
        public const string XDW_ATN_LinkAtn_Title = "%LinkAtnTitle";

        // (string) File path of other file linking destination (executable files or something)
        public const string XDW_ATN_OtherFilePath = "%OtherFilePath";

        // (string) File path of other file linking destination (executable files or something)(relative path)
        public const string XDW_ATN_OtherFilePath_Relative = "%OtherFilePathRelative";

        // (string) Mail address
        public const string XDW_ATN_MailAddress = "%MailAddress";

        // Define attribute names for annotations with borders.

        // (int) Border line type.
        public const string XDW_ATN_BorderStyle = "%BorderStyle";

        // (int) Border line width.
        public const string XDW_ATN_BorderWidth = "%BorderWidth";

        // (color) Border color.
        public const string XDW_ATN_BorderColor = "%BorderColor";

        // (int) Degree of border transparency.
        public const string XDW_ATN_BorderTransparent = "%BorderTransparent";

        // Define attribute names for annotations of straight lines and arcs.
        // (int) Line type.
        public const string XDW_ATN_BorderType = "%BorderType";

        // Define attribute names for annotations with background.

        // (int) Fill type.
        public const string XDW_ATN_FillStyle = "%FillStyle";

        // (color) Fill color.
        public const string XDW_ATN_FillColor = "%FillColor";

        // (int) Degree of fill transparency.
        public const string XDW_ATN_FillTransparent = "%FillTransparent";

        // Define attribute names for right arrow annotations.
        // (int) Type of arrowhead.
        public const string XDW_ATN_ArrowheadType = "%ArrowheadType";

        // (int) Style of arrowhead.
        public const string XDW_ATN_ArrowheadStyle = "%ArrowheadStyle";

        // Define attribute names for annotations with characters.
        // (boolean) Set to carry break on commas and periods.
        public const string XDW_ATN_WordWrap = "%WordWrap";

        // (boolean) Set to write vertically.
        public const string XDW_ATN_TextDirection = "%TextDirection";

        // (int) Character direction.
        public const string XDW_ATN_TextOrientation = "%TextOrientation";

        // (int) Line space ratio.
        public const string XDW_ATN_LineSpace = "%LineSpace";

        // (boolean) Set to adjust to character string.
        public const string XDW_ATN_AutoResize = "%AutoResize";

        // (boolean) Invisible character string.
        public const string XDW_ATN_Invisible = "%Invisible";

        // Attribute unique to page setting.
        // (int) Other characters' number of pages to refer to.
        public const string XDW_ATN_PageFrom = "%PageFrom";

        // (string) Document file name to refer to when reading from other documents.
        public const string XDW_ATN_XdwNameInXbd = "%XdwNameInXbd";

        // (string) Character that displays in the header band.
        public const string XDW_ATN_TopField = "%TopField";

        // (string) Character that displays in the footer band.
        public const string XDW_ATN_BottomField = "%BottomField";

        // Attribute of header band and footer band.
        // (int) Date format.
        public const string XDW_ATN_DateStyle = "%DateStyle";

        // (string) Character that displays on the year.
        public const string XDW_ATN_YearField = "%YearField";

        // (string) Character that displays on the month.
        public const string XDW_ATN_MonthField = "%MonthField";

        // (string) Character that displays on the day.
        public const string XDW_ATN_DayField = "%DayField";

        // Attribute of page number.
        // (boolean) Set to display year (including basis year).
        public const string XDW_ATN_BasisYearStyle = "%BasisYearStyle";

        // (String) Year (with basis year).
        public const string XDW_ATN_BasisYear = "%BasisYear";

        // Attribute of header / footer
        // Format.
        public const string XDW_ATN_DateField_FirstChar = "%DateFieldFirstChar";

        // (string) Character that is set in XDW_ATN_PageNumber.
        public const string XDW_ATN_Alignment = "%Alignment";

        // (int) Left and right margin.
        public const string XDW_ATN_LeftRightMargin = "%LeftRightMargin";

        // (int) Upper and lower margin.
        public const string XDW_ATN_TopBottomMargin = "%TopBottomMargin";

        // (int) Vertical position.
        public const string XDW_ATN_VerPosition = "%VerPosition";

        // Attribute of page number setting.
        // (int) Start number.
        public const string XDW_ATN_StartingNumber = "%StartingNumber";

        // (int) Number of digits.
        public const string XDW_ATN_Digit = "%Digit";

        // Attribute of header image setting/footer image setting
        // (int) Page range to display.
        public const string XDW_ATN_PageRange = "%PageRange";

        // (int) The beginning of the page to be printed.
        public const string XDW_ATN_BeginningPage = "%BeginningPage";

        // (int) The end of the page to be printed.
        public const string XDW_ATN_EndingPage = "%EndingPage";

        // (int) Zoom rate.
        public const string XDW_ATN_Zoom = "%Zoom";

        // (string) Image file used for header image and footer image.
        public const string XDW_ATN_ImageFile = "%ImageFile";

        // Attributes for stamp and received stamp
        // (string) Date display (writing method of the date/time).
        public const string XDW_ATN_Points = "%Points";

        /// <summary>
        /// Stamp date layout, used together with XDW_ATN_DateOrder below.
        /// </summary>
        public const string XDW_ATN_DateFormat = "%DateFormat";

        // Attribute to set the display order of the year, month and day.
        public const string XDW_ATN_DateOrder = "%DateOrder";

        // Attribute of annotation with characters.
        public const string XDW_ATN_TextSpacing = "%Spacing";

        /// <summary>
        /// Text margins, with one attribute name per side.
        /// </summary>
        public const string XDW_ATN_TextTopMargin = "%TopMargin";
        /// <summary>
        /// Left margin of the text.
        /// </summary>
        public const string XDW_ATN_TextLeftMargin = "%LeftMargin";
        /// <summary>
        /// Bottom margin of the text.
        /// </summary>
        public const string XDW_ATN_TextBottomMargin = "%BottomMargin";
        /// <summary>
        /// Right margin of the text.
        /// </summary>
        public const string XDW_ATN_TextRightMargin = "%RightMargin";
        /// <summary>
        /// Pairs with XDW_ATN_AutoResize and applies to height.
        /// </summary>
        public const string XDW_ATN_TextAutoResizeHeight = "%AutoResizeHeight";

        /// <summary>
        /// Attribute names are passed as strings that start with '%'. A changed literal names a
        /// different attribute, and the compiler cannot catch that.
        /// </summary>
        public const string XDW_ATN_Close = "%Close";

        // Define names of summary information properties.
        public const string XDW_PROP_TITLE = "%Title";

        /// <summary>
        /// Summary property names, all using the same '%' prefix as the attribute names.
        /// </summary>
        public const string XDW_PROP_SUBJECT = "%Subject";
        /// <summary>
        /// Author property name.
        /// </summary>
        public const string XDW_PROP_AUTHOR = "%Author";
        /// <summary>
        /// Keywords property name.
        /// </summary>
        public const string XDW_PROP_KEYWORDS = "%Keywords";
        /// <summary>
        /// Comments property name.
        /// </summary>
        public const string XDW_PROP_COMMENTS = "%Comments";

        /// <summary>
        /// The W names carry the same strings as the plain names above, so either set selects the
        /// same summary property.
        /// </summary>
        public const string XDW_PROPW_TITLE = "%Title";
        /// <summary>
        /// Subject property name, same string as XDW_PROP_SUBJECT.
        /// </summary>
        public const string XDW_PROPW_SUBJECT = "%Subject";
        public const string XDW_PROPW_AUTHOR = "%Author";
        public const string XDW_PROPW_KEYWORDS = "%Keywords";
        public const string XDW_PROPW_COMMENTS = "%Comments";

        // Define annotation color values.
        public const int XDW_COLOR_NONE = 0x00010101; //!< None color
        /// <summary>
        /// Colours are Windows COLORREF values laid out as 0x00BBGGRR, red in the low byte. For
        /// example RED is 255 (0x0000FF) and BLUE is 16711680 (0xFF0000).
        /// </summary>
        public const int XDW_COLOR_BLACK = 0; //!< black
        /// <summary>
        /// Maroon is 0x000080, red byte only at half strength.
        /// </summary>
        public const int XDW_COLOR_MAROON = 128; //!< maroon
        public const int XDW_COLOR_GREEN = 32768; //!< green
        public const int XDW_COLOR_OLIVE = 32896; //!< olive
        public const int XDW_COLOR_NAVY = 8388608; //!< navy
        public const int XDW_COLOR_PURPLE = 8388736; //!< purple
        public const int XDW_COLOR_TEAL = 8421376; //!< teal
        public const int XDW_COLOR_GRAY = 8421504; //!< gray
        public const int XDW_COLOR_SILVER = 12632256; //!< silver
        public const int XDW_COLOR_RED = 255; //!< red
        public const int XDW_COLOR_LIME = 65280; //!< lime
        public const int XDW_COLOR_YELLOW = 65535; //!< yellow
        /// <summary>
        /// Blue is 0xFF0000, which sits in the high byte in COLORREF order.
        /// </summary>
        public const int XDW_COLOR_BLUE = 16711680; //!< blue
        public const int XDW_COLOR_FUCHIA = 16711935; //!< fuchia
        public const int XDW_COLOR_AQUA = 16776960; //!< aqua
        /// <summary>
        /// White is 0xFFFFFF. XDW_COLOR_NONE (0x00010101) is kept separate from every colour listed
        /// here.
        /// </summary>
        public const int XDW_COLOR_WHITE = 16777215; //!< white
        /// <summary>
        /// Memo colours use the same 0x00BBGGRR layout. FUSEN_YELLOW 0x0064FFFF has red 0xFF, green
        /// 0xFF and blue 0x64.
        /// </summary>
        public const int XDW_COLOR_FUSEN_RED = 0x00FFC2FF; //!< red memo
        public const int XDW_COLOR_FUSEN_BLUE = 0x00FFBF9D; //!< blue memo
        public const int XDW_COLOR_FUSEN_YELLOW = 0x0064FFFF; //!< yellow memo
        public const int XDW_COLOR_FUSEN_LIME = 0x00C2FF9D; //!< lime memo
        public const int XDW_COLOR_FUSEN_PALE_RED = 0x00E1D7FF; //!< pale red memo
        public const int XDW_COLOR_FUSEN_PALE_BLUE = 0x00FAE1C8; //!< pale blue memo
        public const int XDW_COLOR_FUSEN_PALE_YELLOW = 0x00C3FAFF; //!< pale yellow memo
        public const int XDW_COLOR_FUSEN_PALE_LIME = 0x00D2FACD; //!< pale lime memo

        // Define XDW_GetAnnotationFont function return value.
        public const int XDW_FS_ITALIC_FLAG = 0x01;    // Italic.

        /// <summary>
        /// These are bit flags and can be combined. For example bold and italic together give 0x02
        /// | 0x01 = 3.
        /// </summary>
        public const int XDW_FS_BOLD_FLAG = 0x02;        // Bold.
        /// <summary>
        /// Underline flag.
        /// </summary>
        public const int XDW_FS_UNDERLINE_FLAG = 0x04;   // Underline.
        /// <summary>
        /// Strikeout flag.
        /// </summary>
        public const int XDW_FS_STRIKEOUT_FLAG = 0x08;   // Strikeout.

        // Define link annotation link types.
        public const int XDW_LT_LINK_TO_ME = 0;

        /// <summary>
        /// Link type values, used with the XDW_ATN_LinkType attribute.
        /// </summary>
        public const int XDW_LT_LINK_TO_XDW = 1;
        /// <summary>
        /// Link to a URL, which goes with XDW_ATN_Url.
        /// </summary>
        public const int XDW_LT_LINK_TO_URL = 2;
        /// <summary>
        /// Link to another file, which goes with XDW_ATN_OtherFilePath.
        /// </summary>
        public const int XDW_LT_LINK_TO_OTHERFILE = 3;

        /// <summary>
        /// Link to a mail address, which goes with XDW_ATN_MailAddress.
        /// </summary>
        public const int XDW_LT_LINK_TO_MAILADDR = 4;

        // Define page form source document file types.
        public const int XDW_PF_XDW = 0;

        /// <summary>
        /// Binder source file. Value 2 refers to a document inside a binder, which goes with
        /// XDW_ATN_XdwNameInXbd.
        /// </summary>
        public const int XDW_PF_XBD = 1;
        /// <summary>
        /// Document inside a binder.
        /// </summary>
        public const int XDW_PF_XDW_IN_XBD = 2;

        // Define values for a return value of dwErrorCode field of XDW_COMPLETE_INFO structure.

        // Failure in starting the application.
        public const int XDW_E_NOT_INSTALLED = unchecked((int)0x80040001);

        // Information is not found to obtain.
        public const int XDW_E_INFO_NOT_FOUND = unchecked((int)0x80040002);

        // The size of the buffer length is not enough to obtain the information as indicated by dwLength.
        public const int XDW_E_INSUFFICIENT_BUFFER = unchecked((int)0x8007007A);

        // File cannot be found.
        public const int XDW_E_FILE_NOT_FOUND = unchecked((int)0x80070002);

        // File already exists.
        public const int XDW_E_FILE_EXISTS = unchecked((int)0x80070050);

        // Permission has not have been given.
        public const int XDW_E_ACCESSDENIED = unchecked((int)0x80070005);

        // Invalid file types.
        public const int XDW_E_BAD_FORMAT = unchecked((int)0x8007000B);

        // Out of memory.
        public const int XDW_E_OUTOFMEMORY = unchecked((int)0x8007000E);

        // Cannot write data to the disk (disk is full etc.)
        public const int XDW_E_WRITE_FAULT = unchecked((int)0x8007001D);

        // A resource that cannot be shared is opened by other processes.
        public const int XDW_E_SHARING_VIOLATION = unchecked((int)0x80070020);

        // Disk is full.
        public const int XDW_E_DISK_FULL = unchecked((int)0x80070027);

        // Invalid parameter.
        public const int XDW_E_INVALIDARG = unchecked((int)0x80070057);

        // File name is wrong.
        public const int XDW_E_INVALID_NAME = unchecked((int)0x8007007B);

        // Access denied to the document.
        public const int XDW_E_INVALID_ACCESS = unchecked((int)0x80040003);

        // Operation that cannot be performed
        public const int XDW_E_INVALID_OPERATION = unchecked((int)0x80040004);

        // Format not recognized.
        public const int XDW_E_NEWFORMAT = unchecked((int)0x800E0004);

        // Network path cannot be found.
        public const int XDW_E_BAD_NETPATH = unchecked((int)0x800E0005);

        // Start is cancelled because another application makes progress.
        public const int XDW_E_APPLICATION_FAILED = unchecked((int)0x80001156);

        // Failed in the signature modules.
        public const int XDW_E_SIGNATURE_MODULE = unchecked((int)0x800E0010);

        // Failed in the protection modules.
        public const int XDW_E_PROTECT_MODULE = unchecked((int)0x800E0012);

        // Unexpected Failure.
        public const int XDW_E_UNEXPECTED = unchecked((int)0x8000FFFF);

        // User canceled.
        public const int XDW_E_CANCELED = unchecked((int)0x80040005);

        // Length of buffer for attribute name
        private const int XDW_MAX_ATTRIBUTE_NAME_SIZE = 512;

        /// <summary>
        /// Prevents a default instance of the <see cref="Xdwapi"/> class from being created.
        /// </summary>
        /// <remarks>
        /// All XDW_ functions are stub functions in the NET assembly.
        /// The functions will call the corresponding native functions
        /// to load the C++ library.
        /// </remarks>
        private Xdwapi()
        {
        }

        /// <summary>
        /// XDW_GetInformation
        /// </summary>
        /// <remarks>
        /// This is the NET implementation of XDW_GetInformationW.
        /// </remarks>
        /// <param name="index">The desired information.</param>
        /// <param name="output">The output.</param>
        /// <returns>
        /// Return XDW_E_* when failed.
        /// The length of the buffer is returned when the buffer is too small.
        /// </returns>
        public static int XDW_GetInformation(int index, ref string output)
        {
            // Starts as XDW_E_UNEXPECTED so that a path that never assigns a real result still
            // reports a failure rather than success.
            int retValue = XDW_E_UNEXPECTED;
            try
            {
                // First call passes a null buffer and zero length to ask only for the needed size.
                // A positive result is that size; zero or a negative XDW_E_* code skips the second
                // call and is returned as it stands.
                retValue =
                    XdwapiInternal.XDW_GetInformationW(index, null, 0, IntPtr.Zero);
                // Only a positive size leads to the read. A negative value is an XDW_E_* code,
                // since those constants are all above 0x7FFFFFFF and become negative through the
                // unchecked int casts.
                if (retValue > 0)
                {
                    // The builder's capacity equals the size the first call reported, and the same
                    // number goes to the second call as the buffer length. If the information
                    // grows between the two calls, the second call can fail or report a larger
                    // size.
                    StringBuilder buffer = new StringBuilder(retValue);
                    // Second call fills the buffer. Index must be one of the XDW_GI_* values,
                    // which run from 1 to 15.
                    retValue = XdwapiInternal.XDW_GetInformationW(
                        index, buffer, retValue, IntPtr.Zero);
                    // A positive result here counts as success. Any other value, including a zero
                    // return, passes through to the caller unchanged, and output is left as it
                    // was.
                    if (retValue > 0)
                    {
                        // Success is normalised to 0, so callers test for 0 and not for the
                        // character count the native call gave back.
                        retValue = 0;
                        // Output is assigned only on success, so on any failure the caller's
                        // string keeps its previous value, which may be null.
                        output = buffer.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the interop call, such as a missing native library, are turned
                // into a toolkit error code, so this method reports failure only through its
                // return value.
                retValue = ConvertExceptionToDocuWorksErrorCode(ex);
            }

            // Callers get 0 on success, or a negative XDW_E_* code or the converted exception code
            // on failure.
            return retValue;
        }

        /// <summary>
        /// Converts an exception from the interop layer into an XDW_E_* code.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>The matching XDW_E_* code.</returns>
        internal static int ConvertExceptionToDocuWorksErrorCode(Exception ex)
        {
            // A missing native library or entry point means the host is not installed.
            if (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is BadImageFormatException)
            {
                return XDW_E_NOT_INSTALLED;
            }
            if (ex is OutOfMemoryException || ex is InsufficientExecutionStackException)
            {
                return XDW_E_OUTOFMEMORY;
            }
            if (ex is FileNotFoundException)
            {
                return XDW_E_FILE_NOT_FOUND;
            }
            if (ex is UnauthorizedAccessException)
            {
                return XDW_E_ACCESSDENIED;
            }
            if (ex is ArgumentException || ex is InvalidCastException || ex is NullReferenceException || ex is MarshalDirectiveException)
            {
                return XDW_E_INVALIDARG;
            }
            if (ex is InvalidOperationException || ex is NotSupportedException)
            {
                return XDW_E_INVALID_OPERATION;
            }
            return XDW_E_UNEXPECTED;
        }
    }
}
