using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
        /// <summary>The hidden window whose modal loop WaitFor runs; it is no dialog to answer.</summary>
        Form m_waiter;

        public FormUnderTest(params string[] devices)
        {
            Dir = Path.Combine(Path.GetTempPath(), "hiduart-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            m_deviceFile = Path.Combine(Dir, "devices.txt");
            WriteDevices(devices);
            Environment.SetEnvironmentVariable("XR21B142X_DEVICES", m_deviceFile);
            // Mono's file dialog opens in the desktop folder when the folder it remembers is gone,
            // and takes a typed path only when the folder it is in exists.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Dir);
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
        /// Runs action, answering the count dialogs it opens in turn: a file dialog gets fileName
        /// and its Save or Open button, a message box its OK. Returns the last one's caption. One
        /// more dialog, or one still open after 10 s, is closed and fails the test.
        /// </summary>
        public string AnswerDialog(Action action, string fileName = null, int count = 1)
        {
            string caption = null, unanswered = null;
            Form answered = null;
            int answers = 0;
            DateTime end = DateTime.Now.AddSeconds(10);
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) => {
                Form[] dialogs = Application.OpenForms.Cast<Form>().Where(f => f != Form && f != m_waiter && f.Visible).ToArray();
                Form dialog = dialogs.FirstOrDefault(f => f != answered) ?? dialogs.FirstOrDefault();
                if (dialog == null || (dialog == answered && unanswered == null && DateTime.Now < end)) {
                    return;
                }
                ComboBox name = dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                Button answer = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open" || b.Text == "OK");
                if (answers == count || DateTime.Now >= end || answer == null || (fileName != null && name == null)) {
                    unanswered = unanswered ?? dialog.Text;
                    dialog.Close();
                    return;
                }
                answered = dialog;
                answers++;
                caption = dialog.Text;
                if (fileName != null) {
                    name.Text = fileName;
                    fileName = null;
                }
                // Clicked once this Tick has returned, so that the timer can close a dialog the
                // click opens.
                dialog.BeginInvoke((Action)answer.PerformClick);
            };
            timer.Start();
            try {
                action();
            }
            finally {
                timer.Dispose();
            }
            Assert.True(unanswered == null, "dialog left unanswered: " + unanswered);
            return caption;
        }

        /// <summary>
        /// Runs the window's messages until condition holds; fails after the time. They run in
        /// the modal loop of a hidden window that a timer closes, since Application.DoEvents does
        /// not return while a timer's Tick takes longer than its interval.
        /// </summary>
        public void WaitFor(Func<bool> condition, int milliSec = 10000)
        {
            if (condition()) {
                return;
            }
            DateTime end = DateTime.Now.AddMilliseconds(milliSec);
            bool held = false, done = false;
            using (var waiter = new Form { ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, FormBorderStyle = FormBorderStyle.None })
            using (var timer = new System.Windows.Forms.Timer { Interval = 10 }) {
                waiter.SetBounds(-100, -100, 1, 1);
                timer.Tick += (sender, e) => {
                    done = done || (held = condition()) || DateTime.Now >= end;
                    if (done) {
                        // Posted at each tick: the modal loop sees the window closed only after a
                        // message of its own, and a dialog's loop may run above it.
                        waiter.BeginInvoke((Action)waiter.Close);
                    }
                };
                m_waiter = waiter;
                timer.Start();
                waiter.ShowDialog();
                m_waiter = null;
            }
            Assert.True(held, "timed out waiting");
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
