/*
 * Builds a fixed catalogue of message box definitions once and then shows them by name. The
 * constructor creates a MessageManager and registers one MessageInfo per public name constant,
 * each constant exactly once and in declaration order, so the constants double as the keys
 * accepted by Show. Owner and Closing are write-only pass-throughs to the manager, and Show and
 * ShowAll forward to it unchanged. Everything is registered inside the constructor, so the manager
 * exists before any member of the instance can be reached.
 */
using System;
using System.Windows;

namespace SWANApplication
{
    public class SWANMessages
    {
        /// <summary>
        /// Each value is a three-part, dot-separated key that is stored in MessageInfo.Name and
        /// later passed to Show. Callers that use the constant keep working if a value changes, but
        /// the value must stay unique among the constants.
        /// </summary>
        public const string MESSAGE_GENERAL_ERROR_HDDCAPACITYLIMIT = "全般.エラー.HDD容量不足";
        public const string MESSAGE_GENERAL_ERROR_MEMORYCAPACITYLIMIT = "全般.エラー.メモリ容量不足";
        public const string MESSAGE_GENERAL_INFO_EXIT = "全般.通知.未保存なし";
        public const string MESSAGE_GENERAL_WARNING_DELEXIT = "全般.警告.未保存あり";
        public const string MESSAGE_GENERAL_INFO_SAVECANCEL = "全般.通知.保存キャンセル";
        public const string MESSAGE_GENERAL_WARNING_SAVEERROR = "全般.警告.保存エラー";
        public const string MESSAGE_GENERAL_INFO_SAVEOK = "全般.通知.保存成功";
        public const string MESSAGE_GENERAL_ERROR_MAXPATH = "全般.エラー.パス超過";
        public const string MESSAGE_PHOTO_ERROR_CAMERA = "撮影画面.エラー.カメラ処理";
        public const string MESSAGE_PHOTO_ERROR_PROCDOC = "撮影画面.エラー.ドキュメント自動補正";
        public const string MESSAGE_PHOTO_ERROR_PROCBOOK = "撮影画面.エラー.冊子自動補正";
        public const string MESSAGE_PHOTO_ERROR_PROCMARKER = "撮影画面.エラー.マーカ自動補正";
        public const string MESSAGE_PHOTO_ERROR_PROCAREA = "撮影画面.エラー.狭すぎる選択領域";
        public const string MESSAGE_RESULT_INFO_ZOOMIN = "結果画面.通知.拡大";
        public const string MESSAGE_RESULT_INFO_ZOOMOUT = "結果画面.通知.縮小";
        public const string MESSAGE_RESULT_WARNING_CLRTRIMMING = "結果画面.警告.トリミング無効";
        public const string MESSAGE_RESULT_WARNING_RESULTCOLLECTIONMAX = "結果画面.警告.撮影結果の最大数の超過";
        public const string MESSAGE_RESULT_ERROR_MEMORYCAPACITYLIMIT = "結果画面.エラー.メモリ容量不足";
        public const string MESSAGE_RESULT_INFO_DELETERESULT = "結果画面.通知.撮影結果削除";
        public const string MESSAGE_RESULT_INFO_DELETERESULTLAST = "結果画面.通知.撮影結果ラスト1削除";
        public const string MESSAGE_RESULT_INFO_DELETERESULTALL = "結果画面.通知.撮影結果全削除";
        public const string MESSAGE_RESULT_INFO_COMPLETESAVE = "結果画面.通知.保存完了";
        public const string MESSAGE_RESULT_INFO_DISABLEROTATE = "結果画面.通知.回転無効";
        public const string MESSAGE_RESULT_INFO_DISABLETRIMMING = "結果画面.通知.トリミング不可";
        public const string MESSAGE_TRIMMING_INFO_ANGLEOVER = "トリミング画面.通知.角度大";
        public const string MESSAGE_TRIMMING_INFO_ANGLEUNDER = "トリミング画面.通知.角度小";
        public const string MESSAGE_TRIMMING_INFO_TOOLMAXCOUNT = "トリミング画面.通知.ツール最大個数";
        public const string MESSAGE_TRIMMING_WARNING_CLRTRIMMING = "トリミング画面.警告.トリミング無効";
        public const string MESSAGE_TRIMMING_ERROR_PROCAREA = "トリミング画面.エラー.狭すぎる選択領域";
        public const string MESSAGE_CORRECT_INFO_SAMEPOINT = "補正編集画面.通知.補正点の座標一致";
        public const string MESSAGE_CORRECT_ERROR_PROCAREA = "補正編集画面.エラー.狭すぎる選択領域";
        public const string MESSAGE_VERSIONCHECK_INFO_LATEST = "バージョン確認画面.通知.最新バージョン";
        public const string MESSAGE_VERSIONCHECK_INFO_NEWVERFOUND = "バージョン確認画面.通知.更新バージョン発見";
        public const string MESSAGE_VERSIONCHECK_WARNING_NETWORKERROR = "バージョン確認画面.通知.ネットワークエラー";

