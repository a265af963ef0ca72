using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;

namespace DravoNor.FB.DocuWorks.Toolkit {
    /// <summary>
    /// Class of XDWライブラリ
    /// </summary>
    public partial class Xdwapi {

        /// <summary>
        /// Class of Jpeg or Tiff Option.
        /// </summary>
        public class XDW_IMAGE_OPTION {
            Int32 dpi;
            Int32 color;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_IMAGE_OPTION() {
                Dpi = 0;
                // Color defaults to 1 while Dpi defaults to 0; the extended option class uses the
                // same pair.
                Color = 1;
            }

            /// <summary>
            /// DPI
            /// </summary>
            public Int32 Dpi {
                get { return this.dpi; }
                set { this.dpi = value; }
            }

            /// <summary>
            /// Color type of output file.
            /// </summary>
            public Int32 Color /* XDW_COLOR_TYPE */ {
                get { return this.color; }
                set { this.color = value; }
            }
        }

        /// <summary>
        /// Class of Image Option (extend version)
        /// </summary>
        public class XDW_IMAGE_OPTION_EX {
            Int32 dpi;
            Int32 color;
            Int32 imageType;
            object detailOption;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_IMAGE_OPTION_EX() {
                Dpi = 0;
                Color = 1;
                ImageType = 0;
                // DetailOption is an untyped object. Its summary lists TIFF/JPEG options, and
                // nothing here checks its type against ImageType.
                DetailOption = null;
            }

            /// <summary>
            /// DPI
            /// </summary>
            public Int32 Dpi {
                get { return this.dpi; }
                set { this.dpi = value; }
            }

            /// <summary>
            /// Color type of output file.
            /// </summary>
            public Int32 Color /* XDW_COLOR_TYPE */ {
                get { return this.color; }
                set { this.color = value; }
            }

            /// <summary>
            /// Type of image.
            /// </summary>
            public Int32 ImageType /* XDW_IMAGE_TYPE */ {
                get { return this.imageType; }
                set { this.imageType = value; }
            }

            /// <summary>
            /// TIFF/JPEG options.
            /// </summary>
            public object DetailOption {
                get { return this.detailOption; }
                set { this.detailOption = value; }
            }
        }

        /// <summary>
        /// Class of Tiff Option.
        /// </summary>
        public class XDW_IMAGE_OPTION_TIFF {
            Int32 compress;
            Int32 endOfMultiPages;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_IMAGE_OPTION_TIFF() {
                // The TIFF compress default is 4, while the JPEG default below is 0.
                Compress = 4;
                EndOfMultiPages = 0;
            }

            /// <summary>
            /// Compress type of output file.
            /// </summary>
            public Int32 Compress /* XDW_IMG_COMPRESS_TYPE_X_TIFF */ {
                get { return this.compress; }
                set { this.compress = value; }
            }

            /// <summary>
            /// End of multiple pages option of output file.
            /// </summary>
            public Int32 EndOfMultiPages {
                get { return this.endOfMultiPages; }
                set { this.endOfMultiPages = value; }
            }
        }

        /// <summary>
        /// Class of Jpeg Option.
        /// </summary>
        public class XDW_IMAGE_OPTION_JPEG {
            Int32 compress;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_IMAGE_OPTION_JPEG() {
                Compress = 0;
            }

            /// <summary>
            /// Compress type of output file.
            /// </summary>
            public Int32 Compress /* XDW_IMG_COMPRESS_TYPE_X_JPEG */ {
                get { return this.compress; }
                set { this.compress = value; }
            }
        }

        /// <summary>
        /// Class of Pdf Option.
        /// </summary>
        public class XDW_IMAGE_OPTION_PDF {
            Int32 compress;
            Int32 convertMethod;
            Int32 endOfMultiPages;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_IMAGE_OPTION_PDF() {
                // The PDF defaults differ from the other image options: Compress is 8 and
                // ConvertMethod is 1.
                Compress = 8;
                ConvertMethod = 1;
                EndOfMultiPages = 0;
            }

            /// <summary>
            /// Compress type of output file.
            /// </summary>
            public Int32 Compress /* XDW_PDF_COMPRESS_TYPE */ {
                get { return this.compress; }
                set { this.compress = value; }
            }

            /// <summary>
            /// Convert method of output file.
            /// </summary>
            public Int32 ConvertMethod /* XDW_IMG_CONVERT_TYPE_PDF */ {
                get { return this.convertMethod; }
                set { this.convertMethod = value; }
            }

            /// <summary>
            /// End of multiple pages option of output file.
            /// </summary>
            public Int32 EndOfMultiPages {
                get { return this.endOfMultiPages; }
                set { this.endOfMultiPages = value; }
            }
        }

        /// <summary>
        /// Class of OCR Option.
        /// </summary>
        public class XDW_OCRIMAGE_OPTION {
            Int32 dpi;
            Int32 noiseReduction;
            Int32 priority;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_OCRIMAGE_OPTION() {
                Dpi = 0 ; 
                NoiseReduction = 0;
                Priority = 0;
            }

            /// <summary>
            /// DPI
            /// </summary>
            public Int32 Dpi {
                get { return this.dpi; }
                set { this.dpi = value; }
            }

            /// <summary>
            /// Noise Reduction
            /// </summary>
            public Int32 NoiseReduction /* XDW_NOISE_REDUCTION_TYPE */ {
                get { return this.noiseReduction; }
                set { this.noiseReduction = value; }
            }

            /// <summary>
            /// Recognition Priority
            /// </summary>
            public Int32 Priority /* XDW_ACCURACY_TYPE */ {
                get { return this.priority; }
                set { this.priority = value; }
            }
        }

        /// <summary>
        /// Class of Page information (extention version)
        /// </summary>
        public class XDW_PAGE_INFO_EX {
            Int32 width;
            Int32 height;
            Int32 pageType;
            Int32 horRes;
            Int32 verRes;
            Int32 compressType;
            Int32 annotations;
            Int32 degree;
            Int32 orgWidth;
            Int32 orgHeight;
            Int32 orgHorRes;
            Int32 orgVerRes;
            Int32 imageWidth;
            Int32 imageHeight;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_PAGE_INFO_EX() {
                Width = 0;
                Height = 0;
                PageType = 0;
                HorRes = 0;
                VerRes = 0;
                // CompressType defaults to 4 while every other field here defaults to 0.
                CompressType = 4;
                Annotations = 0;
                Degree = 0;
                OrgWidth = 0;
                OrgHeight = 0;
                OrgHorRes = 0;
                OrgVerRes = 0;
                ImageWidth = 0;
                ImageHeight = 0;
            }

