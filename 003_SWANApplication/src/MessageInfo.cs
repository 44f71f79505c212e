/*
 * Holds one message box definition: a lookup name together with its text, caption, icon, button
 * set, default-focused button and optional button labels. All of these are plain settable
 * properties, so a definition can be filled in field by field after construction.
 */
using System.Windows;

namespace SWANApplication
{
    public class MessageInfo
    {
        /// <summary>
        /// メッセージ名
        /// </summary>
        public string Name { set; get; }

        /// <summary>
        /// メッセージ本文
        /// </summary>
        public string Message { set; get; }

        /// <summary>
        /// キャプション文字列
        /// </summary>
        public string Caption { set; get; }

        /// <summary>
        /// 表示ボタン
        /// </summary>
        public MessageBoxButtonEx Button { set; get; }

        /// <summary>
        /// 既定フォーカス表示ボタン
        /// </summary>
        public MessageBoxButtonPosition FocusedButton { set; get; }

        /// <summary>
        /// 表示ボタンキャプション
        /// </summary>
        public string ButtonCaptions { set; get; }

        /// <summary>
        /// アイコン
        /// </summary>
        public MessageBoxImage Image { set; get; }

        #region 初期化
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageInfo()
        {
            // Defaults let a registration set only Name, Message, Caption, Image and Button.
            // ButtonCaptions then stays an empty string and focus stays on the left button.
            Name = string.Empty;
            Message = string.Empty;
            Caption = string.Empty;
            // OK is the starting button set, so a definition that never assigns Button shows a
            // single button.
            Button = MessageBoxButtonEx.OK;
            FocusedButton = MessageBoxButtonPosition.Left;
            ButtonCaptions = string.Empty;
            Image = MessageBoxImage.None;
        }
        #endregion
    }
}
