/*
 * Receives callbacks through the _DCamAt1394Events interface and forwards each one to the
 * AxCamAt1394 passed to the constructor, calling its matching RaiseOn method with that control as
 * the sender.
 */
namespace AxCAMAT1394OCXLib
{
    using System;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    public class AxCamAt1394EventMulticaster : CAMAT1394OCXLib._DCamAt1394Events
    {
        // Methods
        public AxCamAt1394EventMulticaster(AxCamAt1394 parent)
        {
            this.parent = parent;
        }
        
        public virtual void DeviceLost()
        {
            EventArgs e = new EventArgs();
            this.parent.RaiseOnDeviceLost(this.parent, e);
        }
        
        public virtual void MpgEncError(int lErrNo, string bstrErrString)
        {
            // The error number and text are passed unchanged into the event object before
            // forwarding.
            _DCamAt1394Events_MpgEncErrorEvent e = new _DCamAt1394Events_MpgEncErrorEvent(lErrNo, bstrErrString);
            this.parent.RaiseOnMpgEncError(this.parent, e);
        }
        
        public virtual void Sync()
        {
            EventArgs e = new EventArgs();
            this.parent.RaiseOnSync(this.parent, e);
        }
        
        // Fields
        private AxCamAt1394 parent;
    }
}