            /// <summary>
            /// Page width (pixel)
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }

            /// <summary>
            /// Page height (pixel)
            /// </summary>
            public Int32 Height {
                get { return this.height; }
                set { this.height = value; }
            }

            /// <summary>
            /// Type of page
            /// </summary>
            public Int32 PageType /* XDW_PAGE_TYPE */ {
                get { return this.pageType; }
                set { this.pageType = value; }
            }

            /// <summary>
            /// Horizontal resolution(dpi)
            /// </summary>
            public Int32 HorRes {
                get { return this.horRes; }
                set { this.horRes = value; }
            }

            /// <summary>
            /// Vertical resolution(dpi)
            /// </summary>
            public Int32 VerRes {
                get { return this.verRes; }
                set { this.verRes = value; }
            }

            /// <summary>
            /// Compression method of image
            /// </summary>
            public Int32 CompressType /* XDW_IMG_COMPRESS_TYPE_ORG */ {
                get { return this.compressType; }
                set { this.compressType = value; }
            }

            /// <summary>
            /// Number of anotations(-1:not available)
            /// </summary>
            public Int32 Annotations {
                // The summary marks -1 as "not available", so 0 means zero annotations and is not
                // the same as unknown.
                get { return this.annotations; }
                set { this.annotations = value; }
            }

            /// <summary>
            /// Degree
            /// </summary>
            public Int32 Degree {
                get { return this.degree; }
                set { this.degree = value; }
            }

            /// <summary>
            /// Horizontal length of base image (pixel)
            /// </summary>
            public Int32 OrgWidth {
                get { return this.orgWidth; }
                set { this.orgWidth = value; }
            }

            /// <summary>
            /// Vert length of base image (pixel)
            /// </summary>
            public Int32 OrgHeight {
                get { return this.orgHeight; }
                set { this.orgHeight = value; }
            }

            /// <summary>
            /// Horizontal resolution(dpi) of base image
            /// </summary>
            public Int32 OrgHorRes {
                get { return this.orgHorRes; }
                set { this.orgHorRes = value; }
            }

            /// <summary>
            /// Vert resolution(dpi) of base image
            /// </summary>
            public Int32 OrgVerRes {
                get { return this.orgVerRes; }
                set { this.orgVerRes = value; }
            }

            /// <summary>
            /// Horizontal length of output image (pixel)
            /// </summary>
            public Int32 ImageWidth {
                get { return this.imageWidth; }
                set { this.imageWidth = value; }
            }

            /// <summary>
            /// Vert length of output image (pixel)
            /// </summary>
            public Int32 ImageHeight {
                get { return this.imageHeight; }
                set { this.imageHeight = value; }
            }
        }

        /// <summary>
        /// Class of Page color information (extention version)
        /// </summary>
        public class XDW_PAGE_COLOR_INFO {
            Int32 color;
            Int32 imageDepth;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_PAGE_COLOR_INFO() {
                Color = 0;
                ImageDepth = 0;
            }

            /// <summary>
            /// Color type of image
            /// </summary>
            public Int32 Color /* XDW_COLOR_TYPE */ {
                get { return this.color; }
                set { this.color = value; }
            }

            /// <summary>
            /// Image depth (Bits Per Pixel)
            /// </summary>
            public Int32 ImageDepth {
                get { return this.imageDepth; }
                set { this.imageDepth = value; }
            }
        }

        /// <summary>
        /// Class of XDW_ANNOTATION_HANDLE structure
        /// </summary>
        public class XDW_ANNOTATION_HANDLE {
            nint handle;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_ANNOTATION_HANDLE() {
                // A zero pointer is the default, meaning no handle has been assigned yet.
                Handle = System.IntPtr.Zero;
            }

            /// <summary>
            /// Handle of annotation
            /// </summary>
            public nint Handle /* XDW_ANNOTATION_HANDLE */ {
                get { return this.handle; }
                set { this.handle = value; }
            }
        }

        /// <summary>
        /// Class of XDW_ANNOTATION_INFO structure
        /// </summary>
        public class XDW_ANNOTATION_INFO {
            XDW_ANNOTATION_HANDLE handle;
            Int32 horPos;
            Int32 verPos;
            Int32 width;
            Int32 height;
            Int32 annotationType;
            Int32 childAnnotations;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_ANNOTATION_INFO() {
                // Handle starts as null rather than as a handle object wrapping a zero pointer, so
                // check for null before reading Handle.Handle.
                Handle = null;
                HorPos = 0;
                VerPos = 0;
                Width = 0;
                Height = 0;
                AnnotationType = 0;
                ChildAnnotations = 0;
            }

            /// <summary>
            /// Handle of annotation
            /// </summary>
            public XDW_ANNOTATION_HANDLE Handle /* XDW_ANNOTATION_HANDLE */ {
                get { return this.handle; }
                set { this.handle = value; }
            }

            /// <summary>
            /// Horizontal coordinate value of annotation's upper left
            /// </summary>
            public Int32 HorPos {
                get { return this.horPos; }
                set { this.horPos = value; }
            }

            /// <summary>
            /// Vertical coordinate value of annotation's upper left
            /// </summary>
            public Int32 VerPos {
                get { return this.verPos; }
                set { this.verPos = value; }
            }

            /// <summary>
            /// Horizontal value of annotation
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }

            /// <summary>
            /// Vertical value of annotation
            /// </summary>
            public Int32 Height {
                get { return this.height; }
                set { this.height = value; }
            }

            /// <summary>
            /// Type of annotation
            /// </summary>
            public Int32 AnnotationType /* XDW_ANN_TYPE */ {
                get { return this.annotationType; }
                set { this.annotationType = value; }
            }

