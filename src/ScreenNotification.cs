/*
 * Shows a borderless, always-on-top popup with one employee's avatar, name and a status color, and
 * closes it five seconds after the last update. The constructor builds the controls through
 * putNewInformationOnScreen and starts a one-shot System.Threading.Timer through timerControl.
 * newInformation can be called from any thread: it moves to the UI thread, restarts the timer,
 * replaces the controls and repaints. When the timer fires, TimerProc calls CloseScreen, which
 * moves back to the UI thread, clears active and disposes the form. Clicking the panel, picture or
 * name opens the history form.
 */
using System;
using System.Windows.Forms;
using CheckInClient.Properties;
using System.Drawing;
using System.IO;

namespace CheckInClient
{
    public class ScreenNotification : Form
    {
        /// <summary>
        /// Static, so timerControl calls from every popup instance share this one lock.
        /// </summary>
        private static object myLock = new object();
        private System.Threading.Timer formTimer;
        private int popupLeft;
        private int popupTop;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by timerControl and cleared by CloseScreen; while it is true, timerControl reuses
        /// formTimer instead of creating a new one.
        /// </summary>
        public bool active { get; set; } = false;

        public ScreenNotification(string name, string status, string avatar, string[] employee_message)
        {
            InitializeComponent();

            // Replaces the LightGray from InitializeComponent; it shows as a 3 px frame around the
            // 194x214 panel placed at (3,3) in the 200x220 client area (3+194+3=200, 3+214+3=220).
            BackColor = Color.FromArgb(187, 187, 187);

            // init new information on screen
            putNewInformationOnScreen(name, status, avatar, employee_message);

            //تایمر برای انتظار تا اسکرین بسته شود
            timerControl();

            this.Load += new System.EventHandler(this.notificationWindow_Load);
        }
        ~ScreenNotification()
        {
            this.Dispose(false);
        }

