/*
 * Converts DocuWorks documents (.xdw) and binders (.xbd) to PDF, started either by a path given as
 * the first command-line argument once the form is shown or by a file dropped onto the window.
 * Each conversion deletes any same-named PDF beside the input, prints the input through
 * dwviewer.exe to the "DocuWorks PDF" printer on a worker thread, then polls until the output
 * exists and can be opened exclusively. For a binder, document names and page counts are first
 * read through the toolkit, turned into start pages, and written into the PDF as outlines with
 * PdfSharp after printing. The isProcessing flag spans each conversion and makes drag-enter and
 * drop refuse files while it is set.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using static DravoNor.FB.DocuWorks.Toolkit.Xdwapi;

namespace DtoP
{
    public class Form1 : Form
    {
        /// <summary>
        /// Set at the start of each conversion, before its first await, and cleared in its finally
        /// block, so a drop arriving while a conversion is running sees true and is ignored.
        /// </summary>
        private bool isProcessing = false;

        public Form1()
        {
            InitializeComponent();

            // フォーム設定
            this.AllowDrop = true;
            this.DragEnter += Form1_DragEnter;
            this.DragDrop += Form1_DragDrop;
            this.Shown += Form1_Shown;

            // Makes code-page encodings available to Encoding.GetEncoding on .NET Core and later,
            // which otherwise offer only a few; it runs before any document is opened.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            // The illustration is drawn at 200×200, the same size the picture box is given, so it
            // is shown unscaled.
            Bitmap bitmap = CreateAppIllustration(200, 200);
            if (pictureBox1 != null)
            {
                pictureBox1.Size = new Size(200, 200);
                pictureBox1.Image = bitmap;
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shown fires after the first paint, so the window and its status title are visible while
        /// a command-line conversion runs.
        /// </summary>
        private async void Form1_Shown(object? sender, EventArgs e)
        {
            // アプリが起動して最初の描画が終わった直後にここが実行される
            // コマンドライン引数（絶対パス）を確認
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the executable itself, so only args[1] is read and any further arguments
            // are ignored; an unknown extension does nothing and leaves the form open.
            if (args.Length > 1)
            {
                string filePath = args[1];
                // Lower-casing lets "Report.XDW" match ".xdw".
                string extension = Path.GetExtension(filePath).ToLower();

                if (extension == ".xbd")
                {
                    await ConvertBinderToPdfWithBookmarksAsync(filePath);
                    // Close runs after the user dismisses the result box, on success or failure,
                    // because the convert methods report errors themselves and return normally.
                    this.Close(); // 完了したらアプリを閉じる
                }
                else if (extension == ".xdw")
                {
                    await ConvertXdwToPdfAsync(filePath);
                    this.Close(); // 完了したらアプリを閉じる
                }
            }
        }

        // xdw や xbd をドラッグ＆ドロップで受け付ける
        private void Form1_DragEnter(object? sender, DragEventArgs e)
        {
            // Showing no drop effect while converting gives the user a no-drop cursor before they
            // release the file.
            if (isProcessing)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (e.Data != null && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        // D&D のあとにファイルを受け取って処理を開始
        private async void Form1_DragDrop(object? sender, DragEventArgs e)
        {
            if (isProcessing || e.Data == null) return;

            string[]? filePaths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (filePaths != null && filePaths.Length > 0)
            {
                // Only the first of several dropped files is converted; the others are ignored.
                string filePath = filePaths[0];
                string extension = Path.GetExtension(filePath).ToLower();

                if (extension == ".xbd")
                {
                    await ConvertBinderToPdfWithBookmarksAsync(filePath);
                }
                else if (extension == ".xdw")
                {
                    await ConvertXdwToPdfAsync(filePath);
                }
                else
                {
                    MessageBox.Show("DocuWorksファイル (.xdw または .xbd) をドロップしてください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// 単一の .xdw ファイルを PDF に変換する（UIスレッドをブロックしない非同期処理）
        /// </summary>
        private async Task ConvertXdwToPdfAsync(string xdwPath)
        {
            isProcessing = true;
            this.UseWaitCursor = true;
            // UpdateStatus overwrites the title, so it is saved here and restored in the finally
            // block, including after the early return on failure.
            string originalTitle = this.Text;

            UpdateStatus("PDFへ変換印刷中...");

            // The PDF goes beside the input with the same base name, e.g. C:\docs\a.xdw gives
            // C:\docs\a.pdf; a null directory falls back to "" and a bare file name.
            string pdfPath = Path.Combine(Path.GetDirectoryName(xdwPath) ?? "", Path.GetFileNameWithoutExtension(xdwPath) + ".pdf");
            
            try
            {
                // 古い PDF がロックされたままになる競合を防ぐ
                // A failed delete throws and is reported below, so a stale file is never taken as
                // the result.
                if (File.Exists(pdfPath))
                {
                    File.Delete(pdfPath);
                }

                // Printing and polling can each block for up to 60 seconds, so both run on the
                // thread pool; the result is true only if the viewer launched and the PDF exists
                // afterwards.
                bool success = await Task.Run(() =>
                {
                    if (!PrintToDocuWorksPdf(xdwPath, pdfPath))
                    {
                        return false;
                    }
                    WaitForFileCompletion(pdfPath);
                    // WaitForFileCompletion returns no result, even when its time runs out, so
                    // existence is checked again here.
                    return File.Exists(pdfPath);
                });

                if (!success)
                {
                    MessageBox.Show("PDF変換に失敗しました。ファイルや環境を確認してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                UpdateStatus("処理完了");
                MessageBox.Show($"完了しました！\n\n出力先:\n{pdfPath}", "成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"処理中に例外が発生しました:\n{ex.Message}", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Text = originalTitle;
                this.UseWaitCursor = false;
                isProcessing = false;
            }
        }

        /// <summary>
        /// バインダー（.xbd）を解析・PDF変換し、目次（しおり）を書き込む
        /// </summary>
        private async Task ConvertBinderToPdfWithBookmarksAsync(string binderPath)
        {
            isProcessing = true;
            this.UseWaitCursor = true;
            string originalTitle = this.Text;

            UpdateStatus("バインダーの解析中...");

            string pdfPath = Path.Combine(Path.GetDirectoryName(binderPath) ?? "", Path.GetFileNameWithoutExtension(binderPath) + ".pdf");

            // Filled inside Task.Run on a worker thread and read only after the await completes,
            // which orders the writes before AddBookmarksToPdf reads the list.
            List<BookmarkInfo> bookmarks = new List<BookmarkInfo>();

            try
            {
                // 古い PDF がロックされたままになる競合を防ぐ
                if (File.Exists(pdfPath))
                {
                    File.Delete(pdfPath);
                }

                // バックグラウンドで目次取得 & PDF出力
                bool success = await Task.Run(() =>
                {
                    // Xdwapi を使って目次をメモリに取得（UIブロックを避けるためワーカースレッドで実行）
                    XDW_DOCUMENT_HANDLE binderHandle = new XDW_DOCUMENT_HANDLE();
                    // A negative toolkit return code means failure; returning false skips printing
                    // and shows the generic failure box.
                    int ret = XDW_OpenDocumentHandle(binderPath, ref binderHandle, null);
                    
                    if (ret < 0)
                    {
                        return false;
                    }
                    
                    try
                    {
                        XDW_DOCUMENT_INFO binderInfo = new XDW_DOCUMENT_INFO();
                        ret = XDW_GetDocumentInformation(binderHandle, ref binderInfo);
                        
                        // Only a binder is read further. Any other type returns false, and
                        // nothing is printed.
                        if (ret < 0 || binderInfo.DocType != XDW_DT_BINDER)
                        {
                            return false;
                        }

                        // Running 1-based page counter: documents of 3, 5 and 2 pages get start
                        // pages 1, 4 and 9.
                        int currentPage = 1;
                        // Documents in a binder are indexed from 1 to Documents inclusive.
                        for (int i = 1; i <= binderInfo.Documents; i++)
                        {
                            string docName = string.Empty;
                            XDW_GetDocumentNameInBinder(binderHandle, i, ref docName);
                            
                            XDW_DOCUMENT_INFO docInfo = new XDW_DOCUMENT_INFO();
                            XDW_GetDocumentInformationInBinder(binderHandle, i, ref docInfo);
                            
                            // The bookmark is recorded before this document's pages are added, so
                            // it points at its first page.
                            bookmarks.Add(new BookmarkInfo { Title = docName, PageNumber = currentPage });
                            currentPage += docInfo.Pages;
                        }
                    }
                    finally
                    {
                        // The toolkit handle is closed in finally, so it is released before
                        // dwviewer opens the same binder for printing.
                        XDW_CloseDocumentHandle(binderHandle);
                    }

                    // PDF出力
                    this.Invoke(() => UpdateStatus("PDFへ変換印刷中..."));
                    if (!PrintToDocuWorksPdf(binderPath, pdfPath))
                    {
                        return false;
                    }
                    
                    WaitForFileCompletion(pdfPath);
                    return File.Exists(pdfPath);
                });

                if (!success)
                {
                    MessageBox.Show("処理に失敗しました。ファイルや環境を確認してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // PDFに目次を追加（バックグラウンドで実行）
                UpdateStatus("PDFにしおりを書き込み中...");
                // The PDF is rewritten in place on a worker thread; any exception it throws comes
                // back through the await and is shown by the catch below.
                await Task.Run(() => AddBookmarksToPdf(pdfPath, bookmarks));

                UpdateStatus("処理完了");
                MessageBox.Show($"完了しました！\n\n出力先:\n{pdfPath}", "成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"処理中に例外が発生しました:\n{ex.Message}", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Text = originalTitle;
                this.UseWaitCursor = false;
                isProcessing = false;
            }
        }

        /// <summary>
        /// Sets the title to "DtoP - [message]" and also sets the text of a Label named lblStatus,
        /// found by searching child controls recursively; if none is found, only the title changes.
        /// </summary>
        private void UpdateStatus(string message)
        {
            this.Text = $"DtoP - [{message}]";
            var foundControls = this.Controls.Find("lblStatus", true);
            if (foundControls.Length > 0 && foundControls[0] is Label lbl)
            {
                lbl.Text = message;
            }
        }

        /// <summary>
        /// DocuWorks 仮想プリンターを経由して、DocuWorks 文書を PDF に変換する
        /// </summary>
        private bool PrintToDocuWorksPdf(string inputPath, string outputPdfPath)
        {
            try
            {
                // The first of two fixed install locations is tried, then the second; if neither
                // exists, false is returned without starting a process.
                string dwViewerPath = @"C:\Program Files (x86)\DRAVONOR\DocuWorks\bin\dwviewer.exe";
                if (!File.Exists(dwViewerPath))
                {
                    dwViewerPath = @"C:\Program Files (x86)\Fuji Xerox\DocuWorks\bin\dwviewer.exe";
                    if (!File.Exists(dwViewerPath)) return false;
                }

                // /spt (印刷先プリンターを指定)
                string args = $"\"{inputPath}\" /spt \"DocuWorks PDF\" \"DocuWorks PDF\" \"{outputPdfPath}\"";

                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = dwViewerPath,
                    Arguments = args,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                // Disposing the Process only releases its handle; a viewer still running after the
                // wait keeps running.
                using (Process? process = Process.Start(startInfo))
                {
                    if (process != null)
                    {
                        // Waits at most 60 seconds. A return of true only means the viewer was
                        // launched without an exception, not that a PDF exists, so callers check
                        // the file themselves.
                        process.WaitForExit(60000);
                    }
                }
                return true;
            }
            catch
            {
                // Any exception while launching, such as a missing or blocked executable, becomes
                // false and is shown to the user as a failed conversion.
                return false;
            }
        }

        /// <summary>
        /// Two phases share one 60-second budget in 500 ms steps: wait for the file to appear, then
        /// retry an exclusive open until it succeeds. A file that appears after 3 s and stays
        /// locked for 2 s more lets the method return after about 5 s; on timeout it just returns.
        /// </summary>
        private void WaitForFileCompletion(string filePath)
        {
            int timeout = 60000;
            int elapsed = 0;

            while (!File.Exists(filePath) && elapsed < timeout)
            {
                System.Threading.Thread.Sleep(500);
                elapsed += 500;
            }

            while (elapsed < timeout)
            {
                try
                {
                    // Opening with FileShare.None fails with IOException while any other handle
                    // holds the file, so success means the printer has finished writing;
                    // FileNotFoundException also derives from IOException, so a file that never
                    // appeared keeps the loop sleeping until the budget is spent.
                    using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        return;
                    }
                }
                catch (IOException)
                {
                    System.Threading.Thread.Sleep(500);
                    elapsed += 500;
                }
            }
        }

        /// <summary>
        /// 出力したPDFに対してしおりをつける
        /// </summary>
        private void AddBookmarksToPdf(string pdfPath, List<BookmarkInfo> bookmarks)
        {
            // Modify mode is needed so outlines can be added and the document saved.
            using (PdfDocument document = PdfReader.Open(pdfPath, PdfDocumentOpenMode.Modify))
            {
                foreach (BookmarkInfo bk in bookmarks)
                {
                    // PageNumber is 1-based and the page list 0-based; a start page past the end
                    // is skipped, e.g. start page 11 in a 10-page PDF gives index 10, which fails
                    // the check and adds no outline.
                    int pageIndex = bk.PageNumber - 1;
                    if (pageIndex >= 0 && pageIndex < document.Pages.Count)
                    {
                        PdfPage page = document.Pages[pageIndex];
                        // Outlines are added at top level in binder order, each linked to its
                        // document's first page.
                        document.Outlines.Add(bk.Title, page, true);
                    }
                }
                document.Save(pdfPath);
            }
        }

        /// <summary>
        /// Holds one binder document's name and its 1-based start page in the combined PDF.
        /// </summary>
        public class BookmarkInfo
        {
            public string Title { get; set; } = string.Empty;
            public int PageNumber { get; set; }
        }

        /// <summary>
        /// Draws a rounded panel, a document icon, an arrow, a PDF icon and centred title text.
        /// Shape coordinates are fixed for a 200-pixel bitmap; only the panel and the text centring
        /// follow width and height.
        /// </summary>
        private Bitmap CreateAppIllustration(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                // 1. モダンな白背景と角丸ボーダー
                using (var path = GetRoundedRectanglePath(new Rectangle(2, 2, width - 4, height - 4), 16))
                {
                    using (var bgBrush = new SolidBrush(Color.FromArgb(248, 249, 250)))
                    using (var borderPen = new Pen(Color.FromArgb(220, 224, 230), 2f))
                    {
                        // The panel is inset by 2 px and the 2 px pen is centred on the path, so
                        // for a width of 200 the border covers pixels 1 to 199 and is not clipped.
                        g.FillPath(bgBrush, path);
                        g.DrawPath(borderPen, path);
                    }
                }

                // 2. DocuWorks 文書ファイルアイコン
                Rectangle docRect = new Rectangle(20, 45, 50, 65);
                using (var docBrush = new SolidBrush(Color.FromArgb(0, 122, 204)))
                using (var docPen = new Pen(Color.FromArgb(0, 80, 150), 2f))
                {
                    g.FillRectangle(docBrush, docRect);
                    g.DrawRectangle(docPen, docRect);
                }
                using (var linePen = new Pen(Color.White, 2f))
                {
                    // The white vertical line runs the full height of the icon rectangle, from y
                    // 45 to 110.
                    g.DrawLine(linePen, 26, 45, 26, 110);
                    g.DrawEllipse(linePen, 30, 55, 6, 6);
                    g.DrawEllipse(linePen, 30, 95, 6, 6);
                }

                // 3. 実線矢印（緑色 #28a745）
                Point[] arrowPoints = {
                    new Point(80, 70), new Point(100, 70), new Point(100, 62),
                    new Point(118, 77), new Point(100, 92), new Point(100, 84), new Point(80, 84)
                };
                using (var arrowBrush = new SolidBrush(Color.FromArgb(40, 167, 69)))
                {
                    // The shaft spans x 80 to 100 and y 70 to 84; the head widens to y 62–92 and
                    // ends in a tip at (118, 77), the shaft's centre line.
                    g.FillPolygon(arrowBrush, arrowPoints);
                }

                // 4. PDF 出力アイコン
                Rectangle pdfRect = new Rectangle(130, 45, 50, 65);
                using (var pdfBrush = new SolidBrush(Color.FromArgb(220, 53, 69)))
                using (var pdfPen = new Pen(Color.FromArgb(160, 30, 45), 2f))
                {
                    g.FillRectangle(pdfBrush, pdfRect);
                    g.DrawRectangle(pdfPen, pdfRect);
                }
                using (var pdfFont = new Font("Arial", 9, FontStyle.Bold))
                using (var pdfTextBrush = new SolidBrush(Color.White))
                {
                    g.DrawString("PDF", pdfFont, pdfTextBrush, 137, 68);
                }

                // 5. テキスト
                using (var titleFont = new Font("Segoe UI", 18, FontStyle.Bold))
                using (var textBrush = new SolidBrush(Color.FromArgb(45, 55, 72)))
                {
                    SizeF titleSize = g.MeasureString("DtoP", titleFont);
                    // Centres the text horizontally, e.g. a title measuring 80 px on a 200 px
                    // bitmap starts at (200 - 80) / 2 = 60.
                    float titleX = (width - titleSize.Width) / 2;
                    g.DrawString("DtoP", titleFont, textBrush, titleX, 130);
                }

                using (var subFont = new Font("Segoe UI", 8, FontStyle.Regular))
                using (var subBrush = new SolidBrush(Color.FromArgb(100, 110, 120)))
                {
                    SizeF subSize = g.MeasureString("DocuWorks to PDF", subFont);
                    float subX = (width - subSize.Width) / 2;
                    g.DrawString("DocuWorks to PDF", subFont, subBrush, subX, 165);
                }
            }
            return bitmap;
        }

        private System.Drawing.Drawing2D.GraphicsPath GetRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            var path = new System.Drawing.Drawing2D.GraphicsPath();
            // A corner arc is bounded by a square with sides of twice the radius; a radius of 16
            // gives a 32 px square.
            int diameter = cornerRadius * 2;
            Rectangle arc = new Rectangle(rect.X, rect.Y, diameter, diameter);

            // The square is moved to each corner in turn, clockwise from top-left; each arc sweeps
            // 90 degrees, and CloseFigure joins the last arc back to the first with a straight
            // edge.
            path.AddArc(arc, 180, 90);
            // For the 2,2,196,196 panel the right-hand squares start at 198 - 32 = 166.
            arc.X = rect.Right - diameter;
            path.AddArc(arc, 270, 90);
            arc.Y = rect.Bottom - diameter;
            path.AddArc(arc, 0, 90);
            arc.X = rect.X;
            path.AddArc(arc, 90, 90);
            path.CloseFigure();

            return path;
        }

        private System.ComponentModel.IContainer? components = null;
        private Button btnSelectFile = null!;
        private ListBox listBoxToc = null!;
        /// <summary>
        /// UpdateStatus locates this label by its Name, "lblStatus", not through this field.
        /// </summary>
        private Label lblStatus = null!;
        private PictureBox pictureBox1 = null!;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed, always-on-top, screen-centred window with file drop enabled and no
        /// minimise or maximise box; its icon comes from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            btnSelectFile = new Button();
            listBoxToc = new ListBox();
            lblStatus = new Label();
            pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // btnSelectFile
            // 
            btnSelectFile.Location = new Point(57, 112);
            btnSelectFile.Name = "btnSelectFile";
            btnSelectFile.Size = new Size(112, 34);
            btnSelectFile.TabIndex = 0;
            btnSelectFile.Text = "btnSelectFile";
            btnSelectFile.UseVisualStyleBackColor = true;
            btnSelectFile.Visible = false;
            // 
            // listBoxToc
            // 
            listBoxToc.FormattingEnabled = true;
            listBoxToc.Location = new Point(45, 168);
            listBoxToc.Name = "listBoxToc";
            listBoxToc.Size = new Size(137, 29);
            listBoxToc.TabIndex = 1;
            listBoxToc.Visible = false;
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.Location = new Point(12, 32);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(0, 25);
            lblStatus.TabIndex = 2;
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new Point(18, 12);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(200, 200);
            pictureBox1.TabIndex = 3;
            pictureBox1.TabStop = false;
            // 
            // Form1
            // 
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(235, 239);
            Controls.Add(pictureBox1);
            Controls.Add(lblStatus);
            Controls.Add(listBoxToc);
            Controls.Add(btnSelectFile);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form1";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Docuworks バインダー to PDF";
            TopMost = true;
            Load += Form1_Load;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
