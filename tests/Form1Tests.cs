using System.Linq;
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
