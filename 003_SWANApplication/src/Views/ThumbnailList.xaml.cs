/*
 * Shows the photographed results as a horizontal thumbnail strip bound to the model's
 * ResultCollections, and lets the user reorder, rotate, delete, select all and undo one step.
 * Selection changes write the index to the model and refresh the result page obtained through
 * MainWindow.GetPage. Reordering is a hand-built drag and drop. Mouse down records a candidate
 * item, and a small mouse move starts DoDragDrop carrying that item's Index. Drag-over places an
 * insertion cursor, or scrolls the strip when the pointer leaves it sideways, and drop moves the
 * item. Each move, rotate and delete first clears the model's stored behavior history, so restore
 * can only undo the latest move or rotate batch.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Diagnostics;

namespace SWANApplication.Views
{
    /// <summary>
    /// ThumbnailList.xaml の相互作用ロジック
    /// </summary>
    public partial class ThumbnailList : UserControl
    {
        #region Field

        // 撮影結果画像のサムネイルサイズ
        public const double THUMBNAILITEM_WIDTH = 133.0;

        /// <summary>
        /// X is subtracted from the computed item edge to centre the insertion cursor on the gap,
        /// and Y is its fixed vertical position inside the list box.
        /// </summary>
        public const double INSERTIONADORNER_OFFSET_X = 12.5;
        public const double INSERTIONADORNER_OFFSET_Y = 1;

        /// <summary>
        /// The same offset is passed to both the drag-origin frame and the hover frame.
        /// </summary>
        public const double FRAMEADORNER_OFFSET_X = 3;
        public const double FRAMEADORNER_OFFSET_Y = 8;

        /// <summary>
        /// This is compared with the squared pointer distance, so a drag starts once the pointer
        /// has moved 4 pixels, e.g. dx 3 and dy 3 give 18.
        /// </summary>
        const int DRAG_START_MARGIN = 16;
        /// <summary>
        /// The value is in DateTime ticks of 100 ns, so 50000 * 60 = 3,000,000 ticks.
        /// </summary>
        static long DRAGSCROLL_INTERVAL_MSEC = 50000L * 60L;    // 0.3sec

        private MainWindow mainWindow_;
        private Model model_;

        // D&Dホバー中のアイテム挿入イメージ
        private InsertionAdorner insertionFrameAdorner_;

        // D&D実行中の元データアイテムの色変更枠
        private InsertionAdorner sourceItemFrameAdorner_;

        // D&D実行中のドラッグ中の画像
        private DragContentAdorner dragItemAdorner_;

        // ドロップモード
        public enum DropMode : int
        {
            DropDisabled = 0,       // ドロップ不可
            DropInsert,             // 挿入
            DropAddTail             // 追加
        }
        /// <summary>
        /// DragOver sets this and Drop reads it, so a drop is accepted only if the last drag-over
        /// over a list box item allowed it.
        /// </summary>
        private DropMode dropMode_;

        // ホバー中アイテムアドナー
        // D&D中に表示される赤枠
        private InsertionAdorner hoverItemFrameAdorner_;

        private Point dragStartPos;
        private ListBoxItem draggingItem;

        /// <summary>
        /// The first edge scroll can happen only after one interval has passed since this control
        /// was created.
        /// </summary>
        private long lastDragScrolledAt = DateTime.Now.Ticks;

        /// <summary>
        /// Both of these are written only by UpdateCurrentScrollPage.
        /// </summary>
        private int currentScrollPage_ = 1;
        private double percentPerPage_;

        #endregion

        #region Properties

        private MainWindow MainWindow { get { return mainWindow_; } }
        private Model Model { get { return model_; } }

        #endregion

        #region Methods

        public ThumbnailList()
        {
            InitializeComponent();

            // コントロールがデザインモードかどうか確認
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // In the designer the constructor stops here, so the main window and model fields
                // stay null.
                return;
            }

            // The application's main window must already be set and be a MainWindow when this
            // control is built; a null window throws.
            MainWindow mw = (MainWindow)App.Current.MainWindow;
            if (mw == null)
            {
                throw new Exception();
            }

            // メインウィンドウクラスへのハンドラ
            mainWindow_ = mw;

            // モデルをマスターにしている
            model_ = mw.Model;

            // サムネイルリストボックスにデータコンテキストをセットする
            PART_ThumbnailListBox.DataContext = Model.ResultCollections;
        }

        #region Private Method

        // 全アドナー削除
        private void TermAdonerAll()
        {
            // Each of the three insertion-type adorners and the drag image are detached; an
            // adorner that is already absent is skipped.
            TermInsertionAdoner(InsertionAdorner.InsertionType.InsertionCursor);
            TermInsertionAdoner(InsertionAdorner.InsertionType.DragOrigin);
            TermInsertionAdoner(InsertionAdorner.InsertionType.HoverFrame);

            TermDragItemAdoner();
        }

        // DropAdorner初期化
        private void TermDragItemAdoner()
        {
            if (dragItemAdorner_ != null)
            {
                dragItemAdorner_.Detach();
                dragItemAdorner_ = null;
            }
        }

        // InsertionAdorner初期化
        private void TermInsertionAdoner(InsertionAdorner.InsertionType type)
        {
            // The matching field is cleared before the adorner is detached, so later checks see it
            // as gone. An unknown type only trips the assert and detaches nothing.
            ControlHostAdornerBase adorner = null;
            switch (type)
            {
                case InsertionAdorner.InsertionType.InsertionCursor:
                    adorner = insertionFrameAdorner_;
                    insertionFrameAdorner_ = null;
                    break;

                case InsertionAdorner.InsertionType.DragOrigin:
                    adorner = sourceItemFrameAdorner_;
                    sourceItemFrameAdorner_ = null;
                    break;

                case InsertionAdorner.InsertionType.HoverFrame:
                    adorner = hoverItemFrameAdorner_;
                    hoverItemFrameAdorner_ = null;
                    break;

                default:
                    Trace.Assert(false);
                    break;
            }

            if (adorner != null)
            {
                adorner.Detach();
                adorner = null;
            }
        }

        // 前へボタンの表示更新
        private void UpdateLeftButtonVisibility()
        {
            Visibility visibility = Visibility.Visible;

            // The scroll position is read through the UI Automation scroll pattern of the list
            // box.
            AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(PART_ThumbnailListBox);
            IScrollProvider provider = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;

            // The check also hides the button when the reported percent is -1, which UI Automation
            // uses when there is nothing to scroll horizontally.
            if (provider.HorizontalScrollPercent <= 0)
            {
                visibility = Visibility.Hidden;
            }

            PART_LeftButton.Visibility = visibility;
        }

        // 次へボタンの表示更新
        private void UpdateRightButtonVisibility()
        {
            Visibility visibility = Visibility.Hidden;

            // Items that fit the list width; for example, width 931 / 133 gives 7, so the button
            // can show only with 8 or more results.
            int count = (int)(PART_ThumbnailListBox.Width / THUMBNAILITEM_WIDTH);
            if (this.Model.ResultCollections.Count > count)
            {
                visibility = Visibility.Visible;
            }

            AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(PART_ThumbnailListBox);
            IScrollProvider provider = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;

            // Even with overflow, the button is hidden once the strip is scrolled fully right.
            if (provider.HorizontalScrollPercent >= 100)
            {
                visibility = Visibility.Hidden;
            }

            PART_RightButton.Visibility = visibility;
        }

        #endregion

        #region Event

        // ロード
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        // サムネイル一覧リストボックス選択変更イベント
        private void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An index of -1 (no selection, for example right after SelectedItems.Clear) is
            // ignored so the model keeps its current index.
            if (PART_ThumbnailListBox.SelectedIndex < 0)
            {
                return;
            }

            this.Model.CurrentResultIndex = PART_ThumbnailListBox.SelectedIndex;

            // The result page is refreshed after the model index changes, so it shows the newly
            // selected result.
            ResultPage rPage = (ResultPage)MainWindow.GetPage(MainWindow.PageType.Result);
            rPage.UpdateAllFromCurrentResult();
        }

        // マウス左ボタン押下（リストボックス上）
        private void OnListBoxPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // クリック位置にあるコントロールのListBoxItemを取得
            DependencyObject dep = e.OriginalSource as DependencyObject;
            // The walk goes up the visual tree from the clicked element until it reaches the
            // enclosing ListBoxItem, or null if the click missed every item.
            while (dep != null && !(dep is ListBoxItem))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }

            // ドラッグ可能なアイテムがクリックされたら、ドラッグ開始位置とアイテムを記録
            if ((dep != null) && (((ListBoxItem)dep).DataContext is PhotographResult))
            {
                // The position is stored in screen coordinates so it can be compared with later
                // mouse-move positions converted the same way.
                dragStartPos = this.PointToScreen(e.GetPosition(this));
                draggingItem = dep as ListBoxItem;
            }
        }

        // マウス左ボタン開放（リストボックス上）
        private void OnListBoxPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ドラッグ開始させない
            if (PART_ThumbnailListBox.IsMouseCaptured)
            {
                // Releasing capture and forgetting the item stops a later mouse move from starting
                // a drag.
                PART_ThumbnailListBox.ReleaseMouseCapture();
                draggingItem = null;
            }
        }

        // マウス移動（リストボックス上）
        private void OnListBoxPreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // １つの画像をドラッグ中
            if (PART_ThumbnailListBox.IsMouseCaptured && draggingItem != null)
            {
                // 移動イベントはウィンドウからの相対位置
                Point apos = this.PointToScreen(e.GetPosition(this));
                // The drag starts only while the list box holds mouse capture and a candidate item
                // was recorded at mouse down.
                double diffX = apos.X - dragStartPos.X;
                double diffY = apos.Y - dragStartPos.Y;

                if ((diffX * diffX + diffY * diffY) >= DRAG_START_MARGIN)
                {
                    PART_ThumbnailListBox.ReleaseMouseCapture();

                    // ドラッグ中の画像アドナー初期化
                    TermDragItemAdoner();

                    // ドラッグ中の画像アドナー作成
                    Image image = ViewHelper.FindVisualChild<Image>(draggingItem);
                    // The dragged thumbnail's Image is wrapped in an adorner over the list box and
                    // placed at the current pointer position.
                    dragItemAdorner_ = new DragContentAdorner(PART_ThumbnailListBox, image);
                    dragItemAdorner_.SetScreenPosition(apos);

                    // D&D中の矢印アドナー削除
                    TermInsertionAdoner(InsertionAdorner.InsertionType.HoverFrame);

                    // ドラッグ対象の色変えアドナー作成
                    TermInsertionAdoner(InsertionAdorner.InsertionType.DragOrigin);
                    // The dragged item gets a coloured frame to mark where it came from during the
                    // drag.
                    sourceItemFrameAdorner_ = new InsertionAdorner(InsertionAdorner.InsertionType.DragOrigin,
                        draggingItem, new Point(FRAMEADORNER_OFFSET_X, FRAMEADORNER_OFFSET_Y));

                    // D&D開始を試みる
                    DragDrop.DoDragDrop(draggingItem,
                        ((PhotographResult)(draggingItem).DataContext).Index, DragDropEffects.Move);

                    // アドナーを削除する
                    TermAdonerAll();
                    // DoDragDrop above returns only when the drag ends, after any drop has been
                    // handled. All adorners have then just been removed, and returning skips the
                    // hover-frame update.
                    return;
                }
            }

            // マウスが移動した位置にあるコントロールを取得する
            DependencyObject dep = e.OriginalSource as DependencyObject;
            // Without a drag, the hover frame follows the ListBoxItem under the pointer.
            while (dep != null && !(dep is ListBoxItem))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }

            ListBoxItem item = dep as ListBoxItem;

            if (item == null)
            {
                // マウス下がアイテムでない
                TermInsertionAdoner(InsertionAdorner.InsertionType.HoverFrame);
            }
            else
            {
                // A frame left on a different item is removed, so only one hover frame exists at a
                // time.
                if ((hoverItemFrameAdorner_ != null) && (hoverItemFrameAdorner_.AdornedElement != item))
                {
                    // 以前のホバー枠を削除する
                    TermInsertionAdoner(InsertionAdorner.InsertionType.HoverFrame);
                }

                // マウスカーソル下のアイテムのホバー枠を作成する
                if (hoverItemFrameAdorner_ == null)
                {
                    hoverItemFrameAdorner_ = new InsertionAdorner(InsertionAdorner.InsertionType.HoverFrame, item,
                        new Point(FRAMEADORNER_OFFSET_X, FRAMEADORNER_OFFSET_Y));
                }
            }
        }

        // ドラッグオーバー
        private void OnListBoxPreviewDragOver(object sender, DragEventArgs e)
        {
            // ドラッグしているものはアイテムIDであること
            if (e.Data.GetDataPresent(typeof(Int32)) == false)
            {
                // Only an Int32 payload, the Index set by the mouse-move drag start, is accepted;
                // anything else is refused and clears all adorners.
                e.Effects = DragDropEffects.None;

                // アドナーをすべて削除する
                TermAdonerAll();
                return;
            }

            // ドロップ中の画像アドナーを移動する
            Point screenPos = this.PointToScreen(e.GetPosition(this));
            // The drag image follows the pointer on every drag-over.
            if (dragItemAdorner_ != null)
            {
                dragItemAdorner_.SetScreenPosition(screenPos);
            }

            // デフォルトは不許可
            dropMode_ = DropMode.DropDisabled;
            // Drop stays refused unless the pointer is over a list box item below.
            e.Effects = DragDropEffects.None;

            // リストボックスの表示領域
            Rect listViewRect;
            // The list box's screen rectangle is the reference for the insertion cursor position
            // and for edge scrolling.
            Point listViewPos = PART_ThumbnailListBox.PointToScreen(new Point());
            listViewRect = new Rect(listViewPos, PART_ThumbnailListBox.RenderSize);

            // Only events raised with a ListBox as sender can offer a drop target; any other
            // sender only checks for edge scrolling.
            if (sender is ListBox)
            {
                // リストボックス上のドロップ
                // マウス下のリストボックスのアイテムを探す
                DependencyObject dep = e.OriginalSource as DependencyObject;
                while (dep != null && !(dep is ListBoxItem))
                {
                    dep = VisualTreeHelper.GetParent(dep);
                }

                ListBoxItem dragOverItem = dep as ListBoxItem;
                if (dragOverItem != null)
                {
                    // ドラッグ下の挿入アドナーを作成
                    StackPanel dragOverItemPanel = ViewHelper.FindVisualChild<StackPanel>(dragOverItem);
                    // The cursor goes on the item's left edge if the pointer is in its left half,
                    // otherwise on its right edge. Example: list at screen X 100, item at 300,
                    // pointer at 380 (past 366.5) gives 200 + 133 = 333, so the cursor is set at
                    // 320.5.
                    double itemScreenX = dragOverItemPanel.PointToScreen(new Point()).X;
                    double itemLeft = itemScreenX - listViewRect.X
                        + ((screenPos.X < itemScreenX + THUMBNAILITEM_WIDTH / 2) ? 0.0 : THUMBNAILITEM_WIDTH);

                    // ドロップ可能
                    dropMode_ = DropMode.DropInsert;
                    e.Effects = DragDropEffects.Move;

                    if (insertionFrameAdorner_ != null)
                    {
                        // ドラッグオーバー中の挿入カーソルを移動する
                        insertionFrameAdorner_.SetScreenPosition(new Point(itemLeft - INSERTIONADORNER_OFFSET_X, INSERTIONADORNER_OFFSET_Y));
                    }
                    else
                    {
                        // ドラッグオーバー中の挿入カーソルを作成する
                        insertionFrameAdorner_ = new InsertionAdorner(InsertionAdorner.InsertionType.InsertionCursor, PART_ThumbnailListBox,
                            new Point(itemLeft - INSERTIONADORNER_OFFSET_X, INSERTIONADORNER_OFFSET_Y));
                    }
                }
            }
            else
            {
                // リストビューの外

                // マウスがリストビューより外？
                if ((screenPos.X < listViewRect.Left) || (screenPos.X > listViewRect.Right))
                {

                    // ドラッグスクロールのインターバル値
                    long currentTime = DateTime.Now.Ticks;
                    // The interval limits edge scrolling to one line step per 0.3 s, however often
                    // drag-over fires.
                    if ((currentTime - lastDragScrolledAt) >= DRAGSCROLL_INTERVAL_MSEC)
                    {
                        // リストボックスの左右に移動
                        if (screenPos.X < listViewRect.Left)
                        {
                            // The button handlers are reused for the scroll step; they only use
                            // the ScrollViewer, so passing null arguments is fine.
                            OnClickLeftButton(this, null);
                        }
                        else
                        {
                            OnClickRightButton(this, null);
                        }

                        // 直前にドラッグスクロールした時刻を取得する
                        lastDragScrolledAt = currentTime;
                    }
                }
            }

            // ドロップ不許可なら、挿入アドナーを削除する
            if (dropMode_ == DropMode.DropDisabled)
            {
                // A refused position removes any insertion cursor left from an earlier drag-over.
                TermInsertionAdoner(InsertionAdorner.InsertionType.InsertionCursor);
            }

            // Marking the event handled keeps the computed Effects from being overridden by later
            // handling.
            e.Handled = true;
        }

        // ドロップ
        private void OnListBoxPreviewDrop(object sender, DragEventArgs e)
        {
            // dropMode_ still holds the decision made by the last drag-over.
            if (dropMode_ == DropMode.DropDisabled)
            {
                return;
            }

            // ドロップ位置の特定：マウス下のリストボックスのアイテムを探す
            DependencyObject dep = e.OriginalSource as DependencyObject;
            while (dep != null && !(dep is ListBoxItem))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }
            ListBoxItem dropPosItem = dep as ListBoxItem;

            if (dropPosItem != null)
            {
                Point screenPos = this.PointToScreen(e.GetPosition(this));

                // ドラッグ下のリストボックスのパネルを取得
                StackPanel dropPosItemPanel = ViewHelper.FindVisualChild<StackPanel>(dropPosItem);

                // 挿入位置を求める
                double itemLeft = dropPosItemPanel.PointToScreen(new Point()).X;
                // The target's Index is used as a collection position. A drop on the right half
                // inserts after the item, so Index + 1.
                int newItemIndex = ((PhotographResult)dropPosItem.DataContext).Index;
                if (screenPos.X > itemLeft + THUMBNAILITEM_WIDTH / 2)
                {
                    // アイテムの右半分だった場合は挿入位置を1つ後ろにする
                    newItemIndex++;
                }

                // D&D中のアイテムIDを取得
                int dragItemId = (int)e.Data.GetData(typeof(int));

                // The current result is captured before the move so it can be found again at its
                // new position afterwards.
                PhotographResult selectedItem = this.Model.CurrentResult;

                // 挿入先が挿入前のインデックスより後ろの場合はindexを1つ下げる
                if (newItemIndex > dragItemId)
                {
                    // Removing the dragged item shifts later items down by one. Example: dragging
                    // index 1 onto the right half of index 3 gives 4, then 3, so Move(1, 3).
                    // Dragging 1 onto the left half of 2 gives 1, and nothing moves.
                    newItemIndex--;
                }

                // 挿入位置が、移動元と違う場合だけ実行する
                if (dragItemId != newItemIndex)
                {
                    // Move reorders the observable collection in place, so the bound thumbnails
                    // follow.
                    this.Model.ResultCollections.Move(dragItemId, newItemIndex);
                }

                // The history is replaced by this single move, recorded with the original index,
                // even when no move happened; restore can use it to put the item back.
                this.Model.StoredBehaviorManager.Clear();
                StoredMoveBehavior moveBehavior = new StoredMoveBehavior(this.Model.ResultCollections, selectedItem, dragItemId);
                this.Model.StoredBehaviorManager.Add(moveBehavior);

                // 移動先のアイテムを選択状態にする
                int movedItemIndex = this.Model.ResultCollections.IndexOf(selectedItem);
                // The previously current result is reselected at wherever it now sits, and the
                // model index is kept in step.
                PART_ThumbnailListBox.SelectedIndex = movedItemIndex;
                this.Model.CurrentResultIndex = movedItemIndex;

                ResultPage rPage = (ResultPage)MainWindow.GetPage(MainWindow.PageType.Result);
                rPage.UpdateAllFromCurrentResult();
            }
        }

        // ListBoxの左ボタンクリック
        private void OnClickLeftButton(object sender, RoutedEventArgs e)
        {
            // ListBox上のScrollViewerコントロールを取得する
            ScrollViewer viewer = ViewHelper.FindVisualChild<ScrollViewer>(PART_ThumbnailListBox);
            // The ScrollViewer comes from the list box template; before it exists the click does
            // nothing.
            if (viewer == null)
            {
                return;
            }

            // LineLeft scrolls by one line step; the resulting ScrollChanged event updates the
            // arrow buttons.
            viewer.LineLeft();
        }

        /// <summary>
        /// Splits the scroll range into pages of 7 results and finds the page for the current
        /// horizontal scroll percent.
        /// </summary>
        private void UpdateCurrentScrollPage()
        {
            int perpage = 7;
            int allPage = 0;
            int modPageCount = Model.ResultCollections.Count / perpage;

            if (modPageCount >= 1)
            {
                int modResultCount = Model.ResultCollections.Count % perpage;
                if (modResultCount > 0)
                {
                    allPage = modPageCount + 1;
                }
                else
                {
                    allPage = modPageCount;
                }
            }
            else
            {
                allPage = 1;
            }

            //ページごとのパーセント計算
            double percentPerTotalPage = 100 *  (1.0 / (allPage * perpage));
            // This reduces to 100 / allPage. Example: 15 results give 2 full pages with remainder
            // 1, so 3 pages of about 33.3 % each. Fewer than 7 results give one page of 100 %.
            percentPerPage_ = percentPerTotalPage * perpage;

            AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(PART_ThumbnailListBox);
            IScrollProvider provider = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;

            double currentScrollPercent = provider.HorizontalScrollPercent;

            int page = 1;
            double calc = currentScrollPercent;
            // The loop subtracts one page width until the remainder is 0 or less. Example: 50 %
            // gives 16.7 then -16.7, so page 2. Zero or -1 stays on page 1.
            while (true)
            {
                calc -= percentPerPage_;
                if (calc <= 0)
                {
                    break;
                }

                page++;
            }

            currentScrollPage_ = page;
        }

        // ListBoxの右ボタンクリック
        private void OnClickRightButton(object sender, RoutedEventArgs e)
        {
            // ListBox上のScrollViewerコントロールを取得する
            ScrollViewer viewer = ViewHelper.FindVisualChild<ScrollViewer>(PART_ThumbnailListBox);
            if (viewer == null)
            {
                return;
            }

            viewer.LineRight();
        }

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // コントロールがデザインモードかどうか確認
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return;
            }

            // Any scroll movement, from buttons, edge dragging or SetScrollPercent, refreshes both
            // arrow buttons.
            UpdateLeftButtonVisibility();
            UpdateRightButtonVisibility();
        }

        // 可視状態が切り替わったとき
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // コントロールがデザインモードかどうか確認
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return;
            }

            // Hiding the strip drops the undo history, so a restore can never act on a change made
            // during an earlier showing.
            if ((bool)e.NewValue == false)
            {
                // 直前の操作をクリアする
                this.Model.StoredBehaviorManager.Clear();
                return;
            }

            // 撮影結果一覧リストボックスの選択を初期化する
            PART_ThumbnailListBox.SelectedItems.Clear();

            // 撮影結果一覧リストボックスの選択位置に保存したインデックスをセットする
            PART_ThumbnailListBox.SelectedIndex = Model.CurrentResultIndex;

            // スクロール位置を現在の選択位置に合わせて更新する
            Model.CurrentResultIndex = Model.CurrentResultIndex;

            AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(PART_ThumbnailListBox);
            IScrollProvider provider = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;

            // The selection is centred when there is overflow. Example: width 931 gives 7 per
            // page; with 20 items and index 10, max(0, 10 - 3) = 7, and 100 * 7 / 13 gives about
            // 53.8 %. The -1 leaves the vertical position unchanged.
            int perpage = (int)(PART_ThumbnailListBox.Width / THUMBNAILITEM_WIDTH);
            int count = PART_ThumbnailListBox.Items.Count;
            if (count > perpage)
            {
                // 現在地を中央に持ってくる
                provider.SetScrollPercent(Math.Min(100.0, 100.0 * Math.Max(0, Model.CurrentResultIndex - (perpage / 2)) / (count - perpage)), -1);
            }

            //ListBoxスクロール矢印ボタンの状態更新
            UpdateLeftButtonVisibility();
            UpdateRightButtonVisibility();
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            // The Restore item is enabled only while the stored history can be executed; the other
            // items are left as they are.
            for (int i = 0; i < cm.Items.Count; ++i)
            {
                MenuItem mi = (MenuItem)cm.Items[i];
                if (mi.Name.Equals("Menu_Restore"))
                {
                    mi.IsEnabled = this.Model.StoredBehaviorManager.IsEnable;
                    break;
                }
            }
        }

        // ショートカットによる回転メニュー
        public void OnShortcutClickRotateMenu(object sender, RoutedEventArgs e)
        {
            // 表示中の場合のみ、メニューを実施する
            if ((bool)PART_ThumbnailListBox.IsVisible)
            {
                Menu_Rotate_Click(sender, e);
            }
        }

        // 撮影結果（サムネイル）を回転
        private void Menu_Rotate_Click(object sender, RoutedEventArgs e)
        {
            // The count is taken before the loop; rotating does not change the selection.
            int independentCount = PART_ThumbnailListBox.SelectedItems.Count;

            // 画像が１枚も無い
            if (independentCount == 0)
            {
                return;
            }

            // The history is cleared so it holds only this rotate batch; each result's angle
            // before the rotation is stored for restore.
            this.Model.StoredBehaviorManager.Clear();

            for (int i = 0; i < independentCount; ++i)
            {
                PhotographResult result = PART_ThumbnailListBox.SelectedItems[i] as PhotographResult;
                if (result == null)
                {
                    continue;
                }

                // 回転前情報を保存
                StoredRotateBehavior rotateBehavior = new StoredRotateBehavior(this.Model.ResultCollections, result, result.Angle);
                this.Model.StoredBehaviorManager.Add(rotateBehavior);

                // サムネイルを回転する
                // 時計回りに90度回すので、90度減らす
                double rotangle = result.Angle - 90;

                // Each step subtracts 90 degrees from the current angle, e.g. 0 becomes -90 and
                // -90 becomes -180.
                result.RotateThumbnail(rotangle);
            }

            // 撮影結果画面のサムネイルや画像表示を更新する
            ResultPage rPage = (ResultPage)MainWindow.GetPage(MainWindow.PageType.Result);
            rPage.UpdateAllFromCurrentResult();
        }

        // ショートカットによる削除メニュー
        public void OnShortcutClickDeleteMenu(object sender, RoutedEventArgs e)
        {
            // 表示中の場合のみ、メニューを実施する
            if ((bool)PART_ThumbnailListBox.IsVisible)
            {
                Menu_Delete_Click(sender, e);
            }
        }

        // 撮影結果（サムネイル / 画像）を削除
        public void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            this.Model.StoredBehaviorManager.Clear();

            int deleteObject = 0;

            // 0 means a normal partial delete, 1 means only one result remains, and 2 means every
            // result is selected. Cases 1 and 2 both lead to deleting everything.
            if (this.Model.ResultCollections.Count == 1)
            {
                deleteObject = 1;
            }
            else if (PART_ThumbnailListBox.SelectedItems.Count == this.Model.ResultCollections.Count)
            {
                deleteObject = 2;
            }

            switch (deleteObject)
            {
                case 0:
                    MessageBoxResultEx ret;

                    // Nothing is deleted unless the user confirms with Yes.
                    ret = this.Model.Messages.Show("結果画面.通知.撮影結果削除");

                    if (ret == MessageBoxResultEx.Yes)
                    {
                        int selectionCount = PART_ThumbnailListBox.SelectedItems.Count;

                        // 撮影結果画像が1つも選択されていない場合は実行できない
                        if (selectionCount == 0)
                        {
                            return;
                        }

                        // 全画像が選択されている場合は、１枚を削除対象から外す
                        if (selectionCount == PART_ThumbnailListBox.Items.Count)
                        {
                            // At least one result always survives a partial delete.
                            selectionCount--;
                        }

                        // 選択画像のコレクションが変動するのでコピーしておく
                        PhotographResult[] selectedResultItems = new PhotographResult[selectionCount];
                        for (int i = 0; i < selectionCount; ++i)
                        {
                            selectedResultItems[i] = (PhotographResult)PART_ThumbnailListBox.SelectedItems[i];
                        }

                        // 保存した操作ヒストリが含まれている結果の情報を削除する場合はプロパティをクリアする
                        bool resetProperty = false;

                        // 削除対象をインデックス順に並べる
                        Array.Sort(selectedResultItems, (a, b) => a.Index - b.Index);

                        // The copied items are sorted by Index first and then deleted one by one
                        // through the model.
                        foreach (PhotographResult result in selectedResultItems)
                        {
                            //削除する対象が、ユーザが画像を回転するなどの操作時の画像であった場合は
                            //保存している情報が古くなってしまうので、操作情報を削除する対象に含めるようにする 
                            if (this.Model.StoredBehaviorManager.Equals(result))
                            {
                                resetProperty = true;
                            }
                            this.Model.DeletePhotographResultFromCollection(result);
                        }

                        // The current index is written back to itself after the deletions, as the
                        // visible-change handler also does, before the result page refreshes.
                        this.Model.CurrentResultIndex = this.Model.CurrentResultIndex;

                        // 削除した画像に対する操作ヒストリ情報を削除する
                        if (resetProperty == true)
                        {
                            this.Model.StoredBehaviorManager.Clear();
                        }

                        // 撮影結果画面のサムネイルや画像表示を更新する
                        ResultPage rPage = (ResultPage)MainWindow.GetPage(MainWindow.PageType.Result);
                        rPage.UpdateAllFromCurrentResult();

                    }
                    break;

                case 1:
                case 2:
                    MessageBoxResultEx msgRet = MessageBoxResultEx.No;
                    if (deleteObject == 1)
                    {
                        msgRet = this.Model.Messages.Show("結果画面.通知.撮影結果ラスト1削除");
                    }
                    else
                    {
                        msgRet = this.Model.Messages.Show("結果画面.通知.撮影結果全削除");
                    }

                    if (msgRet == MessageBoxResultEx.Yes)
                    {
                        // ユーザーが「撮影結果（サムネイル / 画像）全削除」を実施したので、情報をリセットする
                        ResultPage result = (ResultPage)MainWindow.GetPage(MainWindow.PageType.Result);
                        // The result page's shortcut focus and mouse-wheel handlers are removed
                        // before the collection is emptied.
                        result.RemoveShortcutKeyForcusAndMouseWheelHandler();

                        this.Model.DeleteAllPhotographResultFromCollection();

                        // 撮影結果が無くなったので、撮影画面にページ遷移する
                        this.MainWindow.ShowPage(MainWindow.PageType.Photography);

                        // Once everything is deleted, the app moves to the photography page and
                        // this strip is hidden.
                        this.Visibility = Visibility.Hidden;
                    }
                    break;
            }
        }

        public void OnShortcutClickSelectAllMenu(object sender, RoutedEventArgs e)
        {
            // ThumbnailListが表示中のみ行う
            if ((bool)PART_ThumbnailListBox.IsVisible == true)
            {
                Menu_SelectAll_Click(sender, e);
            }
        }

        // すべて選択
        public void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            // UpdateLayout forces a layout pass so the selection visuals update at once.
            PART_ThumbnailListBox.SelectAll();
            PART_ThumbnailListBox.UpdateLayout();
        }

        public void OnShortcutClickRestoreMenu(object sender, RoutedEventArgs e)
        {
            // ThumbnailListが表示中のみ行う
            if ((bool)PART_ThumbnailListBox.IsVisible == true)
            {
                Menu_Restore_Click(sender, e);
            }
        }
        // 復元
        private void Menu_Restore_Click(object sender, RoutedEventArgs e)
        {
            // Without a stored history there is nothing to restore.
            if (this.Model.StoredBehaviorManager.IsEnable == false)
            {
                return;
            }

            // 操作ヒストリに、現在選択中の画像がある場合は、操作後に選択位置を更新する
            bool restorecurrentindex = false;
            // The check runs before Execute, because a restored move changes where the current
            // result sits.
            if (this.Model.StoredBehaviorManager.Contains(this.Model.CurrentResult) == true)
            {
                restorecurrentindex = true;
            }

            // Only a move needs the selection moved afterwards; after a rotation the selected
            // result stays in place.
            this.Model.StoredBehaviorManager.Execute();

            StoredBehaviorType type = this.Model.StoredBehaviorManager.Type;
            switch (type)
            {
                case StoredBehaviorType.Move:
                    if (restorecurrentindex == true)
                    {
                        int newselectresult = this.Model.ResultCollections.IndexOf(this.Model.CurrentResult);
                        PART_ThumbnailListBox.SelectedIndex = newselectresult;
                        this.Model.CurrentResultIndex = newselectresult;
                    }
                    break;

                case StoredBehaviorType.Rotate:
                default:
                    break;
            }

            // Clearing after execution makes restore a single step.
            this.Model.StoredBehaviorManager.Clear();

            // 撮影結果一覧、撮影状態のUI更新
            ResultPage rPage = (ResultPage)MainWindow.GetPage(MainWindow.PageType.Result);
            rPage.UpdateAllFromCurrentResult();
        }


        public void OnWindowSizeChanged(double windowWidth, double windowHeight, double diffX, double diffY)
        {
            // Only the horizontal change is applied, to both the control and the list box. The
            // list box Width drives the items-per-width figures used for the arrow buttons and
            // centring.
            this.Width += diffX;
            PART_ThumbnailListBox.Width += diffX;
        }
        #endregion
        #endregion
    }
}
