/*
 * Drives a USB HID-to-UART bridge through the native XR21B142x library from one Windows Forms
 * window: it lists bridges, opens one with the chosen port settings, sends typed text, a repeated
 * block or a file, and shows what comes back. A receive thread and, during an auto send, a
 * transfer thread copy bytes into two native ring pools, each locked by an AutoResetEvent. A 50 ms
 * UI timer drains the pools into the TX and RX boxes and turns Interlocked byte counters into
 * speeds. With verification, the two threads pass one block at a time through two
 * ManualResetEvents and the m_NeedVerify buffers, and the timer stops the send when a block comes
 * back different or late. ConnectUart sets m_isDeviceConnected before it starts the receive
 * thread, and DisconnectUart stops any send before it cancels I/O and closes the handle.
 * Device-change messages re-list the bridges, and feature reports and 16-bit register access go
 * straight to the library from the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace draroLor
{
	using XR21B142x_HIDUART_HANDLE = System.UInt32;
	using XR21B142x_STATUS = System.Int32;
	
    using String = System.String;
	
    using PVOID = System.IntPtr;
    using u8 = System.Byte;
    using u16 = System.UInt16;
    using DWORD = System.UInt32;
    using BYTE = System.Byte;


    public partial class Form1 : Form
    {
        /// <summary>
        /// 1572864 bytes, 1.5 MiB, is the most each ring pool holds; the verify buffers and the
        /// display buffer are allocated from the same sizes.
        /// </summary>
        private const Int32 DEF_RCV_BUF_POOL_SIZE = 1572864;
        private const Int32 DEF_XMT_BUF_POOL_SIZE = 1572864;

        /// <summary>
        /// Set by the transfer thread once a file went out to its end; the display timer then stops
        /// the send, and Stop_AutoDataSend shows the throughput once and clears it.
        /// </summary>
        private bool m_isFileSendingComplete;
        
        /// <summary>
        /// Read by the transfer and receive threads. Start_AutoDataSend copies it from the Verify
        /// data box, and Stop_AutoDataSend clears it.
        /// </summary>
        private bool m_isVerifyDataEnabled;
        
        /// <summary>
        /// Caret position that KeyDown records before a key takes effect; TextChanged sends the
        /// characters between it and the new caret.
        /// </summary>
        int m_charBeginIdx_transmitData;

        /// <summary>
        /// The transfer loop runs while this is true, and the Start/Stop button chooses its action
        /// by it.
        /// </summary>
        bool m_isAutoTransmitting;
        /// <summary>
        /// The receive loop runs while this is true; DisconnectUart clears it before cancelling I/O
        /// so that the woken thread leaves.
        /// </summary>
        bool m_isDeviceConnected;
        /// <summary>
        /// When set, the receive thread writes each block it reads straight back to the port.
        /// </summary>
        bool m_isInEchobackMode;
        
        
        /// <summary>
        /// File chosen for an auto send; the stream opened from it is handed to the transfer
        /// thread.
        /// </summary>
        string m_autoDataFileName;
        /// <summary>
        /// Capture file; the receive thread writes each received block through m_saveBinaryWriter
        /// while Capture is checked.
        /// </summary>
        FileStream m_saveFileStream;
        BinaryWriter m_saveBinaryWriter;
        #region  #_buadRate_calculate_#
        /// <summary>
        /// Bytes sent since the last speed update. The send paths add to it with Interlocked, and
        /// the display timer swaps it to 0.
        /// </summary>
        int m_XmtBuf_BpsRate;
        #endregion

        #region #_backend_thread_#
        /// <summary>
        /// Runs ReceiveThread_func from ConnectUart until DisconnectUart.
        /// </summary>
        Thread			   m_receiveThr;
        /// <summary>
        /// Runs TransferThread_func from Start_AutoDataSend until Stop_AutoDataSend.
        /// </summary>
        Thread			   m_transferThr;
        /// <summary>
        /// WaitOne takes the transmit pool and Set gives it back; each holder copies into or out of
        /// the pool between the two calls.
        /// </summary>
        AutoResetEvent     m_XmtBufferEvent;
        /// <summary>
        /// Taken and given back the same way for the receive pool, by the receive thread and the
        /// display timer.
        /// </summary>
        AutoResetEvent     m_RcvBufferEvent;
        /// <summary>
        /// Signalled when the last block sent came back the same, or when verification is off; the
        /// transfer thread waits on it before it sends the next block.
        /// </summary>
        ManualResetEvent   m_Verified_XmtEvent;
        /// <summary>
        /// Signalled while the receive thread should gather bytes into m_NeedVerify_RcvBuf. It is
        /// reset once the whole block is gathered, so the buffers stay still during the comparison.
        /// </summary>
        ManualResetEvent   m_Verified_RcvEvent;
        
        #endregion

        int m_sendAutoDataMode;// 0: pattern, 1: 'U', 2: file
        /// <summary>
        /// Path of the open bridge, or null. ReEnumUsbUartDevice finds the open bridge again by
        /// this path, since a device number only indexes the latest listing.
        /// </summary>
        string m_current_devicePath;

        /// <summary>
        /// Set by the receive thread on a mismatch; the transfer thread's wait and the display
        /// timer both check it.
        /// </summary>
        bool m_isVerifiedFoundError;
        /// <summary>
        /// Set by waitLastBlockVerified when a block did not come back in time; the display timer
        /// then stops the send and logs it.
        /// </summary>
        bool m_isVerifiedTimeoutError;

        /// <summary>
        /// Percent of the file sent, 0 to 100, written by the transfer thread and shown by the
        /// display timer.
        /// </summary>
        int m_sendingFileProgress;
        

        #region #_buffer_pool_#
	    /// <summary>
	    /// Copy of the block being verified, written by the transfer thread before it sends that
	    /// block.
	    /// </summary>
	    unsafe SByte* m_NeedVerify_XmtBuf;
	    /// <summary>
	    /// Bytes gathered back for that block. Its length never passes m_NeedVerify_XmtBuf_Len,
	    /// because the receive thread clamps each copy to what is still missing.
	    /// </summary>
	    unsafe SByte* m_NeedVerify_RcvBuf;
	    Int32 m_NeedVerify_XmtBuf_Len;
	    Int32 m_NeedVerify_RcvBuf_Len;

	    /// <summary>
	    /// Receive ring: m_RcvBuf_PoolLen bytes wait from m_RcvBuf_ReadPos up to just before
	    /// m_RcvBuf_WritePos, wrapping at DEF_RCV_BUF_POOL_SIZE. These fields change only while
	    /// m_RcvBufferEvent is held.
	    /// </summary>
	    unsafe SByte* m_RcvBuf_Pool;
	    Int32  m_RcvBuf_WritePos;
	    Int32  m_RcvBuf_ReadPos;
	    Int32  m_RcvBuf_PoolLen;
	    /// <summary>
	    /// Bytes received since the last speed update, counted like m_XmtBuf_BpsRate.
	    /// </summary>
	    Int32  m_RcvBuf_BpsRate;	
		
	    /// <summary>
	    /// Transmit ring, kept the same way under m_XmtBufferEvent; it holds what the transfer
	    /// thread sent, for the TX box.
	    /// </summary>
	    unsafe SByte* m_XmtBuf_Pool;
	    /// <summary>
	    /// Scratch buffer that the display timer copies each pool block into before it turns the
	    /// block into text.
	    /// </summary>
	    unsafe SByte* m_DisplayBuf_Pool;
	    Int32  m_XmtBuf_WritePos;
	    Int32  m_XmtBuf_ReadPos;
	    Int32  m_XmtBuf_PoolLen;
	    /// <summary>
	    /// Vendor ID whose bridges ReEnumUsbUartDevice lists.
	    /// </summary>
	    UInt16 m_defaultVid;
        #endregion

        /// <summary>
        /// Tick count taken right after a block was written; waitLastBlockVerified measures its
        /// timeout from this value.
        /// </summary>
        UInt32  m_XmtVerifyData_startTime;
        /// <summary>
        /// Tick count when a file send started, used for the throughput shown at its end.
        /// </summary>
        UInt32  m_XmtFile_startTime;
        Int32	m_sendingFileSize;			//record file size for info

        /// <summary>
        /// While this is nonzero, device-change messages do not re-list the bridges; WndProc clears
        /// it on the 0x8000 code.
        /// </summary>
        Int32   m_forced_reset;

        XR21B142x_HIDUART_HANDLE m_hidUartHandle;   // 0 while no port is open
        /// <summary>
        /// Returned by RegisterDeviceNotification; UnregisterDeviceChange releases it and zeroes
        /// it.
        /// </summary>
        IntPtr  m_deviceNotificationHandle;
        UInt32  m_BpsRate_startTime;    // when the speed counts last restarted
        /// <summary>
        /// Largest read asked of the library in one call, and the size of the receive thread's
        /// pinned buffer.
        /// </summary>
        private const Int32 RCV_BLOCK_SIZE = 4096;
        /// <summary>
        /// Size of each auto-send block, and so of each block verified.
        /// </summary>
        private const Int32 XMT_BLOCK_SIZE = 1024;
        private const UInt32 VERIFY_TIMEOUT = 3000;     // ms for a block sent to come back
        /// <summary>
        /// Largest piece moved from a pool to a text box in one display step.
        /// </summary>
        private const Int32 DISPLAY_BLOCK_SIZE = 512;
        private const UInt32 DISPLAY_TIME = 25;         // ms a display tick may spend on the boxes

        #region #_XR21B142x_library_#
        /// <summary>
        /// Status that the library calls return on success; the code treats any other value as
        /// failure.
        /// </summary>
        private const XR21B142x_STATUS XR21B142x_SUCCESS = 0;
        // What XR21B142x_GetString gives, in a buffer of XR21B142x_MAX_STRING_LEN characters.
        private const DWORD XR21B142x_GET_SERIAL_STR = 0;
        private const DWORD XR21B142x_GET_PRODUCT_STR = 1;
        private const DWORD XR21B142x_GET_MANUFACTURER_STR = 2;
        private const DWORD XR21B142x_GET_PATH_STR = 3;
        private const Int32 XR21B142x_MAX_STRING_LEN = 256;

        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_GetLibraryVersion(out BYTE major, out BYTE minor);
        /// <summary>
        /// Enumerates the bridges of vid. The device numbers that the other calls take index this list.
        /// </summary>
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_GetNumDevices(u16 vid, out DWORD numDevices);
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_GetString(DWORD deviceNum, StringBuilder deviceString, DWORD options);
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_GetAttributes(DWORD deviceNum, out u16 vid, out u16 pid);
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_OpenUart(String devicePath, out XR21B142x_HIDUART_HANDLE handle);
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_CloseUart(XR21B142x_HIDUART_HANDLE handle);
        /// <summary>
        /// parity: 0 none, 1 odd, 2 even, 3 mark, 4 space; stopBits: 0 one, 1 two (1.5 with 5 data
        /// bits); flowControl: 0 none, 1 hardware. These are the indexes of the Port Settings lists.
        /// </summary>
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_SetUartConfig(XR21B142x_HIDUART_HANDLE handle, DWORD baudRate, BYTE dataBits, BYTE parity, BYTE stopBits, BYTE flowControl);
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_GetSiliconId(XR21B142x_HIDUART_HANDLE handle, out u16 siliconId, out u8 siliconRev);
        /// <summary>
        /// Waits for data and reads what has come, up to bytesToRead.
        /// </summary>
        [DllImport("XR21B142x.dll")]
        unsafe private static extern XR21B142x_STATUS XR21B142x_Read(XR21B142x_HIDUART_HANDLE handle, SByte* buffer, DWORD bytesToRead, out DWORD bytesRead);
        /// <summary>
        /// Returns once the bytes are on the wire.
        /// </summary>
        [DllImport("XR21B142x.dll")]
        unsafe private static extern XR21B142x_STATUS XR21B142x_Write(XR21B142x_HIDUART_HANDLE handle, SByte* buffer, DWORD bytesToWrite, out DWORD bytesWritten);
        /// <summary>
        /// report[0] is the report ID; length counts it and is 1..64. Get fills the rest of report.
        /// </summary>
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_SetFeatureReport(XR21B142x_HIDUART_HANDLE handle, BYTE[] report, DWORD length);
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_GetFeatureReport(XR21B142x_HIDUART_HANDLE handle, BYTE[] report, DWORD length);
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_SetRegister(XR21B142x_HIDUART_HANDLE handle, u16 address, u16 value);
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_GetRegister(XR21B142x_HIDUART_HANDLE handle, u16 address, out u16 value);
        /// <summary>
        /// Makes a pending read or write on the handle return early.
        /// </summary>
        [DllImport("XR21B142x.dll")]
        private static extern XR21B142x_STATUS XR21B142x_CancelIo(XR21B142x_HIDUART_HANDLE handle);
        #endregion

        #region #_device_notify_#
        /// <summary>
        /// Filter type for device interfaces, with the class given by dbcc_classguid.
        /// </summary>
        private const Int32 DBT_DEVTYP_DEVICEINTERFACE = 5;
        /// <summary>
        /// Tells RegisterDeviceNotification that the recipient is a window handle, so notifications
        /// arrive as window messages in WndProc.
        /// </summary>
        private const UInt32 DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        private static readonly Guid HID_CLASS_GUID = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");

        /// <summary>
        /// Filter passed by reference to RegisterDeviceNotification. Sequential layout keeps the
        /// fields in the Win32 order, and dbcc_size must hold the marshalled size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public Int32 dbcc_size;
            public Int32 dbcc_devicetype;
            public Int32 dbcc_reserved;
            public Guid  dbcc_classguid;
            public Int16 dbcc_name;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, ref DEV_BROADCAST_DEVICEINTERFACE notificationFilter, UInt32 flags);
        [DllImport("user32.dll")]
        private static extern Boolean UnregisterDeviceNotification(IntPtr handle);
        #endregion

        /// <summary>
        /// Windows Forms runs its UI thread in a single-threaded apartment, which the common
        /// dialogs used here need.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Closing the window disposes it, and Dispose runs ReleaseResources.
            Application.Run(new Form1());
        }

        /// <summary>
        /// Allocates the native buffer pools that ReleaseResources frees, chooses the default port
        /// settings, registers the window for HID device-change messages and lists the bridges.
        /// </summary>
        unsafe public Form1()
        {
            BYTE major, minor;
            DEV_BROADCAST_DEVICEINTERFACE filter = new DEV_BROADCAST_DEVICEINTERFACE();

            // The controls must exist before the default port settings below are applied to them.
            InitializeComponent();

            #region #_buffer_pool_#
            // AllocHGlobal memory is native and the garbage collector does not move it, so the
            // threads and the library can hold raw pointers into it; ReleaseResources frees it
            // through delete.
            m_RcvBuf_Pool = (SByte*)Marshal.AllocHGlobal(DEF_RCV_BUF_POOL_SIZE);
            m_XmtBuf_Pool = (SByte*)Marshal.AllocHGlobal(DEF_XMT_BUF_POOL_SIZE);
            // The display buffer takes blocks from either pool, so it is sized for the larger one.
            m_DisplayBuf_Pool = (SByte*)Marshal.AllocHGlobal(Math.Max(DEF_RCV_BUF_POOL_SIZE, DEF_XMT_BUF_POOL_SIZE));
            m_NeedVerify_XmtBuf = (SByte*)Marshal.AllocHGlobal(DEF_XMT_BUF_POOL_SIZE);
            m_NeedVerify_RcvBuf = (SByte*)Marshal.AllocHGlobal(DEF_RCV_BUF_POOL_SIZE);
            #endregion

            // The two pool events guard the pools, so they start free. The verify events start as
            // Start_AutoDataSend sets them.
            m_XmtBufferEvent = new AutoResetEvent(true);
            m_RcvBufferEvent = new AutoResetEvent(true);
            m_Verified_XmtEvent = new ManualResetEvent(true);
            m_Verified_RcvEvent = new ManualResetEvent(false);

            buadRate_comboBox.SelectedIndex = 8;        // 115200
            dataBits_comboBox.SelectedIndex = 3;        // 8
            parity_comboBox.SelectedIndex = 0;          // None
            stopBits_comboBox.SelectedIndex = 0;        // 1
            flowControl_comboBox.SelectedIndex = 0;     // None

            XR21B142x_GetLibraryVersion(out major, out minor);
            dllVersion_label.Text = String.Format("DLL Version: {0}.{1}", major, minor);

            // RegisterDeviceNotification reads the filter's size from dbcc_size, so it is set
            // before the call.
            filter.dbcc_size = Marshal.SizeOf(filter);
            filter.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            filter.dbcc_classguid = HID_CLASS_GUID;
            // Reading Handle creates the window handle if needed. Arrivals and removals of
            // HID-class interfaces then reach WndProc as WM_DEVICECHANGE.
            m_deviceNotificationHandle = RegisterDeviceNotification(Handle, ref filter, DEVICE_NOTIFY_WINDOW_HANDLE);

            m_defaultVid = 0x1234;
            // Listing runs before the timer starts, and selecting the first bridge fills the
            // product and ID labels through SelectedIndexChanged.
            ReEnumUsbUartDevice();
            // The display timer runs for the whole life of the window, whether or not a port is
            // open.
            display_timer.Start();
        }

        /// <summary>
        /// Copies len bytes from src to dst, which must not overlap.
        /// </summary>
        unsafe private static void memcpy(SByte* dst, SByte* src, UInt32 len)
        {
            // Buffer.MemoryCopy takes the source first, then the destination size and the count,
            // so the argument order is swapped from memcpy's; len serves as both size and count.
            Buffer.MemoryCopy(src, dst, len, len);
        }

        /// <summary>
        /// Frees a buffer pool that the constructor allocated.
        /// </summary>
        unsafe private static void delete(SByte* pBuf)
        {
            // ReleaseResources is the only caller, and it frees each pool once.
            Marshal.FreeHGlobal((IntPtr)pBuf);
        }

        private static void Sleep(Int32 milliSec)
        {
            Thread.Sleep(milliSec);
        }

        /// <summary>
        /// Milliseconds since the system started. It wraps like an UInt32, so the difference of two
        /// readings stays right across the wrap.
        /// </summary>
        private static UInt32 GetTickCount()
        {
            return (UInt32)Environment.TickCount;
        }

        /// <summary>
        /// Order matters here: DisconnectUart stops the threads that write into the native pools
        /// before delete frees the pools.
        /// </summary>
        private void ReleaseResources()
        {
            // When window is closed, release DeviceNotify. 
            UnregisterDeviceChange();

            if (m_isDeviceConnected == true) {
                DisconnectUart();
            }

            // Closing the writer first flushes its buffered bytes into the stream, and then the
            // stream itself is closed.
            if (m_saveBinaryWriter != null) {
                m_saveBinaryWriter.Close();
                m_saveBinaryWriter = null;
            }
            if (m_saveFileStream != null) {
                m_saveFileStream.Close();
                m_saveFileStream = null;
            }

            #region #_buffer_pool_#
			unsafe
			{
				delete(m_XmtBuf_Pool);
				delete(m_RcvBuf_Pool);
				delete(m_NeedVerify_XmtBuf);
				delete(m_NeedVerify_RcvBuf);
                delete(m_DisplayBuf_Pool);
			}
            #endregion

            // components holds the display timer, so disposing it also stops the ticks.
            if (components != null) { components.Dispose(); }
        }

        /// <summary>
        /// Ends an auto send and restores the controls. The Start/Stop button, the display timer
        /// (on an error or at the end of a file) and DisconnectUart all call it.
        /// </summary>
        unsafe private void Stop_AutoDataSend()
        {
            // Turning verification off and setting both events wakes a transfer thread waiting in
            // waitLastBlockVerified, and it stops the receive thread from gathering.
            m_isVerifyDataEnabled = false;
            m_Verified_XmtEvent.Set();
            m_Verified_RcvEvent.Set();

            // With the flag cleared, the transfer loop ends at its next check; CancelIo makes a
            // pending XR21B142x_Write return so the thread reaches that check.
            m_isAutoTransmitting = false;
            XR21B142x_CancelIo(m_hidUartHandle);
            // The 50 ms give the thread time to leave on its own before Abort.
            Sleep(50);
            m_transferThr.Abort();
            m_transferThr = null;

            //Because we're canceling I/O so clear value directly. just doing it.
            m_XmtBuf_BpsRate = 0;

            // DisconnectUart calls this while m_isDeviceConnected is still true, so the controls
            // below are enabled here and then disabled again by DisconnectUart.
            fileProgress_progressBar.Visible = false;
            sendAutoData_button.Text = "Start";
            if (m_isDeviceConnected == true) {
                autoData_groupBox.Enabled = true;
                autoData_radioButton.Enabled = true;
                userData_radioButton.Enabled = true;
                verify_groupBox.Enabled = true;
                // Only a file sent to its end reports its throughput, and only once, because the
                // flag is cleared here.
                if (m_isFileSendingComplete == true) {
                    m_isFileSendingComplete = false;
                    if (m_sendingFileSize > 0) {
                        // The UInt32 subtraction happens before the widening, so the time stays
                        // right across a tick wrap. Example: 100000 bytes in 2000 ms give 2.00
                        // seconds, 100.00 KBytes, 50000 Bytes/Sec and 50.00 KBytes/Sec.
                        double timeCost_milliSec = GetTickCount() - m_XmtFile_startTime;
                        double fileSizeByte = m_sendingFileSize;
                        MessageBox.Show(String.Format("It tooks about {0:F2} seconds to transfer the complete file ({1:F2} KBytes).\r\n" + "Estimated throughput = {2:F0} Bytes/Sec ({3:F2} KBytes/Sec)", timeCost_milliSec / 1000, fileSizeByte / 1000, (fileSizeByte * 1000) / timeCost_milliSec, fileSizeByte / timeCost_milliSec), "Auto Data Send File Complete"); 
                    }
                }
            }
        }

        /// <summary>
        /// Picks the send mode: 0 is pattern, 1 is 'U', 2 is file. It then starts a new background
        /// transfer thread, handing it the file opened. Cancelling the file dialog, or a file that
        /// cannot be opened, returns before any state is changed.
        /// </summary>
        private void Start_AutoDataSend()
        {
            // Stays null outside file mode; the transfer thread takes a null stream to mean it
            // should repeat its fixed block.
            FileStream fileStream = null;
            if (true == sendPattern_radioButton.Checked) {
                m_sendAutoDataMode = 0;
            } else if (true == sendU_radioButton.Checked) {
                m_sendAutoDataMode = 1;
            } else {
                DialogResult result = openFileDialog.ShowDialog();
                if (result != DialogResult.OK) {
                    return;
                }
                m_autoDataFileName = openFileDialog.FileName;
                try {
                    // FileShare.Read lets other programs read the file while it is sent. From here
                    // on the transfer thread owns the stream and closes it.
                    fileStream = new FileStream(m_autoDataFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (Exception) {
                    MessageBox.Show("Fail to open file!", "Auto Data Send");
                    return;
                }
                m_isFileSendingComplete = false;
                // The throughput clock starts before the thread is created, so thread start-up is
                // counted in it.
                m_XmtFile_startTime = GetTickCount();
                m_sendAutoDataMode = 2;
            }
            // Errors from an earlier run are cleared, so the display timer does not stop this run
            // at its first tick.
            m_isVerifiedFoundError = false;
            m_isVerifiedTimeoutError = false;
            
            m_isVerifyDataEnabled = isVerifyData_checkBox.Checked;
            // Resetting the Rcv event keeps the receive thread from gathering before the first
            // block exists, and setting the Xmt event lets that first block go without waiting.
            if (m_isVerifyDataEnabled) {
              m_Verified_RcvEvent.Reset();
              m_Verified_XmtEvent.Set();   
            } 

            sendAutoData_button.Text = "Stop";
             
            // The send settings stay locked while the thread uses them; Stop_AutoDataSend unlocks
            // them again.
            autoData_groupBox.Enabled = false;
            autoData_radioButton.Enabled = false;
            userData_radioButton.Enabled = false;
            verify_groupBox.Enabled = false;

            m_isAutoTransmitting = true;
            m_transferThr = new Thread(new ParameterizedThreadStart(TransferThread_func));
            // A background thread does not keep the process alive after the window closes.
            m_transferThr.IsBackground = true;
            m_transferThr.Priority = ThreadPriority.Normal;
            // The stream reaches the thread as its start parameter, and it is null outside file
            // mode.
            m_transferThr.Start(fileStream);
        }

        /// <summary>
        /// Stops any auto send, ends the receive thread, closes the handle, and returns the
        /// controls to their unconnected state.
        /// </summary>
        unsafe private void DisconnectUart()
        {
            if (m_isAutoTransmitting == true) {
                Stop_AutoDataSend();
            }

            // The flag is cleared before CancelIo, so the receive loop, woken by the cancelled
            // read, sees it and leaves; the 50 ms give it time to do so before the abort.
            m_isDeviceConnected = false;
            XR21B142x_CancelIo(m_hidUartHandle);
            Sleep(50);

            //receive thread already abort while device disconnect
            m_receiveThr.Abort();
            
            m_receiveThr = null;

            // The handle is closed only after the receive thread is gone, so no read is left
            // running on it.
            XR21B142x_CloseUart(m_hidUartHandle);
            // The feature report handlers read 0 as meaning no port is open.
            m_hidUartHandle = 0;
            // null never matches a listed path, so a later ReEnumUsbUartDevice finds no connected
            // bridge.
            m_current_devicePath = null;
            
            #region #_buadRate_calculate_#
            m_RcvBuf_BpsRate = 0;
            #endregion

            openDevice_button.Text = "Connect";

            //Change device status here
            if (seialNoString_comboBox.Items.Count > 0) {
                // A new connect can be made only while some bridge is listed.
                openDevice_button.Enabled = true;
                seialNoString_comboBox.Enabled = true;
                portSetting_groupBox.Enabled = true;
            }
            else {
                openDevice_button.Enabled = false;
                seialNoString_comboBox.Enabled = false;
                portSetting_groupBox.Enabled = false;
            }
            transmitData_textBox.Enabled = false;
            receiveData_textBox.Enabled = false;
            sendAutoData_button.Enabled = false;
            autoData_radioButton.Enabled = false;
            userData_radioButton.Enabled = false;
            autoData_groupBox.Enabled = false;
            capture_groupBox.Enabled = false;
            // Unchecking these three boxes raises their CheckedChanged handlers, which flush the
            // capture file and set the verify events. m_isDeviceConnected is already false, so the
            // echo handler leaves the send controls alone.
            capture_checkBox.Checked = false;
            isVerifyData_checkBox.Checked = false;
            echoback_checkBox.Checked = false;
            verify_groupBox.Enabled = false;
            hidCtrl_groupBox.Enabled = false;
            writeRegMem_groupBox.Enabled = false;
            readRegMem_groupBox.Enabled = false;
            siliconIdLabel_label.Visible = false;
            siliconIdString_label.Visible = false;
            siliconRevLabel_label.Visible = false;
            siliconRevString_label.Visible = false;
        }

        /// <summary>
        /// Appends len bytes at the write position, splitting the copy in two where it passes the
        /// end of the ring. A block larger than the free space is dropped whole and nothing is
        /// copied.
        /// </summary>
        unsafe private void addDataToRcvBufferPool(SByte* pBuf, Int32 len)
        {
            Int32 diff;
            if ((m_RcvBuf_PoolLen + len) > DEF_RCV_BUF_POOL_SIZE) {
                return;
            }
			
            // diff is how far the block would run past the end of the ring; zero or less means the
            // block fits before the end.
            diff = (m_RcvBuf_WritePos + len) - DEF_RCV_BUF_POOL_SIZE;
			
            // Example: write pos 1572860 and len 10 give diff 6. Four bytes go to the tail, six go
            // to the head, and the new write pos is (1572860 + 10) % 1572864 = 6.
            if (diff > 0) {
                Int32 length = len - diff;
                memcpy(m_RcvBuf_Pool + m_RcvBuf_WritePos, pBuf, (uint)length);
                memcpy(m_RcvBuf_Pool, pBuf + length, (uint)diff);
            }
            else {
                memcpy(m_RcvBuf_Pool + m_RcvBuf_WritePos, pBuf, (uint)len);
            }
			
            // The modulo brings a write that ends exactly at the end of the ring back to 0.
            m_RcvBuf_WritePos = (m_RcvBuf_WritePos + len) % DEF_RCV_BUF_POOL_SIZE;
            m_RcvBuf_PoolLen += len;
        }

        /// <summary>
        /// Copies up to lenToRead of the oldest bytes into pBuf and returns how many it copied, or
        /// 0 when the ring is empty.
        /// </summary>
        unsafe private Int32 getDataFromRcvBufferPool(SByte* pBuf, Int32 lenToRead)
        {
            Int32 retLen;
            if (m_RcvBuf_PoolLen == 0) {
                return 0;
            }
			
            // Example: with 300 bytes waiting and 512 asked for, 300 are returned.
            if (lenToRead > m_RcvBuf_PoolLen) {
                retLen = m_RcvBuf_PoolLen;
            }
            else {
                retLen = lenToRead;
            }
		
            // Example: read position 1572800 and 100 bytes give diff 36; 64 bytes come from the
            // tail and 36 from the head, and the read position becomes 36.
            Int32 diff = (m_RcvBuf_ReadPos + retLen) - DEF_RCV_BUF_POOL_SIZE;
            if (diff > 0) {
                Int32 length = retLen - diff;
                memcpy(pBuf, m_RcvBuf_Pool + m_RcvBuf_ReadPos, (uint)length);
                memcpy(pBuf + length, m_RcvBuf_Pool, (uint)diff); 
            }
            else {
                memcpy(pBuf, m_RcvBuf_Pool + m_RcvBuf_ReadPos, (uint)retLen); 
            }
			
            m_RcvBuf_ReadPos = (m_RcvBuf_ReadPos + retLen) % DEF_RCV_BUF_POOL_SIZE;
            m_RcvBuf_PoolLen -= retLen;
			
            return retLen;
        }

        #region XmtBufferPool
        /// <summary>
        /// Works the same way as addDataToRcvBufferPool, on the transmit ring; a block that would
        /// overflow it is dropped whole.
        /// </summary>
        unsafe private void addDataToXmtBufferPool(SByte* pBuf, Int32 len)
        {
            Int32 diff;
	
		    if (m_XmtBuf_PoolLen + len > DEF_XMT_BUF_POOL_SIZE)
			    return;
            
            diff = (m_XmtBuf_WritePos + len) - DEF_XMT_BUF_POOL_SIZE;
			
            if (diff > 0) {
                Int32 length = len - diff;
                memcpy(m_XmtBuf_Pool + m_XmtBuf_WritePos, pBuf, (uint)length);
                memcpy(m_XmtBuf_Pool, pBuf + length, (uint)diff);
            }
            else {
                memcpy(m_XmtBuf_Pool + m_XmtBuf_WritePos, pBuf, (uint)len);
            }

            m_XmtBuf_WritePos = (m_XmtBuf_WritePos + len) % DEF_XMT_BUF_POOL_SIZE;
            m_XmtBuf_PoolLen += len;
        }

        /// <summary>
        /// Works the same way as getDataFromRcvBufferPool, on the transmit ring.
        /// </summary>
        unsafe private Int32 getDataFromXmtBufferPool(SByte* pBuf, Int32 lenToRead)
        {
            Int32 retLen;
            if (m_XmtBuf_PoolLen == 0) {
                return 0;
            }
			
            if (lenToRead > m_XmtBuf_PoolLen) {
                retLen = m_XmtBuf_PoolLen;
            }
            else {
                retLen = lenToRead;
            }

            Int32 diff = (m_XmtBuf_ReadPos + retLen) - DEF_XMT_BUF_POOL_SIZE;
            if (diff > 0) {
                Int32 length = retLen - diff;
                memcpy(pBuf, m_XmtBuf_Pool + m_XmtBuf_ReadPos, (uint)length);
                memcpy(pBuf + length, m_XmtBuf_Pool, (uint)diff);
            }
            else {
                memcpy(pBuf, m_XmtBuf_Pool + m_XmtBuf_ReadPos, (uint)retLen);
            }
			
            m_XmtBuf_ReadPos = (m_XmtBuf_ReadPos + retLen) % DEF_XMT_BUF_POOL_SIZE;
            m_XmtBuf_PoolLen -= retLen;
			
            return retLen;
        }
        #endregion

        /// <summary>
        /// A second call finds the handle already zero and does nothing.
        /// </summary>
        unsafe private void UnregisterDeviceChange()
        {
            if (m_deviceNotificationHandle != IntPtr.Zero) {
                UnregisterDeviceNotification(m_deviceNotificationHandle);
                m_deviceNotificationHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Lists the bridges of m_defaultVid by serial number and selects the connected one, or
        /// the first. When the connected bridge is no longer listed, it disconnects.
        /// </summary>
        private void ReEnumUsbUartDevice()
        {
            // Each bridge's path and serial are read by its index. The path identifies the open
            // bridge, whose index can change from one listing to the next.
            DWORD numDevices = 0;
            Int32 connectedIndex = -1;
            StringBuilder deviceString = new StringBuilder(XR21B142x_MAX_STRING_LEN);

            // After the clear there is no selection, and the SelectedIndexChanged handler ignores
            // an index below 0.
            seialNoString_comboBox.Items.Clear();
            XR21B142x_GetNumDevices(m_defaultVid, out numDevices);
            for (DWORD i = 0; i < numDevices; i++) {
                // The same StringBuilder is reused, and each call overwrites it.
                XR21B142x_GetString(i, deviceString, XR21B142x_GET_PATH_STR);
                if (deviceString.ToString() == m_current_devicePath) {
                    connectedIndex = (Int32)i;
                }
                XR21B142x_GetString(i, deviceString, XR21B142x_GET_SERIAL_STR);
                seialNoString_comboBox.Items.Add(deviceString.ToString());
            }
            if (numDevices > 0) {
                // Math.Max turns -1, meaning the open bridge was not found, into the first entry;
                // setting the index shows that bridge's details through SelectedIndexChanged.
                seialNoString_comboBox.SelectedIndex = Math.Max(connectedIndex, 0);
            }
            if (m_isDeviceConnected == false) {
                // While unconnected, the connect controls are enabled only when at least one
                // bridge is listed.
                openDevice_button.Enabled = seialNoString_comboBox.Enabled = portSetting_groupBox.Enabled = (numDevices > 0);
            }
            else if (connectedIndex < 0) {
                // Connected, but the open bridge's path is no longer listed, so the port is
                // closed.
                DisconnectUart();
            }
        }

        /// <summary>
        /// Shows the selected bridge's product name, manufacturer, VID and PID.
        /// </summary>
        void seialNoString_comboBox_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // The cast of -1 happens before the check, but its result is only used after the check
            // passes.
            DWORD deviceNum = (DWORD)seialNoString_comboBox.SelectedIndex;
            StringBuilder deviceString = new StringBuilder(XR21B142x_MAX_STRING_LEN);
            u16 vid, pid;

            if (seialNoString_comboBox.SelectedIndex < 0) {
                return;
            }
            XR21B142x_GetString(deviceNum, deviceString, XR21B142x_GET_PRODUCT_STR);
            productString_label.Text = deviceString.ToString();
            XR21B142x_GetString(deviceNum, deviceString, XR21B142x_GET_MANUFACTURER_STR);
            manufactureString_label.Text = deviceString.ToString();
            XR21B142x_GetAttributes(deviceNum, out vid, out pid);
            vidString_label.Text = vid.ToString("X4");
            pidString_label.Text = pid.ToString("X4");
        }

		// forwarding Win32 WM_DEVICECHANGE messages
        override protected void WndProc(ref Message m)
        {
            // The low 16 bits of WParam hold the event code, and two codes lead to a re-listing.
            if (m.Msg == 0x0219)
            {
                ushort wp = (ushort)m.WParam.ToInt32();
                if (wp == 0x8004 || wp == 0x8000)
                {
                    // While m_forced_reset is set these messages are ignored, until the 0x8000
                    // code clears it so that later changes re-list again.
                    if (m_forced_reset == 0) {
                        ReEnumUsbUartDevice();
                    } else {
                        if (wp == 0x8000) {
                            m_forced_reset = 0;
                        }
                    } 
                }
            }
		    // Every message, handled or not, still goes to the base window procedure.
		    base.WndProc(ref m);
	    }

        /// <summary>
        /// Container that the designer code adds the display timer to; ReleaseResources disposes
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region *_windows_form_win_code_*
		private RadioButton userData_radioButton;
        private Label label11;
        private Label label10;
        private TextBox setReportLen_textBox;
        private TextBox getReportLen_textBox;
		private Label label9;
	    private Label numBytes_SendFeatureReport_label;
	    private Button clearReceiveFeatureReport_button;
	    private Button sendFeatureReport_button;
	    private RadioButton setReport_radioButton;
	    private RadioButton getReport_radioButton;
	    private TextBox receiveFeatureReport_textBox;
	    private TextBox sendFeatureReport_textBox;
		private PictureBox pictureBox1;
        private Label manufactureString_label;
        private Label productString_label;
        private Label label5;
        
        private Label calculateBuadRate_label;
        private ProgressBar fileProgress_progressBar;
        private TabPage errorLog_tabPage;
        private RichTextBox errorLog_richTextBox;
        private GroupBox groupBox2;
        private Label label1;
        private Label label2;
        private Label label3;
	    private Label siliconRevString_label;
        private Label vidString_label;
        private Label siliconIdString_label;
	    private Label siliconRevLabel_label;
	    private Label siliconIdLabel_label;
        private Label label18;
        private Label label19;
        private Label pidString_label;
	    private Label dllVersion_label;
		private TabPage setGet_regMem_tabPage;
	    private GroupBox writeRegMem_groupBox;
        private Label label13;
        private Label label17;
        private TextBox WDATA_textBox;
        private TextBox WADDR_textBox;
        private Button writeRegMem_button;
        private GroupBox readRegMem_groupBox;
        private Button readRegMem_button;
        private TextBox RDATA_textBox;
        private TextBox RADDR_textBox;
        private Label label4;
        private Label label6;
        private Label readRegMem_status_label;
        private Label writeRegMem_status_label;
        private GroupBox hidCtrl_groupBox;
        private OpenFileDialog openFileDialog;
		private SaveFileDialog saveFileDialog;
        private GroupBox capture_groupBox;
        private CheckBox capture_checkBox;
        private Label captureFileName_label;
        private Button captureFileName_button;
        private GroupBox txrxView_groupBox;
        private RadioButton rxView_radioButton;
        private RadioButton txrxView_radioButton;
        private RadioButton txView_radioButton;
        private Button clearRxTextbox_button;
        private Button clearTxTextbox_button;
        private CheckBox echoback_checkBox;
		private GroupBox verify_groupBox;
        private System.Windows.Forms.Timer display_timer;
        private CheckBox isVerifyData_checkBox;
		private GroupBox autoData_groupBox;
        private RadioButton sendFile_radioButton;
        private RadioButton sendU_radioButton;
        private RadioButton sendPattern_radioButton; 
        private GroupBox portSetting_groupBox;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label12;
        private ComboBox flowControl_comboBox;
        private ComboBox dataBits_comboBox;
        private ComboBox parity_comboBox;
        private ComboBox stopBits_comboBox;
        private ComboBox buadRate_comboBox;
        private Label label8;

        private GroupBox groupBox1;
        private ComboBox seialNoString_comboBox;
        private Button close_button;
        private Button openDevice_button;
        private TabControl main_tabControl;
        private TabPage view_tabPage;
        private SplitContainer view_splitContainer;
        private TextBox transmitData_textBox;
        private TextBox receiveData_textBox;
        private TabPage hidCtrl_tabPage;
        
		private RadioButton autoData_radioButton;
		private Button sendAutoData_button;
		

        /// <summary>
        /// Builds the controls and wires their events. The item order of each Port Settings list
        /// gives the index that ConnectUart passes to XR21B142x_SetUartConfig, and the baud list
        /// stays editable.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.isVerifyData_checkBox = new System.Windows.Forms.CheckBox();
            this.userData_radioButton = new System.Windows.Forms.RadioButton();
            this.autoData_groupBox = new System.Windows.Forms.GroupBox();
            this.sendFile_radioButton = new System.Windows.Forms.RadioButton();
            this.sendU_radioButton = new System.Windows.Forms.RadioButton();
            this.sendPattern_radioButton = new System.Windows.Forms.RadioButton();
            this.portSetting_groupBox = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.flowControl_comboBox = new System.Windows.Forms.ComboBox();
            this.dataBits_comboBox = new System.Windows.Forms.ComboBox();
            this.parity_comboBox = new System.Windows.Forms.ComboBox();
            this.stopBits_comboBox = new System.Windows.Forms.ComboBox();
            this.buadRate_comboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dllVersion_label = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.siliconRevLabel_label = new System.Windows.Forms.Label();
            this.siliconIdLabel_label = new System.Windows.Forms.Label();
            this.pidString_label = new System.Windows.Forms.Label();
            this.siliconRevString_label = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.siliconIdString_label = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.manufactureString_label = new System.Windows.Forms.Label();
            this.vidString_label = new System.Windows.Forms.Label();
            this.productString_label = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.verify_groupBox = new System.Windows.Forms.GroupBox();
            this.echoback_checkBox = new System.Windows.Forms.CheckBox();
            this.txrxView_groupBox = new System.Windows.Forms.GroupBox();
            this.clearRxTextbox_button = new System.Windows.Forms.Button();
            this.clearTxTextbox_button = new System.Windows.Forms.Button();
            this.rxView_radioButton = new System.Windows.Forms.RadioButton();
            this.txrxView_radioButton = new System.Windows.Forms.RadioButton();
            this.txView_radioButton = new System.Windows.Forms.RadioButton();
            this.seialNoString_comboBox = new System.Windows.Forms.ComboBox();
            this.openDevice_button = new System.Windows.Forms.Button();
            this.close_button = new System.Windows.Forms.Button();
            this.main_tabControl = new System.Windows.Forms.TabControl();
            this.view_tabPage = new System.Windows.Forms.TabPage();
            this.view_splitContainer = new System.Windows.Forms.SplitContainer();
            this.transmitData_textBox = new System.Windows.Forms.TextBox();
            this.receiveData_textBox = new System.Windows.Forms.TextBox();
            this.hidCtrl_tabPage = new System.Windows.Forms.TabPage();
            this.hidCtrl_groupBox = new System.Windows.Forms.GroupBox();
            this.sendFeatureReport_button = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.getReport_radioButton = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.setReport_radioButton = new System.Windows.Forms.RadioButton();
            this.setReportLen_textBox = new System.Windows.Forms.TextBox();
            this.getReportLen_textBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.sendFeatureReport_textBox = new System.Windows.Forms.TextBox();
            this.numBytes_SendFeatureReport_label = new System.Windows.Forms.Label();
            this.receiveFeatureReport_textBox = new System.Windows.Forms.TextBox();
            this.clearReceiveFeatureReport_button = new System.Windows.Forms.Button();
            this.errorLog_tabPage = new System.Windows.Forms.TabPage();
            this.errorLog_richTextBox = new System.Windows.Forms.RichTextBox();
            this.setGet_regMem_tabPage = new System.Windows.Forms.TabPage();
            this.readRegMem_groupBox = new System.Windows.Forms.GroupBox();
            this.readRegMem_status_label = new System.Windows.Forms.Label();
            this.readRegMem_button = new System.Windows.Forms.Button();
            this.RDATA_textBox = new System.Windows.Forms.TextBox();
            this.RADDR_textBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.writeRegMem_groupBox = new System.Windows.Forms.GroupBox();
            this.writeRegMem_status_label = new System.Windows.Forms.Label();
            this.writeRegMem_button = new System.Windows.Forms.Button();
            this.WDATA_textBox = new System.Windows.Forms.TextBox();
            this.WADDR_textBox = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.autoData_radioButton = new System.Windows.Forms.RadioButton();
            this.sendAutoData_button = new System.Windows.Forms.Button();
            this.display_timer = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.capture_groupBox = new System.Windows.Forms.GroupBox();
            this.captureFileName_label = new System.Windows.Forms.Label();
            this.captureFileName_button = new System.Windows.Forms.Button();
            this.capture_checkBox = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.calculateBuadRate_label = new System.Windows.Forms.Label();
            this.fileProgress_progressBar = new System.Windows.Forms.ProgressBar();
            this.autoData_groupBox.SuspendLayout();
            this.portSetting_groupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.verify_groupBox.SuspendLayout();
            this.txrxView_groupBox.SuspendLayout();
            this.main_tabControl.SuspendLayout();
            this.view_tabPage.SuspendLayout();
            this.view_splitContainer.Panel1.SuspendLayout();
            this.view_splitContainer.Panel2.SuspendLayout();
            this.view_splitContainer.SuspendLayout();
            this.hidCtrl_tabPage.SuspendLayout();
            this.hidCtrl_groupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.errorLog_tabPage.SuspendLayout();
            this.setGet_regMem_tabPage.SuspendLayout();
            this.readRegMem_groupBox.SuspendLayout();
            this.writeRegMem_groupBox.SuspendLayout();
            this.capture_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // isVerifyData_checkBox
            // 
            this.isVerifyData_checkBox.AutoSize = true;
            this.isVerifyData_checkBox.Location = new System.Drawing.Point(9, 17);
            this.isVerifyData_checkBox.Name = "isVerifyData_checkBox";
            this.isVerifyData_checkBox.Size = new System.Drawing.Size(76, 17);
            this.isVerifyData_checkBox.TabIndex = 0;
            this.isVerifyData_checkBox.Text = "Verify data";
            this.isVerifyData_checkBox.UseVisualStyleBackColor = true;
            this.isVerifyData_checkBox.CheckedChanged += new System.EventHandler(isVerifyData_checkBox_CheckedChanged);
            // 
            // userData_radioButton
            // 
            this.userData_radioButton.AutoSize = true;
            this.userData_radioButton.Enabled = false;
            this.userData_radioButton.Location = new System.Drawing.Point(15, 181);
            this.userData_radioButton.Name = "userData_radioButton";
            this.userData_radioButton.Size = new System.Drawing.Size(71, 17);
            this.userData_radioButton.TabIndex = 62;
            this.userData_radioButton.Text = "User data";
            this.userData_radioButton.UseVisualStyleBackColor = true;
            this.userData_radioButton.CheckedChanged += new System.EventHandler(userData_radioButton_CheckedChanged);
            // 
            // autoData_groupBox
            // 
            this.autoData_groupBox.Controls.Add(this.sendFile_radioButton);
            this.autoData_groupBox.Controls.Add(this.sendU_radioButton);
            this.autoData_groupBox.Controls.Add(this.sendPattern_radioButton);
            this.autoData_groupBox.Enabled = false;
            this.autoData_groupBox.Location = new System.Drawing.Point(94, 162);
            this.autoData_groupBox.Name = "autoData_groupBox";
            this.autoData_groupBox.Size = new System.Drawing.Size(247, 36);
            this.autoData_groupBox.TabIndex = 64;
            this.autoData_groupBox.TabStop = false;
            // 
            // sendFile_radioButton
            // 
            this.sendFile_radioButton.AutoSize = true;
            this.sendFile_radioButton.Location = new System.Drawing.Point(175, 12);
            this.sendFile_radioButton.Name = "sendFile_radioButton";
            this.sendFile_radioButton.Size = new System.Drawing.Size(66, 17);
            this.sendFile_radioButton.TabIndex = 54;
            this.sendFile_radioButton.Text = "Send file";
            this.sendFile_radioButton.UseVisualStyleBackColor = true;
            // 
            // sendU_radioButton
            // 
            this.sendU_radioButton.AutoSize = true;
            this.sendU_radioButton.Location = new System.Drawing.Point(102, 12);
            this.sendU_radioButton.Name = "sendU_radioButton";
            this.sendU_radioButton.Size = new System.Drawing.Size(65, 17);
            this.sendU_radioButton.TabIndex = 54;
            this.sendU_radioButton.Text = "Send \'U\'";
            this.sendU_radioButton.UseVisualStyleBackColor = true;
            // 
            // sendPattern_radioButton
            // 
            this.sendPattern_radioButton.AutoSize = true;
            this.sendPattern_radioButton.Checked = true;
            this.sendPattern_radioButton.Location = new System.Drawing.Point(10, 12);
            this.sendPattern_radioButton.Name = "sendPattern_radioButton";
            this.sendPattern_radioButton.Size = new System.Drawing.Size(86, 17);
            this.sendPattern_radioButton.TabIndex = 53;
            this.sendPattern_radioButton.TabStop = true;
            this.sendPattern_radioButton.Text = "Send pattern";
            this.sendPattern_radioButton.UseVisualStyleBackColor = true;
            // 
            // portSetting_groupBox
            // 
            this.portSetting_groupBox.Controls.Add(this.label16);
            this.portSetting_groupBox.Controls.Add(this.label15);
            this.portSetting_groupBox.Controls.Add(this.label14);
            this.portSetting_groupBox.Controls.Add(this.label12);
            this.portSetting_groupBox.Controls.Add(this.flowControl_comboBox);
            this.portSetting_groupBox.Controls.Add(this.dataBits_comboBox);
            this.portSetting_groupBox.Controls.Add(this.parity_comboBox);
            this.portSetting_groupBox.Controls.Add(this.stopBits_comboBox);
            this.portSetting_groupBox.Controls.Add(this.buadRate_comboBox);
            this.portSetting_groupBox.Controls.Add(this.label8);
            this.portSetting_groupBox.Location = new System.Drawing.Point(541, 8);
            this.portSetting_groupBox.Name = "portSetting_groupBox";
            this.portSetting_groupBox.Size = new System.Drawing.Size(169, 145);
            this.portSetting_groupBox.TabIndex = 61;
            this.portSetting_groupBox.TabStop = false;
            this.portSetting_groupBox.Text = "Port Settings";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(18, 94);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(51, 13);
            this.label16.TabIndex = 9;
            this.label16.Text = "Stop bits:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(33, 70);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(36, 13);
            this.label15.TabIndex = 8;
            this.label15.Text = "Parity:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(17, 43);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 13);
            this.label14.TabIndex = 7;
            this.label14.Text = "Data bits:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 121);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(67, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Flow control:";
            // 
            // flowControl_comboBox
            // 
            this.flowControl_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flowControl_comboBox.FormattingEnabled = true;
            this.flowControl_comboBox.Items.AddRange(new object[] {
            "None",
            "Hardware"});
            this.flowControl_comboBox.Location = new System.Drawing.Point(75, 118);
            this.flowControl_comboBox.Name = "flowControl_comboBox";
            this.flowControl_comboBox.Size = new System.Drawing.Size(87, 21);
            this.flowControl_comboBox.TabIndex = 5;
            // 
            // dataBits_comboBox
            // 
            this.dataBits_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataBits_comboBox.FormattingEnabled = true;
            this.dataBits_comboBox.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.dataBits_comboBox.Location = new System.Drawing.Point(75, 40);
            this.dataBits_comboBox.Name = "dataBits_comboBox";
            this.dataBits_comboBox.Size = new System.Drawing.Size(87, 21);
            this.dataBits_comboBox.TabIndex = 4;
            // 
            // parity_comboBox
            // 
            this.parity_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parity_comboBox.FormattingEnabled = true;
            this.parity_comboBox.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even",
            "Mark",
            "Space"});
            this.parity_comboBox.Location = new System.Drawing.Point(75, 67);
            this.parity_comboBox.Name = "parity_comboBox";
            this.parity_comboBox.Size = new System.Drawing.Size(87, 21);
            this.parity_comboBox.TabIndex = 3;
            // 
            // stopBits_comboBox
            // 
            this.stopBits_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopBits_comboBox.FormattingEnabled = true;
            this.stopBits_comboBox.Items.AddRange(new object[] {
            "1",
            "2/1.5"});
            this.stopBits_comboBox.Location = new System.Drawing.Point(75, 91);
            this.stopBits_comboBox.Name = "stopBits_comboBox";
            this.stopBits_comboBox.Size = new System.Drawing.Size(87, 21);
            this.stopBits_comboBox.TabIndex = 2;
            // 
            // buadRate_comboBox
            // 
            this.buadRate_comboBox.FormattingEnabled = true;
            this.buadRate_comboBox.Items.AddRange(new object[] {
            "300",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "230400",
            "460800",
            "921600",
            "1843200"});
            this.buadRate_comboBox.Location = new System.Drawing.Point(75, 14);
            this.buadRate_comboBox.Name = "buadRate_comboBox";
            this.buadRate_comboBox.Size = new System.Drawing.Size(87, 21);
            this.buadRate_comboBox.TabIndex = 1;
            this.buadRate_comboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.buadRate_comboBox_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Baud rate:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dllVersion_label);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.siliconRevLabel_label);
            this.groupBox1.Controls.Add(this.siliconIdLabel_label);
            this.groupBox1.Controls.Add(this.pidString_label);
            this.groupBox1.Controls.Add(this.siliconRevString_label);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.siliconIdString_label);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.manufactureString_label);
            this.groupBox1.Controls.Add(this.vidString_label);
            this.groupBox1.Controls.Add(this.productString_label);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.verify_groupBox);
            this.groupBox1.Controls.Add(this.txrxView_groupBox);
            this.groupBox1.Controls.Add(this.seialNoString_comboBox);
            this.groupBox1.Controls.Add(this.portSetting_groupBox);
            this.groupBox1.Controls.Add(this.openDevice_button);
            this.groupBox1.Location = new System.Drawing.Point(6, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(716, 159);
            this.groupBox1.TabIndex = 59;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "HID UART Devices";
            // 
            // dllVersion_label
            // 
            this.dllVersion_label.Location = new System.Drawing.Point(195, 97);
            this.dllVersion_label.Name = "dllVersion_label";
            this.dllVersion_label.Size = new System.Drawing.Size(166, 18);
            this.dllVersion_label.TabIndex = 73;
            this.dllVersion_label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(433, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(28, 13);
            this.label19.TabIndex = 72;
            this.label19.Text = "PID:";
            // 
            // siliconRevLabel_label
            // 
            this.siliconRevLabel_label.AutoSize = true;
            this.siliconRevLabel_label.Location = new System.Drawing.Point(464, 83);
            this.siliconRevLabel_label.Name = "siliconRevLabel_label";
            this.siliconRevLabel_label.Size = new System.Drawing.Size(30, 13);
            this.siliconRevLabel_label.TabIndex = 69;
            this.siliconRevLabel_label.Text = "Rev:";
            this.siliconRevLabel_label.Visible = false;
            // 
            // siliconIdLabel_label
            // 
            this.siliconIdLabel_label.AutoSize = true;
            this.siliconIdLabel_label.Location = new System.Drawing.Point(363, 83);
            this.siliconIdLabel_label.Name = "siliconIdLabel_label";
            this.siliconIdLabel_label.Size = new System.Drawing.Size(55, 13);
            this.siliconIdLabel_label.TabIndex = 68;
            this.siliconIdLabel_label.Text = "Silicon ID:";
            this.siliconIdLabel_label.Visible = false;
            // 
            // pidString_label
            // 
            this.pidString_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pidString_label.Location = new System.Drawing.Point(467, 16);
            this.pidString_label.Name = "pidString_label";
            this.pidString_label.Size = new System.Drawing.Size(68, 21);
            this.pidString_label.TabIndex = 71;
            this.pidString_label.Text = "0";
            this.pidString_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // siliconRevString_label
            // 
            this.siliconRevString_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.siliconRevString_label.Location = new System.Drawing.Point(500, 79);
            this.siliconRevString_label.Name = "siliconRevString_label";
            this.siliconRevString_label.Size = new System.Drawing.Size(34, 21);
            this.siliconRevString_label.TabIndex = 67;
            this.siliconRevString_label.Text = "0";
            this.siliconRevString_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.siliconRevString_label.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(325, 20);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(28, 13);
            this.label18.TabIndex = 70;
            this.label18.Text = "VID:";
            // 
            // siliconIdString_label
            // 
            this.siliconIdString_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.siliconIdString_label.Location = new System.Drawing.Point(424, 79);
            this.siliconIdString_label.Name = "siliconIdString_label";
            this.siliconIdString_label.Size = new System.Drawing.Size(34, 21);
            this.siliconIdString_label.TabIndex = 65;
            this.siliconIdString_label.Text = "0";
            this.siliconIdString_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.siliconIdString_label.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 64;
            this.label3.Text = "Product Name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 63;
            this.label2.Text = "Manufacturer:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 62;
            this.label1.Text = "Serial No.:";
            // 
            // manufactureString_label
            // 
            this.manufactureString_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.manufactureString_label.Location = new System.Drawing.Point(85, 71);
            this.manufactureString_label.Name = "manufactureString_label";
            this.manufactureString_label.Size = new System.Drawing.Size(272, 21);
            this.manufactureString_label.TabIndex = 48;
            this.manufactureString_label.Text = "0";
            this.manufactureString_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // vidString_label
            // 
            this.vidString_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.vidString_label.Location = new System.Drawing.Point(359, 15);
            this.vidString_label.Name = "vidString_label";
            this.vidString_label.Size = new System.Drawing.Size(68, 21);
            this.vidString_label.TabIndex = 66;
            this.vidString_label.Text = "0";
            this.vidString_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // productString_label
            // 
            this.productString_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.productString_label.Location = new System.Drawing.Point(85, 44);
            this.productString_label.Name = "productString_label";
            this.productString_label.Size = new System.Drawing.Size(328, 21);
            this.productString_label.TabIndex = 47;
            this.productString_label.Text = "0";
            this.productString_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(7, 95);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(151, 58);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 46;
            this.pictureBox1.TabStop = false;
            // 
            // verify_groupBox
            // 
            this.verify_groupBox.Controls.Add(this.echoback_checkBox);
            this.verify_groupBox.Controls.Add(this.isVerifyData_checkBox);
            this.verify_groupBox.Enabled = false;
            this.verify_groupBox.Location = new System.Drawing.Point(387, 109);
            this.verify_groupBox.Name = "verify_groupBox";
            this.verify_groupBox.Size = new System.Drawing.Size(148, 44);
            this.verify_groupBox.TabIndex = 45;
            this.verify_groupBox.TabStop = false;
            this.verify_groupBox.Text = "Data verification";
            // 
            // echoback_checkBox
            // 
            this.echoback_checkBox.AutoSize = true;
            this.echoback_checkBox.Location = new System.Drawing.Point(91, 17);
            this.echoback_checkBox.Name = "echoback_checkBox";
            this.echoback_checkBox.Size = new System.Drawing.Size(51, 17);
            this.echoback_checkBox.TabIndex = 1;
            this.echoback_checkBox.Text = "Echo";
            this.echoback_checkBox.UseVisualStyleBackColor = true;
            this.echoback_checkBox.CheckedChanged += new System.EventHandler(echoback_checkBox_CheckedChanged);
            // 
            // txrxView_groupBox
            // 
            this.txrxView_groupBox.Controls.Add(this.clearRxTextbox_button);
            this.txrxView_groupBox.Controls.Add(this.clearTxTextbox_button);
            this.txrxView_groupBox.Controls.Add(this.rxView_radioButton);
            this.txrxView_groupBox.Controls.Add(this.txrxView_radioButton);
            this.txrxView_groupBox.Controls.Add(this.txView_radioButton);
            this.txrxView_groupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txrxView_groupBox.Location = new System.Drawing.Point(164, 113);
            this.txrxView_groupBox.Name = "txrxView_groupBox";
            this.txrxView_groupBox.Size = new System.Drawing.Size(217, 40);
            this.txrxView_groupBox.TabIndex = 44;
            this.txrxView_groupBox.TabStop = false;
            this.txrxView_groupBox.Text = "View mode";
            // 
            // clearRxTextbox_button
            // 
            this.clearRxTextbox_button.Location = new System.Drawing.Point(191, 15);
            this.clearRxTextbox_button.Name = "clearRxTextbox_button";
            this.clearRxTextbox_button.Size = new System.Drawing.Size(20, 20);
            this.clearRxTextbox_button.TabIndex = 4;
            this.clearRxTextbox_button.Text = "X";
            this.clearRxTextbox_button.UseVisualStyleBackColor = true;
            this.clearRxTextbox_button.Click += new System.EventHandler(this.clearRxTextbox_button_Click);
            // 
            // clearTxTextbox_button
            // 
            this.clearTxTextbox_button.Location = new System.Drawing.Point(11, 15);
            this.clearTxTextbox_button.Name = "clearTxTextbox_button";
            this.clearTxTextbox_button.Size = new System.Drawing.Size(20, 20);
            this.clearTxTextbox_button.TabIndex = 3;
            this.clearTxTextbox_button.Text = "X";
            this.clearTxTextbox_button.UseVisualStyleBackColor = true;
            this.clearTxTextbox_button.Click += new System.EventHandler(this.clearTxTextbox_button_Click);
            // 
            // rxView_radioButton
            // 
            this.rxView_radioButton.AutoSize = true;
            this.rxView_radioButton.Location = new System.Drawing.Point(147, 14);
            this.rxView_radioButton.Name = "rxView_radioButton";
            this.rxView_radioButton.Size = new System.Drawing.Size(40, 17);
            this.rxView_radioButton.TabIndex = 2;
            this.rxView_radioButton.Text = "RX";
            this.rxView_radioButton.UseVisualStyleBackColor = true;
            this.rxView_radioButton.CheckedChanged += new System.EventHandler(this.txView_radioButton_CheckedChanged);
            // 
            // txrxView_radioButton
            // 
            this.txrxView_radioButton.AutoSize = true;
            this.txrxView_radioButton.Checked = true;
            this.txrxView_radioButton.Location = new System.Drawing.Point(82, 14);
            this.txrxView_radioButton.Name = "txrxView_radioButton";
            this.txrxView_radioButton.Size = new System.Drawing.Size(59, 17);
            this.txrxView_radioButton.TabIndex = 1;
            this.txrxView_radioButton.TabStop = true;
            this.txrxView_radioButton.Text = "TX/RX";
            this.txrxView_radioButton.UseVisualStyleBackColor = true;
            this.txrxView_radioButton.CheckedChanged += new System.EventHandler(this.txView_radioButton_CheckedChanged);
            // 
            // txView_radioButton
            // 
            this.txView_radioButton.AutoSize = true;
            this.txView_radioButton.Location = new System.Drawing.Point(37, 15);
            this.txView_radioButton.Name = "txView_radioButton";
            this.txView_radioButton.Size = new System.Drawing.Size(39, 17);
            this.txView_radioButton.TabIndex = 0;
            this.txView_radioButton.Text = "TX";
            this.txView_radioButton.UseVisualStyleBackColor = true;
            this.txView_radioButton.CheckedChanged += new System.EventHandler(this.txView_radioButton_CheckedChanged);
            // 
            // seialNoString_comboBox
            // 
            this.seialNoString_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.seialNoString_comboBox.Enabled = false;
            this.seialNoString_comboBox.FormattingEnabled = true;
            this.seialNoString_comboBox.Location = new System.Drawing.Point(85, 15);
            this.seialNoString_comboBox.Name = "seialNoString_comboBox";
            this.seialNoString_comboBox.Size = new System.Drawing.Size(234, 21);
            this.seialNoString_comboBox.TabIndex = 10;
            this.seialNoString_comboBox.SelectedIndexChanged += new System.EventHandler(this.seialNoString_comboBox_SelectedIndexChanged);
            // 
            // openDevice_button
            // 
            this.openDevice_button.Enabled = false;
            this.openDevice_button.Location = new System.Drawing.Point(424, 43);
            this.openDevice_button.Name = "openDevice_button";
            this.openDevice_button.Size = new System.Drawing.Size(110, 26);
            this.openDevice_button.TabIndex = 1;
            this.openDevice_button.Text = "Connect";
            this.openDevice_button.UseVisualStyleBackColor = true;
            this.openDevice_button.Click += new System.EventHandler(this.openDevice_button_Click);
            // 
            // close_button
            // 
            this.close_button.Location = new System.Drawing.Point(612, 488);
            this.close_button.Name = "close_button";
            this.close_button.Size = new System.Drawing.Size(103, 26);
            this.close_button.TabIndex = 43;
            this.close_button.Text = "Close";
            this.close_button.UseVisualStyleBackColor = true;
            this.close_button.Click += new System.EventHandler(this.close_button_Click);
            // 
            // main_tabControl
            // 
            this.main_tabControl.Controls.Add(this.view_tabPage);
            this.main_tabControl.Controls.Add(this.hidCtrl_tabPage);
            this.main_tabControl.Controls.Add(this.errorLog_tabPage);
            this.main_tabControl.Controls.Add(this.setGet_regMem_tabPage);
            this.main_tabControl.Location = new System.Drawing.Point(6, 204);
            this.main_tabControl.Name = "main_tabControl";
            this.main_tabControl.SelectedIndex = 0;
            this.main_tabControl.Size = new System.Drawing.Size(716, 279);
            this.main_tabControl.TabIndex = 60;
            // 
            // view_tabPage
            // 
            this.view_tabPage.Controls.Add(this.view_splitContainer);
            this.view_tabPage.Location = new System.Drawing.Point(4, 22);
            this.view_tabPage.Name = "view_tabPage";
            this.view_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.view_tabPage.Size = new System.Drawing.Size(708, 253);
            this.view_tabPage.TabIndex = 0;
            this.view_tabPage.Text = "TX/RX";
            this.view_tabPage.UseVisualStyleBackColor = true;
            // 
            // view_splitContainer
            // 
            this.view_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view_splitContainer.Location = new System.Drawing.Point(3, 3);
            this.view_splitContainer.Name = "view_splitContainer";
            // 
            // view_splitContainer.Panel1
            // 
            this.view_splitContainer.Panel1.Controls.Add(this.transmitData_textBox);
            // 
            // view_splitContainer.Panel2
            // 
            this.view_splitContainer.Panel2.Controls.Add(this.receiveData_textBox);
            this.view_splitContainer.Size = new System.Drawing.Size(702, 247);
            this.view_splitContainer.SplitterDistance = 346;
            this.view_splitContainer.TabIndex = 0;
            // 
            // transmitData_textBox
            // 
            this.transmitData_textBox.AcceptsReturn = true;
            this.transmitData_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transmitData_textBox.Enabled = false;
            this.transmitData_textBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transmitData_textBox.Location = new System.Drawing.Point(0, 0);
            this.transmitData_textBox.Multiline = true;
            this.transmitData_textBox.Name = "transmitData_textBox";
            this.transmitData_textBox.ReadOnly = true;
            this.transmitData_textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.transmitData_textBox.Size = new System.Drawing.Size(346, 247);
            this.transmitData_textBox.TabIndex = 3;
            this.transmitData_textBox.TextChanged += new System.EventHandler(this.transmitData_textBox_TextChanged);
            this.transmitData_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.transmitData_textBox_KeyDown);
            // 
            // receiveData_textBox
            // 
            this.receiveData_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.receiveData_textBox.Enabled = false;
            this.receiveData_textBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.receiveData_textBox.Location = new System.Drawing.Point(0, 0);
            this.receiveData_textBox.Multiline = true;
            this.receiveData_textBox.Name = "receiveData_textBox";
            this.receiveData_textBox.ReadOnly = true;
            this.receiveData_textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.receiveData_textBox.Size = new System.Drawing.Size(352, 247);
            this.receiveData_textBox.TabIndex = 4;
            // 
            // hidCtrl_tabPage
            // 
            this.hidCtrl_tabPage.Controls.Add(this.hidCtrl_groupBox);
            this.hidCtrl_tabPage.Location = new System.Drawing.Point(4, 22);
            this.hidCtrl_tabPage.Name = "hidCtrl_tabPage";
            this.hidCtrl_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.hidCtrl_tabPage.Size = new System.Drawing.Size(708, 253);
            this.hidCtrl_tabPage.TabIndex = 1;
            this.hidCtrl_tabPage.Text = "HID Control";
            this.hidCtrl_tabPage.UseVisualStyleBackColor = true;
            // 
            // hidCtrl_groupBox
            // 
            this.hidCtrl_groupBox.Controls.Add(this.sendFeatureReport_button);
            this.hidCtrl_groupBox.Controls.Add(this.groupBox2);
            this.hidCtrl_groupBox.Controls.Add(this.label9);
            this.hidCtrl_groupBox.Controls.Add(this.sendFeatureReport_textBox);
            this.hidCtrl_groupBox.Controls.Add(this.numBytes_SendFeatureReport_label);
            this.hidCtrl_groupBox.Controls.Add(this.receiveFeatureReport_textBox);
            this.hidCtrl_groupBox.Controls.Add(this.clearReceiveFeatureReport_button);
            this.hidCtrl_groupBox.Enabled = false;
            this.hidCtrl_groupBox.Location = new System.Drawing.Point(3, 3);
            this.hidCtrl_groupBox.Name = "hidCtrl_groupBox";
            this.hidCtrl_groupBox.Size = new System.Drawing.Size(700, 247);
            this.hidCtrl_groupBox.TabIndex = 1;
            this.hidCtrl_groupBox.TabStop = false;
            // 
            // sendFeatureReport_button
            // 
            this.sendFeatureReport_button.Enabled = false;
            this.sendFeatureReport_button.Location = new System.Drawing.Point(545, 115);
            this.sendFeatureReport_button.Name = "sendFeatureReport_button";
            this.sendFeatureReport_button.Size = new System.Drawing.Size(129, 26);
            this.sendFeatureReport_button.TabIndex = 46;
            this.sendFeatureReport_button.Text = "Send";
            this.sendFeatureReport_button.UseVisualStyleBackColor = true;
            this.sendFeatureReport_button.Click += new System.EventHandler(this.sendFeatureReport_button_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.getReport_radioButton);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.setReport_radioButton);
            this.groupBox2.Controls.Add(this.setReportLen_textBox);
            this.groupBox2.Controls.Add(this.getReportLen_textBox);
            this.groupBox2.Location = new System.Drawing.Point(68, 103);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(451, 44);
            this.groupBox2.TabIndex = 54;
            this.groupBox2.TabStop = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(364, 18);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(32, 13);
            this.label11.TabIndex = 53;
            this.label11.Text = "bytes";
            // 
            // getReport_radioButton
            // 
            this.getReport_radioButton.AutoSize = true;
            this.getReport_radioButton.Checked = true;
            this.getReport_radioButton.Location = new System.Drawing.Point(40, 16);
            this.getReport_radioButton.Name = "getReport_radioButton";
            this.getReport_radioButton.Size = new System.Drawing.Size(77, 17);
            this.getReport_radioButton.TabIndex = 44;
            this.getReport_radioButton.TabStop = true;
            this.getReport_radioButton.Text = "Get Report";
            this.getReport_radioButton.UseVisualStyleBackColor = true;
            this.getReport_radioButton.CheckedChanged += new System.EventHandler(this.getReport_radioButton_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(165, 18);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 13);
            this.label10.TabIndex = 52;
            this.label10.Text = "bytes";
            // 
            // setReport_radioButton
            // 
            this.setReport_radioButton.AutoSize = true;
            this.setReport_radioButton.Location = new System.Drawing.Point(236, 17);
            this.setReport_radioButton.Name = "setReport_radioButton";
            this.setReport_radioButton.Size = new System.Drawing.Size(76, 17);
            this.setReport_radioButton.TabIndex = 45;
            this.setReport_radioButton.Text = "Set Report";
            this.setReport_radioButton.UseVisualStyleBackColor = true;
            this.setReport_radioButton.CheckedChanged += new System.EventHandler(this.setReport_radioButton_CheckedChanged);
            // 
            // setReportLen_textBox
            // 
            this.setReportLen_textBox.Enabled = false;
            this.setReportLen_textBox.Location = new System.Drawing.Point(318, 15);
            this.setReportLen_textBox.Name = "setReportLen_textBox";
            this.setReportLen_textBox.Size = new System.Drawing.Size(40, 20);
            this.setReportLen_textBox.TabIndex = 51;
            this.setReportLen_textBox.Text = "64";
            this.setReportLen_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.setReportLen_textBox.TextChanged += new System.EventHandler(this.getReportLen_textBox_TextChanged);
            this.setReportLen_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.getReportLen_textBox_KeyPress);
            // 
            // getReportLen_textBox
            // 
            this.getReportLen_textBox.Location = new System.Drawing.Point(119, 16);
            this.getReportLen_textBox.Name = "getReportLen_textBox";
            this.getReportLen_textBox.Size = new System.Drawing.Size(40, 20);
            this.getReportLen_textBox.TabIndex = 50;
            this.getReportLen_textBox.Text = "64";
            this.getReportLen_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.getReportLen_textBox.TextChanged += new System.EventHandler(this.getReportLen_textBox_TextChanged);
            this.getReportLen_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.getReportLen_textBox_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 13);
            this.label9.TabIndex = 48;
            this.label9.Text = "# of Bytes:";
            // 
            // sendFeatureReport_textBox
            // 
            this.sendFeatureReport_textBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.sendFeatureReport_textBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sendFeatureReport_textBox.Location = new System.Drawing.Point(69, 14);
            this.sendFeatureReport_textBox.Multiline = true;
            this.sendFeatureReport_textBox.Name = "sendFeatureReport_textBox";
            this.sendFeatureReport_textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sendFeatureReport_textBox.Size = new System.Drawing.Size(625, 83);
            this.sendFeatureReport_textBox.TabIndex = 42;
            this.sendFeatureReport_textBox.TextChanged += new System.EventHandler(this.sendFeatureReport_textBox_TextChanged);
            this.sendFeatureReport_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sendFeatureReport_textBox_KeyPress);
            // 
            // numBytes_SendFeatureReport_label
            // 
            this.numBytes_SendFeatureReport_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.numBytes_SendFeatureReport_label.Location = new System.Drawing.Point(9, 48);
            this.numBytes_SendFeatureReport_label.Name = "numBytes_SendFeatureReport_label";
            this.numBytes_SendFeatureReport_label.Size = new System.Drawing.Size(48, 24);
            this.numBytes_SendFeatureReport_label.TabIndex = 49;
            this.numBytes_SendFeatureReport_label.Text = "0";
            this.numBytes_SendFeatureReport_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // receiveFeatureReport_textBox
            // 
            this.receiveFeatureReport_textBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.receiveFeatureReport_textBox.Location = new System.Drawing.Point(68, 153);
            this.receiveFeatureReport_textBox.Multiline = true;
            this.receiveFeatureReport_textBox.Name = "receiveFeatureReport_textBox";
            this.receiveFeatureReport_textBox.ReadOnly = true;
            this.receiveFeatureReport_textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.receiveFeatureReport_textBox.Size = new System.Drawing.Size(626, 88);
            this.receiveFeatureReport_textBox.TabIndex = 43;
            // 
            // clearReceiveFeatureReport_button
            // 
            this.clearReceiveFeatureReport_button.Location = new System.Drawing.Point(45, 153);
            this.clearReceiveFeatureReport_button.Name = "clearReceiveFeatureReport_button";
            this.clearReceiveFeatureReport_button.Size = new System.Drawing.Size(19, 20);
            this.clearReceiveFeatureReport_button.TabIndex = 47;
            this.clearReceiveFeatureReport_button.Text = "X";
            this.clearReceiveFeatureReport_button.UseVisualStyleBackColor = true;
            this.clearReceiveFeatureReport_button.Click += new System.EventHandler(this.clearReceiveFeatureReport_button_Click);
            // 
            // errorLog_tabPage
            // 
            this.errorLog_tabPage.Controls.Add(this.errorLog_richTextBox);
            this.errorLog_tabPage.Location = new System.Drawing.Point(4, 22);
            this.errorLog_tabPage.Name = "errorLog_tabPage";
            this.errorLog_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.errorLog_tabPage.Size = new System.Drawing.Size(708, 253);
            this.errorLog_tabPage.TabIndex = 2;
            this.errorLog_tabPage.Text = "Error Log";
            this.errorLog_tabPage.UseVisualStyleBackColor = true;
            // 
            // errorLog_richTextBox
            // 
            this.errorLog_richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errorLog_richTextBox.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorLog_richTextBox.Location = new System.Drawing.Point(3, 3);
            this.errorLog_richTextBox.Name = "errorLog_richTextBox";
            this.errorLog_richTextBox.ReadOnly = true;
            this.errorLog_richTextBox.Size = new System.Drawing.Size(702, 247);
            this.errorLog_richTextBox.TabIndex = 0;
            this.errorLog_richTextBox.Text = "";
            // 
            // setGet_regMem_tabPage
            // 
            this.setGet_regMem_tabPage.Controls.Add(this.readRegMem_groupBox);
            this.setGet_regMem_tabPage.Controls.Add(this.writeRegMem_groupBox);
            this.setGet_regMem_tabPage.Location = new System.Drawing.Point(4, 22);
            this.setGet_regMem_tabPage.Name = "setGet_regMem_tabPage";
            this.setGet_regMem_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.setGet_regMem_tabPage.Size = new System.Drawing.Size(708, 253);
            this.setGet_regMem_tabPage.TabIndex = 3;
            this.setGet_regMem_tabPage.Text = "Set/Get Reg/Mem";
            this.setGet_regMem_tabPage.UseVisualStyleBackColor = true;
            // 
            // readRegMem_groupBox
            // 
            this.readRegMem_groupBox.Controls.Add(this.readRegMem_status_label);
            this.readRegMem_groupBox.Controls.Add(this.readRegMem_button);
            this.readRegMem_groupBox.Controls.Add(this.RDATA_textBox);
            this.readRegMem_groupBox.Controls.Add(this.RADDR_textBox);
            this.readRegMem_groupBox.Controls.Add(this.label4);
            this.readRegMem_groupBox.Controls.Add(this.label6);
            this.readRegMem_groupBox.Enabled = false;
            this.readRegMem_groupBox.Location = new System.Drawing.Point(380, 62);
            this.readRegMem_groupBox.Name = "readRegMem_groupBox";
            this.readRegMem_groupBox.Size = new System.Drawing.Size(280, 100);
            this.readRegMem_groupBox.TabIndex = 5;
            this.readRegMem_groupBox.TabStop = false;
            this.readRegMem_groupBox.Text = "Read Reg/Mem";
            // 
            // readRegMem_status_label
            // 
            this.readRegMem_status_label.AutoSize = true;
            this.readRegMem_status_label.BackColor = System.Drawing.Color.Transparent;
            this.readRegMem_status_label.Location = new System.Drawing.Point(216, 67);
            this.readRegMem_status_label.Name = "readRegMem_status_label";
            this.readRegMem_status_label.Size = new System.Drawing.Size(22, 13);
            this.readRegMem_status_label.TabIndex = 5;
            this.readRegMem_status_label.Text = ".....";
            // 
            // readRegMem_button
            // 
            this.readRegMem_button.Location = new System.Drawing.Point(216, 31);
            this.readRegMem_button.Name = "readRegMem_button";
            this.readRegMem_button.Size = new System.Drawing.Size(50, 23);
            this.readRegMem_button.TabIndex = 4;
            this.readRegMem_button.Text = "Read";
            this.readRegMem_button.UseVisualStyleBackColor = true;
            this.readRegMem_button.Click += new System.EventHandler(this.readRegMem_button_Click);
            // 
            // RDATA_textBox
            // 
            this.RDATA_textBox.Location = new System.Drawing.Point(145, 65);
            this.RDATA_textBox.MaxLength = 4;
            this.RDATA_textBox.Name = "RDATA_textBox";
            this.RDATA_textBox.ReadOnly = true;
            this.RDATA_textBox.Size = new System.Drawing.Size(53, 20);
            this.RDATA_textBox.TabIndex = 3;
            this.RDATA_textBox.Text = "0000";
            // 
            // RADDR_textBox
            // 
            this.RADDR_textBox.Location = new System.Drawing.Point(145, 31);
            this.RADDR_textBox.MaxLength = 4;
            this.RADDR_textBox.Name = "RADDR_textBox";
            this.RADDR_textBox.Size = new System.Drawing.Size(53, 20);
            this.RADDR_textBox.TabIndex = 2;
            this.RADDR_textBox.Text = "0000";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "RDATA (16 bits in Hex):";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 33);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(122, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "RADDR (16 bits in Hex):";
            // 
            // writeRegMem_groupBox
            // 
            this.writeRegMem_groupBox.Controls.Add(this.writeRegMem_status_label);
            this.writeRegMem_groupBox.Controls.Add(this.writeRegMem_button);
            this.writeRegMem_groupBox.Controls.Add(this.WDATA_textBox);
            this.writeRegMem_groupBox.Controls.Add(this.WADDR_textBox);
            this.writeRegMem_groupBox.Controls.Add(this.label17);
            this.writeRegMem_groupBox.Controls.Add(this.label13);
            this.writeRegMem_groupBox.Enabled = false;
            this.writeRegMem_groupBox.Location = new System.Drawing.Point(45, 62);
            this.writeRegMem_groupBox.Name = "writeRegMem_groupBox";
            this.writeRegMem_groupBox.Size = new System.Drawing.Size(280, 100);
            this.writeRegMem_groupBox.TabIndex = 4;
            this.writeRegMem_groupBox.TabStop = false;
            this.writeRegMem_groupBox.Text = "Write Reg/Mem";
            // 
            // writeRegMem_status_label
            // 
            this.writeRegMem_status_label.AutoSize = true;
            this.writeRegMem_status_label.Location = new System.Drawing.Point(216, 67);
            this.writeRegMem_status_label.Name = "writeRegMem_status_label";
            this.writeRegMem_status_label.Size = new System.Drawing.Size(22, 13);
            this.writeRegMem_status_label.TabIndex = 5;
            this.writeRegMem_status_label.Text = ".....";
            // 
            // writeRegMem_button
            // 
            this.writeRegMem_button.Location = new System.Drawing.Point(216, 31);
            this.writeRegMem_button.Name = "writeRegMem_button";
            this.writeRegMem_button.Size = new System.Drawing.Size(50, 23);
            this.writeRegMem_button.TabIndex = 4;
            this.writeRegMem_button.Text = "Write";
            this.writeRegMem_button.UseVisualStyleBackColor = true;
            this.writeRegMem_button.Click += new System.EventHandler(this.writeRegMem_button_Click);
            // 
            // WDATA_textBox
            // 
            this.WDATA_textBox.Location = new System.Drawing.Point(145, 65);
            this.WDATA_textBox.MaxLength = 4;
            this.WDATA_textBox.Name = "WDATA_textBox";
            this.WDATA_textBox.Size = new System.Drawing.Size(53, 20);
            this.WDATA_textBox.TabIndex = 3;
            this.WDATA_textBox.Text = "0000";
            // 
            // WADDR_textBox
            // 
            this.WADDR_textBox.Location = new System.Drawing.Point(145, 31);
            this.WADDR_textBox.MaxLength = 4;
            this.WADDR_textBox.Name = "WADDR_textBox";
            this.WADDR_textBox.Size = new System.Drawing.Size(53, 20);
            this.WADDR_textBox.TabIndex = 2;
            this.WADDR_textBox.Text = "0000";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(15, 67);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(123, 13);
            this.label17.TabIndex = 1;
            this.label17.Text = "WDATA (16 bits in Hex):";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 33);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(125, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "WADDR (16 bits in Hex):";
            // 
            // autoData_radioButton
            // 
            this.autoData_radioButton.AutoSize = true;
            this.autoData_radioButton.Checked = true;
            this.autoData_radioButton.Enabled = false;
            this.autoData_radioButton.Location = new System.Drawing.Point(15, 164);
            this.autoData_radioButton.Name = "autoData_radioButton";
            this.autoData_radioButton.Size = new System.Drawing.Size(71, 17);
            this.autoData_radioButton.TabIndex = 63;
            this.autoData_radioButton.TabStop = true;
            this.autoData_radioButton.Text = "Auto data";
            this.autoData_radioButton.UseVisualStyleBackColor = true;
            this.autoData_radioButton.CheckedChanged += new System.EventHandler(this.userData_radioButton_CheckedChanged);
            // 
            // sendAutoData_button
            // 
            this.sendAutoData_button.Enabled = false;
            this.sendAutoData_button.Location = new System.Drawing.Point(347, 169);
            this.sendAutoData_button.Name = "sendAutoData_button";
            this.sendAutoData_button.Size = new System.Drawing.Size(106, 27);
            this.sendAutoData_button.TabIndex = 66;
            this.sendAutoData_button.Text = "Start";
            this.sendAutoData_button.UseVisualStyleBackColor = true;
            this.sendAutoData_button.Click += new System.EventHandler(this.sendAutoData_button_Click);
            // 
            // display_timer
            // 
            this.display_timer.Interval = 50;
            this.display_timer.Tick += new System.EventHandler(this.display_timer_Tick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "All files (*.*)|*.*";
            // 
            // capture_groupBox
            // 
            this.capture_groupBox.Controls.Add(this.captureFileName_label);
            this.capture_groupBox.Controls.Add(this.captureFileName_button);
            this.capture_groupBox.Controls.Add(this.capture_checkBox);
            this.capture_groupBox.Enabled = false;
            this.capture_groupBox.Location = new System.Drawing.Point(459, 162);
            this.capture_groupBox.Name = "capture_groupBox";
            this.capture_groupBox.Size = new System.Drawing.Size(263, 36);
            this.capture_groupBox.TabIndex = 70;
            this.capture_groupBox.TabStop = false;
            // 
            // captureFileName_label
            // 
            this.captureFileName_label.Enabled = false;
            this.captureFileName_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.captureFileName_label.Location = new System.Drawing.Point(80, 10);
            this.captureFileName_label.Name = "captureFileName_label";
            this.captureFileName_label.Size = new System.Drawing.Size(146, 21);
            this.captureFileName_label.TabIndex = 2;
            this.captureFileName_label.Text = "Need Assign File First --->";
            this.captureFileName_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // captureFileName_button
            // 
            this.captureFileName_button.Location = new System.Drawing.Point(232, 11);
            this.captureFileName_button.Name = "captureFileName_button";
            this.captureFileName_button.Size = new System.Drawing.Size(22, 19);
            this.captureFileName_button.TabIndex = 1;
            this.captureFileName_button.Text = "..";
            this.captureFileName_button.UseVisualStyleBackColor = true;
            this.captureFileName_button.Click += new System.EventHandler(this.captureFileName_button_Click);
            // 
            // capture_checkBox
            // 
            this.capture_checkBox.AutoSize = true;
            this.capture_checkBox.Enabled = false;
            this.capture_checkBox.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capture_checkBox.Location = new System.Drawing.Point(12, 10);
            this.capture_checkBox.Name = "capture_checkBox";
            this.capture_checkBox.Size = new System.Drawing.Size(69, 20);
            this.capture_checkBox.TabIndex = 0;
            this.capture_checkBox.Text = "Capture";
            this.capture_checkBox.UseVisualStyleBackColor = true;
            this.capture_checkBox.CheckedChanged += new System.EventHandler(this.capture_checkBox_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 496);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(267, 13);
            this.label5.TabIndex = 71;
            this.label5.Text = "Copyright (C) 2012 Renravo Corporation. All rights reserved.";
            // 
            // calculateBuadRate_label
            // 
            this.calculateBuadRate_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.calculateBuadRate_label.Location = new System.Drawing.Point(301, 491);
            this.calculateBuadRate_label.Name = "calculateBuadRate_label";
            this.calculateBuadRate_label.Size = new System.Drawing.Size(299, 21);
            this.calculateBuadRate_label.TabIndex = 49;
            this.calculateBuadRate_label.Text = "Estimated speed:  TX:  0 bps,  RX:  0 bps";
            this.calculateBuadRate_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // fileProgress_progressBar
            // 
            this.fileProgress_progressBar.Location = new System.Drawing.Point(13, 496);
            this.fileProgress_progressBar.Name = "fileProgress_progressBar";
            this.fileProgress_progressBar.Size = new System.Drawing.Size(282, 13);
            this.fileProgress_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.fileProgress_progressBar.TabIndex = 72;
            this.fileProgress_progressBar.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(724, 520);
            this.Controls.Add(this.fileProgress_progressBar);
            this.Controls.Add(this.calculateBuadRate_label);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.capture_groupBox);
            this.Controls.Add(this.close_button);
            this.Controls.Add(this.userData_radioButton);
            this.Controls.Add(this.autoData_groupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.main_tabControl);
            this.Controls.Add(this.autoData_radioButton);
            this.Controls.Add(this.sendAutoData_button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Renravo HID UART Test App v1.35";
            this.autoData_groupBox.ResumeLayout(false);
            this.autoData_groupBox.PerformLayout();
            this.portSetting_groupBox.ResumeLayout(false);
            this.portSetting_groupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.verify_groupBox.ResumeLayout(false);
            this.verify_groupBox.PerformLayout();
            this.txrxView_groupBox.ResumeLayout(false);
            this.txrxView_groupBox.PerformLayout();
            this.main_tabControl.ResumeLayout(false);
            this.view_tabPage.ResumeLayout(false);
            this.view_splitContainer.Panel1.ResumeLayout(false);
            this.view_splitContainer.Panel1.PerformLayout();
            this.view_splitContainer.Panel2.ResumeLayout(false);
            this.view_splitContainer.Panel2.PerformLayout();
            this.view_splitContainer.ResumeLayout(false);
            this.hidCtrl_tabPage.ResumeLayout(false);
            this.hidCtrl_groupBox.ResumeLayout(false);
            this.hidCtrl_groupBox.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.errorLog_tabPage.ResumeLayout(false);
            this.setGet_regMem_tabPage.ResumeLayout(false);
            this.readRegMem_groupBox.ResumeLayout(false);
            this.readRegMem_groupBox.PerformLayout();
            this.writeRegMem_groupBox.ResumeLayout(false);
            this.writeRegMem_groupBox.PerformLayout();
            this.capture_groupBox.ResumeLayout(false);
            this.capture_groupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        void close_button_Click(Object sender, EventArgs e)
        {
            // Close disposes the window, which releases the port and the pools through Dispose.
            Close();
        }

        /// <summary>
        /// Both data radio buttons raise this handler, so it runs twice for each switch; each run
        /// reads userData_radioButton, so both runs reach the same state.
        /// </summary>
        void userData_radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            // Clearing raises TextChanged, which sends nothing because the caret is then at 0.
            transmitData_textBox.Clear();
            if (userData_radioButton.Checked == true) {
                transmitData_textBox.ReadOnly = false;
                autoData_groupBox.Enabled = false;
                sendAutoData_button.Enabled = false;
                // Verification works only with the auto send, so it is switched off here, and its
                // handler sets the verify events.
                isVerifyData_checkBox.Checked = false;
                verify_groupBox.Enabled = false;
            }
            else {
                transmitData_textBox.ReadOnly = true;
                autoData_groupBox.Enabled = true;
                sendAutoData_button.Enabled = true;
                verify_groupBox.Enabled = true;
            }
        }

        void sendAutoData_button_Click(Object sender, EventArgs e)
        {
            if (m_isAutoTransmitting == false) {
                // The Error Log is cleared only when a send starts, so errors from the last run
                // stay readable until then.
                errorLog_richTextBox.Clear();
                Start_AutoDataSend();
            }
            else {
                Stop_AutoDataSend();
            }
        }

        void openDevice_button_Click(Object sender, EventArgs e)
        {
            if (m_isDeviceConnected) {
                errorLog_richTextBox.Clear();
                DisconnectUart();
            }
		    else {
                ConnectUart();
            }
        }

        void transmitData_textBox_KeyDown(Object sender, KeyEventArgs e)
        {
            if (userData_radioButton.Checked == true) {
                // KeyDown comes before the key changes the text, so this is the caret position
                // before the edit. Example: with the caret at 5, typing 'a' makes TextChanged see
                // caret 6 and send the one character at index 5.
                m_charBeginIdx_transmitData = transmitData_textBox.SelectionStart;
            }
        }

        /// <summary>
        /// The button is disabled while Capture is checked, so the capture file changes only while
        /// capture is off.
        /// </summary>
        void captureFileName_button_Click(Object sender, EventArgs e)
        {
            FileInfo theSourceFile = null;
            DialogResult result = saveFileDialog.ShowDialog();
            if (result != DialogResult.OK) {
                return;
            }

            // Any earlier capture file is closed before the new one is opened.
            if (m_saveBinaryWriter != null) {
                m_saveBinaryWriter.Close();
                m_saveBinaryWriter = null;
            }
            if (m_saveFileStream != null) {
                m_saveFileStream.Close();
                m_saveFileStream = null;
            }

            try
            {
                // FileMode.Create empties an existing file, and FileShare.Read lets other programs
                // read it during a capture.
                m_saveFileStream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                m_saveBinaryWriter = new BinaryWriter(m_saveFileStream);
            }
            catch (Exception)
            {
                // On failure nothing is left open, and Capture cannot be checked until a file is
                // created.
                if (m_saveBinaryWriter != null) {
                    m_saveBinaryWriter.Close();
                    m_saveBinaryWriter = null;
                }
                if (m_saveFileStream != null) {
                    m_saveFileStream.Close();
                    m_saveFileStream = null;
                }
                capture_checkBox.Enabled = false;
                captureFileName_label.Enabled = false;
                MessageBox.Show("Fail to create file!", "Save");
                return;
            }

            theSourceFile = new FileInfo(saveFileDialog.FileName);
            captureFileName_label.Text = theSourceFile.Name;
            capture_checkBox.Enabled = true;
            captureFileName_label.Enabled = true;
        }

        void capture_checkBox_CheckedChanged(Object sender, EventArgs e)
        {
            // Each toggle flushes the writer, so what was captured so far reaches the file when
            // capture stops.
            if (m_saveBinaryWriter != null) {
                m_saveBinaryWriter.Flush();
            }
            if (capture_checkBox.Checked) {
                captureFileName_button.Enabled = false;
                // The red button shows that capture is running, and no other file can be chosen
                // meanwhile.
                captureFileName_button.BackColor = Color.Red;
            }
		    else {
                captureFileName_button.Enabled = true;
                captureFileName_button.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// All three view buttons raise this handler; it collapses whichever split panel the chosen
        /// view hides.
        /// </summary>
        void txView_radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            if (txView_radioButton.Checked == true) {
                view_splitContainer.Panel1Collapsed = false;
                view_splitContainer.Panel2Collapsed = true;
                view_tabPage.Text = "TX View";
            }
            else if (rxView_radioButton.Checked == true) {
                view_splitContainer.Panel1Collapsed = true;
                view_splitContainer.Panel2Collapsed = false;
                view_tabPage.Text = "RX View";
            }
            else {
                // When both panes come back, the splitter is reset to half the page width.
                view_splitContainer.SplitterDistance = view_tabPage.Width / 2;
                view_splitContainer.Panel1Collapsed = false;
                view_splitContainer.Panel2Collapsed = false;
                view_tabPage.Text = " TX/RX ";
            }
        }

        void clearTxTextbox_button_Click(Object sender, EventArgs e)
        {
            transmitData_textBox.Clear();
        }

        void clearRxTextbox_button_Click(Object sender, EventArgs e)
        {
            receiveData_textBox.Clear();
        }

        void isVerifyData_checkBox_CheckedChanged(Object sender, EventArgs e)
        {
            // Verify and echo exclude each other: checking one unchecks and disables the other.
            if (isVerifyData_checkBox.Checked == true) {
                echoback_checkBox.Checked = false;
                echoback_checkBox.Enabled = false;
            }
            else {
                echoback_checkBox.Enabled = true;
            }
            m_isVerifyDataEnabled = isVerifyData_checkBox.Checked;
            // Turning verification off sets both verify events, so no thread is left waiting on
            // them.
            if (m_isVerifyDataEnabled == false) {
                m_Verified_XmtEvent.Set();
                m_Verified_RcvEvent.Set();
            }
        }

        void echoback_checkBox_CheckedChanged(Object sender, EventArgs e)
        {
            if (echoback_checkBox.Checked == true) {
                // Unchecking verify raises its handler, which sets the verify events.
                isVerifyData_checkBox.Checked = false;
                isVerifyData_checkBox.Enabled = false;
            }
            else {
                isVerifyData_checkBox.Enabled = true;
            }
            m_isInEchobackMode = echoback_checkBox.Checked;
            // While unconnected only the flag changes, and ConnectUart sets the send controls
            // later.
            if (m_isDeviceConnected == false) {

            }
            else if (m_isInEchobackMode) {
                sendAutoData_button.Enabled = false;
                autoData_radioButton.Enabled = false;
                userData_radioButton.Enabled = false;
                autoData_groupBox.Enabled = false;
            }
            else {
                sendAutoData_button.Enabled = true;
                autoData_radioButton.Enabled = true;
                userData_radioButton.Enabled = true;
                autoData_groupBox.Enabled = true;
            }
        }

        void clearReceiveFeatureReport_button_Click(Object sender, EventArgs e)
        {
            receiveFeatureReport_textBox.Clear();
        }

        /// <summary>
        /// Counts space-separated hex bytes for the feature report. Each token must parse as a
        /// single byte, so 'FF' counts but '100' does not. Example: '01 A 3F' gives 3, while a bad
        /// token shows '??' in red.
        /// </summary>
        void sendFeatureReport_textBox_TextChanged(Object sender, EventArgs e)
        {
            Int32 cCharCnt;
            char[] cSplit = { ' ' };
            // Repeated spaces leave empty tokens, and these are skipped.
            String[] strSourceBuf = sendFeatureReport_textBox.Text.Split(cSplit);

            cCharCnt = 0;

            foreach (String value in strSourceBuf) {
                if (value.Length != 0) {
                    try {
                        byte.Parse(value, System.Globalization.NumberStyles.HexNumber);
                    }
                    catch (Exception)
                    {
                        numBytes_SendFeatureReport_label.Text = "??";
                        numBytes_SendFeatureReport_label.BackColor = Color.Red;
                        // The Send button is changed only while a port is open.
                        if (m_hidUartHandle != 0) {
                            sendFeatureReport_button.Enabled = false;
                        }
                        return;
                    }
                    cCharCnt++;
                }
            }
            numBytes_SendFeatureReport_label.Text = cCharCnt.ToString();
            numBytes_SendFeatureReport_label.BackColor = SystemColors.Control;
            if (m_hidUartHandle != 0) {
                if (cCharCnt > 0) {
                    sendFeatureReport_button.Enabled = true;
                }
                else {
                    sendFeatureReport_button.Enabled = false;
                }
            }
        }

        void getReportLen_textBox_TextChanged(Object sender, EventArgs e)
        {
            byte byteDataTemp = 0;
            Boolean isHasErr = false;
            try {
                // Both length boxes share this handler. Red marks text that is not 1 to 64, such
                // as empty text, '0' or '65', and sendFeatureReport_button_Click refuses a red
                // length.
                byteDataTemp = byte.Parse(((TextBox)sender).Text, System.Globalization.NumberStyles.Number);
            }
            catch (Exception)
            {
                isHasErr = true;
            }

            if ((!isHasErr) && (byteDataTemp > 0) && (byteDataTemp <= 64)) {
                ((TextBox)sender).BackColor = SystemColors.Window;
            }
            else {
                ((TextBox)sender).BackColor = Color.Red;
            }

        }

        void sendFeatureReport_textBox_KeyPress(Object sender, KeyPressEventArgs e)
        {
            // Only hex digits, backspace (8) and space (32) get through, and CharacterCasing.Upper
            // turns the letters into capitals. Pasted text skips this filter, and TextChanged
            // checks it instead.
            if (Char.IsNumber(e.KeyChar)) { //得到输入字符是否为数字， 是则令e.Handled等于false 和下面其他e.Handled=false语句是一样的效果，让KeyPress事件正常触发。  
                e.Handled = false;
            }
            else if ((e.KeyChar >= 'a') && (e.KeyChar <= 'f')) {
                e.Handled = false;
            }
		    else if ((e.KeyChar >= 'A') && (e.KeyChar <= 'F')) {
                e.Handled = false;
            }
		    else if (e.KeyChar == 8) { //8是退格键的ASCII码  
                e.Handled = false;
            }
		    else if (e.KeyChar == 32) {
                e.Handled = false; 
            }
		    else {
                e.Handled = true;
            }
        }

        void buadRate_comboBox_KeyPress(Object sender, KeyPressEventArgs e)
        {
            // The baud box is editable, so a rate not in the list can be typed; only digits and
            // backspace get through, and ConnectUart parses the text.
            if (Char.IsNumber(e.KeyChar)) {
                e.Handled = false;
            }
		    else if (e.KeyChar == 8) {
                e.Handled = false;
            }
		    else {
                e.Handled = true;
            }
        }
        
        void getReport_radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            // Only the length box of the chosen report kind can be edited.
            getReportLen_textBox.Enabled = getReport_radioButton.Checked;
        }

        void setReport_radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            setReportLen_textBox.Enabled = setReport_radioButton.Checked;
        }

        void getReportLen_textBox_KeyPress(Object sender, KeyPressEventArgs e)
        {
            // Keeps the length to two digits: with two there and nothing selected, only backspace
            // passes. Example: at '64', typing '3' is refused, but with '64' selected, the '3'
            // replaces it.
            if ((((TextBox)sender).Text.Length >= 2) && (((TextBox)sender).SelectionLength == 0)) {
                if (e.KeyChar == 8) {
                    e.Handled = false;
                }
			    else {
                    e.Handled = true;  
                }
        	}
		    else {
                if (Char.IsNumber(e.KeyChar)) //得到输入字符是否为数字， 是则令e.Handled等于false 和下面其他e.Handled=false语句是一样的效果，让KeyPress事件正常触发。  
                {
                    e.Handled = false;
                }
                else if (e.KeyChar == 8) //8是退格键的ASCII码  
                { 
                    e.Handled = false;
                }
                else {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Opens the selected bridge with the Port Settings. A bridge that fails to open, or a baud
        /// rate that the port does not take, is refused with a message and the port stays closed.
        /// Then it starts the receive thread and enables what DisconnectUart disables, as the
        /// current mode allows.
        /// </summary>
        private void ConnectUart()
        {
            DWORD baudRate;
            u16 siliconId;
            u8 siliconRev;
            StringBuilder devicePath = new StringBuilder(XR21B142x_MAX_STRING_LEN);

            // The path is read for the selected index, so that index must still match the
            // library's current listing.
            XR21B142x_GetString((DWORD)seialNoString_comboBox.SelectedIndex, devicePath, XR21B142x_GET_PATH_STR);
            if (XR21B142x_OpenUart(devicePath.ToString(), out m_hidUartHandle) != XR21B142x_SUCCESS) {
                m_hidUartHandle = 0;
                MessageBox.Show("Fail to open device!", "Connect");
                return;
            }
            // Text that is not a number leaves 0, which the port refuses like any rate it does not take.
            UInt32.TryParse(buadRate_comboBox.Text, out baudRate);
            // Data bits index 3 gives 3 + 5 = 8; the other lists pass their index unchanged.
            if (XR21B142x_SetUartConfig(m_hidUartHandle, baudRate, (BYTE)(dataBits_comboBox.SelectedIndex + 5), (BYTE)parity_comboBox.SelectedIndex, (BYTE)stopBits_comboBox.SelectedIndex, (BYTE)flowControl_comboBox.SelectedIndex) != XR21B142x_SUCCESS) {
                // A port that refuses the settings is closed again, so a failed connect leaves no
                // handle open.
                XR21B142x_CloseUart(m_hidUartHandle);
                m_hidUartHandle = 0;
                MessageBox.Show("Baud rate \"" + buadRate_comboBox.Text + "\" is not supported!", "Connect");
                return;
            }
            XR21B142x_GetSiliconId(m_hidUartHandle, out siliconId, out siliconRev);
            siliconIdString_label.Text = siliconId.ToString("X");
            siliconRevString_label.Text = siliconRev.ToString();

            // Kept so that ReEnumUsbUartDevice can find this bridge again.
            m_current_devicePath = devicePath.ToString();
            // The flag must be true before the thread starts, or its loop would end at once.
            m_isDeviceConnected = true;
            m_receiveThr = new Thread(new ThreadStart(ReceiveThread_func));
            m_receiveThr.IsBackground = true;
            m_receiveThr.Start();

            openDevice_button.Text = "Disconnect";
            seialNoString_comboBox.Enabled = false;
            portSetting_groupBox.Enabled = false;
            transmitData_textBox.Enabled = true;
            receiveData_textBox.Enabled = true;
            autoData_radioButton.Enabled = true;
            userData_radioButton.Enabled = true;
            // Echo and verify are off after DisconnectUart, so only the data mode matters here.
            autoData_groupBox.Enabled = sendAutoData_button.Enabled = verify_groupBox.Enabled = autoData_radioButton.Checked;
            capture_groupBox.Enabled = true;
            hidCtrl_groupBox.Enabled = true;
            writeRegMem_groupBox.Enabled = true;
            readRegMem_groupBox.Enabled = true;
            siliconIdLabel_label.Visible = true;
            siliconIdString_label.Visible = true;
            siliconRevLabel_label.Visible = true;
            siliconRevString_label.Visible = true;
        }

        /// <summary>
        /// While connected, reads the port into the receive pool, counts the bytes for the speed,
        /// writes them to the capture file while Capture is checked, sends them back in echo mode
        /// and gathers them for verification. A read that CancelIo ends is simply made again.
        /// </summary>
        unsafe private void ReceiveThread_func()
        {
            byte[] rcvBuf = new byte[RCV_BLOCK_SIZE];
            DWORD bytesRead, bytesWritten;

            // The buffer stays pinned for the whole loop, so the native read can write through
            // pBuf.
            fixed (byte* pRcvBuf = rcvBuf) {
                SByte* pBuf = (SByte*)pRcvBuf;
                while (m_isDeviceConnected) {
                    // A failed or cancelled read is made again, and the loop test ends the thread
                    // once DisconnectUart clears the flag.
                    if (XR21B142x_Read(m_hidUartHandle, pBuf, RCV_BLOCK_SIZE, out bytesRead) != XR21B142x_SUCCESS) {
                        continue;
                    }
                    // The pool is held only for the copy; the display timer takes it the same way.
                    m_RcvBufferEvent.WaitOne();
                    addDataToRcvBufferPool(pBuf, (Int32)bytesRead);
                    m_RcvBufferEvent.Set();
                    // Interlocked, because the display timer swaps the counter to 0 from the UI
                    // thread.
                    Interlocked.Add(ref m_RcvBuf_BpsRate, (Int32)bytesRead);

                    if (capture_checkBox.Checked && m_saveBinaryWriter != null) {
                        // While Capture is checked, every block read is written to the file,
                        // whatever the view mode.
                        m_saveBinaryWriter.Write(rcvBuf, 0, (Int32)bytesRead);
                    }
                    if (m_isInEchobackMode) {
                        XR21B142x_Write(m_hidUartHandle, pBuf, bytesRead, out bytesWritten);
                        // Echoed bytes count toward the TX speed.
                        Interlocked.Add(ref m_XmtBuf_BpsRate, (Int32)bytesWritten);
                    }

                    // Gathers the bytes of the block being verified. Once all have come back they
                    // are compared, and only a block that came back the same lets the next one go.
                    if (m_isVerifyDataEnabled && m_Verified_RcvEvent.WaitOne(0)) {
                        // Copies only what the block still lacks. Example: a 1024-byte block with
                        // 1000 bytes gathered and a read of 100 copies 24, and the other 76 are
                        // not gathered.
                        Int32 len = Math.Min((Int32)bytesRead, m_NeedVerify_XmtBuf_Len - m_NeedVerify_RcvBuf_Len);
                        memcpy(m_NeedVerify_RcvBuf + m_NeedVerify_RcvBuf_Len, pBuf, (UInt32)len);
                        m_NeedVerify_RcvBuf_Len += len;
                        if (m_NeedVerify_RcvBuf_Len == m_NeedVerify_XmtBuf_Len) {
                            // Gathering stops before the comparison, so the buffers stay still
                            // while the UI thread may read them after an error.
                            m_Verified_RcvEvent.Reset();
                            if (getVerifyErrorOffset() < 0) {
                                // Setting the Xmt event lets the transfer thread send the next
                                // block; on a mismatch it stays unset, and the error flag makes
                                // the wait fail.
                                m_Verified_XmtEvent.Set();
                            }
                            else {
                                m_isVerifiedFoundError = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes blocks while m_isAutoTransmitting, by m_sendAutoDataMode: a repeating pattern,
        /// 'U's, or the file m_autoDataFileName, open in param, until its end, which sets
        /// m_isFileSendingComplete.
        /// With verification, each block is kept in m_NeedVerify_XmtBuf for the receive thread to
        /// compare, and waits until the block before came back the same.
        /// </summary>
        unsafe private void TransferThread_func(Object param)
        {
            byte[] xmtBuf = new byte[XMT_BLOCK_SIZE];
            // Stays XMT_BLOCK_SIZE outside file mode. In file mode it is the size of the last
            // read, and 0 marks the end of the file.
            Int32 len = XMT_BLOCK_SIZE;
            DWORD bytesWritten;
            FileStream fileStream = (FileStream)param;

            // The block is filled once, and outside file mode the same block is sent again and
            // again.
            for (Int32 i = 0; i < XMT_BLOCK_SIZE; i++) {
                // The pattern's 64 characters, ' ' to '_', go evenly into a block.
                xmtBuf[i] = (m_sendAutoDataMode == 1) ? (byte)'U' : (byte)(0x20 + i % 0x40);
            }
            if (fileStream != null) {
                // Recorded for the progress percent and for the throughput message.
                m_sendingFileSize = (Int32)fileStream.Length;
                m_sendingFileProgress = 0;
            }

            fixed (byte* pXmtBuf = xmtBuf) {
                SByte* pBuf = (SByte*)pXmtBuf;
                while (m_isAutoTransmitting) {
                    if (fileStream != null) {
                        // The last read of a file can be shorter than a block.
                        len = fileStream.Read(xmtBuf, 0, XMT_BLOCK_SIZE);
                        if (len == 0) {
                            break;
                        }
                    }
                    if (m_isVerifyDataEnabled) {
                        // Waits for the block before this one; the first wait after
                        // Start_AutoDataSend returns at once, because the Xmt event was set there.
                        if (waitLastBlockVerified() == false) {
                            break;
                        }
                        // The block is published in order: the Xmt reset makes the next wait
                        // block, then the copy and lengths are set, then the Rcv set starts
                        // gathering, all before the write, so an early echo is caught.
                        m_Verified_XmtEvent.Reset();
                        memcpy(m_NeedVerify_XmtBuf, pBuf, (UInt32)len);
                        m_NeedVerify_XmtBuf_Len = len;
                        m_NeedVerify_RcvBuf_Len = 0;
                        m_Verified_RcvEvent.Set();
                    }
                    // The write returns once the bytes are out, so the timeout start below is
                    // taken after it.
                    XR21B142x_Write(m_hidUartHandle, pBuf, (DWORD)len, out bytesWritten);
                    m_XmtVerifyData_startTime = GetTickCount();

                    m_XmtBufferEvent.WaitOne();
                    // Only the bytesWritten bytes are passed on for the TX box.
                    addDataToXmtBufferPool(pBuf, (Int32)bytesWritten);
                    m_XmtBufferEvent.Set();
                    Interlocked.Add(ref m_XmtBuf_BpsRate, (Int32)bytesWritten);
                    if (fileStream != null) {
                        // Position is Int64, so the product cannot overflow. Example: 512000 of
                        // 1024000 bytes gives 50. An empty file ends at its first read, before
                        // this division.
                        m_sendingFileProgress = (Int32)(fileStream.Position * 100 / m_sendingFileSize);
                    }
                }
            }

            if (fileStream != null) {
                // The thread owns the stream that Start_AutoDataSend opened, and it closes it
                // here.
                fileStream.Close();
                // The file is complete once its end was read and its last block verified.
                m_isFileSendingComplete = (len == 0) && (m_isVerifyDataEnabled == false || waitLastBlockVerified());
            }
        }

        /// <summary>
        /// Waits until the receive thread found the last block sent come back the same. A
        /// difference, or nothing back within VERIFY_TIMEOUT of m_XmtVerifyData_startTime,
        /// returns false, and the UI thread stops the send.
        /// </summary>
        private bool waitLastBlockVerified()
        {
            // Polls every 10 ms, so the mismatch flag and the timeout are noticed while waiting.
            // Example: start 1000 and now 4001 give 3001 ms, which is over VERIFY_TIMEOUT; the
            // unsigned difference stays right across a tick wrap.
            while (m_Verified_XmtEvent.WaitOne(10) == false) {
                if (m_isVerifiedFoundError) {
                    return false;
                }
                if (GetTickCount() - m_XmtVerifyData_startTime > VERIFY_TIMEOUT) {
                    m_isVerifiedTimeoutError = true;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The offset of the first byte of the block being verified that came back different, or -1.
        /// </summary>
        unsafe private Int32 getVerifyErrorOffset()
        {
            // Called by the receive thread once the block is gathered, and by the UI thread after
            // an error, when gathering has already stopped.
            for (Int32 i = 0; i < m_NeedVerify_XmtBuf_Len; i++) {
                if (m_NeedVerify_XmtBuf[i] != m_NeedVerify_RcvBuf[i]) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// In user-data mode, sends what was typed since m_charBeginIdx_transmitData, which the
        /// KeyDown handler sets. The display timer fills the box only in auto-data mode.
        /// </summary>
        unsafe void transmitData_textBox_TextChanged(Object sender, EventArgs e)
        {
            // A zero or negative length, as after a backspace, sends nothing. Example: caret 5
            // before a paste and 8 after it sends 3 characters.
            Int32 len = transmitData_textBox.SelectionStart - m_charBeginIdx_transmitData;
            DWORD bytesWritten;

            if (userData_radioButton.Checked == false || len <= 0) {
                return;
            }
            // The text becomes bytes through Encoding.Default, so characters outside ASCII are
            // sent in that encoding.
            byte[] xmtBuf = Encoding.Default.GetBytes(transmitData_textBox.Text.Substring(m_charBeginIdx_transmitData, len));
            fixed (byte* pXmtBuf = xmtBuf) {
                // The array is pinned only for the duration of the call.
                XR21B142x_Write(m_hidUartHandle, (SByte*)pXmtBuf, (DWORD)xmtBuf.Length, out bytesWritten);
            }
            Interlocked.Add(ref m_XmtBuf_BpsRate, (Int32)bytesWritten);
        }

        /// <summary>
        /// Every 50 ms, moves what was received to the RX box and, in auto-data mode, what was sent
        /// to the TX box, and follows the auto send. Once a second it shows the speed since the
        /// last time and restarts the counts.
        /// </summary>
        unsafe void display_timer_Tick(Object sender, EventArgs e)
        {
            Int32 len, xmtLen;
            // One tick reading serves both the speed interval and the DISPLAY_TIME budget.
            UInt32 now = GetTickCount();
            // Example: on the first tick m_BpsRate_startTime is 0, so elapsed is the whole uptime,
            // the first speed shown is near 0, and the counts then restart.
            UInt32 elapsed = now - m_BpsRate_startTime;

            // Small blocks, for no longer than DISPLAY_TIME, so a slow text box keeps the window
            // answering; what it cannot show yet waits in the pools.
            do {
                // Each step takes up to DISPLAY_BLOCK_SIZE bytes from each pool under its lock,
                // and appends the text only after the lock is given back.
                m_RcvBufferEvent.WaitOne();
                len = getDataFromRcvBufferPool(m_DisplayBuf_Pool, DISPLAY_BLOCK_SIZE);
                m_RcvBufferEvent.Set();
                if (len > 0) {
                    receiveData_textBox.AppendText(new String(m_DisplayBuf_Pool, 0, len));
                }
                xmtLen = 0;
                // In user-data mode the TX box holds the typed text, so the transmit pool is not
                // drained into it.
                if (autoData_radioButton.Checked == true) {
                    m_XmtBufferEvent.WaitOne();
                    xmtLen = getDataFromXmtBufferPool(m_DisplayBuf_Pool, DISPLAY_BLOCK_SIZE);
                    m_XmtBufferEvent.Set();
                    if (xmtLen > 0) {
                        transmitData_textBox.AppendText(new String(m_DisplayBuf_Pool, 0, xmtLen));
                    }
                }
            } while ((len > 0 || xmtLen > 0) && GetTickCount() - now < DISPLAY_TIME);

            // The send stops on a verify error, written in the Error Log, and at the end of a file.
            if (m_isAutoTransmitting == true) {
                // Mode 2 is the file send; the progress bar shows the transfer thread's percent.
                if (m_sendAutoDataMode == 2) {
                    fileProgress_progressBar.Visible = true;
                    fileProgress_progressBar.Value = m_sendingFileProgress;
                }
                if (m_isVerifiedFoundError == true) {
                    // Stopping first turns verification off, so the receive thread stops touching
                    // the buffers that are read below.
                    Stop_AutoDataSend();
                    // len is reused here to hold the offset of the first differing byte in the
                    // block.
                    len = getVerifyErrorOffset();
                    errorLog_richTextBox.AppendText(String.Format("Verify data error at offset {0} of the block: sent 0x{1:X2}, received 0x{2:X2}\n", len, (BYTE)m_NeedVerify_XmtBuf[len], (BYTE)m_NeedVerify_RcvBuf[len]));
                    main_tabControl.SelectedTab = errorLog_tabPage;
                }
                else if (m_isVerifiedTimeoutError == true) {
                    Stop_AutoDataSend();
                    errorLog_richTextBox.AppendText(String.Format("Verify data timeout: {0} of {1} bytes came back within {2} ms\n", m_NeedVerify_RcvBuf_Len, m_NeedVerify_XmtBuf_Len, VERIFY_TIMEOUT));
                    main_tabControl.SelectedTab = errorLog_tabPage;
                }
                else if (m_isFileSendingComplete == true) {
                    Stop_AutoDataSend();
                }
            }

            // Example: 14400 bytes in 1000 ms give 14400 * 8000 / 1000 = 115200 bps; Int64 keeps
            // the product from overflowing Int32.
            if (elapsed >= 1000) {
                // Exchange reads and zeroes each counter in one step, so no byte that a thread
                // adds in between is lost.
                Int64 xmtBytes = Interlocked.Exchange(ref m_XmtBuf_BpsRate, 0);
                Int64 rcvBytes = Interlocked.Exchange(ref m_RcvBuf_BpsRate, 0);
                calculateBuadRate_label.Text = String.Format("Estimated speed:  TX:  {0} bps,  RX:  {1} bps", xmtBytes * 8000 / elapsed, rcvBytes * 8000 / elapsed);
                m_BpsRate_startTime = now;
            }
        }

        /// <summary>
        /// Set Report sends the typed hex bytes, the first being the report ID, filled with zeros
        /// to the set length. Get Report asks for the report whose ID is the first typed byte, of
        /// the get length, and adds it to the receive box. A length the TextChanged check marked
        /// red is refused.
        /// </summary>
        void sendFeatureReport_button_Click(Object sender, EventArgs e)
        {
            // Set Report and Get Report each have their own length box.
            TextBox reportLen_textBox = setReport_radioButton.Checked ? setReportLen_textBox : getReportLen_textBox;
            List<BYTE> typedBytes = new List<BYTE>();
            BYTE[] report;

            // The red color that getReportLen_textBox_TextChanged sets is the length check.
            if (reportLen_textBox.BackColor == Color.Red) {
                MessageBox.Show("The report length must be 1 to 64 bytes!", "Feature Report");
                return;
            }
            foreach (String value in sendFeatureReport_textBox.Text.Split(' ')) {
                if (value.Length != 0) {
                    // The tokens are parsed as TextChanged already checked them, and Send is
                    // disabled while any token is invalid.
                    typedBytes.Add(byte.Parse(value, System.Globalization.NumberStyles.HexNumber));
                }
            }
            // The new array is zero-filled, so bytes after the typed ones are 0, and typed bytes
            // past the length are dropped. Example: '05 01 02' with length 4 gives 05 01 02 00.
            report = new BYTE[byte.Parse(reportLen_textBox.Text, System.Globalization.NumberStyles.Number)];
            typedBytes.CopyTo(0, report, 0, Math.Min(typedBytes.Count, report.Length));

            if (setReport_radioButton.Checked) {
                if (XR21B142x_SetFeatureReport(m_hidUartHandle, report, (DWORD)report.Length) != XR21B142x_SUCCESS) {
                    MessageBox.Show("Fail to set the feature report!", "Feature Report");
                }
            }
            else if (XR21B142x_GetFeatureReport(m_hidUartHandle, report, (DWORD)report.Length) != XR21B142x_SUCCESS) {
                MessageBox.Show("Fail to get the feature report!", "Feature Report");
            }
            else {
                // BitConverter joins the bytes with '-', which is replaced with spaces, giving for
                // example '05 01 02 00'.
                receiveFeatureReport_textBox.AppendText(BitConverter.ToString(report).Replace('-', ' ') + "\r\n");
            }
        }

        /// <summary>
        /// Writes WDATA at WADDR, both 16-bit hex; text that is not is refused with no call.
        /// </summary>
        void writeRegMem_button_Click(Object sender, EventArgs e)
        {
            u16 address, value;

            // The && chain stops at the first failure, so nothing is written unless both fields
            // are hex from 0 to FFFF.
            if (u16.TryParse(WADDR_textBox.Text, System.Globalization.NumberStyles.HexNumber, null, out address)
                && u16.TryParse(WDATA_textBox.Text, System.Globalization.NumberStyles.HexNumber, null, out value)
                && XR21B142x_SetRegister(m_hidUartHandle, address, value) == XR21B142x_SUCCESS) {
                writeRegMem_status_label.Text = "Success";
            }
            else {
                writeRegMem_status_label.Text = "Failed";
            }
        }

        /// <summary>
        /// Reads RADDR, 16-bit hex, into RDATA as four hex digits; text that is not hex is refused
        /// with no call.
        /// </summary>
        void readRegMem_button_Click(Object sender, EventArgs e)
        {
            u16 address, value;

            if (u16.TryParse(RADDR_textBox.Text, System.Globalization.NumberStyles.HexNumber, null, out address)
                && XR21B142x_GetRegister(m_hidUartHandle, address, out value) == XR21B142x_SUCCESS) {
                // X4 pads the value to four digits, so 0x1A shows as 001A.
                RDATA_textBox.Text = value.ToString("X4");
                readRegMem_status_label.Text = "Success";
            }
            else {
                readRegMem_status_label.Text = "Failed";
            }
        }

        /// <summary>
        /// On the disposing path, ReleaseResources runs before the base dispose, and the finally
        /// still runs the base dispose if ReleaseResources throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                try {
                    ReleaseResources();
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                // This path only disposes the base; the threads and native pools are released on
                // the disposing path.
                base.Dispose(false);
            }
        }
    }
		#endregion
}
