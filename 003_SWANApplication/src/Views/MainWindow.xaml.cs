/*
 * Hosts the application's four pages in one transition control, owns the progress, settings, help
 * and version-check windows, and saves every captured result as a PDF, PNG or JPG file. Startup
 * runs in a fixed order: the constructor restores the window size from settings, Window_Loaded
 * creates the sub-windows and pages and registers for USB device notifications, and
 * InitializeLayout then marks the layout as ready. A save runs on a BackgroundWorker while
 * closeType_ blocks closing and accelerator keys, and the progress window reports each item. The
 * same closeType_ value decides whether Window_Closing prompts, cancels or lets the window go.
 */
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using iTextSharp.text;
using iTextSharp.text.pdf;
using emanual.Wpf.Controls;
using USBClassLibrary;
using System;

namespace SWANApplication.Views
{
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// States of closeType_: Dormant makes Window_Closing ask the user, UnderProcessing cancels
		/// every close and swallows key presses during a save, and AllowExit lets Closing pass with
		/// no prompt.
		/// </summary>
		public enum CloseType
		{
			Dormant,
			UnderProcessing,
			AllowExit
		}

		/// <summary>
		/// The numeric values 0 to 3 are cast to int and passed to PART_Transition.ShowPage, so
		/// they must match the order in which Window_Loaded adds the pages.
		/// </summary>
		public enum PageType
		{
			Photography,
			Result,
			Trimming,
			Correct
		}

		// 最小ウィンドウ幅
		public const double WINDOW_WIDTH_MIN = 1040.0d;

		// 最小ウィンドウ高さ
		public const double WINDOW_HEIGHT_MIN = 722.0d;

		// 既定ウィンドウ幅
		public const double WINDOW_WIDTH_DEFAULT = WINDOW_WIDTH_MIN;

		// 既定ウィンドウ高さ
		public const double WINDOW_HEIGHT_DEFAULT = 768.0d;

		// 保存名表示文字数制限
		public const int SAVENAME_LIMIT_COUNT = 18;


		// 各ページへの参照
		public PhotographyPage PART_PhotographyPage { get; set; }
		public ResultPage PART_ResultPage { get; set; }
		public TrimmingPage PART_TrimmingPage { get; set; }
		public CorrectPage PART_CorrectPage { get; set; }

		// 進捗表示へのアクセス
		public ProgressWindow ProgressWindow { get; set; }

		// 設定画面への参照
		public SettingWindow2 SettingWindow { get; set; }

		// ヘルプ画面への参照
		public HelpWindow HelpWindow { get; set; }

		// バージョンチェック画面への参照
		public VersionCheckWindow VersionCheckWindow { get; set; }

		// レイアウト初期化済みか
		private bool isLayoutInitialized_ = false;
		/// <summary>
		/// Set to true only by InitializeLayout and reset in Window_Closed; while false, size
		/// changes are not forwarded to the pages and closed sub-windows are not recreated.
		/// </summary>
		public bool IsLayoutInitialized
		{
			get { return isLayoutInitialized_; }
		}

		// ウィンドウが変更される直前のサイズ
		private double beforeChangeWindowWidth = 0;
		/// <summary>
		/// Last known window size, first taken from settings in InitializeWindowSize and then
		/// updated after each resize; a value of 0 means no size has been recorded yet.
		/// </summary>
		private double beforeChangeWindowHeight = 0;

		// 必須終了設定
		private CloseType closeType_ = CloseType.Dormant;

