/*
 * Hosts the camera ActiveX control in a borderless-use form that is never shown and stays out of
 * the taskbar. The constructor creates both window handles, so the control exists and can be
 * called as soon as the host is constructed.
 */
using System.ComponentModel;
using System.Windows.Forms;
using AxCAMAT1394OCXLib;

namespace SWANApplication
{
    /// <summary>
    /// カメラのActiveXコントロールを載せるWindows Formsのホスト
    /// ActiveXコントロールはこのフォームからウィンドウを得る（フォームは表示しない）
    /// </summary>
    public class CamAtOCX : Form
    {
        public AxCamAt1394 axCamAt13941;

        public CamAtOCX()
        {
            // The control is set up between BeginInit and EndInit, so its Name, Dock and parent
            // are applied as one initialisation batch.
            axCamAt13941 = new AxCamAt1394();
            ((ISupportInitialize)axCamAt13941).BeginInit();
            SuspendLayout();
            axCamAt13941.Name = "axCamAt13941";
            axCamAt13941.Dock = DockStyle.Fill;
            Controls.Add(axCamAt13941);
            ShowInTaskbar = false;
            ((ISupportInitialize)axCamAt13941).EndInit();
            ResumeLayout(false);

            // ハンドルを作成してActiveXコントロールを生成する
            CreateControl();
            // Creating the form's handle alone does not create the ActiveX control's window, so
            // the control is created explicitly as well.
            axCamAt13941.CreateControl();
        }
    }
}
