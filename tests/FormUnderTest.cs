using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using draroLor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Form1Tests
{
    /// <summary>
    /// Starts the main window against a device file that the test writes, and drives it through
    /// its controls as a user would.
    /// </summary>
    sealed class FormUnderTest : IDisposable
    {
        public readonly Form1 Form;
        public readonly string Dir;
        readonly string m_deviceFile;

        public FormUnderTest(params string[] devices)
        {
            Dir = Path.Combine(Path.GetTempPath(), "hiduart-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            m_deviceFile = Path.Combine(Dir, "devices.txt");
            WriteDevices(devices);
            Environment.SetEnvironmentVariable("XR21B142X_DEVICES", m_deviceFile);
            Form = new Form1();
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>Where a bridge whose far end is "{far}" links its pseudo-terminal.</summary>
        public string FarEnd
        {
            get { return Path.Combine(Dir, "far"); }
        }

        /// <summary>A device line of the stand-in library: VID 1234, far end "loop" or "{far}".</summary>
        public static string Device(string serial, string farEnd = "loop", string vid = "1234")
        {
            return $"path-{serial}|{serial}|Product {serial}|Maker {serial}|{vid}|14{serial.Length}0|1420|2|{farEnd}";
        }

        public void WriteDevices(params string[] lines)
        {
            File.WriteAllLines(m_deviceFile, lines.Select(line => line.Replace("{far}", FarEnd)));
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        /// <summary>Passes a WM_DEVICECHANGE with the event code to the form's WndProc.</summary>
        public void DeviceChange(int eventCode)
        {
            object[] args = { Message.Create(Form.Handle, 0x0219, (IntPtr)eventCode, IntPtr.Zero) };
            typeof(Form1).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
        }

        /// <summary>Types text into the TX box a key at a time, each with its KeyDown.</summary>
        public bool Type(string text)
        {
            TextBox box = Get<TextBox>("transmitData_textBox");
            MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char key in text) {
                onKeyDown.Invoke(box, new object[] { new KeyEventArgs(Keys.None) });
                box.AppendText(key.ToString());
            }
            return true;
        }

        /// <summary>Selects the bridge and clicks Connect.</summary>
        public void Connect(int index)
        {
            Get<ComboBox>("seialNoString_comboBox").SelectedIndex = index;
            Get<Button>("openDevice_button").PerformClick();
            Assert.Equal("Disconnect", Get<Button>("openDevice_button").Text);
        }

        /// <summary>
        /// Runs action, answering the dialog it opens: a file dialog gets fileName and its Save or
        /// Open button, a message box its OK. Returns the dialog's caption.
        /// </summary>
        public string AnswerDialog(Action action, string fileName = null)
        {
            string caption = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) => {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible);
                if (dialog == null) {
                    return;
                }
                timer.Stop();
                caption = dialog.Text;
                if (fileName != null) {
                    dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                }
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open" || b.Text == "OK").PerformClick();
            };
            timer.Start();
            action();
            timer.Dispose();
            return caption;
        }

        /// <summary>Runs the window's messages until condition holds; fails after the time.</summary>
        public void WaitFor(Func<bool> condition, int milliSec = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliSec);
            while (!condition()) {
                Assert.True(DateTime.Now < end, "timed out waiting");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            // Closing a window that was shown without a dialog also disposes it.
            if (!Form.IsDisposed) {
                Form.Close();
            }
            Directory.Delete(Dir, true);
        }
    }
}