		// ウィンドウ終了要求出力
		public bool IsShowExitWindow
		{
			// Returns false only while a save is running; in the Dormant and AllowExit states it
			// returns true.
			get
			{
				// 処理中の場合は無条件に終了禁止
				if (closeType_ == CloseType.UnderProcessing) return false;

				// それ以外は終了処理を発行するか
				return true;
			}
			// Writing true resets to Dormant and writing false sets AllowExit; this setter never
			// produces UnderProcessing.
			set
			{
				// 終了処理結果から次回があるか取得する
				closeType_ = value == true ? CloseType.Dormant : CloseType.AllowExit;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MainWindow()
		{
			// The XAML must be built before InitializeWindowSize assigns Left, Top, Width and
			// Height.
			InitializeComponent();

			// ウィンドウサイズを取得する
			InitializeWindowSize();

			return;
		}

		/// <summary>
		/// Modelアクセッサ
		/// </summary>
		public Model Model
		{
			// Looked up through the running App on every access, so no reference to the model is
			// stored in this window.
			get { return ((App)Application.Current).Model; }
		}
		
		/// <summary>
		/// ページ種別取得
		/// </summary>
		/// <returns>ページ種別</returns>
		public PageType GetCurrentPageType()
		{
			// Pages are matched by reference; if none matches, Trace.Assert fails and Photography
			// is returned as the fallback.
			PageType page_type = PageType.Photography;
			if (PART_Transition.GetPage().Equals(PART_PhotographyPage) == true)
			{
				page_type = PageType.Photography;
			}
			else if (PART_Transition.GetPage().Equals(PART_ResultPage) == true)
			{
				page_type = PageType.Result;
			}
			else if (PART_Transition.GetPage().Equals(PART_TrimmingPage) == true)
			{
				page_type = PageType.Trimming;
			}
			else if (PART_Transition.GetPage().Equals(PART_CorrectPage) == true)
			{
				page_type = PageType.Correct;
			}
			else
			{
				System.Diagnostics.Trace.Assert(false);
			}
			return page_type;
		}

		/// <summary>
		/// ページインスタンス取得
		/// </summary>
		public UserControl GetPage(PageType type)
		{
			UserControl page = null;
			// Returns null for a value outside the enum, and also before Window_Loaded has created
			// the pages.
			switch (type)
			{
			case PageType.Photography: page = PART_PhotographyPage; break;
			case PageType.Result: page = PART_ResultPage; break;
			case PageType.Trimming: page = PART_TrimmingPage; break;
			case PageType.Correct: page = PART_CorrectPage; break;
			}
			return page;
		}

		/// <summary>
		/// ページ表示
		/// </summary>
		/// <param name="type">ページ種別</param>
		public void ShowPage(PageType type)
		{
			// Each page is made visible before the transition switches to its index.
			switch (type)
			{
			case PageType.Photography: // 撮影ページ
				PART_PhotographyPage.Visibility = Visibility.Visible;
				PART_Transition.ShowPage((int)PageType.Photography);
				break;

			case PageType.Result: // 結果ページ
				PART_ResultPage.Visibility = Visibility.Visible;
				PART_Transition.ShowPage((int)PageType.Result);
				break;

			case PageType.Trimming: // トリミングページ
				PART_TrimmingPage.Visibility = Visibility.Visible;
				PART_Transition.ShowPage((int)PageType.Trimming);
				break;

			case PageType.Correct: // 傾き補正ページ
				PART_CorrectPage.Visibility = Visibility.Visible;
				PART_Transition.ShowPage((int)PageType.Correct);
				break;
			}
		}
		
		/// <summary>
		/// 設定画面モーダル表示
		/// </summary>
		public void ShowSettingWindow()
		{
			// 設定画面の生成に失敗している場合は抜ける
			if (SettingWindow == null) return;
			
			// 撮影ページでは設定画面モーダル表示前に入力、プレビューの停止が必要
			if (PART_Transition.GetPage().Equals(PART_PhotographyPage) == true)
			{
				// 入力の禁止
				Model.ShortcutKeyManager.IsEnable = false;
				// Shortcut keys and page buttons are disabled before the camera input stops, so
				// nothing can be triggered while the stop is in progress.
				PART_PhotographyPage.EnableButtons(false);
				PART_PhotographyPage.SetPreviewVisibility(true);

				// バッググラウンドでプレビュー停止
				bool is_ok = true;
				// StopInput runs on a worker thread; the completion handler runs back on the UI
				// thread, where the modal settings window is shown only if the stop succeeded.
				BackgroundWorker worker = new BackgroundWorker();
				worker.DoWork += (_sender, _e) => 
				{ is_ok = Model.Camera.StopInput(); };
				worker.RunWorkerCompleted += (_sender, _e) => 
				{
					// 処理に成功したら設定画面を表示
					if (is_ok == true) SettingWindow.DoModalCenter();

					// 入力の再開
					Model.ShortcutKeyManager.IsEnable = true;
				};
				worker.RunWorkerAsync();
			}
			// 撮影ページ以外ではそのまま設定画面を表示
			else
			{
				SettingWindow.DoModalCenter();
			}
		}

		/// <summary>
		/// ヘルプ画面モーダル表示
		/// </summary>
		public void ShowHelpWindow()
		{
			// ヘルプ画面の生成に失敗している場合は抜ける
			if (HelpWindow == null)
			{
				return;
			}
			
			// The help window receives the page type and the current result's mode; the
			// photography page passes PhotoMode.None because it has no current result.
			UserControl page = PART_Transition.GetPage();
			if (page.Equals(PART_PhotographyPage) == true)
			{
				HelpWindow.SetCurrentPage(MainWindow.PageType.Photography, SWANApplication.Model.PhotoMode.None);
			}
			else if (page.Equals(PART_ResultPage) == true)
			{
				HelpWindow.SetCurrentPage(MainWindow.PageType.Result, Model.CurrentResult.Mode);
			}
			else if (page.Equals(PART_CorrectPage) == true)
			{
				HelpWindow.SetCurrentPage(MainWindow.PageType.Correct, Model.CurrentResult.Mode);
			}
			else if (page.Equals(PART_TrimmingPage) == true)
			{
				HelpWindow.SetCurrentPage(MainWindow.PageType.Trimming, Model.CurrentResult.Mode);
			}
			HelpWindow.ShowCenter();
			return;
		}

		/// <summary>
		/// 保存画面表示
		/// </summary>
		public void ShowSaveWindow(DelegateSaveCompleted onSaveCompleted)
		{
			// 保存ダイアログの生成に失敗したら何も行わない
			var sfd = new SaveFileDialog();
			if (sfd == null) return;

			// 保存名の作成
			string target_name = "無題";
			// The default name is "無題". When the setting equals 1, the name is the creation time
			// of the first result in yyyyMMdd_HHmmss form, which requires at least one result.
			if (Properties.Settings.Default.SaveSettings_FileNameType == 1)
			{
				target_name = Model.ResultCollections[0].CreationTime.ToString("yyyyMMdd_HHmmss");
			}

			// 保存フォルダがなければ作る
			if (Directory.Exists(Model.UserSavePath) == false)
			{
				// If the remembered folder is gone, the configured folder is used; if that is also
				// missing, the desktop is used and saved back to settings.
				if (Directory.Exists(Properties.Settings.Default.SaveSettings_FolderPath) == false)
				{
					Properties.Settings.Default.SaveSettings_FolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
					Properties.Settings.Default.Save();
				}
				Model.UserSavePath = Properties.Settings.Default.SaveSettings_FolderPath;
			}
			
			// 保存名が被るようならナンバリング
			string base_name = target_name;
			int cnt = 2;
			while (true)
			{
				// Any entry that starts with the candidate name counts as a clash. Example: if
				// "無題.pdf" exists, the loop tries "無題_2", then "無題_3", and so on until no entry
				// has that prefix.
				string[] entries = Directory.GetFileSystemEntries(Model.UserSavePath, target_name + "*");
				if (entries.Length == 0)
				{
					break;
				}
				else
				{
					target_name = base_name + "_" + (cnt++).ToString();
				}
			}
			sfd.FileName = target_name;
			sfd.InitialDirectory = Model.UserSavePath;
			string ext = "";
			// Filter indexes start at 1: 1 and 2 are PDF, 3 and 4 are PNG, 5 and 6 are JPG. Odd
			// indexes mean original size and even indexes mean the reduced size, and the shrink
			// flag depends on that.
			sfd.Filter = "PDF（オリジナル）" + @"|*.pdf" +
					     "|PDF（縮小版）" + @"|*.pdf" +
						 "|PNG（オリジナル）" + @"|*.png" +
						 "|PNG（縮小版）" + @"|*.png" +
						 "|JPG（オリジナル）" + @"|*.jpg;*.jpeg" +
						 "|JPG（縮小版）" + @"|*.jpg;*.jpeg" + "";
			sfd.FilterIndex = 1;
			// The starting filter comes from the saved format (0 PDF, 1 PNG, 2 JPG) and size type
			// (0 original). For example, PNG with a non-zero size type gives index 4; an unknown
			// format asserts and keeps index 1.
			switch (Properties.Settings.Default.SaveSettings_FormatType)
			{
			case 0: // PDF
				sfd.FilterIndex = Properties.Settings.Default.SaveSettings_FileSizeType == 0 ? 1 : 2;
				break;

			case 1: // PNG
				sfd.FilterIndex = Properties.Settings.Default.SaveSettings_FileSizeType == 0 ? 3 : 4;
				break;

			case 2: // JPG
				sfd.FilterIndex = Properties.Settings.Default.SaveSettings_FileSizeType == 0 ? 5 : 6;
				break;

			default:
				System.Diagnostics.Trace.Assert(false);
				break;
			}
			sfd.Title = "名前を付けて保存";
			sfd.RestoreDirectory = true;
			sfd.OverwritePrompt = true;
			sfd.CheckPathExists = true;
			bool? result = sfd.ShowDialog();
			// Only an explicit false from the dialog stops here.
			if (result == false) return;

			// The chosen folder is remembered so that the next save starts there.
			string folder = Path.GetDirectoryName(sfd.FileName);
			Model.UserSavePath = folder;
			ext = Path.GetExtension(sfd.FileName);
			ext = ext.ToLower();
			// For an unknown extension, the whole file name becomes the base name and the
			// extension follows the filter. Example: "scan.txt" with filter 4 gives the name
			// "scan.txt" and the extension ".png".
			if (ext.Equals(".pdf") == false && ext.Equals(".png") == false && ext.Equals(".jpg") == false && ext.Equals(".jpeg") == false)
			{
				target_name = Path.GetFileName(sfd.FileName);
				ext = GetExtentionStringFromFilterIndex(sfd.FilterIndex);
			}
			else
			{
				// For a known extension, the filter is moved to that format's original-size index
				// unless the filter already has the same format (delta 0 means original, -1 means
				// reduced). Example: filter 4 with "a.jpg" gives index 5 and delta 1, so the
				// filter becomes 5; filter 6 with "a.jpg" keeps 6.
				target_name = Path.GetFileNameWithoutExtension(sfd.FileName);
				int filter_index = GetFilterIndexFromExtentionString(ext);
				int delta = filter_index - sfd.FilterIndex;
				if (delta != 0 && delta != -1)
				{
					sfd.FilterIndex = filter_index;
				}
			}
			bool shrink = ((sfd.FilterIndex % 2) == 0);

			// ウィンドウサイズを固定
			ResizeMode prevMode = ResizeMode;
			// Resizing, closing, keys and the page UI stay locked until the completion handler
			// restores ResizeMode and resets closeType_.
			ResizeMode = ResizeMode.NoResize;

			// 処理中は終了してはならないので常に終了条件を与えない
			closeType_ = CloseType.UnderProcessing;

			// 現在のページのUIは処理中は使用させないので無効化
			this.EnableCurrentPageUI(false);

			// 進捗表示画面を表示する
			Mouse.OverrideCursor = Cursors.Wait;
			ProgressWindow.PART_ProgressBar.Value = 0.0d;
			// Names of 18 or more characters are cut to the first 17 characters plus " ..."; a
			// 20-character name shows 17 characters and the ellipsis.
			if (target_name.Length >= SAVENAME_LIMIT_COUNT)
			{
				string savename = target_name.Substring(0, SAVENAME_LIMIT_COUNT - 1);
				savename += " ...";
				ProgressWindow.PART_MessageMain.Text = savename + " を保存しています。";
			}
			else
			{
				ProgressWindow.PART_MessageMain.Text = target_name + " を保存しています。";
			}
			ProgressWindow.PART_ProgressMessage.Text = string.Empty;
			ProgressWindow.PART_Button.IsEnabled = true;
			ProgressWindow.ShowCenter();
			// pageCount is written on the worker thread and read by ProgressChanged to build the
			// "n/max" text.
			int pageCount = 0;
			int maxCount = Model.ResultCollections.Count;

			BackgroundWorker worker = new BackgroundWorker();
			worker.WorkerSupportsCancellation = true;
			worker.WorkerReportsProgress = true;
			// Runs on a worker thread; any exception thrown here reaches RunWorkerCompleted as
			// _e.Error instead of crashing the application.
			worker.DoWork += (_sender, _e) =>
			{
				// UI更新間に適当な無意味スリープ
				System.Threading.Thread.Sleep(100);

				// PDFを作るのに必要なインスタンスを作成する
				Document doc = null;
				// PDF filters write a single file named target_name plus extension, with one page
				// per result.
				if (sfd.FilterIndex == 1 || sfd.FilterIndex == 2)
				{
					doc = new Document();
					PdfWriter.GetInstance(doc, new FileStream(Path.Combine(folder, target_name + ext), FileMode.Create));
					doc.Open();
				}

				string newDir = Path.Combine(folder, target_name);
				// For image formats with more than one result, a subfolder named after target_name
				// holds files named name_1, name_2 and so on; a single result is written straight
				// into the chosen folder.
				if (maxCount > 1 && doc == null)
				{
					// フォルダの作成
					try
					{
						Directory.CreateDirectory(newDir);
					}
					catch (Exception ex)
					{
						throw new ApplicationException("フォルダの作成に失敗しました。\n" + ex.Message);
					}
				}

				try
				{
					for (int i = 0; i < maxCount; ++i)
					{
						// Progress is reported before and after each item. With 4 results, item
						// index 1 reports 25 at its start and 50 when it finishes.
						worker.ReportProgress(i * 100 / maxCount);
						// Cancellation is checked only when an item starts, so the current item
						// always finishes, and files already written remain.
						if (worker.CancellationPending == true)
						{
							// キャンセルフラグが立ったら保存を中断して終了
							_e.Cancel = true;
							break;
						}

						// 保存ファイルの拡張子を選択する
						PhotographResult current_result = Model.ResultCollections[i];
						System.Threading.Thread.Sleep(10);
						// The returned extension replaces ext, so later file names use whatever
						// SetFormatFromExtension returns.
						ext = current_result.SetFormatFromExtension(ext);

						// 撮影結果を保存する
						pageCount = i + 1;
						if (doc != null)
						{
							// Each result is written to a randomly named temporary file in the
							// target folder, loaded as an iTextSharp image, and then deleted; the
							// image is placed at the origin of a page that has exactly its width
							// and height.
							string tempFile = Path.Combine(folder, Path.GetRandomFileName());
							if (current_result.Save(tempFile, shrink, false) == false)
							{
								throw new ApplicationException("一時ファイルの保存に失敗しました。");
							}
							iTextSharp.text.Image img =
								iTextSharp.text.Image.GetInstance(tempFile);
							try
							{
								File.Delete(tempFile);
							}
							catch (Exception ex)
							{
								throw new ApplicationException("一時ファイルの削除の作成に失敗しました。\n" + ex.Message);
							}
							iTextSharp.text.Rectangle pt = new iTextSharp.text.Rectangle(img.Width, img.Height);
							img.SetAbsolutePosition(0, 0);
							bool ret = true;
							// SetPageSize has to come before NewPage so the new page takes this
							// image's size; the results are combined with &= so any single false
							// becomes an error.
							ret &= doc.SetPageSize(pt);
							ret &= doc.NewPage();
							ret &= doc.Add(img);
							if (ret == false)
							{
								throw new ApplicationException("PDFファイルの保存に失敗しました。");
							}
						}
						else
						{
							// 画像ファイルを保存する
							string newFile = maxCount == 1 ? Path.Combine(folder, target_name + ext) :
								Path.Combine(newDir, target_name + "_" + pageCount.ToString() + ext);
							if (current_result.Save(newFile, shrink, false) == false)
							{
								throw new ApplicationException("画像ファイルの保存に失敗しました。");
							}
						}
						worker.ReportProgress(pageCount * 100 / maxCount);
						System.Threading.Thread.Sleep(1000);
					}
				}
				finally
				{
					// The document is closed on success, cancellation and error alike, which
					// finishes the pages already added.
					if (doc != null)
					{
						doc.Close();
						doc.Dispose();
						doc = null;
					}
				}
			};
			// Raised on the UI thread, so the progress window's controls can be updated directly.
			worker.ProgressChanged += (_sender, _e) =>
			{
				ProgressWindow.PART_ProgressBar.Value = (double)_e.ProgressPercentage;
				ProgressWindow.PART_ProgressMessage.Text = _e.ProgressPercentage.ToString() + "% (" + pageCount + "/" + maxCount + ") 終了しました。";
			};
			// 保存キャンセルボタンのハンドラは保存が終わると外す
			RoutedEventHandler onCancelClick = null;
			worker.RunWorkerCompleted += (_sender, _e) =>
			{
				ProgressWindow.PART_Button.Click -= onCancelClick;
				bool isApplyExit = false;
				// The callback runs first (hiding the progress window and showing messages) and
				// sets isApplyExit; closeType_ is then chosen from its outcome.
				onSaveCompleted.Invoke(_e, ref isApplyExit);

				// 保存キャンセル時は、終了キャンセルの記憶
				if (_e.Cancelled == true)
				{
					closeType_ = CloseType.Dormant;
				}
				// 保存エラー時は、終了キャンセルの記憶
				else if (_e.Error != null)
				{
					closeType_ = CloseType.Dormant;
				}
				// 正常終了時は、終了記憶
				else if (isApplyExit == true)
				{
					closeType_ = CloseType.AllowExit;
					// AllowExit must be set before Close so that Window_Closing lets the close
					// through with no prompt.
					Close();
				}
				// 正常終了＋終了キャンセルの場合は終了キャンセルの記憶
				else
				{
					closeType_ = CloseType.Dormant;
				}
				// Only the resize mode is restored here; re-enabling the page UI is left to the
				// callback.
				ResizeMode = prevMode;
			};

			// 保存キャンセルボタンを押したら
			onCancelClick = (_sender, _e) =>
			{
				// The button is disabled after the first click, and CancelAsync only raises
				// CancellationPending, which DoWork reads when the next item starts.
				ProgressWindow.PART_Button.IsEnabled = false;
				ProgressWindow.PART_ProgressMessage.Text = "キャンセル中です。";
				worker.CancelAsync();
			};
			ProgressWindow.PART_Button.Click += onCancelClick;
			worker.RunWorkerAsync();
		}
		
		/// <summary>
		/// 保存完了イベント
		/// </summary>
		private void OnSaveCompleted(RunWorkerCompletedEventArgs e, ref bool isApplyExit)
		{
			// 進捗表示画面を非表示にする
			ProgressWindow.Hide();
			// Used when saving from the close prompt: on cancel or error it shows a message and
			// re-enables the page, and on success it sets isApplyExit so the window closes.
			Mouse.OverrideCursor = null;

			// 保存キャンセル時
			if (e.Cancelled == true)
			{
				Model.Messages.Show("全般.通知.保存キャンセル");

				// 現在のページのUI有効化
				this.EnableCurrentPageUI(true);
			}
			// 保存エラー
			else if (e.Error != null)
			{
				Model.Messages.Show("全般.警告.保存エラー");

				// 現在のページのUI有効化
				this.EnableCurrentPageUI(true);
			}
			else
			{
				isApplyExit = true;
			}
		}

		/// <summary>
		/// ファイルの拡張子の取得
		/// </summary>
		/// <param name="filterIndex">取得対象種別</param>
		/// <returns>ファイルの拡張子</returns>
		private string GetExtentionStringFromFilterIndex(int filterIndex)
		{
			// Indexes 1 and 2, like any unlisted index, give ".pdf"; 3 and 4 give ".png"; 5 and 6
			// give ".jpg".
			string ext = string.Empty;
			switch (filterIndex)
			{
			case 1:
			default:
				ext = ".pdf"; break;
			case 3:
			case 4:
				ext = ".png"; break;
			case 5:
			case 6:
				ext = ".jpg"; break;
			}
			return ext;
		}

		/// <summary>
		/// フィルタインデックスの取得
		/// </summary>
		/// <param name="ext">拡張子</param>
		/// <returns>フィルタインデックス</returns>
		private int GetFilterIndexFromExtentionString(string ext)
		{
			// Returns the original-size index of each format, or 0 for an unknown extension.
			int index = 0;
			ext = ext.ToLower();
			if (ext.Equals(".pdf") == true)
			{
				index = 1;
			}
			else if (ext.Equals(".png") == true)
			{
				index = 3;
			}
			else if (ext.Equals(".jpg") == true || ext.Equals(".jpeg") == true)
			{
				index = 5;
			}
			return index;
		}

		/// <summary>
		/// 操作可能なUIの操作可否設定
		/// </summary>
		/// <param name="isEnable">操作可否</param>
		private void EnableCurrentPageUI(bool isEnable)
		{
			// The result page has only buttons; the other pages also lock canvas operations.
			PageType current_page_type = this.GetCurrentPageType();
			switch (current_page_type)
			{
			case PageType.Photography:
				PhotographyPage photo = (PhotographyPage)this.GetPage(PageType.Photography);
				photo.EnableCanvasOperation(isEnable);
				photo.EnableButtons(isEnable);
				break;

			case PageType.Result:
				ResultPage result = (ResultPage)this.GetPage(PageType.Result);
				result.EnableButtons(isEnable);
				break;

			case PageType.Trimming:
				TrimmingPage trim = (TrimmingPage)this.GetPage(PageType.Trimming);
				trim.EnableCanvasOperation(isEnable);
				trim.EnableButtons(isEnable);
				break;

			case PageType.Correct:
				CorrectPage correct = (CorrectPage)this.GetPage(PageType.Correct);
				correct.EnableCanvasOperation(isEnable);
				correct.EnableButtons(isEnable);
				break;
			}
		}

		/// <summary>
		/// 撮影ページの自動シャッターメニューを強制的に閉じる
		/// </summary>
		private void ClosePhotographyPageAutoShutterMenu(MouseButtonEventArgs e)
		{
			// 撮影ページ表示中のみメニュー外のクリックでメニューを閉じる
			if (PART_Transition.GetPage().Equals(PART_PhotographyPage) == true)
			{
				// A null hit test at the click position means the click fell outside the
				// auto-shutter control, so its menu is closed.
				var autoShutter = PART_PhotographyPage.PART_AutoShutter;
				var hit_result =
					autoShutter.InputHitTest(e.GetPosition(autoShutter));
				if (hit_result == null) autoShutter.OnMenuClose(null);
			}
		}

		/// <summary>
		/// 結果ページのサムネイル一覧を強制的に閉じる
		/// </summary>
		private void HideResultPageThumbnailList(MouseButtonEventArgs e)
		{
			// 結果ページ表示中のみ一覧外のクリックでサムネイル一覧を閉じる
			if (PART_Transition.GetPage().Equals(PART_ResultPage) == true)
			{
				// A click outside the thumbnail list collapses it.
				var thumbnail = PART_ResultPage.PART_ThumbnailListBox;
				var hit_result =
					thumbnail.InputHitTest(e.GetPosition(thumbnail));
				if (hit_result == null) thumbnail.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// 画面がロードされた時
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// サブ画面と各ページを作成する
			try
			{
				// Sub-windows are created and owned by this window before the pages, USB
				// registration and version check. The finally block adds the pages to the
				// transition even if a step throws, in PageType order.
				ProgressWindow = new ProgressWindow();

				// 設定画面を作成
				SettingWindow = new SettingWindow2();
				SettingWindow.Closing += OnClosingSettingWindow;

				// ヘルプ画面を作成
				HelpWindow = new HelpWindow();
				HelpWindow.Closed += OnClosedHelpWindow;

				// バージョンチェック画面を作成
				VersionCheckWindow = new VersionCheckWindow();
				VersionCheckWindow.Closed += OnClosedVersionCheckWindow;
				
				// 親ウィンドウを設定する
				ProgressWindow.Owner = this;
				SettingWindow.Owner = this;
				HelpWindow.Owner = this;
				VersionCheckWindow.Owner = this;

				Model.Messages.Owner = this;
				Model.Messages.Closing = OnClosedMessageBox;

				PART_PhotographyPage = new PhotographyPage();
				PART_ResultPage = new ResultPage();
				PART_TrimmingPage = new TrimmingPage();
				PART_CorrectPage = new CorrectPage();

				// USB機器チェック
				Model.USBDevice.SetDeviceAttachedEventHandler(OnUSBDeviceAttached);
				Model.USBDevice.SetDeviceRemovedEventHandler(OnUSBDeviceRemoved);
				WindowInteropHelper wih = new WindowInteropHelper(this);
				// Registration uses this window's handle; a failure is turned into an exception.
				if (Model.USBDevice.RegisterForDeviceChange(true, wih.Handle) == false)
				{
					throw new Exception();
				}

				// バージョンチェックイベント受信と実行
				Model.VersionChecker.Event += OnVersionCheckCompleted;
				// The completion handler detaches itself on its first call.
				Model.VersionChecker.Check();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// ページを遷移コントロールに追加する
				PART_Transition.AddPage(PART_PhotographyPage);
				PART_Transition.AddPage(PART_ResultPage);
				PART_Transition.AddPage(PART_TrimmingPage);
				PART_Transition.AddPage(PART_CorrectPage);
			}
		}

		/// <summary>
		/// バージョンチェック完了イベント
		/// </summary>
		void OnVersionCheckCompleted(object sender, RoutedEventArgs e)
		{
			// このイベントは1回しか発生しない
			Model.VersionChecker.Event -= OnVersionCheckCompleted;

			// データを抽出する
			VersionCheckEventArgs ex = (VersionCheckEventArgs)e;
			// Only S_NewVersionFound shows a dialog; every other status does nothing.
			VersionChecker.VersionCheckStatus status = ex.Status;

			// サーバーにてバージョンが見つかったらバージョンチェック表示
			if (status == VersionChecker.VersionCheckStatus.S_NewVersionFound)
			{
				VersionCheckMessageBox message_box_window = new VersionCheckMessageBox
				{
					Owner = this,
					IsFoundNewVersion = true
				};
				message_box_window.DoModalCenter();
			}
			return;
		}

		/// <summary>
		/// 表示項目のレイアウトの処理
		/// </summary>
		public void InitializeLayout()
		{
			// Runs once; later calls return at once. The offsets are measured from the default
			// size, so a restored 1200×800 window passes increases of 160 and 32.
			if (isLayoutInitialized_ == true) return;

			// 記録済みのウィンドウサイズがある場合のみ各ページへ通知する
			if (beforeChangeWindowWidth > 0 && beforeChangeWindowHeight > 0)
			{
				// 拡大率を計算し、各ページに通知する
				double increaseWidth = beforeChangeWindowWidth - WINDOW_WIDTH_DEFAULT;
				double increaseHeight = beforeChangeWindowHeight - WINDOW_HEIGHT_DEFAULT;
				PART_PhotographyPage.OnWindowSizeChanged(beforeChangeWindowWidth, beforeChangeWindowHeight, increaseWidth, increaseHeight);
				PART_ResultPage.OnWindowSizeChanged(beforeChangeWindowWidth, beforeChangeWindowHeight, increaseWidth, increaseHeight);
				PART_TrimmingPage.OnWindowSizeChanged(beforeChangeWindowWidth, beforeChangeWindowHeight, increaseWidth, increaseHeight);
				PART_CorrectPage.OnWindowSizeChanged(beforeChangeWindowWidth, beforeChangeWindowHeight, increaseWidth, increaseHeight);
			}

			isLayoutInitialized_ = true;
			return;
		}

		/// <summary>
		/// 画面が閉じられた時
		/// </summary>
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// 終了条件が揃っている場合は何も行わない
			if (closeType_ == CloseType.AllowExit) return;

			// 処理中の場合はキャンセルする
			if (closeType_ == CloseType.UnderProcessing)
			{
				// During a save every close request is refused.
				e.Cancel = true;
				return;
			}

			// 未保存の画像の有無に応じて終了確認を表示する
			MessageBoxResultEx result = MessageBoxResultEx.None;
			// With results: if all are saved, No cancels; if some are unsaved, Center cancels and
			// Right cancels this close and starts a save that closes the window after success; any
			// other answer closes without saving.
			if (Model.ResultCollections.Count > 0)
			{
				// 画像は全て保存済みか
				bool isAllSaved = true;
				foreach (PhotographResult resilt in Model.ResultCollections)
				{
					if (resilt.IsSaved == false)
					{
						isAllSaved = false;
						break;
					}
				}

				// 保存済みの場合
				if (isAllSaved == true)
				{
					result = Model.Messages.Show("全般.通知.未保存なし");
					if (result == MessageBoxResultEx.No)
					{
						e.Cancel = true;
					}
				}
				// 未保存がある場合
				else
				{
					result = Model.Messages.Show("全般.警告.未保存あり");

					// 中央ボタンで終了をキャンセル
					if (result == MessageBoxResultEx.Center)
					{
						e.Cancel = true;
					}

					// 右ボタンで保存してから終了
					else if (result == MessageBoxResultEx.Right)
					{
						e.Cancel = true;
						this.ShowSaveWindow(OnSaveCompleted);
					}
				}
			}
			// 画像がない場合は終了確認
			else
			{
				result = Model.Messages.Show("全般.通知.未保存なし");
				if (result == MessageBoxResultEx.No) e.Cancel = true;
			}
		}
		
		/// <summary>
		/// 画面が閉じられた時
		/// </summary>
		private void Window_Closed(object sender, System.EventArgs e)
		{
			// レイアウト未初期化を初期化
			isLayoutInitialized_ = false;

			// サブウィンドウ達を閉じる
			if (ProgressWindow != null)
			{
				// The flag was already reset above, so the sub-window handlers no longer recreate
				// windows or hide the settings window instead of letting it close.
				ProgressWindow.Close();
				ProgressWindow = null;
			}
			if (SettingWindow != null)
			{
				SettingWindow.Close();
				SettingWindow = null;
			}
			if (HelpWindow != null)
			{
				HelpWindow.Close();
				HelpWindow = null;
			}
			if (VersionCheckWindow != null)
			{
				VersionCheckWindow.Close();
				VersionCheckWindow = null;
			}
			// ウィンドウ位置とサイズを保存する
			{
				// ウインドウ座標の位置の設定
				Properties.Settings.Default.WindowPosX = this.Left;
				Properties.Settings.Default.WindowPosY = this.Top;

				// ウインドウサイズの設定
				Properties.Settings.Default.WindowWidth = this.ActualWidth;
				Properties.Settings.Default.WindowHeight = this.ActualHeight;
				// The saved position and size are read back by InitializeWindowSize on the next
				// start.
				Properties.Settings.Default.Save();
			}
		}

		/// <summary>
		/// ヘルプ画面が閉じられた時
		/// </summary>
		private void OnClosedHelpWindow(object sender, EventArgs e)
		{
			// 初期化後で閉じられた時のみ再度インスタンスを作成しにいっておく
			if (isLayoutInitialized_ == true)
			{
				// A closed WPF window cannot be shown again, so a fresh help window is prepared.
				HelpWindow = new HelpWindow();
				HelpWindow.Closed += OnClosedHelpWindow;
			}
		}

		/// <summary>
		/// バージョンチェック画面が閉じられた時
		/// </summary>
		private void OnClosedVersionCheckWindow(object sender, EventArgs e)
		{
			// 初期化後で閉じられた時のみ再度インスタンスを作成しにいっておく
			if (isLayoutInitialized_ == true)
			{
				// A new instance replaces the closed one so that a later show has a usable window.
				VersionCheckWindow = new VersionCheckWindow();
				VersionCheckWindow.Closed += OnClosedVersionCheckWindow;
			}
		}

		/// <summary>
		/// 設定画面が閉じる時
		/// </summary>
		private void OnClosingSettingWindow(object sender, CancelEventArgs e)
		{
			// After layout initialization the settings window is only hidden, so the same instance
			// is reused.
			if (isLayoutInitialized_ == true)
			{
				// 設定画面は手動で閉じさせない
				e.Cancel = true;
				SettingWindow.Hide();
			}
		}
		
		/// <summary>
		/// メッセージ画面が閉じられた直後に発生するイベント
		/// </summary>
		private void OnClosedMessageBox(object sender, EventArgs e)
		{
			// 画面破棄
			if (sender != null)
			{
				// The box's own close handler runs first; then the shortcut context and keyboard
				// focus return to the current page.
				MessageBoxEx messageBox = (MessageBoxEx)sender;
				messageBox.Window_Closed(sender, e);
			}

			// 現在ページへの入力の復帰
			UserControl current = PART_Transition.GetPage();
			if (current != null)
			{
				Model.ShortcutKeyManager.SetCurrentContext();
				Model.ShortcutKeyManager.Focus(current);
			}
		}

		/// <summary>
		/// 画面のサイズが変更された後
		/// </summary>
		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// 初期化が終わっていない場合は処理をしない
			if (isLayoutInitialized_ == false) return;

			// 拡大率を計算し、各ページに通知する
			if (beforeChangeWindowWidth > 0 && beforeChangeWindowHeight > 0)
			{
				// Increases are measured from the previous size: a width change from 1040 to 1200
				// passes 160, and the new size is recorded afterwards.
				double increaseWidth = this.ActualWidth - beforeChangeWindowWidth;
				double increaseHeight = this.ActualHeight - beforeChangeWindowHeight;
				PART_PhotographyPage.OnWindowSizeChanged(this.ActualWidth, this.ActualHeight, increaseWidth, increaseHeight);
				PART_ResultPage.OnWindowSizeChanged(this.ActualWidth, this.ActualHeight, increaseWidth, increaseHeight);
				PART_TrimmingPage.OnWindowSizeChanged(this.ActualWidth, this.ActualHeight, increaseWidth, increaseHeight);
				PART_CorrectPage.OnWindowSizeChanged(this.ActualWidth, this.ActualHeight, increaseWidth, increaseHeight);
			}

			// 変更された直後のサイズを記憶する
			if (isLayoutInitialized_ == true)
			{
				beforeChangeWindowWidth = this.ActualWidth;
				beforeChangeWindowHeight = this.ActualHeight;
			}
		}


		/// <summary>
		/// マウスの左ボタンが押された時
		/// </summary>
		private void OnPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Each helper checks the current page first, so at most one of them does anything.
			ClosePhotographyPageAutoShutterMenu(e);
			HideResultPageThumbnailList(e);
		}


