/*
 * Drives the main window through a FormUnderTest harness, one scenario per test, from listing
 * bridges through connecting, automatic data sending and HID reports. Each test builds the harness
 * from a set of Device entries, connects by list index, then presses controls by name and checks
 * labels, text boxes and dialog captions. Traffic that crosses a connection is awaited with
 * WaitFor polling rather than checked at once, since it arrives asynchronously. Dialogs are
 * answered through AnswerDialog, whose return value is the caption of the dialog that was shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Form1Tests
{
    /// <summary>
    /// Covers what the window shows before any connection: the bridge list, the device details for
    /// a selection, and how arrival and closing affect them.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartListsTheBridgesOfTheVendorAndShowsTheSelectedOne()
        {
            // The middle entry has a different vid, so only A1 and B22 should appear in the list,
            // in the order given.
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"), FormUnderTest.Device("OTHER", vid: "4321"), FormUnderTest.Device("B22"))) {
                ComboBox list = ui.Get<ComboBox>("seialNoString_comboBox");
                Assert.Equal(new[] { "A1", "B22" }, list.Items.Cast<string>());
                Assert.Equal("DLL Version: 1.0", ui.Get<Label>("dllVersion_label").Text);
                Assert.True(ui.Get<Button>("openDevice_button").Enabled);

                // Selecting index 1 should fill the product, maker and ID labels from the B22
                // entry.
                list.SelectedIndex = 1;
                Assert.Equal("Product B22", ui.Get<Label>("productString_label").Text);
                Assert.Equal("Maker B22", ui.Get<Label>("manufactureString_label").Text);
                Assert.Equal("1234", ui.Get<Label>("vidString_label").Text);
                Assert.Equal("1430", ui.Get<Label>("pidString_label").Text);
            }
        }

        [Fact]
        public void CloseClosesTheWindowAndThePort()
        {
            // The "{far}" argument gives the bridge a far end that the harness exposes as
            // ui.FarEnd, so the test can watch it appear and vanish.
            using (var ui = new FormUnderTest(FormUnderTest.Device("P1", "{far}"))) {
                ui.Connect(0);
                // The far end must exist while connected, or the later check that it is gone would
                // prove nothing.
                Assert.True(File.Exists(ui.FarEnd));
                ui.Get<Button>("close_button").PerformClick();
                Assert.True(ui.Form.IsDisposed);
                Assert.False(File.Exists(ui.FarEnd));
            }
        }

        [Fact]
        public void DeviceArrivalRelistsAndNoDeviceLeavesConnectDisabled()
        {
            // Starting with no devices checks that Connect stays disabled on an empty list before
            // anything arrives.
            using (var ui = new FormUnderTest()) {
                ComboBox list = ui.Get<ComboBox>("seialNoString_comboBox");
                Assert.Empty(list.Items);
                Assert.False(ui.Get<Button>("openDevice_button").Enabled);

                // The new device list is written first, because DeviceChange alone only asks the
                // window to list devices again.
                ui.WriteDevices(FormUnderTest.Device("C1"));
                ui.DeviceChange(0x8000);
                Assert.Equal(new[] { "C1" }, list.Items.Cast<string>());
                Assert.Equal("Product C1", ui.Get<Label>("productString_label").Text);
                Assert.True(ui.Get<Button>("openDevice_button").Enabled);
            }
        }
    }
}

namespace Form1Tests
{
    /// <summary>
    /// Covers a live connection: loopback traffic, capture to file, refusing bad settings,
    /// disconnecting, and the speed and view controls.
    /// </summary>
    public class ConnectTests
    {
        [Fact]
        public void TypedTextComesBackThroughALoopback()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
                ui.Connect(0);
                // The silicon labels are hidden until a connection is made, so Visible is checked
                // before their text.
                Assert.True(ui.Get<Label>("siliconIdString_label").Visible);
                Assert.Equal("1420", ui.Get<Label>("siliconIdString_label").Text);
                Assert.Equal("2", ui.Get<Label>("siliconRevString_label").Text);

                ui.Get<RadioButton>("userData_radioButton").PerformClick();
                ui.Type("hello");
                // Received text arrives asynchronously, so the test polls until the whole word has
                // come back.
                ui.WaitFor(() => ui.Get<TextBox>("receiveData_textBox").Text == "hello");
            }
        }

        [Fact]
        public void CaptureFileHoldsExactlyTheBytesReceived()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
                string captureFile = Path.Combine(ui.Dir, "capture.bin");
                ui.Connect(0);
                ui.AnswerDialog(() => ui.Get<Button>("captureFileName_button").PerformClick(), captureFile);
                Assert.Equal("capture.bin", ui.Get<Label>("captureFileName_label").Text);

                ui.Get<RadioButton>("userData_radioButton").PerformClick();
                ui.Type("before ");
                // Waiting for "before " to arrive makes sure it has been received before capture
                // starts, so it must not reach the file.
                ui.WaitFor(() => ui.Get<TextBox>("receiveData_textBox").Text == "before ");
                ui.Get<CheckBox>("capture_checkBox").Checked = true;
                ui.Type("captured\r\n");
                // The trailing CR LF marks that the captured line has fully arrived before capture
                // is turned off.
                ui.WaitFor(() => ui.Get<TextBox>("receiveData_textBox").Text.EndsWith("\r\n"));
                ui.Get<CheckBox>("capture_checkBox").Checked = false;

                // FileShare.ReadWrite lets the test read the file even if the window still holds
                // it open.
                using (var file = new FileStream(captureFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    // A single Read of up to 100 bytes is enough for the ten bytes expected, and
                    // the assertion uses the returned count so leftover zeros are ignored.
                    byte[] bytes = new byte[100];
                    Assert.Equal("captured\r\n", Encoding.ASCII.GetString(bytes, 0, file.Read(bytes, 0, bytes.Length)));
                }

                // A file that another program holds open cannot be created: Capture stays off until one is.
                string heldFile = Path.Combine(ui.Dir, "held.bin");
                using (new FileStream(heldFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None)) {
                    // The blocking stream stays open for the whole dialog exchange, so every
                    // attempt to create held.bin fails.
                    ui.AnswerDialog(() => ui.Get<Button>("captureFileName_button").PerformClick(), heldFile, count: 3);
                }
                Assert.False(ui.Get<CheckBox>("capture_checkBox").Enabled);
            }
        }

        [Fact]
        public void EmptyBaudRateIsRefusedAndThePortStaysClosed()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
                // Clearing the baud rate text must make Connect show a dialog captioned "Connect"
                // and leave every control in its disconnected state.
                ui.Get<ComboBox>("buadRate_comboBox").Text = "";
                string caption = ui.AnswerDialog(() => ui.Get<Button>("openDevice_button").PerformClick());
                Assert.Equal("Connect", caption);
                Assert.Equal("Connect", ui.Get<Button>("openDevice_button").Text);
                Assert.False(ui.Get<TextBox>("transmitData_textBox").Enabled);
                Assert.True(ui.Get<ComboBox>("seialNoString_comboBox").Enabled);
            }
        }

        [Fact]
        public void DisconnectReturnsTheWindowAndARemovedBridgeDisconnects()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"), FormUnderTest.Device("B22"))) {
                // Index 1 is B22, which the later device changes keep present and then remove.
                ui.Connect(1);
                Assert.False(ui.Get<ComboBox>("seialNoString_comboBox").Enabled);
                ui.Get<Button>("openDevice_button").PerformClick();
                Assert.Equal("Connect", ui.Get<Button>("openDevice_button").Text);
                Assert.False(ui.Get<TextBox>("transmitData_textBox").Enabled);
                Assert.False(ui.Get<Label>("siliconIdString_label").Visible);
                Assert.True(ui.Get<ComboBox>("seialNoString_comboBox").Enabled);

                ui.Connect(1);
                // B22 is still in the new list, so the change after 0x8000 must keep the
                // connection and the B22 selection.
                ui.WriteDevices(FormUnderTest.Device("B22"), FormUnderTest.Device("C333"));
                ui.DeviceChange(0x8000);
                Assert.Equal("Disconnect", ui.Get<Button>("openDevice_button").Text);
                Assert.Equal("B22", ui.Get<ComboBox>("seialNoString_comboBox").Text);

                // B22 is now gone, so after 0x8004 the window should disconnect and select the
                // only remaining bridge, C333.
                ui.WriteDevices(FormUnderTest.Device("C333"));
                ui.DeviceChange(0x8004);
                Assert.Equal("Connect", ui.Get<Button>("openDevice_button").Text);
                Assert.Equal("C333", ui.Get<ComboBox>("seialNoString_comboBox").Text);
            }
        }

        [Fact]
        public void SpeedFollowsTheTrafficAndTheViewsSwitch()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
                ui.Connect(0);
                ui.Get<RadioButton>("userData_radioButton").PerformClick();
                // The predicate types "x" on every poll, so traffic keeps flowing until both TX
                // and RX speeds read as nonzero, for up to 3000 ms.
                ui.WaitFor(() => ui.Type("x") && Regex.IsMatch(ui.Get<Label>("calculateBuadRate_label").Text, @"^Estimated speed:  TX:  [1-9]\d* bps,  RX:  [1-9]\d* bps$"), 3000);

                SplitContainer split = ui.Get<SplitContainer>("view_splitContainer");
                // Choosing the TX view collapses the receive panel, and the RX view collapses the
                // transmit panel.
                ui.Get<RadioButton>("txView_radioButton").PerformClick();
                Assert.True(split.Panel2Collapsed);
                ui.Get<RadioButton>("rxView_radioButton").PerformClick();
                Assert.True(split.Panel1Collapsed);
                ui.Get<Button>("clearRxTextbox_button").PerformClick();
                Assert.Equal("", ui.Get<TextBox>("receiveData_textBox").Text);
            }
        }
    }
}

namespace Form1Tests
{
    /// <summary>
    /// Covers the automatic sender: the verified pattern, file sending, sending with no reader,
    /// detection of altered bytes, and echo.
    /// </summary>
    public class AutoDataTests
    {
        /// <summary>Plays the far end at a bridge's pseudo-terminal: what it reads goes to answer.</summary>
        static Thread FarEnd(string path, Func<byte[], int, byte[]> answer)
        {
            // Reads come back in chunks of any size; answer gets each chunk with the count of
            // bytes read before it, and what it returns is written back at once.
            var thread = new Thread(() => {
                try {
                    // A buffer size of 1 keeps the stream from holding bytes back, so every answer
                    // reaches the bridge straight away.
                    using (var tty = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1)) {
                        byte[] bytes = new byte[4096];
                        int total = 0, count;
                        while ((count = tty.Read(bytes, 0, bytes.Length)) > 0) {
                            byte[] back = answer(bytes.Take(count).ToArray(), total);
                            total += count;
                            tty.Write(back, 0, back.Length);
                            tty.Flush();
                        }
                    }
                }
                catch (IOException) {
                    // The port closed.
                }
            });
            // A background thread cannot keep the test process alive if the port never closes.
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Setting 921600 before connecting makes the port run at that rate, which keeps the longer
        /// transfers and the speed check short.
        /// </summary>
        static void ConnectFast(FormUnderTest ui)
        {
            ui.Get<ComboBox>("buadRate_comboBox").Text = "921600";
            ui.Connect(0);
        }

        [Fact]
        public void PatternWithVerifyRunsUntilStopAndComesBackAsSent()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
                TextBox tx = ui.Get<TextBox>("transmitData_textBox"), rx = ui.Get<TextBox>("receiveData_textBox");
                ui.Connect(0);
                ui.Get<CheckBox>("isVerifyData_checkBox").Checked = true;
                ui.Get<Button>("sendAutoData_button").PerformClick();
                Assert.Equal("Stop", ui.Get<Button>("sendAutoData_button").Text);
                // Stopping only after more than 5000 characters have come back makes sure the
                // pattern has run for a good while.
                ui.WaitFor(() => rx.TextLength > 5000);
                ui.Get<Button>("sendAutoData_button").PerformClick();

                Assert.Equal("Start", ui.Get<Button>("sendAutoData_button").Text);
                // Bytes already sent are still coming back after Stop, so the test waits until
                // both boxes are the same length before comparing them.
                ui.WaitFor(() => rx.TextLength == tx.TextLength);
                Assert.Equal(tx.Text, rx.Text);
                // The pattern starts at the space character, 0x20, and counts upward, so byte n of
                // it is 0x20 + n.
                Assert.StartsWith(" !\"#$%", tx.Text);
                Assert.Equal("", ui.Get<RichTextBox>("errorLog_richTextBox").Text);
            }
        }

        [Fact]
        public void FileArrivesWholeAndTheSendEndsWithTheReport()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
                string file = Path.Combine(ui.Dir, "send.txt");
                // The text is "0,1,2,...,699,", which is long enough to need several blocks and to
                // show the progress bar.
                string text = string.Concat(Enumerable.Range(0, 700).Select(i => i + ","));
                File.WriteAllText(file, text);
                ConnectFast(ui);
                ui.Get<RadioButton>("sendFile_radioButton").PerformClick();
                // While the test holds the file with FileShare.None, the send is refused with an
                // "Auto Data Send" dialog and the button stays at Start.
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) {
                    Assert.Equal("Auto Data Send", ui.AnswerDialog(() => ui.Get<Button>("sendAutoData_button").PerformClick(), file, count: 2));
                }
                Assert.Equal("Start", ui.Get<Button>("sendAutoData_button").Text);
                ui.AnswerDialog(() => ui.Get<Button>("sendAutoData_button").PerformClick(), file);

                // The completion dialog appears when the send ends, so the wait for Start runs
                // inside AnswerDialog to capture its caption.
                string caption = ui.AnswerDialog(() => ui.WaitFor(() => ui.Get<Button>("sendAutoData_button").Text == "Start"));
                Assert.Equal("Auto Data Send File Complete", caption);
                ui.WaitFor(() => ui.Get<TextBox>("receiveData_textBox").Text == text);
                Assert.False(ui.Get<ProgressBar>("fileProgress_progressBar").Visible);
            }
        }

        [Fact]
        public void PatternGoesOnWhenNobodyReadsTheFarEnd()
        {
            // Nothing ever opens the far end here, so every byte sent goes unread.
            using (var ui = new FormUnderTest(FormUnderTest.Device("P1", "{far}"))) {
                ConnectFast(ui);
                ui.Get<Button>("sendAutoData_button").PerformClick();
                // By then, what the far end's pseudo-terminal holds unread has long been filled.
                DateTime filled = DateTime.Now.AddSeconds(3);
                // Six or more digits means at least 100000 bps, which must still be shown after 3
                // s, once the unread buffer is long full.
                ui.WaitFor(() => DateTime.Now > filled && Regex.IsMatch(ui.Get<Label>("calculateBuadRate_label").Text, @"TX:  \d{6,} bps"), 6000);
            }
        }

        [Fact]
        public void AByteComingBackChangedStopsTheSendAndIsLogged()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("P1", "{far}"))) {
                ConnectFast(ui);
                // The far end sends everything back unchanged except for one flipped bit in byte
                // 10 of the whole stream.
                FarEnd(ui.FarEnd, (bytes, offset) => {
                    // This checks whether stream byte 10 falls in the current chunk; for example,
                    // with offset 8 and 4 bytes the chunk covers 8 to 11, so bytes[2] is flipped.
                    if (offset <= 10 && 10 < offset + bytes.Length) {
                        bytes[10 - offset] ^= 0x01;
                    }
                    return bytes;
                });
                ui.Get<CheckBox>("isVerifyData_checkBox").Checked = true;
                ui.Get<Button>("sendAutoData_button").PerformClick();

                ui.WaitFor(() => ui.Get<Button>("sendAutoData_button").Text == "Start");
                // Byte 10 of the pattern is 0x20 + 10 = 0x2A, and flipping its low bit gives 0x2B,
                // so the log must name both values.
                Assert.Contains("offset 10 of the block: sent 0x2A, received 0x2B", ui.Get<RichTextBox>("errorLog_richTextBox").Text);
            }
        }

        [Fact]
        public void EchoSendsBackWhatTheFarEndSends()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("P1", "{far}"))) {
                ui.Connect(0);
                ui.Get<CheckBox>("echoback_checkBox").Checked = true;
                // Echo and the automatic sender cannot run at the same time, so turning echo on
                // disables Start.
                Assert.False(ui.Get<Button>("sendAutoData_button").Enabled);

                using (var tty = new FileStream(ui.FarEnd, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1)) {
                    tty.Write(Encoding.ASCII.GetBytes("ping"), 0, 4);
                    byte[] back = new byte[4];
                    int count = 0;
                    // Read may return fewer bytes than asked for, so the reader keeps going until
                    // all four bytes have arrived.
                    var reader = new Thread(() => {
                        try {
                            while (count < 4) {
                                count += tty.Read(back, count, 4 - count);
                            }
                        }
                        catch (IOException) {
                            // The port closed.
                        }
                    });
                    reader.IsBackground = true;
                    reader.Start();
                    // The wait ends when the reader thread finishes, and gives up after 5000 ms if
                    // the echo never comes.
                    ui.WaitFor(() => !reader.IsAlive, 5000);
                    Assert.Equal("ping", Encoding.ASCII.GetString(back));
                }
            }
        }
    }
}

namespace Form1Tests
{
    /// <summary>
    /// Covers the HID tabs: feature reports, and register writes and reads with hex parsing.
    /// </summary>
    public class HidControlTests
    {
        [Fact]
        public void FeatureReportSetThenGetShowsTheBytesSetAndALengthOfZeroIsRefused()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
                ui.Connect(0);
                ui.Get<TabControl>("main_tabControl").SelectedTab = ui.Get<TabPage>("hidCtrl_tabPage");
                TextBox received = ui.Get<TextBox>("receiveFeatureReport_textBox");
                Button send = ui.Get<Button>("sendFeatureReport_button");

                ui.Get<RadioButton>("setReport_radioButton").PerformClick();
                ui.Get<TextBox>("setReportLen_textBox").Text = "8";
                // Runs of spaces between bytes are allowed and the case of the digits does not
                // matter, so this text counts as 4 bytes.
                ui.Get<TextBox>("sendFeatureReport_textBox").Text = "05 11 a2  33";
                Assert.Equal("4", ui.Get<Label>("numBytes_SendFeatureReport_label").Text);
                send.PerformClick();

                ui.Get<RadioButton>("getReport_radioButton").PerformClick();
                ui.Get<TextBox>("getReportLen_textBox").Text = "6";
                ui.Get<TextBox>("sendFeatureReport_textBox").Text = "05";
                // A get of length 6 for report 05 returns the bytes set earlier and pads the rest
                // with 00.
                send.PerformClick();
                Assert.Equal("05 11 A2 33 00 00\r\n", received.Text);

                // A length of 0 is refused with a "Feature Report" dialog, and the earlier result
                // stays in the box.
                ui.Get<TextBox>("getReportLen_textBox").Text = "0";
                Assert.Equal("Feature Report", ui.AnswerDialog(() => send.PerformClick()));
                Assert.Equal("05 11 A2 33 00 00\r\n", received.Text);
            }
        }

        [Fact]
        public void RegisterWrittenReadsBackAndTextThatIsNotHexIsRefused()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
                ui.Connect(0);
                ui.Get<TabControl>("main_tabControl").SelectedTab = ui.Get<TabPage>("setGet_regMem_tabPage");
                ui.Get<TextBox>("WADDR_textBox").Text = "12ab";
                ui.Get<TextBox>("WDATA_textBox").Text = "BEEF";
                ui.Get<Button>("writeRegMem_button").PerformClick();
                Assert.Equal("Success", ui.Get<Label>("writeRegMem_status_label").Text);

                // Writing to 12ab and reading from 12AB reach the same register, so addresses do
                // not depend on case.
                ui.Get<TextBox>("RADDR_textBox").Text = "12AB";
                ui.Get<Button>("readRegMem_button").PerformClick();
                Assert.Equal("BEEF", ui.Get<TextBox>("RDATA_textBox").Text);
                Assert.Equal("Success", ui.Get<Label>("readRegMem_status_label").Text);

                // G is not a hex digit, so the write fails; an empty address makes the read fail
                // too.
                ui.Get<TextBox>("WADDR_textBox").Text = "12AG";
                ui.Get<Button>("writeRegMem_button").PerformClick();
                Assert.Equal("Failed", ui.Get<Label>("writeRegMem_status_label").Text);
                ui.Get<TextBox>("RADDR_textBox").Text = "";
                ui.Get<Button>("readRegMem_button").PerformClick();
                Assert.Equal("Failed", ui.Get<Label>("readRegMem_status_label").Text);
                // A failed read leaves the value from the last good read in the box.
                Assert.Equal("BEEF", ui.Get<TextBox>("RDATA_textBox").Text);
            }
        }
    }
}