            /// <summary>
            /// Number of child annotation
            /// </summary>
            public Int32 ChildAnnotations {
                get { return this.childAnnotations; }
                set { this.childAnnotations = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_FUSEN_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_FUSEN_INITIAL_DATA {
            Int32 width;
            Int32 height;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_FUSEN_INITIAL_DATA() {
                Width = 0;
                Height = 0;
            }

            /// <summary>
            /// Horizontal value of sticky note
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }

            /// <summary>
            /// Vertical value of sticky note
            /// </summary>
            public Int32 Height {
                get { return this.height; }
                set { this.height = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_STRAIGHTLINE_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_STRAIGHTLINE_INITIAL_DATA {
            Int32 horVec;
            Int32 verVec;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_STRAIGHTLINE_INITIAL_DATA() {
                HorVec = 0;
                VerVec = 0;
            }

            /// <summary>
            /// Horizontal vector value of straight line
            /// </summary>
            public Int32 HorVec {
                get { return this.horVec; }
                set { this.horVec = value; }
            }

            /// <summary>
            /// Vertical vector value of straight line
            /// </summary>
            public Int32 VerVec {
                get { return this.verVec; }
                set { this.verVec = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_RECT_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_RECT_INITIAL_DATA {
            Int32 width;
            Int32 height;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_RECT_INITIAL_DATA() {
                Width = 0;
                Height = 0;
            }

            /// <summary>
            /// Horizontal value of rectangle
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }

            /// <summary>
            /// Vertical value of rectangle
            /// </summary>
            public Int32 Height {
                get { return this.height; }
                set { this.height = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_ARC_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_ARC_INITIAL_DATA {
            Int32 width;
            Int32 height;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_ARC_INITIAL_DATA() {
                Width = 0;
                Height = 0;
            }

            /// <summary>
            /// Horizontal value of arc
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }

            /// <summary>
            /// Vertical value of arc
            /// </summary>
            public Int32 Height {
                get { return this.height; }
                set { this.height = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_BITMAP_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_BITMAP_INITIAL_DATA {
            /// <summary>
            /// The constructor leaves ImagePath null.
            /// </summary>
            string imagePath;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_BITMAP_INITIAL_DATA() {
            }

            /// <summary>
            /// A path of stamp image file
            /// </summary>
            public string ImagePath {
                get { return this.imagePath; }
                set { this.imagePath = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_MARKER_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_MARKER_INITIAL_DATA {

            XDW_POINT[] points;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_MARKER_INITIAL_DATA() {
                // Null means no points are stored; the getter returns null in that case rather
                // than an empty array.
                Points = null;
            }

            /// <summary>
            /// Point<br/>
            /// [For Get] : XDW_POINT[] containing the number of pksPointCount obtained by pksGetAnnotationInformationEx.<br/>
            /// [For Set] : XDW_POINT[] storing XDW_POINT structure that the number is SDKMarkerPointList[1] of argument ulSDKMarkerPointList.
            /// </summary>
            public XDW_POINT[] Points {
                get {
                    if (points != null) {
                        // The getter returns a shallow copy of the array, so resizing or replacing
                        // elements in the returned array leaves the stored points unchanged; a
                        // null field comes back as null rather than an empty array.
                        return (XDW_POINT[])points.Clone();
                    } else {
                        return null;
                    }
                }
                // The setter keeps the caller's array reference without copying, so later changes
                // the caller makes to that array show up in the next get.
                set { this.points = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_POLYGON_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_POLYGON_INITIAL_DATA {

            XDW_POINT[] points;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_POLYGON_INITIAL_DATA() {
                // Null means no points are stored.
                Points = null;
            }

            /// <summary>
            /// Point<br/>
            /// [For Get] : XDW_POINT[] containing the number of pksPointCount obtained by pksGetAnnotationInformationEx.<br/>
            /// [For Set] : XDW_POINT[] storing XDW_POINT structure that the number is pksPointCount of argument pksPoints.
            /// </summary>
            public XDW_POINT[] Points {
                get {
                    if (points != null) {
                        // As with the marker data, reads give a shallow copy of the point array,
                        // and null stays null.
                        return (XDW_POINT[])points.Clone();
                    } else {
                        return null;
                    }
                }
                // Stores the caller's array by reference; only the getter copies.
                set { this.points = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_CUSTOM_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_CUSTOM_INITIAL_DATA {
            Int32 width;
            Int32 height;
            string guid;
            Int32 customDataSize;
            byte[] customData;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_CUSTOM_INITIAL_DATA() {
                Width = 0;
                Height = 0;
                CustomDataSize = 0;
                // Writes the field directly; the effect is the same as going through the property,
                // which stores null.
                customData = null;
            }

            /// <summary>
            /// Horizontal value of original format
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }

            /// <summary>
            /// Vertical value of original format
            /// </summary>
            public Int32 Height {
                get { return this.height; }
                set { this.height = value; }
            }

            /// <summary>
            /// guid of original format
            /// </summary>
            public string Guid {
                get { return this.guid; }
                set { this.guid = value; }
            }

            /// <summary>
            /// Original format data
            /// </summary>
            public byte[] CustomData {
                get {
                    if (customData != null) {
                        // The getter returns a copy of the byte array, so callers cannot change
                        // the stored data through the returned array; null is returned as null.
                        return (byte[])customData.Clone();
                    } else {
                        return null;
                    }
                }
                // Assigning CustomData does not update CustomDataSize; the two are stored
                // independently and the caller keeps them consistent.
                set { this.customData = value; }
            }

            /// <summary>
            /// Data size of customData
            /// </summary>
            public Int32 CustomDataSize {
                // This size is never derived from CustomData in this class. For example, assigning
                // a 16-byte array leaves this at 0 until it is set to 16.
                get { return this.customDataSize; }
                set { this.customDataSize = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_STAMP_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_STAMP_INITIAL_DATA {
            Int32 width;
            
            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_STAMP_INITIAL_DATA() {
                Width = 0;
             }

            /// <summary>
            /// Width of stamp
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }
        }

        /// <summary>
        /// Class of XDW_AA_RECEIVEDSTAMP_INITIAL_DATA structure
        /// </summary>
        public class XDW_AA_RECEIVEDSTAMP_INITIAL_DATA {
            Int32 width;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_AA_RECEIVEDSTAMP_INITIAL_DATA() {
                Width = 0;
            }

            /// <summary>
            /// Width of received stamp
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }
        }

        /// <summary>
        /// Class of XDW_ORGDATA_INFO structure
        /// </summary>
        public class XDW_ORGDATA_INFO {
            Int32 dataSize;
            /// <summary>
            /// Date is not set in the constructor, so it stays DateTime.MinValue and Name stays
            /// null until assigned.
            /// </summary>
            DateTime date;
            string name;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_ORGDATA_INFO() {
                DataSize = 0;
            }

            /// <summary>
            /// Source file size
            /// </summary>
            public Int32 DataSize {
                get { return this.dataSize; }
                set { this.dataSize = value; }
            }

            /// <summary>
            /// Update date of source file
            /// </summary>
            public DateTime Date {
                get { return this.date; }
                set { this.date = value; }
            }

            /// <summary>
            /// Source file name
            /// </summary>
            public string Name {
                get { return this.name; }
                set { this.name = value; }
            }
        }
        
        /// <summary>
        /// Class of XDW_ORGDATA_INFOW structure
        /// </summary>
        public class XDW_ORGDATA_INFOW {
            Int32 dataSize;
            /// <summary>
            /// Same defaults as XDW_ORGDATA_INFO: Date is DateTime.MinValue and Name is null.
            /// </summary>
            DateTime date;
            string name;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_ORGDATA_INFOW() {
                DataSize = 0;
            }

            /// <summary>
            /// Source file size
            /// </summary>
            public Int32 DataSize {
                get { return this.dataSize; }
                set { this.dataSize = value; }
            }

            /// <summary>
            /// Update date of source file
            /// </summary>
            public DateTime Date {
                get { return this.date; }
                set { this.date = value; }
            }

            /// <summary>
            /// Source file name
            /// </summary>
            public string Name {
                get { return this.name; }
                set { this.name = value; }
            }
        }

        /// <summary>
        /// Class of XDW_CREATE_HANDLE structure
        /// </summary>
        public class XDW_CREATE_HANDLE {
            nint handle;
            
            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_CREATE_HANDLE() {
                // Starts as a zero pointer until a handle is assigned.
                Handle = System.IntPtr.Zero;
            }

            /// <summary>
            /// Handle of creating a document file
            /// </summary>
            public nint Handle /* XDW_CREATE_HANDLE */ {
                get { return this.handle; }
                set { this.handle = value; }
            }
        }

        /// <summary>
        /// Class of XDW_CREATE_STATUS structure
        /// </summary>
        public class XDW_CREATE_STATUS {
            Int32 phase;
            Int32 totalPage;
            Int32 page;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_CREATE_STATUS() {
                // Phase starts at 1, not 0, while the page counters start at 0.
                Phase = 1;
                TotalPage = 0;
                Page = 0;
            }

            /// <summary>
            /// Phase of process
            /// </summary>
            public Int32 Phase /* XDW_CREATE_PHASE */ {
                get { return this.phase; }
                set { this.phase = value; }
            }

            /// <summary>
            /// Total pages to create
            /// </summary>
            public Int32 TotalPage {
                get { return this.totalPage; }
                set { this.totalPage = value; }
            }

            /// <summary>
            /// Pages already created
            /// </summary>
            public Int32 Page {
                get { return this.page; }
                set { this.page = value; }
            }
        }

        /// <summary>
        /// Class of XDW_BINDER_INITIAL_DATA structure
        /// </summary>
        public class XDW_BINDER_INITIAL_DATA {
            Int32 binderColor;
            Int32 binderSize;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_BINDER_INITIAL_DATA() {
                // Differs from the 0 default in XDW_DOCUMENT_INFO.BinderColor.
                BinderColor = 2;
                BinderSize = 0;
            }

            /// <summary>
            /// Binder color
            /// </summary>
            public Int32 BinderColor /* XDW_BINDER_COLOR */ {
                get { return this.binderColor; }
                set { this.binderColor = value; }
            }

            /// <summary>
            /// Size of binder
            /// </summary>
            public Int32 BinderSize {
                get { return this.binderSize; }
                set { this.binderSize = value; }
            }
        }

        /// <summary>
        /// Class of XDW_BINDER_INITIAL_DATA_V10 structure
        /// </summary>
        public class XDW_BINDER_INITIAL_DATA_V10 : XDW_BINDER_INITIAL_DATA {
            Int32 binderCustomColor;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_BINDER_INITIAL_DATA_V10() {
                // The base constructor has already run and set BinderColor to 2 and BinderSize to
                // 0. This line sets BinderColor to the same value again.
                BinderColor = 2;
                // -1 is the default here, unlike the 0 default the CLR would give an unset field.
                BinderCustomColor = -1;
            }

            /// <summary>
            /// Custom binder color/group color ID
            /// </summary>
            public Int32 BinderCustomColor {
                get { return this.binderCustomColor; }
                set { this.binderCustomColor = value; }
            }
        }

        /// <summary>
        /// Class of XDW_DOCUMENT_INFO structure
        /// </summary>
        public class XDW_DOCUMENT_INFO {
            Int32 pages;
            Int32 version;
            Int32 originalData;
            Int32 docType;
            Int32 permission;
            Int32 showAnnotations;
            Int32 documents;
            Int32 binderColor;
            Int32 binderSize;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_DOCUMENT_INFO() {
                Pages = 0;
                Version = 7;
                OriginalData = 0;
                DocType = 0;
                // This default matches XDW_PROTECTION_INFO.Permission. Keep the two in step if
                // either one changes.
                Permission = 30;
                ShowAnnotations = 1;
                Documents = 0;
                // The base document info defaults BinderColor to 0, while XDW_BINDER_INITIAL_DATA
                // defaults it to 2.
                BinderColor = 0;
                BinderSize = 0;
            }

            /// <summary>
            /// Number of pages
            /// </summary>
            public Int32 Pages {
                get { return this.pages; }
                set { this.pages = value; }
            }

            /// <summary>
            /// Version of document
            /// </summary>
            public Int32 Version /* XDW_FORMAT_VERSION */ {
                get { return this.version; }
                set { this.version = value; }
            }

            /// <summary>
            /// Type of original data
            /// </summary>
            public Int32 OriginalData /* XDW_ORGDATA_TYPE */ {
                get { return this.originalData; }
                set { this.originalData = value; }
            }

            /// <summary>
            /// Type of XDW document
            /// </summary>
            public Int32 DocType /* XDW_DOCUMENT_TYPE */ {
                get { return this.docType; }
                set { this.docType = value; }
            }

            /// <summary>
            /// Permission of document
            /// </summary>
            public Int32 Permission /* XDW_OPERATION_PERMISSION */ {
                get { return this.permission; }
                set { this.permission = value; }
            }

            /// <summary>
            /// Display preference of annotations
            /// </summary>
            public Int32 ShowAnnotations /* XDW_SHOWANNOTATIONS_TYPE */ {
                get { return this.showAnnotations; }
                set { this.showAnnotations = value; }
            }

            /// <summary>
            /// Number of constituent documents
            /// </summary>
            public Int32 Documents {
                get { return this.documents; }
                set { this.documents = value; }
            }

            /// <summary>
            /// Color of sub-container binder
            /// </summary>
            public Int32 BinderColor /* XDW_BINDER_COLOR */ {
                get { return this.binderColor; }
                set { this.binderColor = value; }
            }

            /// <summary>
            /// Size of sub-container binder
            /// </summary>
            public Int32 BinderSize {
                get { return this.binderSize; }
                set { this.binderSize = value; }
            }
        }

        /// <summary>
        /// Class of XDW_DOCUMENT_INFO_V10 structure
        /// </summary>
        public class XDW_DOCUMENT_INFO_V10 : XDW_DOCUMENT_INFO {
            Int32 binderColorCustom;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_DOCUMENT_INFO_V10() {
                // The base constructor runs first, so all XDW_DOCUMENT_INFO defaults, such as
                // Version 7 and Permission 30, also apply to this subclass.
                BinderColorCustom = -1;
            }

            /// <summary>
            /// Custom color/Color ID of sub-container binder
            /// </summary>
            public Int32 BinderColorCustom {
                get { return this.binderColorCustom; }
                set { this.binderColorCustom = value; }
            }
        }

        /// <summary>
        /// Class of XDW_SIGNATURE_INFO_V5 structure
        /// </summary>
        public class XDW_SIGNATURE_INFO_V5{

            /// <summary>
            /// The constructor sets nothing, so the integers start at 0 and SignedTime starts at
            /// DateTime.MinValue.
            /// </summary>
            Int32 signatureType;
            Int32 page;
            Int32 horPos;
            Int32 verPos;
            Int32 width;
            Int32 height;
            DateTime signedTime;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_SIGNATURE_INFO_V5(){

            }

            /// <summary>
            /// Type of signature
            /// </summary>
            public Int32 SignatureType {
                get { return this.signatureType; }
                set { this.signatureType = value; }
            }

            /// <summary>
            /// Page number of signature
            /// </summary>
            public Int32 Page {
                get { return this.page; }
                set { this.page = value; }
            }

            /// <summary>
            /// Horizontal position of signature<br/>
            /// If the page size is 100, and it is [50], it becomes center
            /// </summary>
            public Int32 HorPos {
                // For example, with a page size of 100, a value of 50 places the signature at the
                // centre; 25 would place it a quarter of the way across.
                get { return this.horPos; }
                set { this.horPos = value; }
            }

            /// <summary>
            /// Vertical position of signature<br/>
            /// If the page size is 100, and it is [50], it becomes center
            /// </summary>
            public Int32 VerPos {
                get { return this.verPos; }
                set { this.verPos = value; }
            }

            /// <summary>
            /// Width of signature
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }

            /// <summary>
            /// Height of signature
            /// </summary>
            public Int32 Height {
                get { return this.height; }
                set { this.height = value; }
            }

            /// <summary>
            /// Signature time of signature
            /// </summary>
            public DateTime SignedTime {
                get { return this.signedTime; }
                set { this.signedTime = value; }
            }
        }

        /// <summary>
        /// Class of XDW_SIGNATURE_STAMP_INFO_V5 structure
        /// </summary>
        public class XDW_SIGNATURE_STAMP_INFO_V5{

            /// <summary>
            /// The constructor sets nothing, so strings start as null, ValidDate as
            /// DateTime.MinValue, and the statuses as 0.
            /// </summary>
            string stampName;
            string ownerName;
            DateTime validDate;
            string remarks;
            Int32 docVerificationStatus;
            Int32 stampVerificationStatus;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_SIGNATURE_STAMP_INFO_V5() {

            }

            /// <summary>
            /// StampName
            /// </summary>
            public string StampName {
                get { return this.stampName; }
                set { this.stampName = value; }
            }

            /// <summary>
            /// OwnerName
            /// </summary>
            public string OwnerName {
                get { return this.ownerName; }
                set { this.ownerName = value; }
            }

            /// <summary>
            /// ValidDate
            /// </summary>
            public DateTime ValidDate {
                get { return this.validDate; }
                set { this.validDate = value; }
            }

            /// <summary>
            /// Remaks
            /// </summary>
            public string Remarks {
                get { return this.remarks; }
                set { this.remarks = value; }
            }

            /// <summary>
            /// DocVerificationStatus
            /// </summary>
            public Int32 DocVerificationStatus /* XDW_SIGN_DATA_VERIFY_STATUS */ {
                get { return this.docVerificationStatus; }
                set { this.docVerificationStatus = value; }
            }

            /// <summary>
            /// StampVerificationStatus
            /// </summary>
            public Int32 StampVerificationStatus /* XDW_CERT_VERIFY_STATUS */ {
                get { return this.stampVerificationStatus; }
                set { this.stampVerificationStatus = value; }
            }
        }

        /// <summary>
        /// Class of XDW_SIGNATURE_PKI_INFO_V5 structure
        /// </summary>
        public class XDW_SIGNATURE_PKI_INFO_V5{
            /// <summary>
            /// The constructor sets nothing, so all strings and SignerCert start as null and the
            /// integer fields start at 0. NotBefore, NotAfter and SigningTime are stored as strings
            /// rather than DateTime.
            /// </summary>
            string module;
            string subjectDN;
            string subject;
            string issuerDN;
            string issuer;
            string notBefore;
            string notAfter;
            string serial;
            X509Certificate2 signerCert;
            string remarks;
            string signingTime;
            Int32 docVerificationStatus;
            Int32 certVerificationType;
            Int32 certVerificationStatus;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_SIGNATURE_PKI_INFO_V5() {

            }

            /// <summary>
            /// Module
            /// </summary>
            public string Module {
                get { return this.module; }
                set { this.module = value; }
            }

            /// <summary>
            /// SubjectDN
            /// </summary>
            public string SubjectDN {
                get { return this.subjectDN; }
                set { this.subjectDN = value; }
            }

            /// <summary>
            /// Subject
            /// </summary>
            public string Subject {
                get { return this.subject; }
                set { this.subject = value; }
            }

            /// <summary>
            /// IssuerDN
            /// </summary>
            public string IssuerDN {
                get { return this.issuerDN; }
                set { this.issuerDN = value; }
            }

            /// <summary>
            /// Issuer
            /// </summary>
            public string Issuer {
                get { return this.issuer; }
                set { this.issuer = value; }
            }

            /// <summary>
            /// NotBefore
            /// </summary>
            public string NotBefore {
                get { return this.notBefore; }
                set { this.notBefore = value; }
            }

            /// <summary>
            /// NotAfter
            /// </summary>
            public string NotAfter {
                get { return this.notAfter; }
                set { this.notAfter = value; }
            }

            /// <summary>
            /// Serial
            /// </summary>
            public string Serial {
                get { return this.serial; }
                set { this.serial = value; }
            }

            /// <summary>
            /// SignerCert
            /// </summary>
            public X509Certificate2 SignerCert {
                // Holds the certificate reference as given, without copying it.
                get { return this.signerCert; }
                set { this.signerCert = value; }
            }

            /// <summary>
            /// Remaks
            /// </summary>
            public string Remarks {
                get { return this.remarks; }
                set { this.remarks = value; }
            }

            /// <summary>
            /// SigningTime
            /// </summary>
            public string SigningTime {
                get { return this.signingTime; }
                set { this.signingTime = value; }
            }

            /// <summary>
            /// DocVerificationStatus
            /// </summary>
            public Int32 DocVerificationStatus {
                get { return this.docVerificationStatus; }
                set { this.docVerificationStatus = value; }
            }

            /// <summary>
            /// CertVerificationType
            /// </summary>
            public Int32 CertVerificationType /* XDW_CERT_VERIFY_TYPE */ {
                get { return this.certVerificationType; }
                set { this.certVerificationType = value; }
            }

            /// <summary>
            /// CertVerificationStatus
            /// </summary>
            public Int32 CertVerificationStatus /* XDW_CERT_VERIFY_STATUS */ {
                get { return this.certVerificationStatus; }
                set { this.certVerificationStatus = value; }
            }
        }

        /// <summary>
        /// Class of XDW_SIGNATURE_OPTION_V5 structure
        /// </summary>
        public class XDW_SIGNATURE_OPTION_V5 {
            /// <summary>
            /// The constructor sets nothing, so Page, positions and type all start at 0.
            /// </summary>
            Int32 page;
            Int32 horPos;
            Int32 verPos;
            Int32 signatureType;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_SIGNATURE_OPTION_V5() {

            }

            /// <summary>
            /// Page number that signature is put on
            /// </summary>
            public Int32 Page {
                get { return this.page; }
                set { this.page = value; }
            }

            /// <summary>
            /// Horizontal position of signature<br/>
            /// If the page size is 100, and it is [50], it becomes center
            /// </summary>
            public Int32 HorPos {
                // Uses the same scale as XDW_SIGNATURE_INFO_V5.HorPos: with a page size of 100, a
                // value of 50 is the centre.
                get { return this.horPos; }
                set { this.horPos = value; }
            }

            /// <summary>
            /// Vertical position of signature<br/>
            /// If the page size is 100, and it is [50], it becomes center
            /// </summary>
            public Int32 VerPos {
                get { return this.verPos; }
                set { this.verPos = value; }
            }

            /// <summary>
            /// Signature type
            /// </summary>
            public Int32 SignatureType /* XDW_SIGN_TYPE */ {
                get { return this.signatureType; }
                set { this.signatureType = value; }
            }
        }

        /// <summary>
        /// Class of XDW_SIGNATURE_MODULE_OPTION_PKI structure
        /// </summary>
        public class XDW_SIGNATURE_MODULE_OPTION_PKI {
            /// <summary>
            /// Starts as null; the constructor does not assign a certificate.
            /// </summary>
            X509Certificate2 signerCert;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_SIGNATURE_MODULE_OPTION_PKI() {

            }

            /// <summary>
            /// signer certificate(must have private key)
            /// </summary>
            public X509Certificate2 SignerCert {
                // Stored by reference. The summary requires the certificate to carry a private
                // key, but this class does not check that.
                get { return this.signerCert; }
                set { this.signerCert = value; }
            }
        }

        /// <summary>
        /// Class of XDW_SIGNATURE_MODULE_STATUS structure
        /// </summary>
        public class XDW_SIGNATURE_MODULE_STATUS {
            /// <summary>
            /// Both fields start at 0 because the constructor assigns nothing.
            /// </summary>
            Int32 signatureType;
            Int32 errorStatus;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_SIGNATURE_MODULE_STATUS() {

            }

            /// <summary>
            /// Type of electronic signatures
            /// </summary>
            public Int32 SignatureType /* XDW_SIGN_TYPE */ {
                get { return this.signatureType; }
                set { this.signatureType = value; }
            }

            /// <summary>
            /// Error status of electronic signatures
            /// </summary>
            public Int32 ErrorStatus /* XDW_SIGN_ERROR_STATUS */ {
                get { return this.errorStatus; }
                set { this.errorStatus = value; }
            }
        }

        /// <summary>
        /// Class of XDW_PROTECTION_INFO structure
        /// </summary>
        public class XDW_PROTECTION_INFO {
            Int32 protectType;
            Int32 permission;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_PROTECTION_INFO() {
                ProtectType = 0;
                // Same default permission value as XDW_DOCUMENT_INFO.
                Permission = 30;
            }
            
            /// <summary>
            /// Protection type
            /// </summary>
            public Int32 ProtectType /* XDW_PROTECT_TYPE */ {
                get { return this.protectType; }
                set { this.protectType = value; }
            }

            /// <summary>
            /// Operation permission
            /// </summary>
            public Int32 Permission /* XDW_OPERATION_PERMISSION */ {
                get { return this.permission; }
                set { this.permission = value; }
            }
        }

        /// <summary>
        /// Class of XDW_PROTECT_OPTION structure
        /// </summary>
        public class XDW_PROTECT_OPTION {
            /// <summary>
            /// Starts at 0; the empty constructor relies on the CLR default.
            /// </summary>
            Int32 authMode;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_PROTECT_OPTION() {
            }

            /// <summary>
            /// Mode to apply a security protection
            /// </summary>
            public Int32 AuthMode /* XDW_AUTH_MODE_TYPE */ {
                get { return this.authMode; }
                set { this.authMode = value; }
            }
        }

        /// <summary>
        /// Class of XDW_RELEASE_PROTECTION_OPTION structure
        /// </summary>
        public class XDW_RELEASE_PROTECTION_OPTION {
            /// <summary>
            /// Starts at 0; the empty constructor relies on the CLR default.
            /// </summary>
            Int32 authMode;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_RELEASE_PROTECTION_OPTION() {
            }

            /// <summary>
            /// Release unlocking mode
            /// </summary>
            public Int32 AuthMode /* XDW_AUTH_MODE_TYPE */ {
                get { return this.authMode; }
                set { this.authMode = value; }
            }
        }

        /// <summary>
        /// Class of XDW_SECURITY_OPTION_PSWD structure
        /// </summary>
        public class XDW_SECURITY_OPTION_PSWD {
            /// <summary>
            /// Permission starts at 0, not the 30 used by XDW_PROTECTION_INFO, and the password
            /// strings start as null.
            /// </summary>
            Int32 permission;
            string openPswd;
            string fullAccessPswd;
            string comment;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_SECURITY_OPTION_PSWD() {
            }

            /// <summary>
            /// Operation permission
            /// </summary>
            public Int32 Permission /* XDW_OPERATION_PERMISSION */ {
                get { return this.permission; }
                set { this.permission = value; }
            }

            /// <summary>
            /// The password
            /// </summary>
            public string OpenPswd {
                // Holds the password as a plain managed string.
                get { return this.openPswd; }
                set { this.openPswd = value; }
            }

            /// <summary>
            /// The full access password
            /// </summary>
            public string FullAccessPswd {
                get { return this.fullAccessPswd; }
                set { this.fullAccessPswd = value; }
            }

            /// <summary>
            /// Comment of password
            /// </summary>
            public string Comment {
                get { return this.comment; }
                set { this.comment = value; }
            }
        }

        /// <summary>
        /// Class of XDW_SECURITY_OPTION_PKI structure
        /// </summary>
        public class XDW_SECURITY_OPTION_PKI {
            /// <summary>
            /// None of these fields is set by the constructor, so Certs is null and all counts and
            /// statuses are 0.
            /// </summary>
            Int32 permission;
            X509Certificate2[] certs;
            Int32 fullAccessCertsNum;
            Int32 errorStatus;
            Int32 firstErrorCert;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_SECURITY_OPTION_PKI() {
            }

            /// <summary>
            /// Operation permission
            /// </summary>
            public Int32 Permission /* XDW_OPERATION_PERMISSION */ {
                get { return this.permission; }
                set { this.permission = value; }
            }

            /// <summary>
            /// [Get] Certificates authenticated.<br/>
            /// Array of all certificates (CertCount), certificates with full access at the front (CertCount of Specification)<br/>
            /// [Set] Certificates to protect the document.<br/>
            /// Array of all certificates (CertCount), certificates with full access at the front (CertCount of Specification)
            /// </summary>
            public X509Certificate2[] Certs {
                get {
                    if (certs != null) {
                        // The getter returns a shallow copy of the array. The certificate objects
                        // themselves are shared, and only the array order and slots are protected
                        // from callers.
                        return (X509Certificate2[])certs.Clone();
                    } else {
                        return null;
                    }
                }
                // Stores the caller's array by reference. Keep full-access certificates at the
                // front, because FullAccessCertsNum counts from index 0.
                set { this.certs = value; }
            }

            /// <summary>
            /// [Get] Out. Number of certificates with full access, which is in the front of arrays Certs.<br />
            /// [Set] Number of certificates with full access, which is in the front of arrays Certs.
            /// </summary>
            public Int32 FullAccessCertsNum {
                // This counts entries from the start of Certs. For example, a value of 2 with five
                // certificates means Certs[0] and Certs[1] get full access and the other three do
                // not.
                get { return this.fullAccessCertsNum; }
                set { this.fullAccessCertsNum = value; }
            }

            /// <summary>
            /// [Get] Out. Even though the products with the corresponding protection, access error has occurred.<br />
            /// If multiple error has occurred, it becomes WRONG_USER_CERTIFICATE. [Set] In
            /// </summary>
            public Int32 ErrorStatus /* XDW_SECURITY_ERROR_STATUS */ {
                get { return this.errorStatus; }
                set { this.errorStatus = value; }
            }

            /// <summary>
            /// [Get] Out. Which is the certificate from the top of Certs(array of certificates) having error.<br />
            /// If there is nothing with error, it is -1.<br />
            /// Even in the case of XDW_SECURITY_USER_ERROR except XDW_SECURITY_PUBLIC_ERROR error, the highest in a list of certificates having an error.<br />
            /// The number is set in the case of a certificate. [Please set to zero by hand]
            /// </summary>
            public Int32 FirstErrorCert {
                get { return this.firstErrorCert; }
                // The constructor does not set this, so it starts at 0 (the first certificate)
                // rather than -1. Set it explicitly before use, as the summary asks.
                set { this.firstErrorCert = value; }
            }
        }

        /// <summary>
        /// Class of XDW_FOUND_HANDLE structure
        /// </summary>
        public class XDW_FOUND_HANDLE {
            nint handle;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_FOUND_HANDLE() {
                // Starts as a zero pointer until a handle is assigned.
                Handle = System.IntPtr.Zero;
            }

            /// <summary>
            /// Handle of strings was founded.
            /// </summary>
            public nint Handle /* XDW_FOUND_HANDLE */ {
                get { return this.handle; }
                set { this.handle = value; }
            }
        }

        /// <summary>
        /// Class of XDW_FIND_TEXT_OPTION structure
        /// </summary>
        public class XDW_FIND_TEXT_OPTION {
            Int32 ignoreMode;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_FIND_TEXT_OPTION() {
                // IgnoreMode starts at 0.
                IgnoreMode = 0;
            }

            /// <summary>
            /// Mode to ignore uppercase/lowercase when finding strings from DocuLY word annotations
            /// </summary>
            public Int32 IgnoreMode /* XDW_FIND_IGNORE_MODE */ {
                get { return this.ignoreMode; }
                set { this.ignoreMode = value; }
            }
        }

        /// <summary>
        /// Class of XDW_DOCUMENT_HANDLE structure
        /// </summary>
        public class XDW_DOCUMENT_HANDLE {
            nint handle;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_DOCUMENT_HANDLE() {
                // Starts as a zero pointer until a handle is assigned.
                Handle = System.IntPtr.Zero;
            }

            /// <summary>
            /// Handle of document
            /// </summary>
            public nint Handle /* XDW_DOCUMENT_HANDLE */ {
                get { return this.handle; }
                set { this.handle = value; }
            }
        }

        /// <summary>
        /// Class of XDW_OPEN_MODE_EX structure
        /// </summary>
        public class XDW_OPEN_MODE_EX {
            Int32 option;
            Int32 authMode;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_OPEN_MODE_EX() {
                // Option and AuthMode both start at 0.
                Option = 0;
                AuthMode = 0;
            }
            
            /// <summary>
            /// Additional information at time of opening
            /// </summary>
            public Int32 Option /* XDW_OPEN_OPTION */ {
                get { return this.option; }
                set { this.option = value; }
            }
            
            /// <summary>
            /// Mode to release the security protection to DocuWorks documents
            /// </summary>
            public Int32 AuthMode /* XDW_AUTH_MODE_TYPE */ {
                get { return this.authMode; }
                set { this.authMode = value; }
            }

        }

        /// <summary>
        /// Class of XDW_LINKROOTFOLDER_INFO structure
        /// </summary>
        public class XDW_LINKROOTFOLDER_INFO {
            /// <summary>
            /// The constructor leaves both strings null.
            /// </summary>
            string path;
            string linkRootFolderName;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_LINKROOTFOLDER_INFO() {
            }

            /// <summary>
            /// Path (drive name)
            /// </summary>
            public string Path {
                get { return this.path; }
                set { this.path = value; }
            }

            /// <summary>
            /// Link root folder name
            /// </summary>
            public string LinkRootFolderName {
                get { return this.linkRootFolderName; }
                set { this.linkRootFolderName = value; }
            }
        } 

        /// <summary>
        /// Class of XDW_CREATE_OPTION_EX2 structure
        /// </summary>
        public class XDW_CREATE_OPTION_EX2 {
            Int32 fitImage;
            Int32 compress;
            Int32 zoom;
            Int32 width;
            Int32 height;
            Int32 horPos;
            Int32 verPos;
            Int32 zoomDetail;
            Int32 maxPapaerSize;

            /// <summary>
            /// Constructor
            /// </summary>
            public XDW_CREATE_OPTION_EX2() {
                FitImage = 0;
                Compress = 0;
                Zoom = 0;
                Width = 0;
                Height = 0;
                HorPos = 0;
                VerPos = 0;
                ZoomDetail = 0;
                MaxPapaerSize = 0;
            }

            /// <summary>
            /// Fit the image to the paper (XDW_CREATE_FIT*)
            /// </summary>
            public Int32 FitImage {
                get { return this.fitImage; }
                set { this.fitImage = value; }
            }

            /// <summary>
            /// Compress type of the document (XDW_COMPRESS_*)
            /// </summary>
            public Int32 Compress {
                get { return this.compress; }
                set { this.compress = value; }
            }

            /// <summary>
            /// Zoom rate (%)
            /// </summary>
            public Int32 Zoom {
                get { return this.zoom; }
                set { this.zoom = value; }
            }

            /// <summary>
            /// Width of the paper (1/100 mm)
            /// </summary>
            public Int32 Width {
                get { return this.width; }
                set { this.width = value; }
            }

            /// <summary>
            /// Height of the paper (1/100 mm)
            /// </summary>
            public Int32 Height {
                get { return this.height; }
                set { this.height = value; }
            }

            /// <summary>
            /// Horizontal position of the image (XDW_CREATE_HCENTER etc.)
            /// </summary>
            public Int32 HorPos {
                get { return this.horPos; }
                set { this.horPos = value; }
            }

            /// <summary>
            /// Vertical position of the image (XDW_CREATE_VCENTER etc.)
            /// </summary>
            public Int32 VerPos {
                get { return this.verPos; }
                set { this.verPos = value; }
            }

            /// <summary>
            /// Zoom rate in detail (1/1000 %)
            /// </summary>
            public Int32 ZoomDetail {
                get { return this.zoomDetail; }
                set { this.zoomDetail = value; }
            }

            /// <summary>
            /// Largest paper size (XDW_CREATE_*_SIZE)
            /// </summary>
            public Int32 MaxPapaerSize {
                get { return this.maxPapaerSize; }
                set { this.maxPapaerSize = value; }
            }
        }

        /// <summary>
        /// Structure of a point (XDW_POINT)
        /// </summary>
        public struct XDW_POINT {
            /// <summary>
            /// Horizontal coordinate
            /// </summary>
            public Int32 X;
            /// <summary>
            /// Vertical coordinate
            /// </summary>
            public Int32 Y;
        }
    }
    
}
