/*
 * Code-behind for a four-page help window that shows one help picture at a time plus a row of four
 * page-guide dots. SetCurrentPage maps the calling screen to a start index, and the left and right
 * buttons step through the pages with wrap-around. Every change calls UpdateHelpImage and then
 * UpdateGuideImage with the same index, which keeps the picture and the highlighted dot in step.
 * currentIndex_ is the shared state, while PageType only records the screen passed to
 * SetCurrentPage. The constructor calls neither update method, so SetCurrentPage is what loads the
 * first page.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ImageButton.Controls;

namespace SWANApplication.Views
{
    /// <summary>
    /// HelpWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class HelpWindow : Window
    {
        #region -メンバ変数-
        /// <summary>
        /// Page indices run from HELPINDEX_MIN to HELPINDEX_MAX, that is 0 to 3. These match the
        /// four cases in both update methods, so raising HELPINDEX_MAX needs a new case in each.
        /// </summary>
        private const int HELPINDEX_MIN = 0;

        private const int HELPINDEX_MAX = 3;

        /// <summary>
        /// Starts at 0. Only SetCurrentPage and the two arrow handlers change it, and each keeps it
        /// within 0..3.
        /// </summary>
        private int currentIndex_;
        #endregion

        #region -プロパティ-
        public MainWindow.PageType PageType { set; get; }
        #endregion

        #region -初期化-
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HelpWindow()
        {
            InitializeComponent();
            // The default matches index 0, the page that currentIndex_ starts on.
            PageType = MainWindow.PageType.Photography;
        }

        /// <summary>
        /// 画面中央に配置して表示
        /// </summary>
        public void ShowCenter()
        {
            // The working area excludes the taskbar, and its size comes back as integer pixels
            // from the Windows Forms Screen API.
            System.Drawing.Size size = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

            // size.Width / 2 is integer division before the double window half is subtracted. For
            // example, a 1920x1040 working area and an 800x600 window give Left 560 and Top 220.
            // Width and Height must be set values; if they are unset (NaN), the coordinates become
            // NaN.
            double x = size.Width / 2 - Width / 2;
            double y = size.Height / 2 - Height / 2;
            Left = x;
            Top = y;

            Show();
        }

        /// <summary>
        /// 表示ページを設定します。
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="type"></param>
        public void SetCurrentPage(MainWindow.PageType type, Model.PhotoMode mode)
        {
            // Page order is not enum order: Correct maps to page 2 and Trimming to page 3. This
            // matches the dot order in UpdateGuideImage.
            int index = 0;
            switch(type)
            {
                case MainWindow.PageType.Photography:
                    {
                        index = 0;
                    }
                    break;
                case MainWindow.PageType.Result:
                    {
                        index = 1;
                    }
                    break;
                case MainWindow.PageType.Trimming:
                    {
                        index = 3;
                    }
                    break;
                case MainWindow.PageType.Correct:
                    {
                        index = 2;
                    }
                    break;
                default:
                    {
                        // An unlisted type asserts and then continues with index 0, the
                        // photography page.
                        Trace.Assert(false);
                    }
                    break;
            }
            // The index is stored before the images are updated, so the arrow handlers page on
            // from here. Only the type is recorded in PageType.
            currentIndex_ = index;
            PageType = type;
            UpdateHelpImage(index);
            UpdateGuideImage(index);
        }
        #endregion -初期化ここまで-

        #region -イベント-
        /// <summary>
        /// 戻るボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_LeftButton_Click(object sender, RoutedEventArgs e)
        {
            // Wraps backwards: from page 0 the index drops to -1 and is reset to HELPINDEX_MAX,
            // which is 3.
            currentIndex_--;
            if (currentIndex_ < 0)
            {
                currentIndex_ = HELPINDEX_MAX;
            }
            UpdateHelpImage(currentIndex_);
            UpdateGuideImage(currentIndex_);
        }

        /// <summary>
        /// 進むボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_RightButton_Click(object sender, RoutedEventArgs e)
        {
            // Wraps forwards: from page 3 the index rises to 4 and is reset to HELPINDEX_MIN,
            // which is 0. Paging never changes PageType.
            currentIndex_++;
            if (currentIndex_ > HELPINDEX_MAX)
            {
                currentIndex_ = HELPINDEX_MIN;
            }
            UpdateHelpImage(currentIndex_);
            UpdateGuideImage(currentIndex_);
        }

        /// <summary>
        /// ヘルプ画像変更
        /// </summary>
        /// <param name="index"></param>
        private void UpdateHelpImage(int index)
        {
            // Stays null only for an index outside 0..3. In that case the assert fires and the
            // current picture is left unchanged.
            Uri uri = null;
            switch (index)
            {
                #region help1.png
                case 0:
                    {
                        // A relative pack-style URI into the resources of the SWANApplication
                        // assembly. Pictures help1 to help4 map to indices 0 to 3.
                        uri = new Uri("/SWANApplication;component/Resources/PIC_help1.png", UriKind.Relative);
                    }
                    break;
                #endregion
                #region help2.png
                case 1:
                    {
                        uri = new Uri("/SWANApplication;component/Resources/PIC_help2.png", UriKind.Relative);
                    }
                    break;
                #endregion
                #region help3.png
                case 2:
                    {
                        uri = new Uri("/SWANApplication;component/Resources/PIC_help3.png", UriKind.Relative);
                    }
                    break;
                #endregion
                #region help4.png
                case 3:
                    {
                        uri = new Uri("/SWANApplication;component/Resources/PIC_help4.png", UriKind.Relative);
                    }
                    break;
                #endregion
                default:
                    {
                        Trace.Assert(false);
                    }
                    break;
            }

            if (uri != null)
            {
                BitmapImage image = new BitmapImage(uri);
                PART_HelpImage.Source = null;
                PART_HelpImage.Source = image;
            }
        }

        /// <summary>
        /// ガイド画像変更
        /// </summary>
        /// <param name="index"></param>
        private void UpdateGuideImage(int index)
        {
            try
            {
                // Both dot images are built anew on every call rather than cached in fields.
                Uri uri_on = new Uri("/SWANApplication;component/Resources/PIC_pageguide_on.png", UriKind.Relative);
                Uri uri_off = new Uri("/SWANApplication;component/Resources/PIC_pageguide_off.png", UriKind.Relative);
                BitmapImage image_on = new BitmapImage(uri_on);
                BitmapImage image_off = new BitmapImage(uri_off);
                
                // 画像をセット
                if (image_on != null && image_off != null)
                {
                    // Exactly one of the four dots gets the on image, and the dot number equals
                    // the page index.
                    switch (index)
                    {
                        #region 撮影
                        case 0:
                            {
                                PART_PageGuide_0_Image.Source = image_on;
                                PART_PageGuide_1_Image.Source = image_off;
                                PART_PageGuide_2_Image.Source = image_off;
                                PART_PageGuide_3_Image.Source = image_off;
                            }
                            break;
                        #endregion
                        #region 結果
                        case 1:
                            {
                                PART_PageGuide_0_Image.Source = image_off;
                                PART_PageGuide_1_Image.Source = image_on;
                                PART_PageGuide_2_Image.Source = image_off;
                                PART_PageGuide_3_Image.Source = image_off;
                            }
                            break;
                        #endregion
                        #region 補正
                        case 2:
                            {
                                PART_PageGuide_0_Image.Source = image_off;
                                PART_PageGuide_1_Image.Source = image_off;
                                PART_PageGuide_2_Image.Source = image_on;
                                PART_PageGuide_3_Image.Source = image_off;
                            }
                            break;
                        #endregion
                        #region トリミング
                        case 3:
                            {
                                PART_PageGuide_0_Image.Source = image_off;
                                PART_PageGuide_1_Image.Source = image_off;
                                PART_PageGuide_2_Image.Source = image_off;
                                PART_PageGuide_3_Image.Source = image_on;
                            }
                            break;
                        #endregion
                        // An out-of-range index asserts and leaves all four dots as they were.
                        default:
                            {
                                Trace.Assert(false);
                            }
                            break;
                    }
                }
            }
            catch(Exception exception)
            {
                // Exceptions from creating or assigning the images propagate to the caller, which
                // is SetCurrentPage or one of the arrow handlers.
                throw exception;
            }
        }
        #endregion -イベントここまで-
    }
}
