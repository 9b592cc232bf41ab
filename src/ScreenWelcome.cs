/*
 * Drives the client monitor's full-screen form through three states: a rotating background, a
 * loader and a member panel. Each public method first marshals itself onto the UI thread with
 * Invoke, so it can be called from any thread. newPerson shows the panel and starts
 * advertisementTimer; its tick calls showAdvertisement, which stops the timer, hides the panel and
 * moves to the next background. All images pass through loadImage and setImage, which disposes of
 * the image each one replaces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CheckInClient
{
    /// <summary>
    /// Full-screen welcome screen on the client monitor. It shows the club's backgrounds, the
    /// loader while a card is checked, and then the member until background_showing_time has
    /// passed.
    /// </summary>
    public class ScreenWelcome : Form
    {
        private List<string> backgrounds;
        /// <summary>
        /// Index of the background shown next; it wraps to 0 after the last.
        /// </summary>
        private int backgroundIndex = 0;

        public ScreenWelcome(List<string> backgrounds)
        {
            // A null list becomes empty so showAdvertisement can rely on Count.
            this.backgrounds = backgrounds ?? new List<string>();
            InitializeComponent();
            showOnMonitor(Properties.Settings.Default.client_screen);
            showAdvertisement();
        }

        /// <summary>
        /// Shows the next background, starting again after the last.
        /// </summary>
        public void showAdvertisement()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(showAdvertisement));
                return;
            }
            // Stopping the timer makes it one-shot: it ticks once after newPerson, not again every
            // interval.
            advertisementTimer.Stop();
            personPanel.Hide();
            if (backgrounds.Count > 0)
            {
                setImage(backgroundPictureBox, loadImage(backgrounds[backgroundIndex], backgroundPictureBox.Width, backgroundPictureBox.Height));
                // With three backgrounds the index runs 0, 1, 2, 0; the modulo keeps it in range.
                backgroundIndex = (backgroundIndex + 1) % backgrounds.Count;
            }
        }

        public void showLoader()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(showLoader));
                return;
            }
            advertisementTimer.Stop();
            personPanel.Hide();
            // The loader is drawn at 140 by 140 and centered by the box's CenterImage mode; a
            // missing file leaves the box empty.
            setImage(backgroundPictureBox, loadImage("Resources/loading.png", 140, 140));
        }

        public void newPerson(string status, string name, string avatar, string[] client_message)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string, string, string, string[]>(newPerson), new object[] { status, name, avatar, client_message });
                return;
            }
            switch (status)
            {
                case "ok":
                    personPanel.BackColor = Color.FromArgb(238, 238, 238);
                    break;
                case "warn":
                    personPanel.BackColor = Color.FromArgb(255, 223, 146);
                    break;
                case "reject":
                    personPanel.BackColor = Color.FromArgb(255, 193, 193);
                    break;
                default:
                    personPanel.BackColor = Color.White;
                    break;
            }
            // A null or empty avatar clears the picture instead of trying to load it.
            setImage(avatarPictureBox, (avatar != null && avatar != "") ? loadImage(avatar, avatarPictureBox.Width, avatarPictureBox.Height) : null);
            nameLabel.Text = name;
            // client_message must not be null; each entry becomes its own line.
            messageLabel.Text = String.Join("\n", client_message);
            personPanel.Show();

            // Back to the advertisement after the set seconds.
            advertisementTimer.Stop();
            // The setting is in seconds, so 5 gives 5000 ms; it must be at least 1 for the timer
            // to accept it.
            advertisementTimer.Interval = Properties.Settings.Default.background_showing_time * 1000;
            advertisementTimer.Start();
        }

        private Image loadImage(string path, int width, int height)
        {
            try
            {
                return General.resizeImageFromURL(path, width, height);
            }
            catch (Exception)
            {
                // A failed load gives the caller null, so the box is simply cleared.
                Program.writeLog("[ScreenWelcome] Failed to load the image: " + path);
                return null;
            }
        }

        private void setImage(PictureBox pictureBox, Image image)
        {
            Image oldImage = pictureBox.Image;
            pictureBox.Image = image;
            // The old image is disposed only after the box holds the new one, so the control never
            // paints a disposed image.
            if (oldImage != null) { oldImage.Dispose(); }
        }

        //Fill the monitor selected in options
        private void showOnMonitor(int showOnMonitor)
        {
            Screen[] screens = Screen.AllScreens;

            // A saved monitor index that is no longer present falls back to the first monitor.
            if (showOnMonitor >= screens.Length)
            {
                showOnMonitor = 0; //Use the first monitor
            }

            this.Bounds = screens[showOnMonitor].Bounds;
            // The avatar is centered across the form, an eighth of the height down; the labels
            // follow below it at full width.
            avatarPictureBox.Location = new Point((this.Width - avatarPictureBox.Width) / 2, this.Height / 8);
            nameLabel.Location = new Point(0, avatarPictureBox.Bottom + 30);
            nameLabel.Width = this.Width;
            messageLabel.Location = new Point(0, nameLabel.Bottom + 20);
            messageLabel.Width = this.Width;
        }

        private void advertisementTimer_Tick(object sender, EventArgs e)
        {
            showAdvertisement();
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.backgroundPictureBox = new System.Windows.Forms.PictureBox();
            this.personPanel = new System.Windows.Forms.Panel();
            this.avatarPictureBox = new CheckInClient.OvalPictureBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.advertisementTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPictureBox)).BeginInit();
            this.personPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPictureBox
            // 
            this.backgroundPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPictureBox.Name = "backgroundPictureBox";
            this.backgroundPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // personPanel
            // 
            this.personPanel.Controls.Add(this.avatarPictureBox);
            this.personPanel.Controls.Add(this.nameLabel);
            this.personPanel.Controls.Add(this.messageLabel);
            this.personPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.personPanel.Name = "personPanel";
            this.personPanel.Visible = false;
            // 
            // avatarPictureBox
            // 
            this.avatarPictureBox.Name = "avatarPictureBox";
            this.avatarPictureBox.Size = new System.Drawing.Size(300, 300);
            // 
            // nameLabel
            // 
            this.nameLabel.Font = new System.Drawing.Font("Arial", 40F, System.Drawing.FontStyle.Bold);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(800, 70);
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // messageLabel
            // 
            this.messageLabel.Font = new System.Drawing.Font("Arial", 24F);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(800, 200);
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // advertisementTimer
            // 
            this.advertisementTimer.Tick += new System.EventHandler(this.advertisementTimer_Tick);
            // 
            // ScreenWelcome
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.personPanel);
            this.Controls.Add(this.backgroundPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ScreenWelcome";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Welcome";
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPictureBox)).EndInit();
            this.personPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox backgroundPictureBox;
        private System.Windows.Forms.Panel personPanel;
        private CheckInClient.OvalPictureBox avatarPictureBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Timer advertisementTimer;
    }
}
