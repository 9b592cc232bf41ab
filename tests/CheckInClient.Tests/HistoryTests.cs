/*
 * Checks the two views of ScreenHistory. Clicking the bar under the rows switches between the
 * short and the full history. A check-in made with checkin_popup on shows ScreenNotification in
 * the status colour, and the popup then closes by itself.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CheckInClient.Tests
{
    [Collection("Kiosk")]
    public class HistoryTests
    {
        [Fact]
        public void TheBarShowsTheFullHistoryAndTheShortOneAgain()
        {
            ScreenHistory history = Program.historyForm;
            Control bar = Kiosk.Find(history, "showHideTextPanel");
            Control rows = Kiosk.Find(history, "historyPanel");
            history.ShowThreadSafe();
            // Adds short_history_length + 1 rows, one more than the short view holds.
            for (int i = 0; i <= Properties.Settings.Default.short_history_length; i++)
            {
                history.newLog("ok", "Member " + i);
            }
            // OnMouseClick is protected, so it is called by reflection on the UI thread, the way a
            // real click would arrive.
            Action click = () => history.Invoke(new Action(() => typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) })));
            Assert.True(bar.Visible);

            click();
            Assert.Equal("Hide full history", Kiosk.Find(history, "showHideTextLabel").Text);
            // Each row is 100 pixels high. The full view shows every row, up to
            // full_history_length of them.
            Assert.Equal(Math.Min(history.panels.Length, Properties.Settings.Default.full_history_length) * 100, rows.Height);

            click();
            Assert.Equal("Show full history", Kiosk.Find(history, "showHideTextLabel").Text);
            Assert.Equal(Properties.Settings.Default.short_history_length * 100, rows.Height);
        }

        [Fact]
        public void AScanShowsThePopupInTheColourOfTheStatusUntilItsTimeIsUp()
        {
            // The setting is only needed while Scan runs, so it is turned off again before the
            // popup is checked.
            Properties.Settings.Default.checkin_popup = true;
            try
            {
                Kiosk.Scan("1002");
            }
            finally
            {
                Properties.Settings.Default.checkin_popup = false;
            }
            ScreenNotification popup = Program.historyForm.infoscreen;
            Kiosk.WaitFor(() => popup.Visible);
            Control info = popup.Controls["infopanel"];
            Assert.Equal("Bram de Vries", info.Controls["name"].Text);
            Assert.Equal(Kiosk.Warn, info.BackColor);

            // The popup closes five seconds after it was shown.
            Thread.Sleep(1000);
            // After the one-second sleep, WaitFor allows up to five more seconds (100 × 50 ms) for
            // the popup to dispose itself.
            Kiosk.WaitFor(() => popup.IsDisposed);
        }
    }
}