		/// <summary>
		/// マウスの右ボタンが押された時
		/// </summary>
		private void OnPreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ClosePhotographyPageAutoShutterMenu(e);
			HideResultPageThumbnailList(e);
		}

		/// <summary>
		/// ウィンドウ表示とWin32メッセージの受け取りを関連つける
		/// </summary>
		protected override void OnSourceInitialized(EventArgs e)
		{
			// 継承元の機能を実行する
			base.OnSourceInitialized(e);

			// デバイス検知の設定
			WindowInteropHelper wih = new WindowInteropHelper(this);
			HwndSource src = HwndSource.FromHwnd(wih.Handle);
			// Installed once the handle exists; WndProc passes every message to the USB device
			// manager and never marks it handled, so default processing continues.
			src.AddHook(WndProc);
		}

		/// <summary>
		/// 割り込みWin32メッセージの受け取り
		/// </summary>
		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// WM_DEVICECHANGE などのメッセージをUSB機器管理へ渡す
			Model.USBDevice.ProcessWindowsMessage(hwnd, msg, lParam, wParam);

			// 既定の処理をして欲しい場合はhandledをfalse
			return IntPtr.Zero;
		}

		/// <summary>
		/// USB機器認識時のイベント
		/// </summary>
		private void OnUSBDeviceAttached(object sender, USBClass.USBDeviceEventArgs e)
		{
			// Acts only if no device was connected and TryConnect succeeds; a visible settings
			// window takes the notice ahead of the photography page.
			if (Model.USBDevice.IsDeviceConnected == false)
			{
				if (Model.USBDevice.TryConnect() == true)
				{
					// 設定画面を開いていたら設定画面の方へ通知する
					if (SettingWindow != null && SettingWindow.IsVisible == true)
					{
						SettingWindow.OnUSBDeviceAttached();
					}
					// 撮影ページの場合のみ接続時処理を行う
					else if (this.GetCurrentPageType() == PageType.Photography)
					{
						PART_PhotographyPage.OnUSBDeviceAttached();
					}
				}
			}
			return;
		}

		/// <summary>
		/// USB機器脱着時のイベント
		/// </summary>
		private void OnUSBDeviceRemoved(object sender, USBClass.USBDeviceEventArgs e)
		{
			if (Model.USBDevice.IsDeviceConnected == true)
			{
				// Acts only if a device was connected and a reconnect now fails.
				if (Model.USBDevice.TryConnect() == false)
				{
					// 設定画面を開いていたら設定画面の方へ通知する
					if (SettingWindow != null && SettingWindow.IsVisible == true)
					{
						SettingWindow.OnUSBDeviceRemoved();
					}
					// 撮影ページの場合のみ脱着時処理を行う
					else if (this.GetCurrentPageType() == PageType.Photography)
					{
						PART_PhotographyPage.OnUSBDeviceRemoved();
					}
				}
			}
			return;
		}

		/// <summary>
		/// ウィンドウ表示サイズの初期化
		/// </summary>
		private void InitializeWindowSize()
		{
			// 不正な値をチェック
			if (Properties.Settings.Default.WindowWidth <= 0 &&
				Properties.Settings.Default.WindowHeight <= 0)
			{
				// 既定値からサイズを取得する
				Properties.Settings.Default.WindowWidth = Properties.Settings.Default.DefaultWindowWidth;
				// The defaults are applied only when both width and height are 0 or less.
				Properties.Settings.Default.WindowHeight = Properties.Settings.Default.DefaultWindowHeight;
			}

			// スクリーンサイズを取得する
			System.Drawing.Size screenSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

			// ディスプレイ表示領域より大きい場合は、ディスプレイ表示領域に合わせる
			if (screenSize.Width < Properties.Settings.Default.WindowWidth)
			{
				// The size is first limited to the working area and then raised to the minimum, so
				// the minimum wins: a 1024-pixel-wide screen gives 1024, which is then raised to
				// 1040.
				Properties.Settings.Default.WindowWidth = screenSize.Width;
			}
			if (screenSize.Height < Properties.Settings.Default.WindowHeight)
			{
				Properties.Settings.Default.WindowHeight = screenSize.Height;
			}

			// ウィンドウサイズの最低値を下回っている場合は、最低値に合わせる
			if (Properties.Settings.Default.WindowWidth < WINDOW_WIDTH_MIN)
			{
				Properties.Settings.Default.WindowWidth = WINDOW_WIDTH_MIN;
			}
			if (Properties.Settings.Default.WindowHeight < WINDOW_HEIGHT_MIN)
			{
				Properties.Settings.Default.WindowHeight = WINDOW_HEIGHT_MIN;
			}

			// ウィンドウ位置に不正な値が設定されている場合は、強制的に変更する
			if (Properties.Settings.Default.WindowPosX < 0 &&
				Properties.Settings.Default.WindowPosY < 0)
			{
				// 中央に位置するように変更する
				if (screenSize.Width <= Properties.Settings.Default.WindowWidth)
				{
					// Centering runs only when both coordinates are negative. Example: a 1920-wide
					// screen and a 1040 width give X = 960 − 520 = 440.
					Properties.Settings.Default.WindowPosX = 0;
				}
				else
				{
					Properties.Settings.Default.WindowPosX = screenSize.Width / 2 - Properties.Settings.Default.WindowWidth / 2;
				}
				if (screenSize.Height <= Properties.Settings.Default.WindowHeight)
				{
					Properties.Settings.Default.WindowPosY = 0;
				}
				else
				{
					Properties.Settings.Default.WindowPosY = screenSize.Height / 2 - Properties.Settings.Default.WindowHeight / 2;
				}
			}

			// ウィンドウ位置に不正な値が設定されている場合は、強制的に変更する
			Properties.Settings.Default.WindowPosX = Properties.Settings.Default.WindowPosX < 0 ? 0 : Properties.Settings.Default.WindowPosX;
			// After centering, any single negative coordinate is moved to 0.
			Properties.Settings.Default.WindowPosY = Properties.Settings.Default.WindowPosY < 0 ? 0 : Properties.Settings.Default.WindowPosY;

			// 整合性のとれた数値を保存しておく
			Properties.Settings.Default.Save();

			// ウィンドウ位置の設定
			this.Left = Properties.Settings.Default.WindowPosX;
			this.Top = Properties.Settings.Default.WindowPosY;

			// ウィンドウサイズの設定
			this.Width = Properties.Settings.Default.WindowWidth;
			this.Height = Properties.Settings.Default.WindowHeight;

			// ウィンドウサイズ計算用に記録しておく
			beforeChangeWindowWidth = Properties.Settings.Default.WindowWidth;
			// This size is the baseline that InitializeLayout and Window_SizeChanged use to
			// compute their increases.
			beforeChangeWindowHeight = Properties.Settings.Default.WindowHeight;
		}

		/// <summary>
		/// キーが押された時
		/// </summary>
		void Window_KeyDown(object sender, KeyEventArgs e)
		{
			// 処理中はアクセラレータキーを無効化する
			// KeyEventArgs.Handled が true だと以降は何も起きない。
			if (closeType_ == CloseType.UnderProcessing) e.Handled = true;
		}
	}
}