        public void OnClick(object sender, EventArgs e)
        {
            // باز کردن فرم تاریخچه
            Program.historyForm.ShowThreadSafe();
        }
        public void newInformation(string name, string status, string avatar, string[] employee_message)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run this method.
                Invoke(new Action<string, string, string, string[]>(newInformation), new object[] { name, status, avatar, employee_message });
                return;
            }
            // set timer to wait until screen will be close
            timerControl();
            // پاک کردن آیتم های فعلی
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Dispose();
            }
            // put information on screen
            putNewInformationOnScreen(name, status, avatar, employee_message);
            // refresh the Form
            Refresh();
        }

        /// <summary>
        /// Change(5000, 0) sets a single firing 5000 ms from now, with period 0 so it does not
        /// repeat. Each call pushes the deadline back: calls at t=0 s and t=3 s close the popup at
        /// t=8 s.
        /// </summary>
        public void timerControl()
        {
            //نخ محافظت از منابع اشتراکی
            lock (myLock)
            {
                if (active == false)
                {
                    formTimer = new System.Threading.Timer(TimerProc);
                }
                try
                {
                    // Any exception from Change is swallowed, so active is still set to true.
                    formTimer.Change(5000, 0);
                }
                catch { }

                active = true;
            }
        }

        public void putNewInformationOnScreen(String name, string status, string avatar, string[] employee_message)
        {
            string avatarPath;
            Panel InfoPanel = new Panel();
            InfoPanel.Name = "infopanel";
            InfoPanel.Size = new Size(194, 214);
            InfoPanel.Location = new Point(3, 3);
            InfoPanel.BackColor = Color.Transparent;
            InfoPanel.Click += new System.EventHandler(OnClick);

            // add the panel to the form
            this.Controls.Add(InfoPanel);

            // add the picture to the panel
            PictureBox picture = new PictureBox();

            // An empty or null avatar leaves the picture without an image.
            if ((avatar != null) && (avatar != ""))
            {
                // avatar must contain '/'; otherwise LastIndexOf returns -1 and Substring throws.
                // The cut keeps the slash, so ".../img/a.jpg" gives "/a.jpg", and the path below
                // ends in "aL.jpg".
                string fileName = avatar.Substring(avatar.LastIndexOf('/'));
                // i add L to the name because i want a large format of the file when save the picture
                avatarPath = "./avatars/" + fileName;
                string directory = Path.GetDirectoryName(avatarPath);
                string shortName = Path.GetFileNameWithoutExtension(avatarPath);
                string extension = Path.GetExtension(avatarPath);
                avatarPath = Path.Combine(directory, shortName + "L" + extension);

                // A cached copy is loaded synchronously from disk.
                if (File.Exists(avatarPath))
                {
                    picture.WaitOnLoad = true;

                    // dispose the previous image
                    Image oldImage = picture.Image;
                    // delay the dispose
                    picture.Load(avatarPath);
                    if (oldImage != null)
                        oldImage.Dispose();
                }
                else
                {
                    // Otherwise the image is downloaded in the background. LoadCompleted saves it
                    // under the "L" name so the next call finds it on disk. A failed save is only
                    // logged with the source address.
                    picture.WaitOnLoad = false;
                    picture.LoadCompleted += (sender, e) =>
                    {
                        try
                        {
                            picture.Image.Save(avatarPath);
                        }
                        catch (Exception)
                        {
                            Program.writeLog("[ScreenNotification] Failed to save the image: " + avatar);
                        }
                    };
                    picture.LoadAsync(avatar);
                }
            }
            // 27+140+27=194, so the picture is centered horizontally in the panel.
            picture.Name = "picture";
            picture.Size = new Size(140, 140);
            picture.Location = new Point(27, 27);
            picture.Click += new System.EventHandler(OnClick);
            picture.SizeMode = PictureBoxSizeMode.Zoom;

            // the name of employee
            Label lblName = new Label();
            // The label starts just below the picture and ends at 164+50=214, the panel's height.
            lblName.Location = new Point(27, 164);
            lblName.Size = new Size(140, 50);
            lblName.Font = new Font("Arial", 12);
            lblName.Name = "name";
            lblName.Text = name;
            lblName.TextAlign = ContentAlignment.MiddleCenter;

            // set the color of the panel
            switch (status)
            {
                case "ok":
                    InfoPanel.BackColor = Color.FromArgb(238, 238, 238);
                    break;
                case "warn":
                    InfoPanel.BackColor = Color.FromArgb(255, 223, 146);
                    break;
                case "reject":
                    InfoPanel.BackColor = Color.FromArgb(255, 193, 193);
                    break;
            }

            // set the click event
            lblName.Click += new System.EventHandler(OnClick);

            // put the image on 
            InfoPanel.Controls.Add(picture);
            InfoPanel.Controls.Add(lblName);
        }
        public void CloseScreen()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(CloseScreen));
                return;
            }
            // Cleared before disposal so a later timerControl call creates a fresh timer.
            active = false;
            this.Dispose();
        }

        //اسکرین را می بندد 5ثکانیه پس از اخرین بارگزاری
        private void TimerProc(object state)
        {
            // The timer was built with the single-argument constructor, so the timer itself
            // arrives as state. It is disposed before the close. Exceptions are swallowed because
            // this runs on a thread-pool thread, where an unhandled exception ends the process.
            var timer = (System.Threading.Timer)state;
            timer.Dispose();
            try
            {
                CloseScreen();
            }
            catch { }
        }
        /// <summary>
        /// An index at or past the monitor count falls back to monitor 0.
        /// </summary>
        private void showOnMonitor(int showOnMonitor)
        {
            // get the total number of monitors
            Screen[] screens = Screen.AllScreens;

            // check if total_monitors is less than monitor make it zero to run on primary monitor
            if (showOnMonitor >= screens.Length)
                showOnMonitor = 0;

            // Worked example: bounds 1920x1080 at (0,0) with a working area 1040 high gives left
            // 1920-200-5=1715 and top 1080-(220+40+5)=815. The 40 px difference between bounds and
            // working area is lifted off the bottom edge. checked throws OverflowException rather
            // than wrapping.
            popupLeft = checked(screens[showOnMonitor].Bounds.Left + (screens[showOnMonitor].Bounds.Width - this.Width - 5));
            popupTop = checked(screens[showOnMonitor].Bounds.Bottom - (this.Height + (screens[showOnMonitor].Bounds.Height - screens[showOnMonitor].WorkingArea.Height) + 5));

            // set this formPreview's size and location to the given monitor's bounds
            Left = popupLeft;
            Top = popupTop;
        }
        private void notificationWindow_Load(object sender, EventArgs e)
        {
            // The monitor index comes from the club_screen setting.
            showOnMonitor(Settings.Default.club_screen);
            // Asserts topmost placement through the Win32 call once the window exists.
            General.SetWindowPos(Handle, WinAPI.HWND_TOPMOST, 0, 0, 0, 0, 3u);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// StartPosition Manual lets the Left and Top set by showOnMonitor take effect.
        /// ShowInTaskbar false and no border keep the popup a bare notification.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(200, 220);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "notificationWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "notificationWindow";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.notificationWindow_Load);
            this.ResumeLayout(false);
        }
    }
}
