/*
 * Exposes the native DocuWorks calls to managed code as static wrappers over the internal binding
 * class XdwapiInternal. Each public method turns managed handle objects into IntPtr values and
 * copies managed option objects into native structures made by the create_ factory methods. It
 * then calls the native entry point and copies any output structure back onto the caller's object.
 * Results are integer codes, with 0 meaning success for most methods, and exceptions raised inside
 * the try blocks are turned into codes by ConvertExceptionToDocuWorksErrorCode. Handles come from
 * the open and begin-creation methods and are passed back to the save, close, end, cancel and
 * query methods.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DravoNor.FB.DocuWorks.Toolkit
{
    /// <summary>
    /// DocuWorks Toolkitのメソッドを提供するクラスです。
    /// </summary>
    public partial class Xdwapi
    {
        //******************************************************
        // DocuWorksドキュメントファイルの操作
        //******************************************************
        /// <summary>
        /// 指定したドキュメントを開き、DocuWorksドキュメントのハンドルを得る。
        /// </summary>
        /// <param name="filePath">対象となるドキュメントファイル</param>
        /// <param name="documentHandle">得られたハンドル</param>
        /// <param name="mode">オープンオプション</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_OpenDocumentHandle(
            [MarshalAs(UnmanagedType.LPWStr)] System.String filePath,
            ref XDW_DOCUMENT_HANDLE documentHandle,
            XDW_OPEN_MODE_EX mode)
        {
            // Starts as XDW_E_UNEXPECTED and is overwritten on every path through the try block:
            // by the native result, by XDW_E_INVALIDARG, or by the code converted from a caught
            // exception. Every method below opens with this same pattern.
            int result = XDW_E_UNEXPECTED;
            try
            {
                // documentHandle is an existing object whose Handle property receives the new
                // native handle; the method never replaces the reference itself. A null argument
                // would leave nowhere to store the result, so it is rejected before any native
                // call.
                if (documentHandle == null)
                {
                    return XDW_E_INVALIDARG;
                }
                IntPtr wHandle = IntPtr.Zero;
                // A null mode passes IntPtr.Zero in place of the option structure. Otherwise
                // Option and AuthMode are copied into a structure obtained from
                // create_XDW_OPEN_MODE_EX, not a default-constructed one, and that structure is
                // passed by reference.
                if (mode == null)
                {
                    result = XdwapiInternal.XDW_OpenDocumentHandleW(
                                     filePath,
                                     ref wHandle,
                                     IntPtr.Zero);
                }
                else
                {
                    var in_mode = XdwapiInternal.create_XDW_OPEN_MODE_EX();
                    in_mode.nOption = mode.Option;
                    in_mode.nAuthMode = mode.AuthMode;

                    result = XdwapiInternal.XDW_OpenDocumentHandleW(
                                     filePath,
                                     ref wHandle,
                                     ref in_mode);
                }
                // Handle is overwritten whatever result the native call returned. After a failure
                // it holds whatever the native side left in wHandle, which started as IntPtr.Zero,
                // so callers check the return value before using the handle.
                documentHandle.Handle = wHandle;
            }
            catch (Exception e)
            {
                // An exception thrown by the marshalling or the native binding does not escape the
                // try block. The caught exception is passed to
                // ConvertExceptionToDocuWorksErrorCode, and its return value becomes the method's
                // result.
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 指定したドキュメントを開き、DocuWorksドキュメントのハンドルを得る。
        /// </summary>
        /// <param name="filePath">対象となるドキュメントファイル</param>
        /// <param name="documentHandle">得られたハンドル</param>
        /// <param name="mode">オープンオプション</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_OpenDocumentHandleEx(
            [MarshalAs(UnmanagedType.LPWStr)] System.String filePath,
            ref XDW_DOCUMENT_HANDLE documentHandle,
            XDW_OPEN_MODE_EX mode)
        {
            // Same steps as XDW_OpenDocumentHandle: the null-handle rejection, the mode copy and
            // the handle store. The only difference is the native entry point,
            // XDW_OpenDocumentHandleExW.
            int result = XDW_E_UNEXPECTED;
            try
            {
                if (documentHandle == null)
                {
                    return XDW_E_INVALIDARG;
                }
                IntPtr wHandle = IntPtr.Zero;
                if (mode == null)
                {
                    result = XdwapiInternal.XDW_OpenDocumentHandleExW(
                                     filePath,
                                     ref wHandle,
                                     IntPtr.Zero);
                }
                else
                {
                    var in_mode = XdwapiInternal.create_XDW_OPEN_MODE_EX();
                    in_mode.nOption = mode.Option;
                    in_mode.nAuthMode = mode.AuthMode;

                    result = XdwapiInternal.XDW_OpenDocumentHandleExW(
                                     filePath,
                                     ref wHandle,
                                     ref in_mode);
                }
                // As in XDW_OpenDocumentHandle, the handle is stored before anyone checks that the
                // result is 0.
                documentHandle.Handle = wHandle;
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        ///XDW_OpenDocumentHandle関数で得られたハンドルを終了し、
        ///ファイルを閉じる関数です。
        /// </summary>
        /// <param name="documentHandle">閉じるドキュメントのハンドル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_CloseDocumentHandle(
                          XDW_DOCUMENT_HANDLE documentHandle)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // A null wrapper is not rejected here; IntPtr.Zero goes to the native call, which
                // then decides the result code. Every method below that takes a document or
                // creation handle unwraps it the same way.
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // The wrapper's Handle is not cleared after closing, so the object keeps the old
                // native value.
                result = XdwapiInternal.XDW_CloseDocumentHandle(wHandle, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 指定したドキュメントを保存します。
        /// </summary>
        /// <param name="documentHandle">保存するドキュメントのハンドル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_SaveDocument(XDW_DOCUMENT_HANDLE documentHandle)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Works on a handle obtained from XDW_OpenDocumentHandle or
                // XDW_OpenDocumentHandleEx and passes IntPtr.Zero as the trailing argument.
                // Nothing is copied back.
                result = XdwapiInternal.XDW_SaveDocument(wHandle, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// XDWAPI.dll の機能を終了する。
        /// </summary>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_Finalize()
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // Takes no managed arguments; the only native argument is IntPtr.Zero. Nothing
                // here checks whether document or creation handles are still open before the call.
                result = XdwapiInternal.XDW_Finalize(IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 指定したドキュメントの最適化を行い、指定した最適化ファイルを作成します。
        /// </summary>
        /// <param name="inputPath">最適化するドキュメントファイル</param>
        /// <param name="outputPath">出力ファイル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_OptimizeDocument(
             [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath,
             [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // Works on two file paths and needs no document handle. Both strings are passed as
                // they are, so a null or empty path is left for the native call to report.
                result = XdwapiInternal.XDW_OptimizeDocumentW(
                                 inputPath,
                                 outputPath,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }

            return result;
        }

        /// <summary>
        /// 指定したファイルの属性をドキュメントに継承します。
        /// </summary>
        /// <param name="documentHandle">ドキュメントのハンドル</param>
        /// <param name="filePath">属性の継承元ファイルのパス</param>
        /// <param name="document">対象ドキュメント</param>
        /// <param name="succeesion">継承するかどうか</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_SucceedAttribute(
                        XDW_DOCUMENT_HANDLE documentHandle,
            [MarshalAs(UnmanagedType.LPWStr)] System.String filePath,
                        int document,
                        int succeesion)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // document and succeesion are passed to the native call unchanged, with no range
                // check here. filePath names the file whose attributes are taken, and a null
                // handle wrapper sends IntPtr.Zero.
                result = XdwapiInternal.
                          XDW_SucceedAttributeW(
                                  wHandle,
                                  filePath,
                                  document,
                                  succeesion,
                                  IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        //******************************************************
        // ドキュメント情報関連
        //******************************************************
        /// <summary>
        /// LinkRootFolderの数を取得する。
        /// C#バージョンのため、戻り値が構造体ではなく整数値になっているので注意してください。
        /// </summary>
        /// <returns>LinkRootFolderの数が取得できる</returns>
        public static int XDW_GetLinkRootFolderNumber()
        {
            int reslut = XDW_E_UNEXPECTED;
            try
            {
                // The native return value is passed straight through, so the same int carries the
                // folder count on success and an error code otherwise. A caller looping over
                // folders should use it as a count only when it is not an error code.
                reslut = XdwapiInternal.XDW_GetLinkRootFolderNumberW(IntPtr.Zero);
            }
            catch (Exception e)
            {
                reslut = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return reslut;
        }

        /// <summary>
        /// LinkRootFolderの情報を取得する。
        /// </summary>
        /// <param name="order">LinkRootFolder番号。XDW_GetLinkRootFolderNumberでLinkRootFolder数を取得し、
        /// LinkRootFolder情報を先頭から順に取得するには、0からLinkRootFolder数-1まで</param>
        /// <param name="linkRootFolderInfo">取得する情報</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetLinkRootFolderInformation(
                          int order,
                          ref XDW_LINKROOTFOLDER_INFO linkRootFolderInfo)
        {
            int reslut = XDW_E_UNEXPECTED;
            try
            {
                // A null linkRootFolderInfo still makes the native call, with IntPtr.Zero in place
                // of the output structure. Only the result code comes back, and nothing is copied.
                if (null == linkRootFolderInfo)
                {
                    reslut = XdwapiInternal.XDW_GetLinkRootFolderInformationW(
                                    order,
                                    IntPtr.Zero,
                                    IntPtr.Zero);

                }
                else
                {
                    // The native structure comes from the factory and is filled by the call. Its
                    // two string fields are then copied onto the caller's object, and this copy
                    // happens even when the result is not 0.
                    var out_linkRootFolderInfo = XdwapiInternal.create_XDW_LINKROOTFOLDER_INFO();

                    reslut = XdwapiInternal.XDW_GetLinkRootFolderInformationW(
                                         order,
                                         ref out_linkRootFolderInfo,
                                         IntPtr.Zero);

                    linkRootFolderInfo.Path = out_linkRootFolderInfo.szPath;
                    linkRootFolderInfo.LinkRootFolderName = out_linkRootFolderInfo.szLinkRootFolderName;
                }
            }
            catch (Exception e)
            {
                reslut = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return reslut;
        }

        //******************************************************
        // DocuWorks ドキュメント生成
        //******************************************************
        /// <summary>
        /// 指定したファイルをDocuWorksドキュメントに変換する。
        /// </summary>
        /// <param name="inputPath">変換対象ファイル</param>
        /// <param name="outputPath">出力するドキュメント</param>
        /// <param name="withOrg">原本付オプション</param>
        /// <param name="createHandle">ドキュメント変換中のハンドル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_BeginCreationFromAppFile(
                          [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath,
                          [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath,
                          bool withOrg,
                          ref XDW_CREATE_HANDLE createHandle)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // createHandle receives the creation handle through its Handle property, so a null
                // object is rejected with XDW_E_INVALIDARG before the native call.
                if (null == createHandle)
                {
                    return XDW_E_INVALIDARG;
                }
                IntPtr wHandle = IntPtr.Zero;

                XdwapiInternal.XDW_BEGIN_CREATE_OPTION option = XdwapiInternal.create_XDW_BEGIN_CREATE_OPTION();
                // This overload always sends false for bNoUseSpecifiedApp. Calling it has the same
                // effect as calling the five-argument overload with bNoUseSpecified set to false.
                option.bNoUseSpecifiedApp = false;

                result = XdwapiInternal.XDW_BeginCreationFromAppFileW(
                                 inputPath,
                                 outputPath,
                                 withOrg,
                                 ref wHandle,
                                 ref option);
                // Stored whatever the result. The creation handle is later passed to
                // XDW_GetStatusCreationFromAppFile, XDW_EndCreationFromAppFile or
                // XDW_CancelCreationFromAppFile.
                createHandle.Handle = wHandle;
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 指定したファイルをDocuWorksドキュメントに変換する。
        /// </summary>
        /// <param name="inputPath">変換対象ファイル</param>
        /// <param name="outputPath">出力するドキュメント</param>
        /// <param name="withOrg">原本付オプション</param>
        /// <param name="createHandle">ドキュメント変換中のハンドル</param>
        /// <param name="bNoUseSpecified">起動アプリケーション指定をするかどうか</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_BeginCreationFromAppFile(
                        [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath,
                        [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath,
                        bool withOrg,
                        ref XDW_CREATE_HANDLE createHandle,
                        bool bNoUseSpecified)
        {

            int result = XDW_E_UNEXPECTED;
            try
            {
                if (null == createHandle)
                {
                    return XDW_E_INVALIDARG;
                }
                IntPtr wHandle = IntPtr.Zero;

                XdwapiInternal.XDW_BEGIN_CREATE_OPTION option = XdwapiInternal.create_XDW_BEGIN_CREATE_OPTION();
                // The caller's flag goes straight into the option structure. Every other field
                // keeps the value set by create_XDW_BEGIN_CREATE_OPTION.
                option.bNoUseSpecifiedApp = bNoUseSpecified;

                result = XdwapiInternal.XDW_BeginCreationFromAppFileW(
                                 inputPath,
                                 outputPath,
                                 withOrg,
                                 ref wHandle,
                                 ref option);
                // Same storing rule as the four-argument overload: the handle is written even when
                // result is not 0.
                createHandle.Handle = wHandle;
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// XDW_BeginCreationFromAppFileで開始した
        /// ドキュメント作成を中止します。
        /// </summary>
        /// <param name="createHandle">DocuWorks作成ハンドル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_CancelCreationFromAppFile(XDW_CREATE_HANDLE createHandle)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (createHandle != null)
                {
                    wHandle = createHandle.Handle;
                }
                // A null createHandle sends IntPtr.Zero. Handle is left unchanged afterwards, as
                // with the other closing calls.
                result = XdwapiInternal.XDW_CancelCreationFromAppFile(wHandle, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// XDW_BeginCreationFromAppFileで開始した
        /// ドキュメント作成を終了します。
        /// </summary>
        /// <param name="createHandle">DocuWorks作成ハンドル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_EndCreationFromAppFile(XDW_CREATE_HANDLE createHandle)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (createHandle != null)
                {
                    wHandle = createHandle.Handle;
                }
                // Ends the creation started by either XDW_BeginCreationFromAppFile overload. Like
                // cancel, it takes only the handle and leaves the wrapper's Handle value
                // untouched.
                result = XdwapiInternal.XDW_EndCreationFromAppFile(wHandle, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// XDW_BeginCreationFromAppFileで開始した
        /// ドキュメント作成の状態を取得します。
        /// </summary>
        /// <param name="createHandle">DocuWorks作成ハンドル</param>
        /// <param name="status">DocuWorks作成中の状態</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetStatusCreationFromAppFile(
                          XDW_CREATE_HANDLE createHandle,
                          ref XDW_CREATE_STATUS status)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (createHandle != null)
                {
                    wHandle = createHandle.Handle;
                }

                // A null status still queries the native side, with IntPtr.Zero in place of the
                // status structure, so only the result code is returned.
                if (null == status)
                {
                    result = XdwapiInternal.XDW_GetStatusCreationFromAppFile(wHandle, IntPtr.Zero);
                }
                else
                {
                    var out_status = XdwapiInternal.create_XDW_CREATE_STATUS();
                    // The structure is seeded with phase 1 and page counts of 0 before the call.
                    // Whatever values it holds afterwards, seeded or written by the native side,
                    // are copied to status even when result is not 0.
                    out_status.phase = 1;
                    out_status.nTotalPage = 0;
                    out_status.nPage = 0;

                    result = XdwapiInternal.XDW_GetStatusCreationFromAppFile(wHandle, ref out_status);
                    status.Phase = out_status.phase;
                    status.TotalPage = out_status.nTotalPage;
                    status.Page = out_status.nPage;
                }
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 画像ファイルをDocuWorksドキュメントに変換する。
        /// </summary>
        /// <param name="inputPath">画像ファイル</param>
        /// <param name="outputPath">変換されたDocuWorksドキュメント</param>
        /// <param name="option">作成オプション</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_CreateXdwFromImageFile(
                          [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath,
                          [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath,
                          XDW_CREATE_OPTION_EX2 option)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // A null option passes IntPtr.Zero. Otherwise all nine managed fields,
                // MaxPapaerSize included, are copied one to one into a factory-made structure
                // passed by reference.
                if (null == option)
                {
                    result = XdwapiInternal.XDW_CreateXdwFromImageFileW(
                                         inputPath,
                                         outputPath,
                                         IntPtr.Zero);
                }
                else
                {
                    var in_option = XdwapiInternal.create_XDW_CREATE_OPTION_EX2();
                    in_option.nFitImage = option.FitImage;
                    in_option.nCompress = option.Compress;
                    in_option.nZoom = option.Zoom;
                    in_option.nWidth = option.Width;
                    in_option.nHeight = option.Height;
                    in_option.nHorPos = option.HorPos;
                    in_option.nVerPos = option.VerPos;
                    in_option.nZoomDetail = option.ZoomDetail;
                    in_option.nMaxPapaerSize = option.MaxPapaerSize;

                    result = XdwapiInternal.XDW_CreateXdwFromImageFileW(
                                         inputPath,
                                         outputPath,
                                         ref in_option);
                }

            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 画像ファイルをDocuWorksドキュメントに変換し指定ハンドルの指定ページに挿入する。
        /// </summary>
        /// <param name="documentHandle">ドキュメントのハンドル</param>
        /// <param name="page">挿入するDocuWorksページの直前のページ番号、0なら先頭に挿入する</param>
        /// <param name="inputPath">変換する画像ファイル</param>
        /// <param name="option">変換オプション</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_CreateXdwFromImageFileAndInsertDocument(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
        [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath,
                          XDW_CREATE_OPTION_EX2 option)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }

                // Options are handled as in XDW_CreateXdwFromImageFile: null gives IntPtr.Zero,
                // and otherwise the same nine fields are copied. The last native argument is
                // always IntPtr.Zero, and page goes through without a range check.
                if (null == option)
                {
                    result = XdwapiInternal.XDW_CreateXdwFromImageFileAndInsertDocumentW(
                                     wHandle, page, inputPath, IntPtr.Zero, IntPtr.Zero);
                }
                else
                {
                    var in_option = XdwapiInternal.create_XDW_CREATE_OPTION_EX2();
                    in_option.nFitImage = option.FitImage;
                    in_option.nCompress = option.Compress;
                    in_option.nZoom = option.Zoom;
                    in_option.nWidth = option.Width;
                    in_option.nHeight = option.Height;
                    in_option.nHorPos = option.HorPos;
                    in_option.nVerPos = option.VerPos;
                    in_option.nZoomDetail = option.ZoomDetail;
                    in_option.nMaxPapaerSize = option.MaxPapaerSize;

                    result = XdwapiInternal.XDW_CreateXdwFromImageFileAndInsertDocumentW(
                                     wHandle, page, inputPath, ref in_option, IntPtr.Zero);
                }
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 画像PDFをDocuWorksドキュメントに変換する。
        /// </summary>
        /// <param name="inputPath">変換する画像PDFファイル</param>
        /// <param name="outputPath">出力するドキュメントファイル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_CreateXdwFromImagePdfFile(
             [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath,
             [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // Unlike its neighbours, this calls XDW_CreateXdwFromImagePdfFile without a W
                // suffix. It passes both path strings and IntPtr.Zero.
                result = XdwapiInternal.XDW_CreateXdwFromImagePdfFile(
                                 inputPath,
                                 outputPath,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 指定したドキュメントを自己解凍実行可能なEXE形式のドキュメントに変換する。
        /// </summary>
        /// <param name="inputPath">ドキュメントファイル</param>
        /// <param name="outputPath">出力EXE形式のDocuWorksドキュメントファイル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_CreateSfxDocument(
             [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath,
             [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // Path-only conversion: no handle is taken or returned, so there is nothing for
                // the caller to close afterwards.
                result = XdwapiInternal.XDW_CreateSfxDocumentW(
                                 inputPath,
                                 outputPath,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 自己解凍実行可能なEXE形式のドキュメントから通常のドキュメントに変換する。
        /// </summary>
        /// <param name="inputPath">EXE形式のDocuWorksドキュメントファイル</param>
        /// <param name="outputPath">出力するDocuWorksドキュメント</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_ExtractFromSfxDocument(
                          [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath,
                          [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // The reverse of XDW_CreateSfxDocument, with the same argument shape: input path,
                // output path, then IntPtr.Zero.
                result = XdwapiInternal.XDW_ExtractFromSfxDocumentW(
                                 inputPath,
                                 outputPath,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        //******************************************************
        //DocuWorksドキュメントから画像を生成
        //******************************************************
        /// <summary>
        /// DocuWorksドキュメントを一括変換し画像ファイルを出力する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメントファイル</param>
        /// <param name="page">対象となるページ</param>
        /// <param name="outputPath">出力される画像</param>
        /// <param name="imageOption">画像に関するオプション</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_ConvertPageToImageFile(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
        [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath,
                          XDW_IMAGE_OPTION_EX imageOption)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }

                // The branches are tested in order. A null imageOption passes IntPtr.Zero, and a
                // null DetailOption sends only color, dpi and image type. TIFF, JPEG and PDF
                // detail objects go to dedicated XdwapiInternal helpers that receive the whole
                // managed option. Any other DetailOption type returns XDW_E_INVALIDARG without a
                // native call. For example, an option with Dpi 200 and a JPEG detail object is
                // handed unchanged to ConvertPageToJpegFile.
                if (imageOption == null)
                {
                    result = XdwapiInternal.XDW_ConvertPageToImageFileW(
                                     wHandle,
                                     page,
                                     outputPath,
                                     IntPtr.Zero);
                }
                else if (imageOption.DetailOption == null)
                {
                    XdwapiInternal.XDW_IMAGE_OPTION_EX in_imageOption =
                                            XdwapiInternal.create_XDW_IMAGE_OPTION_EX();

                    in_imageOption.nColor = imageOption.Color;
                    in_imageOption.nDpi = imageOption.Dpi;
                    in_imageOption.nImageType = imageOption.ImageType;
                    // pDetailOption is set to IntPtr.Zero explicitly, so on this branch no detail
                    // structure pointer reaches the native side.
                    in_imageOption.pDetailOption = IntPtr.Zero;

                    result = XdwapiInternal.XDW_ConvertPageToImageFileW(
                                     wHandle,
                                     page,
                                     outputPath,
                                     ref in_imageOption);
                }
                else if (imageOption.DetailOption is XDW_IMAGE_OPTION_TIFF)
                {
                    result = XdwapiInternal.ConvertPageToTiffFile(
                                     wHandle,
                                     page,
                                     outputPath,
                                     imageOption);
                }
                else if (imageOption.DetailOption is XDW_IMAGE_OPTION_JPEG)
                {
                    result = XdwapiInternal.ConvertPageToJpegFile(
                                     wHandle,
                                     page,
                                     outputPath,
                                     imageOption);
                }
                else if (imageOption.DetailOption is XDW_IMAGE_OPTION_PDF)
                {
                    result = XdwapiInternal.ConvertPageToPdfFile(
                                     wHandle,
                                     page,
                                     outputPath,
                                     imageOption);
                }
                else
                {
                    // Reached only when DetailOption is non-null and none of the three known
                    // types. No page is converted.
                    result = XDW_E_INVALIDARG;
                }
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// DocuWorksドキュメントを一括変換し画像イメージハンドルを出力する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメントファイル</param>
        /// <param name="page">対象となるページ</param>
        /// <param name="dib">出力される画像</param>
        /// <param name="imageOption">画像に関するオプション</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_ConvertPageToImageHandle(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
                      ref byte[] dib,
                      XDW_IMAGE_OPTION imageOption)
        {
            int result = XDW_E_UNEXPECTED;
            // Declared outside the try block so the finally block can free the native image
            // whether the call succeeded, returned an error code, or threw.
            IntPtr img_handle = IntPtr.Zero;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }

                // A null imageOption passes IntPtr.Zero. Otherwise Dpi and Color are the two
                // fields copied into the factory-made structure.
                if (imageOption == null)
                {
                    result = XdwapiInternal.XDW_ConvertPageToImageHandle(
                                     wHandle,
                                     page,
                                     ref img_handle,
                                     IntPtr.Zero);
                }
                else
                {
                    var in_option = XdwapiInternal.create_XDW_IMAGE_OPTION();
                    in_option.nDpi = imageOption.Dpi;
                    in_option.nColor = imageOption.Color;

                    result = XdwapiInternal.XDW_ConvertPageToImageHandle(
                                     wHandle,
                                     page,
                                     ref img_handle,
                                     ref in_option);
                }
                // The native image handle is turned into a managed byte array right after
                // whichever call ran, and dib is assigned from it. The handle itself is released
                // in finally, so callers receive only the array.
                dib = XdwapiInternal.ConvertImageHandleToDibData(img_handle);
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            finally
            {
                // The method owns img_handle: it is never returned to the caller, and it is freed
                // here only when the native call set it to a non-zero value.
                if (img_handle != IntPtr.Zero)
                {
                    XdwapiInternal.GlobalFree(img_handle);
                }
            }
            return result;
        }

        /// <summary>
        /// ドキュメント画像ファイルを出力する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメントファイル</param>
        /// <param name="page">対象となるページ</param>
        /// <param name="outputPath">出力される画像</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetPageImage(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
         [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }

                // Writes the page image to outputPath. This call has no option structure, so the
                // trailing argument is IntPtr.Zero.
                result = XdwapiInternal.XDW_GetPageImageW(wHandle, page, outputPath, IntPtr.Zero);

            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 指定したページの圧縮されている原本取得する。
        /// IMGファイル、TIFFファイル等、画像を持ったファイル以外を取得する場合はXDW_GetPageData関数を使用する
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメントファイル</param>
        /// <param name="page">対象となるページ</param>
        /// <param name="outputPath">出力される画像</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetCompressedPageImage(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
         [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }

                // Same shape as XDW_GetPageImage, but calls the compressed-image native entry
                // point.
                result = XdwapiInternal.XDW_GetCompressedPageImageW(wHandle, page, outputPath, IntPtr.Zero);

            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// ドキュメント画像ファイルを画像改善の内容を反映させて出力する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="page">対象となるページ</param>
        /// <param name="outputPath">出力されるファイル</param>
        /// <param name="imageOption">画像改善時のドット落ち防止/かすれ防止に使用する解像度</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetOcrImage(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
         [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath,
                          XDW_OCRIMAGE_OPTION imageOption)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // A null imageOption passes IntPtr.Zero for the option. Otherwise Dpi,
                // NoiseReduction and Priority are copied. In both branches the fifth native
                // argument is IntPtr.Zero.
                if (imageOption == null)
                {
                    result = XdwapiInternal.XDW_GetOcrImageW(wHandle, page, outputPath, IntPtr.Zero, IntPtr.Zero);
                }
                else
                {
                    var in_option = XdwapiInternal.create_XDW_OCRIMAGE_OPTION();
                    in_option.nDpi = imageOption.Dpi;
                    in_option.nNoiseReduction = imageOption.NoiseReduction;
                    in_option.nPriority = imageOption.Priority;

                    result = XdwapiInternal.XDW_GetOcrImageW(wHandle, page, outputPath, ref in_option, IntPtr.Zero);
                }

            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// ドキュメント画像ハンドルを出力する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="page">対象となるページ</param>
        /// <param name="dib">出力される情報</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetThumbnailImageHandle(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
                      ref byte[] dib)
        {
            int result = XDW_E_UNEXPECTED;

            // Held outside try so the finally block can free it. Ownership never leaves this
            // method.
            IntPtr image_handle = IntPtr.Zero;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }

                // Takes no option. The thumbnail arrives as a native image handle and is converted
                // to a byte array and freed exactly as in XDW_ConvertPageToImageHandle.
                result = XdwapiInternal.XDW_GetThumbnailImageHandle(
                                 wHandle,
                                 page,
                                 ref image_handle,
                                 IntPtr.Zero);

                dib = XdwapiInternal.ConvertImageHandleToDibData(image_handle);
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            finally
            {
                if (image_handle != IntPtr.Zero)
                {
                    XdwapiInternal.GlobalFree(image_handle);
                }
            }
            return result;
        }

        //******************************************************
        // DocuWorksのテキストデータ操作
        //******************************************************
        /// <summary>
        /// ドキュメントファイルからテキスト文書を取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="page">ページ</param>
        /// <param name="outputPath">出力されるファイル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetPageText(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
          [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Writes the text of one page to outputPath. page is forwarded without a range
                // check.
                result = XdwapiInternal.XDW_GetPageText(wHandle, page, outputPath, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// ドキュメントファイルからテキスト文書をメモリに取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="page">ページ</param>
        /// <param name="value">テキスト文書</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetPageTextToMemory(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
                      ref string value)
        {
            int result = XDW_E_UNEXPECTED;

            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // The first call passes a null buffer with size 0. Its positive result then
                // becomes the StringBuilder capacity and the size argument of the second call. For
                // example, if the first call returns 120, a 120-character buffer is passed with
                // size 120; a positive second result then becomes 0 and value is set from the
                // buffer.
                result = XdwapiInternal.XDW_GetPageTextToMemory(
                             wHandle,
                             page,
                             null,
                             0,
                             IntPtr.Zero);
                // When the first call returns 0 or less, that value is returned unchanged and
                // value keeps whatever the caller passed in. So a return of 0 from this method
                // does not by itself mean that value was filled.
                if (result > 0)
                {
                    StringBuilder outWord = new StringBuilder(result);

                    result = XdwapiInternal.XDW_GetPageTextToMemory(
                                     wHandle,
                                     page,
                                     outWord,
                                     result,
                                     IntPtr.Zero);
                    // A positive count from the second call is mapped to 0, the success code the
                    // other methods use. A second result of 0 or less is returned as it is, and
                    // value is left untouched.
                    if (result > 0)
                    {
                        result = 0;
                        value = outWord.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// ドキュメントファイルからUnicodeテキスト文書をメモリに取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="page">ページ</param>
        /// <param name="value">テキスト文書</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetPageTextToMemoryW(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
                      ref string value)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Same two-call sizing as XDW_GetPageTextToMemory, through the native
                // XDW_GetPageTextToMemoryW. A first result of 80, for instance, gives an
                // 80-character buffer for the second call.
                result = XdwapiInternal.XDW_GetPageTextToMemoryW(
                                 wHandle,
                                 page,
                                 null,
                                 0,
                                 IntPtr.Zero);
                if (result > 0)
                {
                    StringBuilder outWord = new StringBuilder(result);

                    result = XdwapiInternal.XDW_GetPageTextToMemoryW(
                                     wHandle,
                                     page,
                                     outWord,
                                     result,
                                     IntPtr.Zero);
                    // Only a positive second result sets value and returns 0.
                    if (result > 0)
                    {
                        result = 0;
                        value = outWord.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// ドキュメントファイルからテキストを取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="outputPath">出力されるファイル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetFullText(
                          XDW_DOCUMENT_HANDLE documentHandle,
          [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Writes the text of the whole document to outputPath. Unlike the page methods,
                // there is no page argument.
                result = XdwapiInternal.XDW_GetFullText(wHandle, outputPath, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// ドキュメントファイルからUnicode文字コードでテキストを取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="outputPath">出力されるファイル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetFullTextW(
                          XDW_DOCUMENT_HANDLE documentHandle,
         [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Same call shape as XDW_GetFullText; only the native entry point differs.
                result = XdwapiInternal.XDW_GetFullTextW(wHandle, outputPath, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }
        //******************************************************
        //バインダファイルに関する操作
        //******************************************************

        /// <summary>
        /// バインダにとじ込まれたドキュメントに関する情報を取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるバインダ</param>
        /// <param name="position">指定したいドキュメントの位置。XDW_DOCUMENT_INFO.Documentsで取得できます。</param>
        /// <param name="documentInfo">ドキュメント情報を格納する構造体</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetDocumentInformationInBinder(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int position,
                      ref XDW_DOCUMENT_INFO documentInfo)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }

                // A null documentInfo still calls the native function, with IntPtr.Zero for the
                // output, and returns its code without copying anything.
                if (null == documentInfo)
                {
                    result = XdwapiInternal.XDW_GetDocumentInformationInBinder(
                                     wHandle,
                                     position,
                                     IntPtr.Zero,
                                     IntPtr.Zero);
                }
                else
                {
                    var out_documentInfo = XdwapiInternal.create_XDW_DOCUMENT_INFO();
                    result = XdwapiInternal.XDW_GetDocumentInformationInBinder(
                                     wHandle,
                                     position,
                                     ref out_documentInfo,
                                     IntPtr.Zero);

                    // All nine fields are copied after the call whatever its result, field by
                    // field from the n-prefixed native members.
                    documentInfo.BinderColor = out_documentInfo.nBinderColor;
                    documentInfo.BinderSize = out_documentInfo.nBinderSize;
                    documentInfo.DocType = out_documentInfo.nDocType;
                    documentInfo.Documents = out_documentInfo.nDocuments;
                    documentInfo.OriginalData = out_documentInfo.nOriginalData;
                    documentInfo.Pages = out_documentInfo.nPages;
                    documentInfo.Permission = out_documentInfo.nPermission;
                    documentInfo.ShowAnnotations = out_documentInfo.nShowAnnotations;
                    documentInfo.Version = out_documentInfo.nVersion;
                }
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// バインダにとじ込まれたドキュメントを個別のドキュメントとして取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるバインダ</param>
        /// <param name="position">ドキュメント</param>
        /// <param name="outputPath">出力されるドキュメント</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetDocumentFromBinder(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int position,
         [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Writes the document at position to outputPath. position is passed without any
                // range check here.
                result = XdwapiInternal.XDW_GetDocumentFromBinderW(
                                 wHandle,
                                 position,
                                 outputPath,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// バインダドキュメントを作成する。
        /// </summary>
        /// <param name="outputPath">出力されるバインダファイル</param>
        /// <param name="initialData">バインダの初期データ</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_CreateBinder(
         [MarshalAs(UnmanagedType.LPWStr)] System.String outputPath,
                          XDW_BINDER_INITIAL_DATA initialData)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // Three shapes are possible. A null initialData passes IntPtr.Zero; an
                // XDW_BINDER_INITIAL_DATA_V10 sends color, size and BinderCustomColor; any other
                // object sends color and size in the shorter structure. The V10 test has to stay
                // before the final else, which catches every remaining object, or V10 objects
                // would lose BinderCustomColor.
                if (null == initialData)
                {
                    result = XdwapiInternal.XDW_CreateBinderW(
                                     outputPath,
                                     IntPtr.Zero,
                                     IntPtr.Zero);
                }
                else if (initialData is XDW_BINDER_INITIAL_DATA_V10)
                {
                    // The casts repeat the type test above, which has already matched.
                    var in_initialData = XdwapiInternal.create_XDW_BINDER_INITIAL_DATA_V10();
                    in_initialData.nBinderColor = ((XDW_BINDER_INITIAL_DATA_V10)initialData).BinderColor;
                    in_initialData.nBinderSize = ((XDW_BINDER_INITIAL_DATA_V10)initialData).BinderSize;
                    in_initialData.nBinderCustomColor = ((XDW_BINDER_INITIAL_DATA_V10)initialData).BinderCustomColor;

                    result = XdwapiInternal.XDW_CreateBinderW(
                                     outputPath,
                                     ref in_initialData,
                                     IntPtr.Zero);
                }
                else
                {
                    var in_initialData = XdwapiInternal.create_XDW_BINDER_INITIAL_DATA();
                    in_initialData.nBinderColor = initialData.BinderColor;
                    in_initialData.nBinderSize = initialData.BinderSize;

                    result = XdwapiInternal.XDW_CreateBinderW(
                                     outputPath,
                                     ref in_initialData,
                                     IntPtr.Zero);
                }
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 既存のバインダファイルにドキュメントを追加する。
        /// </summary>
        /// <param name="documentHandle">対象となるバインダ</param>
        /// <param name="position">追加するドキュメントの直前のドキュメント番号</param>
        /// <param name="inputPath">追加するドキュメント</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_InsertDocumentToBinder(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int position,
        [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Passes position and inputPath to the non-W native entry point, while the managed
                // parameter is still marked LPWStr at this layer.
                result = XdwapiInternal.XDW_InsertDocumentToBinder(
                                 wHandle,
                                 position,
                                 inputPath,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 既存のバインダファイルにUnicode文字で記載されたドキュメントを追加する。
        /// </summary>
        /// <param name="documentHandle">対象となるバインダ</param>
        /// <param name="position">追加するドキュメントの直前のドキュメント番号</param>
        /// <param name="inputPath">追加するドキュメント</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_InsertDocumentToBinderW(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int position,
         [MarshalAs(UnmanagedType.LPWStr)] System.String inputPath)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Identical to XDW_InsertDocumentToBinder except that it calls
                // XDW_InsertDocumentToBinderW.
                result = XdwapiInternal.XDW_InsertDocumentToBinderW(
                                 wHandle,
                                 position,
                                 inputPath,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 既存のバインダファイルからドキュメントを削除する。
        /// </summary>
        /// <param name="documentHandle">対象となるバインダ</param>
        /// <param name="position">削除するドキュメント</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_DeleteDocumentInBinder(XDW_DOCUMENT_HANDLE documentHandle, int position)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // position is forwarded unchanged; nothing here compares it with the binder's
                // document count.
                result = XdwapiInternal.XDW_DeleteDocumentInBinder(
                                 wHandle,
                                 position,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 既存のバインダドキュメントに記載されている各ドキュメント名を取得する。
        /// </summary>
        /// <param name="documentHandle">バインダドキュメントのハンドル</param>
        /// <param name="position">[in] 指定したいドキュメントの位置(0開始)</param>
        /// <param name="docName">[out] ドキュメント名</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetDocumentNameInBinder(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int position,
                      ref string docName)
        {
            int result = XDW_E_UNEXPECTED;

            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Uses the same two-call sizing as the page-text methods: first a null buffer with
                // size 0, then a StringBuilder sized to the positive result. If the first call
                // returns 0 or less, docName is left as the caller passed it.
                result = XdwapiInternal.XDW_GetDocumentNameInBinder(
                                 wHandle,
                                 position,
                                 null,
                                 0,
                                 IntPtr.Zero);
                if (result > 0)
                {
                    StringBuilder outWord = new StringBuilder(result);

                    result = XdwapiInternal.XDW_GetDocumentNameInBinder(
                        wHandle,
                        position,
                        outWord,
                        result,
                        IntPtr.Zero);
                    if (result > 0)
                    {
                        result = 0;
                        docName = outWord.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                result=ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 既存のバインダドキュメントに記載されている各ドキュメント名を取得する。
        /// </summary>
        /// <param name="documentHandle">バインダドキュメントのハンドル</param>
        /// <param name="position">[in] 指定したいドキュメントの位置(0開始)</param>
        /// <param name="docName">[out] ドキュメント名</param>
        /// <param name="textType">ドキュメント名の文字型</param>
        /// <param name="codepage">文字コード</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetDocumentNameInBinderW(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int position,
                      ref string docName,
                      ref int textType,
                          int codepage)
        {
            int result = XDW_E_UNEXPECTED;

            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // textType is passed by reference to both calls, so the caller sees the value
                // written by the last call that ran. codepage is cast to uint: 0 stays 0, and -1
                // becomes 4294967295.
                result = XdwapiInternal.XDW_GetDocumentNameInBinderW(
                                 wHandle,
                                 position,
                                 null,
                                 0,
                                 ref textType,
                                 (uint)codepage,
                                 IntPtr.Zero);
                if (result > 0)
                {
                    StringBuilder outWord = new StringBuilder(result);

                    result = XdwapiInternal.XDW_GetDocumentNameInBinderW(
                        wHandle,
                        position,
                        outWord,
                        result,
                        ref textType,
                        (uint)codepage,
                        IntPtr.Zero);
                    // As in the other name and text readers, only a positive second result sets
                    // docName and returns 0.
                    if (result > 0)
                    {
                        result = 0;
                        docName = outWord.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 既存のバインダドキュメントに記載されているドキュメント名を変更する。
        /// </summary>
        /// <param name="documentHandle">対象となるバインダ</param>
        /// <param name="position">位置</param>
        /// <param name="docName">ドキュメント名</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_SetDocumentNameInBinder(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int position,
         [MarshalAs(UnmanagedType.LPWStr)] System.String docName)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // docName is forwarded as is to the non-W entry point.
                // XDW_SetDocumentNameInBinderW adds the text type and code page.
                result = XdwapiInternal.XDW_SetDocumentNameInBinder(
                                 wHandle,
                                 position,
                                 docName,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 既存のバインダドキュメントに記載されているドキュメント名を変更する。
        /// </summary>
        /// <param name="documentHandle">対象となるバインダ</param>
        /// <param name="position">位置</param>
        /// <param name="docName">ドキュメント名</param>
        /// <param name="textType">ドキュメント名の文字型</param>
        /// <param name="codepage">文字コード</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_SetDocumentNameInBinderW(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int position,
         [MarshalAs(UnmanagedType.LPWStr)] System.String docName,
                          int textType,
                          int codepage)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // textType passes unchanged. codepage is cast to uint, with the same wrap for
                // negative values as in XDW_GetDocumentNameInBinderW.
                result = XdwapiInternal.XDW_SetDocumentNameInBinderW(wHandle,
                                 position,
                                 docName,
                                 textType,
                                 (uint)codepage,
                                 IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        //******************************************************
        // ドキュメント情報
        //******************************************************
        /// <summary>
        /// ドキュメントに関する情報を取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="documentInfo">ドキュメント情報を格納する構造体</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetDocumentInformation(
                          XDW_DOCUMENT_HANDLE documentHandle,
                      ref XDW_DOCUMENT_INFO documentInfo)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Unlike XDW_GetDocumentInformationInBinder, a structure is always passed to the
                // native call. A null documentInfo only skips the copy-back, and the result code
                // is returned either way.
                var out_documentInfo = XdwapiInternal.create_XDW_DOCUMENT_INFO();
                result = XdwapiInternal.XDW_GetDocumentInformation(
                                 wHandle,
                                 ref out_documentInfo,
                                 IntPtr.Zero);

                if (documentInfo != null)
                {
                    documentInfo.BinderColor = out_documentInfo.nBinderColor;
                    documentInfo.BinderSize = out_documentInfo.nBinderSize;
                    documentInfo.DocType = out_documentInfo.nDocType;
                    documentInfo.Documents = out_documentInfo.nDocuments;
                    documentInfo.OriginalData = out_documentInfo.nOriginalData;
                    documentInfo.Pages = out_documentInfo.nPages;
                    documentInfo.Permission = out_documentInfo.nPermission;
                    documentInfo.ShowAnnotations = out_documentInfo.nShowAnnotations;
                    documentInfo.Version = out_documentInfo.nVersion;
                }
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        //******************************************************
        // アノテーション
        //******************************************************
        /// <summary>
        /// ページにアノテーションを貼り付ける。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="annotationType">アノテーションの種類(XDW_AID_*)</param>
        /// <param name="page">ページ</param>
        /// <param name="horPos">左上の横位置</param>
        /// <param name="verPos">左上の縦位置</param>
        /// <param name="initialData">初期データ、nullなら既定値</param>
        /// <param name="annotationHandle">貼り付けたアノテーションのハンドル</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_AddAnnotation(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int annotationType,
                          int page,
                          int horPos,
                          int verPos,
                          object initialData,
                      ref XDW_ANNOTATION_HANDLE annotationHandle)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // Any non-null initialData is refused with XDW_E_INVALIDARG, so the native call
                // always receives IntPtr.Zero for initial data. annotationHandle must be an
                // existing object, because the new handle is written into its Handle property.
                if (annotationHandle == null || initialData != null)
                {
                    return XDW_E_INVALIDARG;
                }
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                IntPtr aHandle = IntPtr.Zero;
                result = XdwapiInternal.XDW_AddAnnotation(
                                 wHandle, annotationType, page, horPos, verPos,
                                 IntPtr.Zero, ref aHandle, IntPtr.Zero);
                // Written whatever the result, as with the document handle in the open methods.
                // This handle is what XDW_SetAnnotationAttribute later takes.
                annotationHandle.Handle = aHandle;
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// アノテーションの属性を設定する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="annotationHandle">対象となるアノテーション</param>
        /// <param name="attributeName">属性名(XDW_ATN_*)</param>
        /// <param name="attributeType">属性の型(XDW_ATYPE_*)</param>
        /// <param name="attributeValue">属性値(int または string)</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_SetAnnotationAttribute(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          XDW_ANNOTATION_HANDLE annotationHandle,
                          string attributeName,
                          int attributeType,
                          object attributeValue)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                IntPtr aHandle = IntPtr.Zero;
                // A null annotation wrapper sends IntPtr.Zero, as a null document wrapper does.
                if (annotationHandle != null)
                {
                    aHandle = annotationHandle.Handle;
                }
                // A string value goes as UTF-16 text; any other value as an int.
                if (attributeValue is string)
                {
                    // Only values whose runtime type is string take this branch; the text goes to
                    // the native call with no conversion here. A null attributeValue is not a
                    // string, so it takes the int branch.
                    result = XdwapiInternal.XDW_SetAnnotationAttributeW(
                                     wHandle, aHandle, attributeName, attributeType,
                                     (string)attributeValue, IntPtr.Zero);
                }
                else
                {
                    // Convert.ToInt32 turns null into 0 and rounds doubles to the nearest even
                    // integer, so 2.5 becomes 2 and 3.5 becomes 4. A long such as 3000000000
                    // throws OverflowException, and a non-convertible object throws
                    // InvalidCastException; both are caught below and turned into an error code.
                    // The value is then passed by reference.
                    int value = Convert.ToInt32(attributeValue);
                    result = XdwapiInternal.XDW_SetAnnotationAttributeW(
                                     wHandle, aHandle, attributeName, attributeType,
                                     ref value, IntPtr.Zero);
                }
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        //******************************************************
        // ページフォーム
        //******************************************************
        /// <summary>
        /// ページフォームの属性を設定する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメントまたはバインダ</param>
        /// <param name="pageFormType">ページフォームの種類(XDW_PAGEFORM_*)</param>
        /// <param name="attributeName">属性名(XDW_ATN_*)</param>
        /// <param name="attributeType">属性の型(XDW_ATYPE_*)</param>
        /// <param name="attributeValue">属性値(int または string)</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_SetPageFormAttribute(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int pageFormType,
                          string attributeName,
                          int attributeType,
                          object attributeValue)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Same value rule as XDW_SetAnnotationAttribute.
                if (attributeValue is string)
                {
                    result = XdwapiInternal.XDW_SetPageFormAttributeW(
                                     wHandle, pageFormType, attributeName, attributeType,
                                     (string)attributeValue, IntPtr.Zero);
                }
                else
                {
                    // Same conversion rules as in XDW_SetAnnotationAttribute: a bool true becomes
                    // 1 and null becomes 0.
                    int value = Convert.ToInt32(attributeValue);
                    result = XdwapiInternal.XDW_SetPageFormAttributeW(
                                     wHandle, pageFormType, attributeName, attributeType,
                                     ref value, IntPtr.Zero);
                }
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 設定したページフォームを各ページに反映する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメントまたはバインダ</param>
        /// <param name="otherPageForm">他のページフォームの扱い(XDW_PAGEFORM_STAY/REMOVE)</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_UpdatePageForm(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int otherPageForm)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // otherPageForm is forwarded with no check against the allowed values.
                result = XdwapiInternal.XDW_UpdatePageForm(wHandle, otherPageForm, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        //******************************************************
        // 自動回転とOCR
        //******************************************************
        /// <summary>
        /// ページの向きを文字の向きに合わせて自動で回転する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="page">ページ</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_RotatePageAuto(XDW_DOCUMENT_HANDLE documentHandle, int page)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // Rotates one page per call; page goes to the native side unchanged.
                result = XdwapiInternal.XDW_RotatePageAuto(wHandle, page, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// ページにOCRを実行し、認識した文字をページのテキストにする。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="page">ページ</param>
        /// <param name="ocrEngine">OCRエンジン</param>
        /// <param name="option">OCRオプション、nullなら既定値</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_ApplyOcr(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int page,
                          int ocrEngine,
                          object option)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                // A non-null option is refused with XDW_E_INVALIDARG before any native call, so
                // only IntPtr.Zero ever reaches the native option argument. ocrEngine is passed
                // unchanged.
                if (option != null)
                {
                    return XDW_E_INVALIDARG;
                }
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                result = XdwapiInternal.XDW_ApplyOcr(wHandle, page, ocrEngine, IntPtr.Zero, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        //******************************************************
        // 署名
        //******************************************************
        /// <summary>
        /// ドキュメントの署名の数を取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <returns>署名の数、失敗したらXDW_E_*</returns>
        public static int XDW_GetDocumentSignatureNumber(XDW_DOCUMENT_HANDLE documentHandle)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // The native return value comes back unchanged, so one int carries either the
                // signature count or an error code, and the caller must tell them apart.
                result = XdwapiInternal.XDW_GetDocumentSignatureNumber(wHandle, IntPtr.Zero);
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 署名を検証し直す。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="signature">署名の番号(1開始)</param>
        /// <param name="moduleStatus">署名モジュールの状態</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_UpdateSignatureStatus(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int signature,
                      ref XDW_SIGNATURE_MODULE_STATUS moduleStatus)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                // A structure is always passed. Its contents are copied into moduleStatus only
                // when moduleStatus is non-null, and also when the call failed.
                var out_status = XdwapiInternal.create_XDW_SIGNATURE_MODULE_STATUS();
                result = XdwapiInternal.XDW_UpdateSignatureStatus(wHandle, signature, ref out_status, IntPtr.Zero);
                if (moduleStatus != null)
                {
                    moduleStatus.SignatureType = out_status.nSignatureType;
                    moduleStatus.ErrorStatus = out_status.nErrorStatus;
                }
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        /// <summary>
        /// 署名の情報を取得する。
        /// </summary>
        /// <param name="documentHandle">対象となるドキュメント</param>
        /// <param name="signature">署名の番号(1開始)</param>
        /// <param name="signatureInfo">署名の共通情報</param>
        /// <param name="data">署名の種類ごとの情報
        /// (XDW_SIGNATURE_STAMP_INFO_V5 または XDW_SIGNATURE_PKI_INFO_V5)</param>
        /// <param name="moduleStatus">署名モジュールの状態</param>
        /// <returns>正常に終了したら0</returns>
        public static int XDW_GetSignatureInformation(
                          XDW_DOCUMENT_HANDLE documentHandle,
                          int signature,
                      ref XDW_SIGNATURE_INFO_V5 signatureInfo,
                      ref object data,
                      ref XDW_SIGNATURE_MODULE_STATUS moduleStatus)
        {
            int result = XDW_E_UNEXPECTED;
            try
            {
                IntPtr wHandle = IntPtr.Zero;
                if (documentHandle != null)
                {
                    wHandle = documentHandle.Handle;
                }
                var out_info = XdwapiInternal.create_XDW_SIGNATURE_INFO_V5();
                var out_status = XdwapiInternal.create_XDW_SIGNATURE_MODULE_STATUS();
                // The first call gives the signature type, which decides the detail structure
                // that the second call fills.
                result = XdwapiInternal.XDW_GetSignatureInformation(
                                 wHandle, signature, ref out_info, IntPtr.Zero, ref out_status, IntPtr.Zero);
                // The detail call runs only when the first call returned 0 and the type is stamp
                // or PKI. For any other type, or a failed first call, data keeps whatever the
                // caller passed in.
                if (result == 0 && out_info.nSignatureType == XDW_SIGNATURE_STAMP)
                {
                    var out_stamp = XdwapiInternal.create_XDW_SIGNATURE_STAMP_INFO_V5();
                    // The second call passes out_info and out_status again along with the stamp
                    // structure, so what they hold after the method comes from this call.
                    result = XdwapiInternal.XDW_GetSignatureInformation(
                                     wHandle, signature, ref out_info, ref out_stamp, ref out_status, IntPtr.Zero);
                    var stamp = new XDW_SIGNATURE_STAMP_INFO_V5();
                    stamp.StampName = out_stamp.lpStampName;
                    stamp.OwnerName = out_stamp.lpOwnerName;
                    // ValidDate goes through ConvertTimeToDateTime, so it arrives as local time.
                    stamp.ValidDate = ConvertTimeToDateTime(out_stamp.nValidDate);
                    stamp.Remarks = out_stamp.lpRemarks;
                    stamp.DocVerificationStatus = out_stamp.nDocVerificationStatus;
                    stamp.StampVerificationStatus = out_stamp.nStampVerificationStatus;
                    // data is assigned the new object after the second call, whatever that call
                    // returned.
                    data = stamp;
                }
                else if (result == 0 && out_info.nSignatureType == XDW_SIGNATURE_PKI)
                {
                    var out_pki = XdwapiInternal.create_XDW_SIGNATURE_PKI_INFO_V5();
                    // Same re-query as the stamp branch, with the PKI structure in the detail
                    // slot.
                    result = XdwapiInternal.XDW_GetSignatureInformation(
                                     wHandle, signature, ref out_info, ref out_pki, ref out_status, IntPtr.Zero);
                    var pki = new XDW_SIGNATURE_PKI_INFO_V5();
                    pki.Module = out_pki.lpModule;
                    pki.SubjectDN = out_pki.lpSubjectDN;
                    pki.Subject = out_pki.lpSubject;
                    pki.IssuerDN = out_pki.lpIssuerDN;
                    pki.Issuer = out_pki.lpIssuer;
                    pki.NotBefore = out_pki.lpNotBefore;
                    pki.NotAfter = out_pki.lpNotAfter;
                    pki.Serial = out_pki.lpSerial;
                    pki.Remarks = out_pki.lpRemarks;
                    pki.SigningTime = out_pki.lpSigningTime;
                    pki.DocVerificationStatus = out_pki.nDocVerificationStatus;
                    pki.CertVerificationType = out_pki.nCertVerificationType;
                    pki.CertVerificationStatus = out_pki.nCertVerificationStatus;
                    // The certificate bytes are allocated by the native side and freed here.
                    if (out_pki.pSignerCert != IntPtr.Zero)
                    {
                        // nSignerCertSize sets both the array length and the number of bytes
                        // copied; a size of 1024, for example, copies 1024 bytes from pSignerCert.
                        // If X509Certificate2 then throws a CryptographicException for bytes it
                        // cannot parse, the catch block turns it into an error code. In that case
                        // data is not assigned, and signatureInfo and moduleStatus are not filled.
                        byte[] cert = new byte[out_pki.nSignerCertSize];
                        Marshal.Copy(out_pki.pSignerCert, cert, 0, cert.Length);
                        XdwapiInternal.GlobalFree(out_pki.pSignerCert);
                        pki.SignerCert = new System.Security.Cryptography.X509Certificates.X509Certificate2(cert);
                    }
                    data = pki;
                }

                // The common fields and module status are copied after either branch. They are
                // also copied when the type matched neither branch or the first call failed.
                if (signatureInfo != null)
                {
                    signatureInfo.SignatureType = out_info.nSignatureType;
                    signatureInfo.Page = out_info.nPage;
                    signatureInfo.HorPos = out_info.nHorPos;
                    signatureInfo.VerPos = out_info.nVerPos;
                    signatureInfo.Width = out_info.nWidth;
                    signatureInfo.Height = out_info.nHeight;
                    // SignedTime is converted the same way as ValidDate.
                    signatureInfo.SignedTime = ConvertTimeToDateTime(out_info.nSignedTime);
                }
                if (moduleStatus != null)
                {
                    moduleStatus.SignatureType = out_status.nSignatureType;
                    moduleStatus.ErrorStatus = out_status.nErrorStatus;
                }
            }
            catch (Exception e)
            {
                result = ConvertExceptionToDocuWorksErrorCode(e);
            }
            return result;
        }

        // Native times are seconds since 1970-01-01 UTC; they are shown as local time.
        private static DateTime ConvertTimeToDateTime(long time)
        {
            // For example, 86400 yields a point one day after the start of the count in UTC.
            // ToLocalTime then shifts it by the machine's offset, so in a zone nine hours ahead
            // the hour reads 9. Values far outside the DateTime range make AddSeconds throw
            // ArgumentOutOfRangeException, which XDW_GetSignatureInformation catches and turns
            // into an error code.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(time).ToLocalTime();
        }
    }
}
