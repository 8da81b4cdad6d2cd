using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Form1Tests
{
    public class StartTests
    {
        [Fact]
        public void StartListsTheBridgesOfTheVendorAndShowsTheSelectedOne()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"), FormUnderTest.Device("OTHER", vid: "4321"), FormUnderTest.Device("B22"))) {
                ComboBox list = ui.Get<ComboBox>("seialNoString_comboBox");
                Assert.Equal(new[] { "A1", "B22" }, list.Items.Cast<string>());
                Assert.Equal("DLL Version: 1.0", ui.Get<Label>("dllVersion_label").Text);
                Assert.True(ui.Get<Button>("openDevice_button").Enabled);

                list.SelectedIndex = 1;
                Assert.Equal("Product B22", ui.Get<Label>("serialNumberString_label").Text);
                Assert.Equal("Maker B22", ui.Get<Label>("manufactureString_label").Text);
                Assert.Equal("1234", ui.Get<Label>("vidString_label").Text);
                Assert.Equal("1430", ui.Get<Label>("pidString_label").Text);
            }
        }

        [Fact]
        public void DeviceArrivalRelistsAndNoDeviceLeavesConnectDisabled()
        {
            using (var ui = new FormUnderTest()) {
                ComboBox list = ui.Get<ComboBox>("seialNoString_comboBox");
                Assert.Empty(list.Items);
                Assert.False(ui.Get<Button>("openDevice_button").Enabled);

                ui.WriteDevices(FormUnderTest.Device("C1"));
                ui.DeviceChange(0x8000);
                Assert.Equal(new[] { "C1" }, list.Items.Cast<string>());
                Assert.Equal("Product C1", ui.Get<Label>("serialNumberString_label").Text);
                Assert.True(ui.Get<Button>("openDevice_button").Enabled);
            }
        }
    }
}

namespace Form1Tests
{
    public class ConnectTests
    {
        [Fact]
        public void TypedTextComesBackThroughALoopback()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
                ui.Connect(0);
                Assert.True(ui.Get<Label>("siliconIdString_label").Visible);
                Assert.Equal("1420", ui.Get<Label>("siliconIdString_label").Text);
                Assert.Equal("2", ui.Get<Label>("siliconRevString_label").Text);

                ui.Get<RadioButton>("userData_radioButton").PerformClick();
                ui.Type("hello");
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
                ui.WaitFor(() => ui.Get<TextBox>("receiveData_textBox").Text == "before ");
                ui.Get<CheckBox>("capture_checkBox").Checked = true;
                ui.Type("captured\r\n");
                ui.WaitFor(() => ui.Get<TextBox>("receiveData_textBox").Text.EndsWith("\r\n"));
                ui.Get<CheckBox>("capture_checkBox").Checked = false;

                using (var file = new FileStream(captureFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    byte[] bytes = new byte[100];
                    Assert.Equal("captured\r\n", Encoding.ASCII.GetString(bytes, 0, file.Read(bytes, 0, bytes.Length)));
                }
            }
        }

        [Fact]
        public void EmptyBaudRateIsRefusedAndThePortStaysClosed()
        {
            using (var ui = new FormUnderTest(FormUnderTest.Device("A1"))) {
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
                ui.Connect(1);
                Assert.False(ui.Get<ComboBox>("seialNoString_comboBox").Enabled);
                ui.Get<Button>("openDevice_button").PerformClick();
                Assert.Equal("Connect", ui.Get<Button>("openDevice_button").Text);
                Assert.False(ui.Get<TextBox>("transmitData_textBox").Enabled);
                Assert.False(ui.Get<Label>("siliconIdString_label").Visible);
                Assert.True(ui.Get<ComboBox>("seialNoString_comboBox").Enabled);

                ui.Connect(1);
                ui.WriteDevices(FormUnderTest.Device("B22"), FormUnderTest.Device("C333"));
                ui.DeviceChange(0x8000);
                Assert.Equal("Disconnect", ui.Get<Button>("openDevice_button").Text);
                Assert.Equal("B22", ui.Get<ComboBox>("seialNoString_comboBox").Text);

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
                ui.Type("0123456789");
                ui.WaitFor(() => Regex.IsMatch(ui.Get<Label>("calculateBuadRate_label").Text, @"^Estimated speed:  TX:  [1-9]\d* bps,  RX:  [1-9]\d* bps$"), 3000);

                SplitContainer split = ui.Get<SplitContainer>("view_splitContainer");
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