        //メッセージクラスマネージャ
        private MessageManager messageManager_;

        /// <summary>
        /// Write-only. The window is handed straight to the manager and not kept here, so it cannot
        /// be read back through this class.
        /// </summary>
        public Window Owner
        {
            set { messageManager_.Owner = value; }
        }

        /// <summary>
        /// A property rather than an event, so it takes a plain assignment instead of +=. The
        /// handler is forwarded to the manager as given.
        /// </summary>
        public EventHandler Closing
        {
            set { messageManager_.Closing = value; }
        }

        /// <summary>
        /// Registration runs here, so every name constant can be shown as soon as the constructor
        /// returns.
        /// </summary>
        public SWANMessages()
        {
            Initialieze();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialieze()
        {
            // Must exist before the first Add below. The Owner and Closing setters also
            // dereference it, which works because the constructor always runs this method first.
            messageManager_ = new MessageManager();

            // One variable is reused, but each block assigns a fresh MessageInfo before setting
            // its fields. This way no registered definition shares an instance with the one before
            // it.
            MessageInfo Info;

            // Blocks that leave FocusedButton and ButtonCaptions unset keep the MessageInfo
            // defaults: left focus and an empty caption string.
            Info = new MessageInfo();
            Info.Name = MESSAGE_GENERAL_ERROR_HDDCAPACITYLIMIT;
            Info.Message = "アプリケーションの実行に必要なHDD空き容量が不足しています。不要なファイルを削除するなどしてから再度実行してください。";
            Info.Caption = "desk shot";
            // Hand with a single OK is used only by the four stop-level errors: HDD capacity,
            // memory capacity, path length, and the result-screen memory error.
            Info.Image = MessageBoxImage.Hand;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_GENERAL_ERROR_MEMORYCAPACITYLIMIT;
            Info.Message = "アプリケーションの実行に必要なメモリ空き容量が不足しています。その他の不要なアプリケーションを終了してから実行してください。";
            Info.Caption = "desk shot";
            Info.Image = MessageBoxImage.Hand;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Yes/No confirmation with the default left focus and no custom labels.
            Info.Name = MESSAGE_GENERAL_INFO_EXIT;
            Info.Message = "デスクショット専用ソフトを終了しますか？";
            Info.Caption = "終了中";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.YesNo;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Line breaks are built with Environment.NewLine rather than a literal escape, so they
            // follow the platform newline. The same pattern recurs in the multi-line messages
            // below.
            Info.Name = MESSAGE_GENERAL_WARNING_DELEXIT;
            Info.Message = "保存されていない撮影画像があります。" + Environment.NewLine + "本当に終了しますか？";
            Info.Caption = "終了中";
            Info.Image = MessageBoxImage.Exclamation;
            // This is the only entry that uses Custom and the only one with three labels.
            // ButtonCaptions holds three '|'-separated labels, and focus is requested on the
            // centre button.
            Info.Button = MessageBoxButtonEx.Custom;
            Info.ButtonCaptions = "はい|いいえ|保存して終了";
            Info.FocusedButton = MessageBoxButtonPosition.Center;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_GENERAL_INFO_SAVECANCEL;
            Info.Message = "保存をキャンセルしました。";
            Info.Caption = "保存";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_GENERAL_WARNING_SAVEERROR;
            Info.Message = "保存中にエラーが発生しました。";
            Info.Caption = "保存";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Shares the save caption and Asterisk icon with the save-cancel notice. Its two-line
            // text is joined with Environment.NewLine.
            Info.Name = MESSAGE_GENERAL_INFO_SAVEOK;
            Info.Message = "保存が完了しました。" + Environment.NewLine + "デスクショット専用ソフトを終了します。";
            Info.Caption = "保存";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // The length limits appear only as text in the message. This class does not measure
            // any path itself.
            Info.Name = MESSAGE_GENERAL_ERROR_MAXPATH;
            Info.Message = "指定された保存パス、ファイル名、またはその両方が長すぎます。ファイル名を含め260文字未満で指定し、フォルダ名は248文字未満で指定してください。";
            Info.Caption = "保存";
            Info.Image = MessageBoxImage.Hand;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Three-line text: two Environment.NewLine joins split it into three lines.
            Info.Name = MESSAGE_PHOTO_ERROR_CAMERA;
            Info.Message = "撮影処理に失敗しました。" + Environment.NewLine + "問題が頻発する場合、カメラを" + Environment.NewLine + "抜き差ししてから実行してください。";
            Info.Caption = "カメラエラー";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Button stays YesNo, but ButtonCaptions supplies two '|'-separated labels, and focus
            // is requested on the centre position. The book and marker entries repeat this layout.
            Info.Name = MESSAGE_PHOTO_ERROR_PROCDOC;
            Info.Message = "ドキュメントを認識できませんでした。";
            Info.Caption = "認識エラー";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.YesNo;
            Info.ButtonCaptions = "補正編集|再撮影";
            Info.FocusedButton = MessageBoxButtonPosition.Center;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_PHOTO_ERROR_PROCBOOK;
            Info.Message = "冊子を認識できませんでした。";
            Info.Caption = "認識エラー";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.YesNo;
            Info.ButtonCaptions = "補正編集|再撮影";
            Info.FocusedButton = MessageBoxButtonPosition.Center;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Same layout as the document and book entries. Only the first label differs.
            Info.Name = MESSAGE_PHOTO_ERROR_PROCMARKER;
            Info.Message = "マーカーを認識できませんでした。";
            Info.Caption = "認識エラー";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.YesNo;
            Info.ButtonCaptions = "トリミング|再撮影";
            Info.FocusedButton = MessageBoxButtonPosition.Center;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Same text, caption, icon and button as the correct-edit area error further down. The
            // two differ only in Name, so each screen has its own key.
            Info.Name = MESSAGE_PHOTO_ERROR_PROCAREA;
            Info.Message = "認識範囲が狭すぎるため" + Environment.NewLine + "補正することができません。";
            Info.Caption = "認識エラー";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // The zoom-in and zoom-out limit notices differ only in Name, Message and Caption.
            // Both use Asterisk with OK.
            Info.Name = MESSAGE_RESULT_INFO_ZOOMIN;
            Info.Message = "これ以上拡大できません。";
            Info.Caption = "拡大";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_RESULT_INFO_ZOOMOUT;
            Info.Message = "これ以上縮小できません。";
            Info.Caption = "縮小";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Confirmation warnings like this one pair Exclamation with YesNo and keep the default
            // left focus.
            Info.Name = MESSAGE_RESULT_WARNING_CLRTRIMMING;
            Info.Message = "現在のトリミング内容が無効となります。" + Environment.NewLine + "よろしいですか？";
            Info.Caption = "トリミング";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.YesNo;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Single-OK warning whose three lines are joined by two Environment.NewLine calls.
            Info.Name = MESSAGE_RESULT_WARNING_RESULTCOLLECTIONMAX;
            Info.Message = "撮影枚数を超過しました。" + Environment.NewLine + "撮影結果を保存、キャンセル、削除すれば" + Environment.NewLine + "続けて撮影を行うことが出来ます。";
            Info.Caption = "撮影枚数の超過";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Same icon, caption and button as the general memory error. It gets its own key
            // because its text differs.
            Info.Name = MESSAGE_RESULT_ERROR_MEMORYCAPACITYLIMIT;
            Info.Message = "アプリケーションの実行に必要なメモリ空き容量が不足しています。現在の撮影結果を保存するか、アプリケーションを終了してください。";
            Info.Caption = "desk shot";
            Info.Image = MessageBoxImage.Hand;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // The three delete confirmations share caption, icon and YesNo buttons and differ only
            // in Name and Message. They use Asterisk rather than Exclamation.
            Info.Name = MESSAGE_RESULT_INFO_DELETERESULT;
            Info.Message = "選択した画像を削除します。削除した画像はもとには戻せませんが、よろしいですか？";
            Info.Caption = "削除";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.YesNo;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_RESULT_INFO_DELETERESULTLAST;
            Info.Message = "画像を削除して、撮影画面に戻ります。削除した画像はもとには戻せませんが、よろしいですか？";
            Info.Caption = "削除";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.YesNo;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_RESULT_INFO_DELETERESULTALL;
            Info.Message = "すべての画像を削除して、撮影画面に戻ります。削除した画像はもとには戻せませんが、よろしいですか？";
            Info.Caption = "削除";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.YesNo;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Buttons stay YesNo but are relabelled through two '|'-separated captions.
            Info.Name = MESSAGE_RESULT_INFO_COMPLETESAVE;
            Info.Message = "画像が保存されました。";
            Info.Caption = "保存";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.YesNo;
            Info.ButtonCaptions = "新規撮影|もどる";
            // This is the only entry whose default focus is the right button.
            Info.FocusedButton = MessageBoxButtonPosition.Right;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // A YesNo confirmation that uses Exclamation, like the trimming warnings.
            Info.Name = MESSAGE_RESULT_INFO_DISABLEROTATE;
            Info.Message = "回転は無効になります。よろしいですか？";
            Info.Caption = "回転";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.YesNo;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Same text and caption as the trimming-screen area error registered later. This one
            // uses Asterisk, the other uses Exclamation.
            Info.Name = MESSAGE_RESULT_INFO_DISABLETRIMMING;
            Info.Message = "小さすぎる画像のため" + Environment.NewLine + "トリミングすることができません。";
            Info.Caption = "トリミング";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // The angle-over and angle-under entries carry identical text naming both ends of the
            // range. Only their keys differ.
            Info.Name = MESSAGE_TRIMMING_INFO_ANGLEOVER;
            Info.Message = "-45°～45°の範囲外の数値は" + Environment.NewLine + "入力できません。";
            Info.Caption = "傾き補正";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_TRIMMING_INFO_ANGLEUNDER;
            Info.Message = "-45°～45°の範囲外の数値は" + Environment.NewLine + "入力できません。";
            Info.Caption = "傾き補正";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // The frame-count limit is stated only in the text. Nothing in this class counts
            // frames.
            Info.Name = MESSAGE_TRIMMING_INFO_TOOLMAXCOUNT;
            Info.Message = "21個以上枠を作成することが出来ません。";
            Info.Caption = "枠数";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Exclamation with YesNo, like the result-screen trimming warning, but with different
            // text.
            Info.Name = MESSAGE_TRIMMING_WARNING_CLRTRIMMING;
            Info.Message = "新たにおこなったトリミングは" + Environment.NewLine + "無効となります。よろしいですか？";
            Info.Caption = "トリミング";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.YesNo;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_TRIMMING_ERROR_PROCAREA;
            Info.Message = "小さすぎる画像のため" + Environment.NewLine + "トリミングすることができません。";
            Info.Caption = "トリミング";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Asterisk with OK. It differs from the area error below in both icon and caption.
            Info.Name = MESSAGE_CORRECT_INFO_SAMEPOINT;
            Info.Message = "四隅の点が重なっています。" + Environment.NewLine + "点が重ならないように配置してください。";
            Info.Caption = "補正編集";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            Info.Name = MESSAGE_CORRECT_ERROR_PROCAREA;
            Info.Message = "認識範囲が狭すぎるため" + Environment.NewLine + "補正することができません。";
            Info.Caption = "認識エラー";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // The three update-check entries share one caption. They differ in icon, button set
            // and text.
            Info.Name = MESSAGE_VERSIONCHECK_INFO_LATEST;
            Info.Message = "お使いのソフトウェアは最新バージョンです。更新情報はありません。";
            Info.Caption = "更新プログラムの確認";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // YesNo with no custom labels, unlike the other update-check entries, which use OK.
            Info.Name = MESSAGE_VERSIONCHECK_INFO_NEWVERFOUND;
            Info.Message = "以下の製品は最新バージョンがリリースされています。確認して更新してください。";
            Info.Caption = "更新プログラムの確認";
            Info.Image = MessageBoxImage.Asterisk;
            Info.Button = MessageBoxButtonEx.YesNo;
            messageManager_.Add(Info);

            Info = new MessageInfo();
            // Exclamation with a single OK, and the text is split into two lines.
            Info.Name = MESSAGE_VERSIONCHECK_WARNING_NETWORKERROR;
            Info.Message = "アップデートサーバーに接続できません。" + Environment.NewLine + "インターネットに接続していることを確認してください。";
            Info.Caption = "更新プログラムの確認";
            Info.Image = MessageBoxImage.Exclamation;
            Info.Button = MessageBoxButtonEx.OK;
            messageManager_.Add(Info);
        }

        /// <summary>
        /// Forwards the name and returns the manager's result unchanged. Pass one of the constants
        /// above, because the key has to equal a registered Name.
        /// </summary>
        public MessageBoxResultEx Show(string messageName)
        {
            return messageManager_.Show(messageName);
        }

        /// <summary>
        /// Forwards straight to the manager without filtering or adding anything.
        /// </summary>
        public void ShowAll()
        {
            messageManager_.ShowAll();
        }
    }
}
