/*
 * Drives the Configuration form, screenSettingsMainForm, from the tray menu as a user would. Every
 * control is touched on the program's UI thread through Invoke or BeginInvoke. The tests check
 * what the form writes to Properties.Settings: card reader actions kept as JSON strings, the
 * language and screen choices, ports and flags. Closing the form only hides it, and all tests
 * share one running program, so each test puts back in a finally block the settings and form state
 * it changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CheckInClient.Tests
{
    [Collection("Kiosk")]
    public class SettingsTests
    {
        /// <summary>
        /// Configuration in the tray menu, clicked on the program's UI thread.
        /// </summary>
        private static screenSettingsMainForm Open()
        {
            // Item 2 is Configuration, after History and a separator. The click runs on the UI
            // thread because it creates or shows a form.
            Program.historyForm.Invoke(new Action(() => new ContextMenus().Create().Items[2].PerformClick()));
            // The click leaves the form in the static Instance, which Open returns.
            return screenSettingsMainForm.Instance;
        }

        private static T Get<T>(Control form, string name) where T : Control
        {
            return (T)Kiosk.Find(form, name);
        }

        /// <summary>
        /// Presses Add New and fills in the dialog it opens, then presses OK.
        /// </summary>
        private static void Add(screenSettingsMainForm form, string name, Action<createEditCardReaderAction> fill)
        {
            createEditCardReaderAction dialog = null;
            // BeginInvoke lets the test go on while Add New's handler is still running with its
            // dialog open.
            form.BeginInvoke(new Action(() => Get<Button>(form, "addCardReaderAction").PerformClick()));
            // Only a visible dialog counts, so a hidden one left over from an earlier Add isn't
            // picked up.
            Kiosk.WaitFor(() => (dialog = Application.OpenForms.OfType<createEditCardReaderAction>().FirstOrDefault(d => d.Visible)) != null);
            dialog.Invoke(new Action(() =>
            {
                Get<TextBox>(dialog, "nameTextBox").Text = name;
                Get<TextBox>(dialog, "checkinApiKeyTextBox").Text = "CS-42-frontdesk";
                // fill runs inside the same Invoke, so its control changes also happen on the UI
                // thread.
                fill(dialog);
                Get<Button>(dialog, "okButton").PerformClick();
            }));
            // Pressing OK may close the dialog or hide it, and either counts as done.
            Kiosk.WaitFor(() => dialog.IsDisposed || !dialog.Visible);
            // Returns once Add New's handler, which saves, has run to its end.
            form.Invoke(new Action(() => { }));
        }

        [Fact]
        public void AnAddedCardReaderActionIsSavedAsJsonAndOneWithoutANameIsNot()
        {
            screenSettingsMainForm form = Open();
            var before = Properties.Settings.Default.card_readers;
            // The form's private list of actions, kept so the finally block can remove the rows
            // this test adds.
            var actions = (BindingList<CardReaderActionSetting>)typeof(screenSettingsMainForm)
                .GetField("cardReaderActionSettingBindingList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            ComboBox forScreen = Get<ComboBox>(form, "cardReaderForBackgrounds");
            try
            {
                // The reader chosen for the client screen stays chosen when an action is added.
                form.Invoke(new Action(() => forScreen.SelectedValue = "Desk"));
                Add(form, "Back door", dialog =>
                {
                    // The reader picked here becomes the new action's readerName.
                    Get<ComboBox>(dialog, "cardReaderCombo").SelectedValue = "/dev/ttyUSB2";
                    Get<CheckBox>(dialog, "relayEnabledCheckBox").Checked = true;
                    Get<ComboBox>(dialog, "comPortNameCombo").Text = "/dev/ttyUSB1";
                    Get<NumericUpDown>(dialog, "relayNumberUpDown").Value = 2;
                    Get<NumericUpDown>(dialog, "relayTriggerTimeUpDown").Value = 0.5m;
                    Get<CheckBox>(dialog, "enableRelayFailedConnectionCheckBox").Checked = false;
                });
                // An action with no name. The count of 3 below shows that it was not saved.
                Add(form, "", dialog => { });

                // The two actions from the fixture plus Back door.
                Assert.Equal(3, Properties.Settings.Default.card_readers.Count);
                Assert.StartsWith("{", Properties.Settings.Default.card_readers[2]);
                // Parsed with RetrieveCardreaders' own private reader of the setting, so the JSON
                // makes a round trip through the program's own code.
                var read = (List<CardReaderActionSetting>)typeof(RetrieveCardreaders)
                    .GetMethod("getCardReaderActionSettings", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                Assert.Equal(new[] { "Front door", "Desk", "Back door" }, read.Select(a => a.name));
                CardReaderActionSetting backDoor = read[2];
                Assert.Equal("CS-42-frontdesk", backDoor.checkinApiKey);
                Assert.Equal("/dev/ttyUSB2", backDoor.readerName);
                Assert.True(backDoor.relayEnabled);
                Assert.Equal("/dev/ttyUSB1", backDoor.comPortName);
                Assert.Equal(2, backDoor.relayNumber);
                // The 0.5m set in the NumericUpDown comes back as the double 0.5.
                Assert.Equal(0.5, backDoor.relayTriggerTime);
                Assert.False(backDoor.enableRelayFailedConnection);
                // Adding an action doesn't reset the reader chosen for the client screen.
                Assert.Equal("Desk", Properties.Settings.Default.card_reader_for_screen);
            }
            finally
            {
                // Removes the added rows from the form's list and chooses Front door again, so
                // later tests see only the fixture's two actions.
                form.Invoke(new Action(() =>
                {
                    while (actions.Count > 2) actions.RemoveAt(2);
                    forScreen.SelectedValue = "Front door";
                }));
                // The setting is restored on its own, because the form's list and the saved
                // strings are kept separately.
                Properties.Settings.Default.card_readers = before;
                Properties.Settings.Default.card_reader_for_screen = "Front door";
            }
        }

        [Fact]
        public void ClosingTheConfigurationSavesTheChoicesAndOnlyHidesTheForm()
        {
            screenSettingsMainForm form = Open();
            // Sets every choice and closes the form in a single UI call. The on flag sets sound
            // one way and sets popup and debug the other way.
            Action<int, int, bool, string, string> choose = (language, clientScreen, on, printer, register) => form.Invoke(new Action(() =>
            {
                Get<ComboBox>(form, "languageCombo").SelectedIndex = language;
                Get<ComboBox>(form, "clientScreenCombo").SelectedIndex = clientScreen;
                Get<CheckBox>(form, "enableSoundCheckBox").Checked = on;
                Get<CheckBox>(form, "enablePopupCheckBox").Checked = !on;
                Get<CheckBox>(form, "debugCheckBox").Checked = !on;
                Get<ComboBox>(form, "receiptPrinterPortCombo").SelectedItem = printer;
                Get<ComboBox>(form, "registerPortCombo").SelectedItem = register;
                form.Close();
            }));
            try
            {
                // Language index 1 and client screen index 0.
                choose(1, 0, false, "/dev/ttyUSB1", "/dev/ttyUSB0");

                // The language setting is the combo index plus 1, so 1 becomes 2. Client screen
                // index 0 is saved as −1, which is the index minus 1.
                Assert.Equal(2, Properties.Settings.Default.language);
                // The first entry of the client screen choice is Off.
                Assert.Equal(-1, Properties.Settings.Default.client_screen);
                Assert.False(Properties.Settings.Default.checkin_sound);
                Assert.True(Properties.Settings.Default.checkin_popup);
                Assert.True(Properties.Settings.Default.debug_mode);
                Assert.Equal("/dev/ttyUSB1", Properties.Settings.Default.receipt_printer_comport);
                Assert.Equal("/dev/ttyUSB0", Properties.Settings.Default.register_drawer_comport);
                // Closing hides the form instead of disposing it, so Open can show the same
                // instance again.
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
            }
            finally
            {
                // Reopened because the close above hid the form. Choosing the fixture's values
                // back maps language index 0 to setting 1 and client screen index 1 to setting 0.
                Open();
                choose(0, 1, true, "/dev/ttyUSB2", "No register");
            }
            // Checked after restoring, to confirm the minus-one rule in the other direction.
            Assert.Equal(0, Properties.Settings.Default.client_screen);
        }

        [Fact]
        public void TheConfigurationOpensAboveAHistoryWindowThatANewRowMadeTopMost()
        {
            ScreenHistory history = Program.historyForm;
            // Forms that other tests opened are hidden, so only the one the tray opens can show.
            foreach (screenSettingsMainForm other in Application.OpenForms.OfType<screenSettingsMainForm>().ToArray())
            {
                // Hidden on their own threads through the form's thread-safe helper.
                other.HideThreadSafe();
            }
            // Shown first, so the window manager is told of TopMost, which it forgets on a hide.
            history.Invoke(new Action(() => { history.TopMost = false; history.Show(); history.TopMost = true; }));
            try
            {
                // Opened, closed and opened again: each time it shows above History.
                for (int i = 0; i < 2; i++)
                {
                    // Opened afresh on each pass, the second time as the instance hidden by the
                    // previous close.
                    screenSettingsMainForm form = Open();
                    // The window manager places and stacks a window after it is shown.
                    Thread.Sleep(1000);
                    // PointToScreen runs on the form's thread, and (4, 4) lies just inside the
                    // form.
                    Point inside = (Point)form.Invoke(new Func<Point>(() => form.PointToScreen(new Point(4, 4))));
                    // The point must also lie over History, or the pixel check below would prove
                    // nothing.
                    Assert.True(history.Bounds.Contains(inside));
                    // Just inside the form, where History lies under it, its own background shows.
                    Assert.Equal(form.BackColor.ToArgb(), ScreenPixel(inside));
                    // Closed so that the next pass opens it again.
                    form.Invoke(new Action(form.Close));
                }
            }
            finally
            {
                // Turns TopMost off again so History doesn't stay above the windows of later
                // tests.
                history.Invoke(new Action(() => history.TopMost = false));
            }
        }

        /// <summary>
        /// Reads one screen pixel by copying a 1×1 area into a bitmap. It returns ARGB so the
        /// result can be compared with a colour's ToArgb.
        /// </summary>
        private static int ScreenPixel(Point point)
        {
            using (Bitmap pixel = new Bitmap(1, 1))
            {
                using (Graphics graphics = Graphics.FromImage(pixel))
                {
                    graphics.CopyFromScreen(point, Point.Empty, new Size(1, 1));
                }
                return pixel.GetPixel(0, 0).ToArgb();
            }
        }

        [Fact]
        public void AMonitorThatIsGoneOpensTheConfigurationOnTheFirstScreen()
        {
            // Xvfb has one screen.
            Properties.Settings.Default.client_screen = 2;
            // Both screen settings point at a third screen that doesn't exist.
            Properties.Settings.Default.club_screen = 2;
            // Cleared so that Open creates a new form, which reads the screen settings again.
            screenSettingsMainForm.Instance = null;
            try
            {
                screenSettingsMainForm form = Open();
                // Both choices fall back to the first screen: index 1 in the client list, which
                // comes after Off, and index 0 in the club list.
                Assert.Equal(1, Get<ComboBox>(form, "clientScreenCombo").SelectedIndex);
                Assert.Equal(0, Get<ComboBox>(form, "clubScreenCombo").SelectedIndex);
            }
            finally
            {
                // Restores the fixture's screen choices for later tests.
                Properties.Settings.Default.client_screen = 0;
                Properties.Settings.Default.club_screen = 0;
            }
        }

        [Fact]
        public void TheReceiptPrinterTestPrintsTheTemplateOnTheChosenPort()
        {
            screenSettingsMainForm form = Open();
            // Read from the test's working directory. Its length is the number of bytes Sent waits
            // for.
            byte[] template = File.ReadAllBytes("Resources/receipt_template.bin");
            byte[] printed = Kiosk.Sent("printer", template.Length, () => form.Invoke(new Action(() =>
            {
                // Switches to tab 1 before its controls are used.
                Get<TabControl>(form, "settingsTabControl").SelectedIndex = 1;
                Get<ComboBox>(form, "receiptPrinterPortCombo").SelectedItem = "/dev/ttyUSB2";
                Get<Button>(form, "testReceiptPrinterBtn").PerformClick();
            })));

            // Compared byte for byte, so the template must go out unchanged on the chosen port.
            Assert.Equal(template, printed);
        }
    }
}
