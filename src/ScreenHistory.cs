/*
 * Shows a single window that lists check-in results as stacked 100-pixel panels, with the newest
 * entry at the top. newLog is the entry point. It moves the call onto the form's thread and may
 * raise a ScreenNotification popup. It then records focus and scroll state, pushes existing panels
 * down through checkArray and createSpace, builds and adds the new panel, and stores it in panels
 * at index oldLength. checkConfiguration sizes historyPanel inside scrollPanel so only the
 * short-history count shows until the toggle bar expands the list toward the full-history count.
 * panels, oldLength and currentPanel are shared by these steps, so their order inside newLog
 * matters.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CheckInClient
{
    /// <summary>
    /// Only one window exists, reached through Instance. Closing it by the user hides it instead of
    /// destroying it.
    /// </summary>
    public class ScreenHistory : Form
    {
        /// <summary>
        /// Entries ordered oldest first, newest last. The constructor starts it with one null slot,
        /// which checkArray treats as an empty history.
        /// </summary>
        public Panel[] panels;
        /// <summary>
        /// Scratch copy used by createSpace while the array is resized.
        /// </summary>
        public Panel[] tempPanels;
        /// <summary>
        /// The most recently added entry; its Height is the step by which older panels are shifted.
        /// </summary>
        public Panel currentPanel;
        /// <summary>
        /// Set by checkArray: false only when reading panels[0] throws, such as for the initial
        /// null slot.
        /// </summary>
        private bool AbleToSort = true;
        /// <summary>
        /// Flips between 0 and 1 on every entry, so "ok" rows alternate grey and white.
        /// </summary>
        private int backcolor = 1;
        /// <summary>
        /// True while the full history is expanded by the toggle bar.
        /// </summary>
        private bool showAll = false;
        /// <summary>
        /// Whether the form had focus just before the latest entry was added; read by
        /// HistoryPanel_ControlAdded.
        /// </summary>
        public bool isFocused { get; set; }
        /// <summary>
        /// Index where the next panel is stored, which equals the number of entries kept before it.
        /// </summary>
        private int oldLength;
        /// <summary>
        /// Cached short_history_length setting: how many rows show while collapsed.
        /// </summary>
        private int historyLength;
        /// <summary>
        /// Language setting last applied to the texts; checkConfiguration compares against it to
        /// detect a change.
        /// </summary>
        private int Current_language;

        /// <summary>
        /// Width taken off historyPanel when a vertical scrollbar is expected.
        /// </summary>
        private int scrollBarWidth = 17;
        /// <summary>
        /// Scroll offset to restore after a new panel is added, so a scrolled user keeps seeing the
        /// same rows.
        /// </summary>
        public int scrollLocationY {get;set;}

        /// <summary>
        /// Height of every entry panel; historyPanel height is a multiple of it.
        /// </summary>
        private int PanelHeight = 100;
        private int spacing = 15;
        /// <summary>
        /// Long date of the last day an entry was added; a mismatch in createSpace clears the list.
        /// </summary>
        private string date;
        public string[] employee_message;

        public ScreenNotification infoscreen;

        //Singleton
        private static ScreenHistory singleton_instance = null;

        /// <summary>
        /// Building the form also shows it, so the first read of Instance opens the window.
        /// </summary>
        private ScreenHistory()
        {
            date = DateTime.Today.ToString("D");
            // One null slot so the first newLog stores at index 0.
            panels = new Panel[1];
            InitializeComponent();
            Application.ApplicationExit += new EventHandler(this.onApplicationExit);

            Current_language = Properties.Settings.Default.language;
            Text = Language.Instance.GetVar("history");
            this.FormClosing += new FormClosingEventHandler(this.onClose);

            showHideTextLabel.Text = Language.Instance.GetVar("show full history");
            showHideTextLabel.Refresh();
            // Centers the label and the plus sign as one pair; with widths 546, 169 and 43 the
            // label lands at x 210 and the plus at 167.
            showHideTextLabel.Location = new Point((showHideTextPanel.Width - showHideTextLabel.Width + plusLabel.Width) / 2, ((showHideTextPanel.Height - showHideTextLabel.Height) / 2) + 2);

            plusLabel.Location = new Point((showHideTextPanel.Width - showHideTextLabel.Width - plusLabel.Width) / 2, ((showHideTextPanel.Height - plusLabel.Height) / 2) + 1);
            
            // Shown through Invoke because Instance may be first read from a worker thread.
            ShowThreadSafe();
        }

        public static ScreenHistory Instance
        {
            get
            {
                // The window is created lazily on first access and reused afterwards.
                if (singleton_instance == null)
                {
                    singleton_instance = new ScreenHistory();
                }
                return singleton_instance;
            }
        }

        /// <summary>
        /// A user close is cancelled and turned into a hide, so the history survives.
        /// </summary>
        private void onClose(object sender, FormClosingEventArgs e)
        {
            //User is closing this form
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.HideThreadSafe();

                e.Cancel = true;
            }
            else
            {
                this.CloseThreadSafe();
            }
            
        }

        private  void onApplicationExit(object sender, System.EventArgs e)
        {
            this.Close();
        }

        public void newLog(string status)
        {
            newLog(status, "", "", "", null);
        }

        public void newLog(string status, string name)
        {
            newLog(status, name, "", "", null);
        }

        /// <summary>
        /// Runs on the form's thread: a call from another thread is re-invoked through LogDelegate
        /// and returns early.
        /// </summary>
        public void newLog(string status, string name, string avatar, string member_url, string[] employee_message)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LogDelegate(newLog), new object[] { status, name, avatar, member_url, employee_message });
                return;
            }

            // A missing name falls back to the first message line. With no messages, the name is a
            // single space and the message reads "No message".
            if (name == "" || name == null)
            {
                if (employee_message != null && employee_message.Length > 0)
                {
                    name = employee_message[0];
                }
                else
                {
                    name = " ";
                    employee_message = new string[] { "No message" };
                }
            }
            

            if (Properties.Settings.Default.checkin_popup == true)
            {
                showInfo(name, status, avatar, employee_message);
            }

            // Must run before checkArray, since it uses the previous oldLength and currentPanel to
            // work out the scroll offset to keep.
            checkFocus();

            //Active check for orders above, if the new panel fits or not
            if (checkArray())
            {
                // Pushes older panels down one row and resizes panels; on the very first entry
                // checkArray returns false and this is skipped.
                createSpace();
            }

            //Create new Panel
            currentPanel = new Panel();
            // Configuration and adding happen before content. Adding fires
            // HistoryPanel_ControlAdded, which restores scrolling.
            setCurrentPanelConfiguration();
            addCurrentPanel();
            setCurrentPanelContent(status, name, avatar, member_url, employee_message);
            // Width is fixed after content is added, overriding the form-based width from
            // setCurrentPanelConfiguration.
            currentPanel.Width = 556;

            // Redraw before the panel is recorded; the assignment below fills the slot createSpace
            // left free at index oldLength.
            Refresh();

            //Store Panel inside Array
            panels[oldLength] = currentPanel;
        }

        public void showInfo(string name, string status, string avatar, string[] employee_message)
        {
            // An open popup is refreshed with the new entry instead of opening another.
            if (infoscreen != null && infoscreen.Visible == true)
            {
                infoscreen.newInformation(name, status, avatar, employee_message);
            }
            else
            {
                infoscreen = new ScreenNotification(name, status, avatar, employee_message);
                // The local copy keeps the thread bound to this popup even if infoscreen is
                // reassigned later.
                ScreenNotification popup = infoscreen;
                // ShowDialog runs its modal loop on its own thread, so newLog does not block while
                // the popup is open.
                new Thread(() =>
                {
                    popup.ShowDialog();
                }).Start();
            }
        }

        //Configurations made for every panel
        public void setCurrentPanelConfiguration()
        {
            // Every new panel starts at the top; older ones were already moved down by
            // createSpace.
            currentPanel.Location = new Point(0, 0);
            currentPanel.Name = "panel" + oldLength.ToString();
            currentPanel.Size = new Size((this.Width - 6), PanelHeight);
            currentPanel.BackColor = Color.Transparent;

            // Clicking any part of an entry re-runs the layout through History_Shown.
            currentPanel.Click += new System.EventHandler(this.History_Shown);
        }

        //Add current Panel to the history panel
        public void addCurrentPanel()
        {
            checkConfiguration();
            // Scroll is reset before the panel is added; HistoryPanel_ControlAdded then sets the
            // final position.
            scrollPanel.AutoScrollPosition = new Point(0);
            historyPanel.Controls.Add(currentPanel);
        }

        //This updates parameters of HISTORY Panel related to short/full history and language configurations
        public void checkConfiguration()
        {
            // Re-read on every call so a changed setting applies to the next layout.
            historyLength = Properties.Settings.Default.short_history_length;
            // Grows historyPanel one row per entry while collapsed and under the short limit, or
            // while expanded; e.g. oldLength 2 gives 300 pixels. Growth stops at the full-history
            // count.
            if ((oldLength < historyLength) || (showAll == true))
            {
                if (oldLength < Properties.Settings.Default.full_history_length) {
                    historyPanel.Size = new Size(this.Width - (((showAll == true) || (((oldLength + 1) > 5) && (historyLength > 5)))  ? scrollBarWidth : 0) - 6, (oldLength + 1) * PanelHeight);
                }
            }
            // The toggle bar is only useful once entries exceed the short limit.
            if (oldLength < historyLength) {
                showHideTextPanel.Hide();
                shadowPanel.Hide();
            }
                

            if (oldLength >= historyLength && showAll == false)
            {
                // Collapsed with more entries than the limit: the height is clipped to the limit.
                // With a limit of 5 the panel is 500 pixels tall, showing only the newest five,
                // since the newest are on top.
                historyPanel.Size = new Size((this.Width - 6) - (((oldLength + 1) > 5 && historyLength > 5) ? scrollBarWidth : 0), historyLength * currentPanel.Height);
                showHideTextPanel.Show();
                shadowPanel.Show();
            }

            // Re-applies translated texts only when the language setting changed since the last
            // call.
            if (Properties.Settings.Default.language != Current_language)
            {
                Text = Language.Instance.GetVar("history");
                showHideTextLabel.Text = Language.Instance.GetVar( (showAll == true) ? "hide full history" : "show full history");

                showHideTextLabel.Location = new Point((showHideTextPanel.Width - showHideTextLabel.Width + plusLabel.Width) / 2, ((showHideTextPanel.Height - showHideTextLabel.Height) / 2) + 2);
                // When expanded, the minus sign is nudged 5 pixels left and up from the centered
                // spot.
                plusLabel.Location = new Point( ((showHideTextPanel.Width - showHideTextLabel.Width - plusLabel.Width) / 2) - ((showAll== true)?5:0) , ((showHideTextPanel.Height - plusLabel.Height) / 2) - ((showAll == true) ? 5 : 0) + 1);
                Current_language = Properties.Settings.Default.language;
            }
        }

        //Set PanelContent of HISTORY Panel
        public void setCurrentPanelContent(string status, string name, string avatar, string link, string[] employee_message)
        {
            // Toggled for every status, so the grey/white striping counts all entries, not just
            // "ok" ones.
            backcolor = (backcolor + 1) % 2;
            switch(status)
            {
                case "ok":
                    if (backcolor == 1) { currentPanel.BackColor = Color.FromArgb(238, 238, 238); }
                    else { currentPanel.BackColor = Color.FromArgb(255, 255, 255); }
                    break;
                case "warn":
                    currentPanel.BackColor = Color.FromArgb(255, 223, 146);
                    break;
                case "reject":
                    currentPanel.BackColor = Color.FromArgb(255, 193, 193);
                    break;
                // Unknown statuses keep the transparent background set earlier.
                default:
                    break;
            }

            // Picture
            PictureBox avatarPicture = new PictureBox();
            avatarPicture.Location = new Point(spacing, spacing);
            avatarPicture.Name = "picture";
            avatarPicture.Size = new Size(70, 70);
            // The 70x70 size is what the resize helpers receive; AutoSize then fits the box to the
            // returned image.
            avatarPicture.SizeMode = PictureBoxSizeMode.AutoSize;
            avatarPicture.Click += new System.EventHandler(this.History_Shown);

            //Load the image and save cached versions
            if (avatar != null && avatar != "")
            {
                // The file name is taken after the last '/' of the avatar URL.
                string imageName = avatar.Substring(avatar.LastIndexOf('/'));
                string basePath = "./avatars/" + imageName;

                string dirName = Path.GetDirectoryName(basePath);
                string fileName = Path.GetFileNameWithoutExtension(basePath);
                string fileExt = Path.GetExtension(basePath);
                // Cached copies get "S" before the extension, e.g. abc.png is cached as abcS.png
                // under ./avatars.
                basePath = Path.Combine(dirName, fileName + "S" + fileExt);

                // A cached copy is loaded from disk; otherwise the image is downloaded, resized
                // and saved for next time.
                if (File.Exists(basePath))
                {
                    Image tempImg = avatarPicture.Image;
                    avatarPicture.Image = General.resizeImageFromFile(basePath, avatarPicture.Size.Width, avatarPicture.Size.Height);
                    if (tempImg != null) { tempImg.Dispose(); }
                }
                else
                {
                    Image tempImg = avatarPicture.Image;
                    avatarPicture.Image = General.resizeImageFromURL(avatar, avatarPicture.Size.Width, avatarPicture.Size.Height);
                    if (tempImg != null) { tempImg.Dispose(); }
                    // A failed save is only logged, so the entry still shows the downloaded image.
                    try { avatarPicture.Image.Save(basePath); } catch (Exception) { Program.writeLog("[ScreenHistory] Failed to save the image: " + avatar);}
                }
            }
            
            currentPanel.Controls.Add(avatarPicture);

            // Picture Link
            PictureBox cardLinkIcon = new PictureBox();
            // With a 70-pixel avatar at x 15, the icon sits at x 95 and the name label at x 120.
            cardLinkIcon.Location = new Point(avatarPicture.Location.X + avatarPicture.Size.Width + 10, avatarPicture.Location.Y);
            cardLinkIcon.Image = Properties.Resources.kiosk_cardlink_icon;
            cardLinkIcon.Name = "action";
            cardLinkIcon.Size = new Size(20, 20);
            cardLinkIcon.Click += new System.EventHandler(this.History_Shown);
            currentPanel.Controls.Add(cardLinkIcon);

            // Text1
            LinkLabel nameLabel = new LinkLabel();
            nameLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            nameLabel.Location = new Point(cardLinkIcon.Location.X + cardLinkIcon.Size.Width + 5, avatarPicture.Location.Y - 6);
            nameLabel.Name = "name";
            nameLabel.Text = name;
            nameLabel.Font = new Font("Arial", 22);
            nameLabel.LinkColor = Color.Black;
            nameLabel.ActiveLinkColor = Color.White;
            nameLabel.Size = new Size(410, 35);
            nameLabel.Click += new System.EventHandler(this.History_Shown);

            // The whole name becomes a link carrying member_url, which onLinkClick appends to the
            // portal address.
            if (link != "" && name.Length > 0)
            {
                nameLabel.Links.Add(0, name.Length, link);
            }

            if (link != "" && name.Length > 0)
            {
                nameLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(onLinkClick);
            }

            
            // Only reachable when the fallback produced an empty name, such as an empty first
            // message line.
            if (name == "")
            {
                currentPanel.BackColor = Color.Red;
            }
            

            currentPanel.Controls.Add(nameLabel);

            // Text2
            Label timeLabel = new Label();
            timeLabel.Location = new Point(cardLinkIcon.Location.X, cardLinkIcon.Location.Y + 30);
            timeLabel.Name = "time";
            // Rewrites the caller's array in place: membership lines lose their prefix and get a
            // trailing line break.
            if (employee_message != null)
            {
                for (int i = 0; i < employee_message.Length; i++)
                {
                    if (employee_message[i] != null && employee_message[i].StartsWith("MEMBERSHIPS - "))
                    {
                        employee_message[i] = employee_message[i].Replace("MEMBERSHIPS - ", "");
                        // Longer than 50 characters: the full text goes into a tooltip and the
                        // line is cut to 50 characters plus "...".
                        if (employee_message[i].Length > 50)
                        {
                            var toolTip = new ToolTip();
                            toolTip.SetToolTip(timeLabel, employee_message[i]);
                            employee_message[i] = employee_message[i].Substring(0, 50);
                            employee_message[i] += "...";
                        }
                        employee_message[i] += "\r\n";
                    }
                }
                // Produces e.g. "14:05 line1 | line2 (warn)"; without messages only the time is
                // shown.
                timeLabel.Text = DateTime.Now.ToString("HH:mm") + " " + string.Join(" | ", employee_message, 0, employee_message.Length) + " (" + status + ")";
            }
            else
            {
                timeLabel.Text = DateTime.Now.ToString("HH:mm");
            }
            timeLabel.Size = new Size(410, 40);
            timeLabel.Click += new System.EventHandler(this.History_Shown);
            currentPanel.Controls.Add(timeLabel);
        }

        private void onLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the portal address plus the link data in the default handler, only when both
            // are non-empty.
            string portalURL = Program.getPortalURL(WebHandler.club_subdomain);

            if (e.Link.LinkData != null && e.Link.LinkData.ToString() != "" && portalURL != "")
            {
                System.Diagnostics.Process.Start(portalURL + e.Link.LinkData.ToString());
            }
        }

        //This checks Array variable length
        public Boolean checkArray()
        {
            try
            {
                // Reading Location of a null first slot throws, which marks the history as empty.
                if (panels[0].Location.Y == 0) { AbleToSort = true; }
            }
            catch
            {
                AbleToSort = false;
            }

            // The new entry will go into the slot after the existing ones.
            oldLength = panels.Length;

            // An empty history places the new entry at index 0.
            if(AbleToSort == false) { oldLength = 0; }
            return AbleToSort;
        }
        
        //This creates space for new Panel, moving threw Array Panels Y position + currentPanel.Height
        public void createSpace()
        {

            // currentPanel is still the previous entry here, so each panel moves down by one row
            // height.
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].Location = new Point(0, panels[i].Location.Y + currentPanel.Height);
            }

            tempPanels = new Panel[panels.Length];
            // Below the full-history count the array grows by one slot. Otherwise the oldest entry
            // at index 0 is dropped and disposed, and oldLength steps back so the new entry takes
            // the last slot.
            if (panels.Length < Properties.Settings.Default.full_history_length)
            {
                Array.Copy(panels, 0, tempPanels, 0, panels.Length);
                panels = new Panel[tempPanels.Length + 1];
            }
            else
            {
                Array.Copy(panels, 1, tempPanels, 0, panels.Length - 1);
                panels[0].Dispose();
                panels = new Panel[tempPanels.Length];
                oldLength--;
            }

            // Copies the kept entries back, leaving the last slot null for the new panel.
            Array.Copy(tempPanels, 0, panels, 0, tempPanels.Length);

            //If day is different, some dispose and clear actions are made and also a reset in historyPanel.Size, so in the end only new message is showed out.
            if (DateTime.Today.ToString("D") != date)
            {
                // The day changed: every kept panel is disposed and the list starts over, so
                // checkArray resets oldLength to 0 and only the new entry shows.
                for(int i = 0; i < (panels.Length - 1); i++)
                {
                    panels[i].Dispose();
                    tempPanels[i].Dispose();
                }
                
                panels = new Panel[1];
                historyPanel.Controls.Clear();
                historyPanel.Size = new Size(historyPanel.Width, currentPanel.Height);
                showAll = false;

                checkArray();
            }
            // Recorded on every call so the next call compares against today.
            date = DateTime.Today.ToString("D");
        }

        public void checkFocus()
        {
            // Runs on the form's thread so Focused and the scroll position are read safely.
            if(this.InvokeRequired)
            {
                this.Invoke(new Action(checkFocus));
                return;
            }

            if (this.Focused)
            {
                isFocused = true;
            }
            else
            {
                isFocused = false;
            }

            // Keeps the scroll offset only when the user has scrolled and the list can scroll.
            // AutoScrollPosition.Y is negative when scrolled: Y -250 gives 350, one row further,
            // matching the push-down.
            if (((oldLength + 1) < this.historyLength) || (showAll == true))
            {
                if(scrollPanel.AutoScrollPosition.Y != 0)
                {
                    scrollLocationY = ((0 - (scrollPanel.AutoScrollPosition.Y) + currentPanel.Height));
                    return;
                }
            }

            // Otherwise the view returns to the top, where the newest entry appears.
            scrollLocationY = 0;
        }

        private delegate void SetTextCallback(string text);

        private delegate void LogDelegate(string status, string name, string avatar, string member_url, string[] employee_message);

        /// <summary>
        /// The argument is not read; checkConfiguration re-reads the settings itself.
        /// </summary>
        private void onShortHistoryLengthChange(int newLength)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<int>(onShortHistoryLengthChange), new object[]{ newLength });
                return;
            }
            checkConfiguration();
            this.Refresh();
        }

        private void onLanguageChange(int newLanguage)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<int>(onLanguageChange), new object[] { newLanguage  });
                return;
            }
            checkConfiguration();
            this.Refresh();
        }

        /// <summary>
        /// Hover colours are swapped back to the resting scheme.
        /// </summary>
        private void showHideTextPanel_MouseLeave(object sender, EventArgs e)
        {
            showHideTextPanel.BackColor = Color.FromArgb(236, 240, 213);
            plusLabel.ForeColor = Color.FromArgb(176, 183, 141);
            showHideTextLabel.ForeColor = Color.FromArgb(176, 183, 141);
            this.Refresh();
        }

        /// <summary>
        /// Hovering inverts the bar's background and text colours.
        /// </summary>
        private void showHideTextPanel_MouseEnter(object sender, EventArgs e)
        {
            showHideTextPanel.BackColor = Color.FromArgb(176, 183, 141);
            plusLabel.ForeColor = Color.FromArgb(236, 240, 213);
            showHideTextLabel.ForeColor = Color.FromArgb(236, 240, 213);
            this.Refresh();
        }

        private void showHideTextPanel_MouseClick(object sender, MouseEventArgs e)
        {
            // Expands only when collapsed and some entries are hidden; any other click collapses.
            if ((showAll == false) && (oldLength >= historyLength))
            {
                showAll = true;
                plusLabel.Text = "-";
                showHideTextLabel.Text = Language.Instance.GetVar("hide full history");

                // The height covers every entry, capped at the full-history count.
                if (panels.Length < Properties.Settings.Default.full_history_length)
                {
                    historyPanel.Size = new Size(historyPanel.Width, panels.Length * currentPanel.Height);
                }
                else
                {
                    historyPanel.Size = new Size(historyPanel.Width, Properties.Settings.Default.full_history_length * currentPanel.Height);
                }
                this.AutoScrollPosition= new Point(0);
                Activate();
            }
            else
            {
                showAll = false;
                plusLabel.Text = "+";
                this.historyLength = Properties.Settings.Default.short_history_length;
                showHideTextLabel.Text = Language.Instance.GetVar("show full history");
                // Collapsed height shows short_history_length rows; the following
                // checkConfiguration call sets the final size.
                historyPanel.Size = new Size(historyPanel.Width + (((oldLength + 1) > 5 && historyLength > 5) ? scrollBarWidth : 0), (this.historyLength) * currentPanel.Height);
                this.AutoScrollPosition = new Point(0);
                Activate();
            }

            // Re-centers the pair after the text changed length.
            showHideTextLabel.Location = new Point((showHideTextPanel.Width - showHideTextLabel.Width + plusLabel.Width) / 2, ((showHideTextPanel.Height - showHideTextLabel.Height) / 2) + 2);
            plusLabel.Location = new Point(((showHideTextPanel.Width - showHideTextLabel.Width - plusLabel.Width) / 2) - ((showAll == true) ? 5 : 0), ((showHideTextPanel.Height - plusLabel.Height) / 2) - ((showAll == true) ? 5 : 0) + 1);
            // Applies the shared sizing and toggle-bar visibility rules to the new state.
            checkConfiguration();
        }

        private void loadHistory(object sender, EventArgs e)
        {
            showOnMonitor(Properties.Settings.Default.club_screen);
            // Raises the window to HWND_TOP after it has been placed on the chosen monitor.
            General.SetWindowPos(this.Handle, WinAPI.HWND_TOP, 0, 0, 0, 0, 3u);
        }

        //Show history window on monitor selected in options
        private void showOnMonitor(int showOnMonitor)
        {
            Screen[] screens = Screen.AllScreens;

            // A monitor index beyond those attached falls back to the first one.
            if (showOnMonitor >= screens.Length)
            {
                showOnMonitor = 0; //Use the first monitor
            }

            // Centers the window on the chosen monitor; a 1920-wide screen at x 0 with a 560-wide
            // form gives x 680.
            int x = screens[showOnMonitor].Bounds.Left + (screens[showOnMonitor].Bounds.Width / 2) - (this.Width / 2);
            int y = screens[showOnMonitor].Bounds.Top + (screens[showOnMonitor].Bounds.Height / 2) - (this.Height / 2);

            this.Left = x;
            this.Top = y;
        }

        public void ShowThreadSafe()
        {
            // Invoke needs a window handle, so one is created first when the form was never shown.
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
                this.Invoke(new Action(myShowThreadSafe));
            }
            this.Invoke(new Action(myShowThreadSafe));
        }

        private void myShowThreadSafe()
        {
            base.Show();
            this.BringToFront();
        }

        /// <summary>
        /// Close is run through Invoke, again creating a handle first if needed.
        /// </summary>
        public void CloseThreadSafe()
        {
            if (!this.IsHandleCreated)
                this.CreateHandle();
            this.Invoke(new Action(Close));
        }

        /// <summary>
        /// Hiding goes through Invoke so onClose and other threads can call it.
        /// </summary>
        public void HideThreadSafe()
        {
            if (!this.IsHandleCreated)
                this.CreateHandle();
            this.Invoke(new Action(myHideThreadSafe));
        }

        private void myHideThreadSafe()
        {
            this.Hide();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenHistory));
            this.historyPanel = new System.Windows.Forms.Panel();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.shadowPanel = new System.Windows.Forms.Panel();
            this.showHideTextPanel = new System.Windows.Forms.Panel();
            this.showHideTextLabel = new System.Windows.Forms.Label();
            this.plusLabel = new System.Windows.Forms.Label();
            this.scrollPanel.SuspendLayout();
            this.showHideTextPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // historyPanel
            // 
            this.historyPanel.BackColor = System.Drawing.Color.Transparent;
            this.historyPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.historyPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.historyPanel.Location = new System.Drawing.Point(0, 0);
            this.historyPanel.Name = "historyPanel";
            this.historyPanel.Size = new System.Drawing.Size(546, 76);
            this.historyPanel.TabIndex = 0;
            this.historyPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.HistoryPanel_ControlAdded);
            // 
            // scrollPanel
            // 
            this.scrollPanel.HorizontalScroll.Maximum = 0;
            this.scrollPanel.AutoScroll = false;
            this.scrollPanel.VerticalScroll.Visible = false;
            this.scrollPanel.AutoScroll = true;
            this.scrollPanel.Controls.Add(this.historyPanel);
            this.scrollPanel.Location = new System.Drawing.Point(0, 0);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(546, 500);
            this.scrollPanel.TabIndex = 1;
            // 
            // shadowPanel
            // 
            this.shadowPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(183)))), ((int)(((byte)(141)))));
            this.shadowPanel.Location = new System.Drawing.Point(0, 500);
            this.shadowPanel.Name = "shadowPanel";
            this.shadowPanel.Size = new System.Drawing.Size(546, 3);
            this.shadowPanel.TabIndex = 2;
            // 
            // showHideTextPanel
            // 
            this.showHideTextPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(240)))), ((int)(((byte)(213)))));
            this.showHideTextPanel.Controls.Add(this.showHideTextLabel);
            this.showHideTextPanel.Controls.Add(this.plusLabel);
            this.showHideTextPanel.Location = new System.Drawing.Point(0, 503);
            this.showHideTextPanel.Name = "showHideTextPanel";
            this.showHideTextPanel.Size = new System.Drawing.Size(546, 57);
            this.showHideTextPanel.TabIndex = 3;
            this.showHideTextPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.showHideTextPanel_MouseClick);
            this.showHideTextPanel.MouseEnter += new System.EventHandler(this.showHideTextPanel_MouseEnter);
            this.showHideTextPanel.MouseLeave += new System.EventHandler(this.showHideTextPanel_MouseLeave);
            // 
            // showHideTextLabel
            // 
            this.showHideTextLabel.AutoSize = true;
            this.showHideTextLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.showHideTextLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(183)))), ((int)(((byte)(141)))));
            this.showHideTextLabel.Location = new System.Drawing.Point(238, 15);
            this.showHideTextLabel.Name = "showHideTextLabel";
            this.showHideTextLabel.Size = new System.Drawing.Size(169, 24);
            this.showHideTextLabel.TabIndex = 1;
            this.showHideTextLabel.Text = "ShowHide TEXT";
            this.showHideTextLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.showHideTextPanel_MouseClick);
            this.showHideTextLabel.MouseEnter += new System.EventHandler(this.showHideTextPanel_MouseEnter);
            // 
            // plusLabel
            // 
            this.plusLabel.AutoSize = true;
            this.plusLabel.Font = new System.Drawing.Font("Arial", 30F, System.Drawing.FontStyle.Bold);
            this.plusLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(183)))), ((int)(((byte)(141)))));
            this.plusLabel.Location = new System.Drawing.Point(180, 3);
            this.plusLabel.Name = "plusLabel";
            this.plusLabel.Size = new System.Drawing.Size(43, 46);
            this.plusLabel.TabIndex = 0;
            this.plusLabel.Text = "+";
            this.plusLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.showHideTextPanel_MouseClick);
            this.plusLabel.MouseEnter += new System.EventHandler(this.showHideTextPanel_MouseEnter);
            // 
            // ScreenHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(546, 560);
            this.Controls.Add(this.showHideTextPanel);
            this.Controls.Add(this.shadowPanel);
            this.Controls.Add(this.scrollPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScreenHistory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "History";
            this.Load += new System.EventHandler(this.loadHistory);
            this.Shown += new System.EventHandler(this.History_Shown);
            this.scrollPanel.ResumeLayout(false);
            this.showHideTextPanel.ResumeLayout(false);
            this.showHideTextPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the entry panels; its height decides how many rows are visible.
        /// </summary>
        private System.Windows.Forms.Panel historyPanel;
        /// <summary>
        /// Scrolling container around historyPanel; its AutoScrollPosition is what checkFocus saves
        /// and HistoryPanel_ControlAdded restores.
        /// </summary>
        private System.Windows.Forms.Panel scrollPanel;
        private System.Windows.Forms.Panel shadowPanel;
        private System.Windows.Forms.Panel showHideTextPanel;
        private System.Windows.Forms.Label plusLabel;
        private System.Windows.Forms.Label showHideTextLabel;

        /// <summary>
        /// Also wired to every entry's click, so showing the form or clicking an entry re-applies
        /// the layout.
        /// </summary>
        private void History_Shown(object sender, EventArgs e)
        {
            checkConfiguration();
            this.Refresh();
        }

        /// <summary>
        /// Fires when addCurrentPanel adds a new entry to historyPanel.
        /// </summary>
        private void HistoryPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            if (this.Visible)
            {
                // A focused window is brought to the front and keeps the scroll offset saved by
                // checkFocus. An unfocused one jumps to the top so the newest entry is visible.
                if (isFocused)
                {
                    this.TopMost = true;
                    this.Activate();
                    scrollPanel.AutoScrollPosition = new Point(0, scrollLocationY);
                }
                else
                {
                    scrollPanel.AutoScrollPosition = new Point(0);
                }
            }
        }

        /// <summary>
        /// Keeps the form's scroll position when a child gets focus instead of scrolling it into
        /// view.
        /// </summary>
        protected override Point ScrollToControl(Control activeControl)
        {
            return DisplayRectangle.Location;
        }
    }
}
