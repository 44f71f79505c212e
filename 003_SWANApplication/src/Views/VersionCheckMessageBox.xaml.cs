/*
 * Shows the result of a version check: either a note that the software is current, or the new
 * version's name and a download link taken from the main window's Model.VersionChecker.
 * IsFoundNewVersion must be set before the window loads, because Window_Loaded reads it to pick
 * the text and which lines to show. ShowCenter and DoModalCenter center the window on the primary
 * screen's working area, then show it modelessly or modally.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Diagnostics;

namespace SWANApplication.Views
{
	/// <summary>
	/// VersionCheckMessageBox.xaml の相互作用ロジック
	/// </summary>
	public partial class VersionCheckMessageBox : Window
	{
		private MainWindow mainWindow_ = null;
		private Model model_ = null;
		private bool isFoundNewVersion_ = false;

		private MainWindow MainWindow
		{
			set { mainWindow_ = value; }
			get { return mainWindow_; }
		}

		private Model Model
		{
			set { model_ = value; }
			get { return model_; }
		}

		public bool IsFoundNewVersion
		{
			set { isFoundNewVersion_ = value; }
			get { return isFoundNewVersion_; }
		}

		public VersionCheckMessageBox()
		{
			InitializeComponent();

			// The window depends on the application's main window being a MainWindow and refuses
			// to construct otherwise.
			MainWindow mw = System.Windows.Application.Current.MainWindow as MainWindow;
			if(mw == null)
			{
				throw new Exception();
			}

			this.MainWindow = mw;
			this.Model = mw.Model;
		}

		public void ShowCenter()
		{
			System.Drawing.Size screenSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
			// Screen size is integer-divided; for a 1920x1040 working area and a 400x200 window,
			// left is 960 - 200 = 760 and top is 520 - 100 = 420.
			double left = (screenSize.Width / 2) - (this.Width / 2);
			double top = (screenSize.Height / 2) - (this.Height / 2);
			Left = left;
			Top = top;
			Show();
		}
		public void DoModalCenter()
		{
			System.Drawing.Size screenSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
			double left = (screenSize.Width / 2) - (this.Width / 2);
			double top = (screenSize.Height / 2) - (this.Height / 2);
			Left = left;
			Top = top;
			ShowDialog();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			UpdateMessageText();

			if (isFoundNewVersion_)
			{
				PART_VersionText.Visibility = Visibility.Visible;
				PART_URLText.Visibility = Visibility.Visible;

				UpdateVersionText();
				UpdateURLText();
			}
			else
			{
				// Hidden rather than Collapsed keeps the lines' layout space while they are
				// invisible.
				PART_VersionText.Visibility = Visibility.Hidden;
				PART_URLText.Visibility = Visibility.Hidden;
			}
		}

		private void PART_CloseButton_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// Any exception from reading the address or starting the process is swallowed, leaving
			// the dialog open.
			try
			{
				Uri uri;
				// The raw server address is parsed again here, and only absolute http or https
				// addresses are opened, with the system's default handler.
				if (Uri.TryCreate(this.Model.VersionChecker.ServerResponseProperties.downloadURL_, UriKind.Absolute, out uri) &&
					(uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
				{
					Process.Start(uri.AbsoluteUri);
				}
			}
			catch (Exception)
			{
			}
		}

		private void UpdateMessageText()
		{
			PART_MessageText.Inlines.Clear();

			if (isFoundNewVersion_)
			{
				// The two lines say, in Japanese, that a newer version of the product below has
				// been released and should be checked and updated.
				PART_MessageText.Inlines.Add("以下の製品は最新バージョンがリリースされています。");
				PART_MessageText.Inlines.Add(new LineBreak());
				PART_MessageText.Inlines.Add("確認して更新してください。");
			}
			else
			{
				// Otherwise the text says the software is the latest version and there is no
				// update information.
				PART_MessageText.Inlines.Add("お使いのソフトウェアは最新バージョンです。");
				PART_MessageText.Inlines.Add(new LineBreak());
				PART_MessageText.Inlines.Add("更新情報はありません。");
			}
		}

		private void UpdateVersionText()
		{
			// Joins the product name from settings, two spaces, "ver." and the server's version
			// name.
			PART_VersionText.Text = Properties.Settings.Default.ProductName + "  ver." + this.Model.VersionChecker.ServerResponseProperties.versionName_;
		}

		private void UpdateURLText()
		{
			PART_URLText.Inlines.Clear();

			PART_URLText.Inlines.Add("URL: ");

			Hyperlink link = new Hyperlink();
			// An address that is not an absolute URI leaves the link without a target, so the
			// message is still shown and a click does nothing.
			Uri uri;
			Uri.TryCreate(this.Model.VersionChecker.ServerResponseProperties.downloadURL_, UriKind.Absolute, out uri);
			link.NavigateUri = uri;
			link.Inlines.Add(this.Model.VersionChecker.ServerResponseProperties.downloadURL_);
			link.RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(Hyperlink_RequestNavigate);
			PART_URLText.Inlines.Add(link);
		}
	}
}
