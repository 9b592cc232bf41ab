/*
 * Builds and runs the configuration window, which loads values from Properties.Settings.Default
 * into its controls, lets the user manage card reader actions, and writes everything back. The
 * constructor fills the screen and serial port combos first, then setAllVars maps stored values
 * onto those items, then the window is shown. The card reader actions live in
 * RetrieveCardreaders.cardReaderActionSettingList, wrapped by a BindingList that feeds both the
 * grid and the background card reader combo, so each change through it rebuilds that combo.
 * Adding, editing and deleting an action, and every closing of the window, call saveSettings.
 * Closing by the user only hides the form, so the single instance is kept and can be shown again.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.IO.Ports;
using System.Web.Script.Serialization;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace CheckInClient
{
    public class screenSettingsMainForm : Form
    {
        private Color errorColor;
        /// <summary>
        /// Wraps the shared list from RetrieveCardreaders rather than copying it, so adding or
        /// removing through this list changes that list too and raises ListChanged.
        /// </summary>
        private BindingList<CardReaderActionSetting> cardReaderActionSettingBindingList;

        private static screenSettingsMainForm singleton_instance = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel settingsContentPanel;
        private System.Windows.Forms.Button restartButton;
        private System.Windows.Forms.GroupBox cardReaderSettingsPanel;
        private System.Windows.Forms.Button deleteCardReaderAction;
        private System.Windows.Forms.Button addCardReaderAction;
        private System.Windows.Forms.Button editCardReaderAction;
        private System.Windows.Forms.DataGridView cardReaderActionsGrid;
        private System.Windows.Forms.Label cardReaderForBackgroundsLabel;
        private System.Windows.Forms.ComboBox cardReaderForBackgrounds;
        private System.Windows.Forms.TabControl settingsTabControl;
        private System.Windows.Forms.TabPage settingsTabPage;
        private System.Windows.Forms.Label languageLabel;
        private System.Windows.Forms.ComboBox languageCombo;
        private System.Windows.Forms.Label screenSelectionLabel;
        private System.Windows.Forms.Label clubScreenLabel;
        private System.Windows.Forms.ComboBox clubScreenCombo;
        private System.Windows.Forms.ComboBox clientScreenCombo;
        private System.Windows.Forms.TabPage advSettingsTabPage;
        private System.Windows.Forms.Button testReceiptPrinterBtn;
        private System.Windows.Forms.ComboBox receiptPrinterPortCombo;
        private System.Windows.Forms.NumericUpDown backgroundVisibleCounter;
        private System.Windows.Forms.Label receiptPrinterPortLabel;
        private System.Windows.Forms.NumericUpDown shortHistoryCounter;
        private System.Windows.Forms.Button testRegisterBtn;
        private System.Windows.Forms.Label backgroundVisibleLabel;
        private System.Windows.Forms.ComboBox registerPortCombo;
        private System.Windows.Forms.Label shortHistoryLabel;
        private System.Windows.Forms.Label registerPortLabel;
        private System.Windows.Forms.Label secondsLabel;
        private System.Windows.Forms.Label peopleLabel;
        private System.Windows.Forms.CheckBox enableSoundCheckBox;
        private System.Windows.Forms.Label enableSoundLbl;
        private System.Windows.Forms.CheckBox enablePopupCheckBox;
        private System.Windows.Forms.Label enablePopupLbl;
        private System.Windows.Forms.CheckBox debugCheckBox;
        private System.Windows.Forms.NumericUpDown TimeoutUpDown;
        private System.Windows.Forms.Label TimeoutLabel;
        private System.Windows.Forms.Label TimeoutUnitLabel;

        /// <summary>
        /// Created on first get; getting it therefore also shows the window, as the constructor
        /// ends by showing it. Setting null makes the next get build a fresh form.
        /// </summary>
        public static screenSettingsMainForm Instance
        {
            get
            {
                if (singleton_instance == null)
                    singleton_instance = new screenSettingsMainForm();
                return singleton_instance;
            }
            set
            {
                singleton_instance = value;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because the combos it creates are filled here, and
        /// they must be filled before setAllVars picks items by index or value.
        /// </summary>
        private screenSettingsMainForm()
        {
            errorColor = Color.FromArgb(255, 193, 193);

            InitializeComponent();

            // Item order follows Language.Instance.languages, and setAllVars and saveSettings map
            // the stored language to it 1-based.
            languageCombo.Items.AddRange(Language.Instance.languages);
            Screen[] screens = Screen.AllScreens;


            // Item 0 is "off", so screen i lands at combo index i+1; the club screen combo below
            // has no such entry and its index equals the screen index.
            clientScreenCombo.Items.Add(Language.Instance.GetVar("screen_off"));
            for (int i = 0; i < screens.Length; i++)
            {
                if(screens[i].Primary)
                    clientScreenCombo.Items.Add(i.ToString() + " [" + screens[i].Bounds.Width.ToString() + "x" + screens[i].Bounds.Height.ToString() + "] (" + Language.Instance.GetVar("primary") + ")");
                else
                    clientScreenCombo.Items.Add(i.ToString() + " [" + screens[i].Bounds.Width.ToString() + "x" + screens[i].Bounds.Height.ToString() + "]");
            }
            for (int i = 0; i < screens.Length; i++)
            {
                if (screens[i].Primary)
                    clubScreenCombo.Items.Add(i.ToString() + " [" + screens[i].Bounds.Width.ToString() + "x" + screens[i].Bounds.Height.ToString() + "] (" + Language.Instance.GetVar("primary") + ")");
                else
                    clubScreenCombo.Items.Add(i.ToString() + " [" + screens[i].Bounds.Width.ToString() + "x" + screens[i].Bounds.Height.ToString() + "]");
            }

            registerPortCombo.Items.Add(Language.Instance.GetVar("no register"));
            foreach (string comport in SerialPort.GetPortNames())
            {
                // The Contains check keeps each port name listed once even if GetPortNames reports
                // it twice.
                if (!registerPortCombo.Items.Contains(comport))
                {
                    registerPortCombo.Items.Add(comport);
                }
            }
            // With no stored port, the localized "no register" entry is preselected.
            if (Properties.Settings.Default.register_drawer_comport == null
                || Properties.Settings.Default.register_drawer_comport == "")
            {
                registerPortCombo.SelectedItem = Language.Instance.GetVar("no register");
            }

            receiptPrinterPortCombo.Items.Add(Language.Instance.GetVar("no printer"));
            foreach (string comport in SerialPort.GetPortNames())
            {
                if (!receiptPrinterPortCombo.Items.Contains(comport))
                {
                    receiptPrinterPortCombo.Items.Add(comport);
                }
            }
            if (Properties.Settings.Default.receipt_printer_comport == null
                || Properties.Settings.Default.receipt_printer_comport == "")
            {
                receiptPrinterPortCombo.SelectedItem = Language.Instance.GetVar("no printer");
            }

            setAllVars();
            this.Text = Language.Instance.GetVar("configuration");
            this.languageLabel.Text = Language.Instance.GetVar("language");
            this.backgroundVisibleLabel.Text = Language.Instance.GetVar("infoscreen visible for");
            this.shortHistoryLabel.Text = Language.Instance.GetVar("short history length");
            this.screenSelectionLabel.Text = Language.Instance.GetVar("client_screen");
            this.clubScreenLabel.Text = Language.Instance.GetVar("club_screen");
            this.peopleLabel.Text = Language.Instance.GetVar("people");
            this.secondsLabel.Text = Language.Instance.GetVar("seconds");
            this.settingsTabPage.Text = Language.Instance.GetVar("general_settings");
            this.advSettingsTabPage.Text = Language.Instance.GetVar("adv_configuration");
            this.cardReaderSettingsPanel.Text = Language.Instance.GetVar("cardreader_settings");
            this.registerPortLabel.Text = Language.Instance.GetVar("register port");
            this.receiptPrinterPortLabel.Text = Language.Instance.GetVar("printer port");
            this.TimeoutLabel.Text = Language.Instance.GetVar("timeout");
            this.TimeoutUnitLabel.Text = Language.Instance.GetVar("seconds");
            this.peopleLabel.Text = Language.Instance.GetVar("people");
            this.cardReaderForBackgroundsLabel.Text = Language.Instance.GetVar("cardreader_for_clientscreen");
            // Labels are set before showing so the window never appears with the designer's
            // default texts.
            this.ShowThreadSafe();

            backgroundVisibleCounter.Enabled = true;
            // Disabled when the stored full_history_length equals the counter's Minimum, which the
            // designer sets to 5: full_history_length 5 disables it, 10 leaves it enabled.
            shortHistoryCounter.Enabled = (shortHistoryCounter.Minimum != Properties.Settings.Default.full_history_length);
            clientScreenCombo.Enabled = true;
        }

        private void setAllVars()
        {
            // The stored language is 1-based: 1 selects item 0. A value of 0 or above the item
            // count makes the Items indexer throw ArgumentOutOfRangeException.
            languageCombo.Text = languageCombo.Items[Properties.Settings.Default.language - 1].ToString();
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its range, so
            // stored values must stay within 1–20 here, 1–20 for the timeout and 5–20 for the
            // short history.
            backgroundVisibleCounter.Value = Properties.Settings.Default.background_showing_time;
            TimeoutUpDown.Value = Properties.Settings.Default.timeout;
            shortHistoryCounter.Value = Properties.Settings.Default.short_history_length;
            // Item 0 of this combo is the "screen off" entry, so the stored screen index is
            // shifted by one: -1 selects "off", 0 selects index 1 (screen 0). A screen that is no
            // longer there selects the first screen, which the windows fall back to.
            clientScreenCombo.SelectedIndex = (Properties.Settings.Default.client_screen + 1 < clientScreenCombo.Items.Count) ? Properties.Settings.Default.client_screen + 1 : 1;
            // Out of range falls back to item 0: a stored 2 with two screens (count 2) selects
            // screen 0.
            clubScreenCombo.SelectedIndex = (Properties.Settings.Default.club_screen < clubScreenCombo.Items.Count) ? Properties.Settings.Default.club_screen : 0;

            // Rebuilt on each call, so the grid and the combo are rebound to a new wrapper of the
            // same shared list.
            cardReaderActionSettingBindingList = new BindingList<CardReaderActionSetting>(RetrieveCardreaders.cardReaderActionSettingList);

            cardReaderActionsGrid.DataSource = cardReaderActionSettingBindingList;
            cardReaderActionSettingBindingList.ListChanged += new ListChangedEventHandler(cardReaderActionSettings_ListChanged);
            // Called directly once, since ListChanged only fires for later changes.
            enableDisableCardreaderForBackgroundsSelector();

            //registerport
            registerPortCombo.SelectedItem = Properties.Settings.Default.register_drawer_comport;

            //receiptprinterport
            receiptPrinterPortCombo.SelectedItem = Properties.Settings.Default.receipt_printer_comport;

            //checkin_sound
            enableSoundCheckBox.Checked = Properties.Settings.Default.checkin_sound;

            //checkin popup
            enablePopupCheckBox.Checked = Properties.Settings.Default.checkin_popup;

            //debug_mode
            debugCheckBox.Checked = Properties.Settings.Default.debug_mode;

            //cardreader_for_backgrounds
            cardReaderForBackgrounds.SelectedValue = Properties.Settings.Default.card_reader_for_screen;

            shortHistoryCounter.Enabled = (shortHistoryCounter.Minimum != Properties.Settings.Default.full_history_length);

            restartButton.Text = Language.Instance.GetVar("restart program");
        }

        /// <summary>
        /// Runs for every add, remove or item replacement made through the binding list.
        /// </summary>
        private void cardReaderActionSettings_ListChanged(object sender, ListChangedEventArgs e)
        {
            enableDisableCardreaderForBackgroundsSelector();
        }

        /// <summary>
        /// Invoke needs a window handle, so one is forced into being first; Invoke then runs the
        /// show on the thread owning that handle and blocks until it finishes.
        /// </summary>
        public void ShowThreadSafe()
        {
            if (!this.IsHandleCreated)
            {
                CreateHandle();
            }

            this.Invoke(new Action(myShowThreadSafe));
        }

        /// <summary>
        /// TopMost, so the form shows above the History window, which a new row makes TopMost.
        /// Hiding drops it, as a window manager forgets it then, so each show sets it anew.
        /// </summary>
        private void myShowThreadSafe()
        {
            this.TopMost = true;
            this.Show();
            this.BringToFront();
        }

        /// <summary>
        /// Same handle and Invoke steps as ShowThreadSafe, so it can be called from any thread.
        /// </summary>
        public void HideThreadSafe()
        {
            if (!this.IsHandleCreated)
            {
                CreateHandle();
            }
            this.Invoke(new Action(myHideThreadSafe));
        }

        private void myHideThreadSafe()
        {
            this.TopMost = false;
            this.Hide();
        }

        private void enableDisableCardreaderForBackgroundsSelector()
        {
            // The data source is rebuilt on every list change so the combo shows added and deleted
            // actions. Rebuilding selects the first action, so the chosen one is selected again
            // while it is still there.
            String chosen = cardReaderForBackgrounds.Text;
            cardReaderForBackgrounds.DataSource = new BindingSource(cardReaderActionSettingBindingList, null);
            cardReaderForBackgrounds.DisplayMember = "name";
            cardReaderForBackgrounds.ValueMember = "name";
            int chosenIndex = cardReaderForBackgrounds.FindStringExact(chosen);
            if (chosenIndex >= 0)
            {
                cardReaderForBackgrounds.SelectedIndex = chosenIndex;
            }
            // Enabled only with two or more actions: with one action there is nothing to choose,
            // and the combo still holds that one, so saveSettings stores its name.
            cardReaderForBackgroundsLabel.Enabled = (RetrieveCardreaders.cardReaderActionSettingList.Count > 1);
            cardReaderForBackgrounds.Enabled = (RetrieveCardreaders.cardReaderActionSettingList.Count > 1);

        }

        /// <summary>
        /// Settings are saved for every close reason. A user close becomes a hide with Cancel set,
        /// keeping the instance alive; any other reason closes through CloseThreadSafe.
        /// </summary>
        private void onClose(object sender,
                         FormClosingEventArgs e)
        {
            saveSettings();

            if (e.CloseReason == CloseReason.UserClosing)
            {
                HideThreadSafe();
                e.Cancel = true;
            }
            else
            {
                CloseThreadSafe();
            }
        }

        /// <summary>
        /// Runs Close on the form's UI thread through Invoke, creating a handle first if none
        /// exists.
        /// </summary>
        public void CloseThreadSafe()
        {
            if (!this.IsHandleCreated)
            {
                CreateHandle();
            }

            this.Invoke((Action)Close);
        }


        private void Configuration_LostFocus(object sender, EventArgs e)
        {
            this.TopMost = true;
            this.Activate();
        }

        /// <summary>
        /// Synchronized makes the method hold a lock on this instance while it runs, so a second
        /// call waits for the first. CloseApplication runs before Application.Restart starts the
        /// new process.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void restart_button_Click(object sender, EventArgs e)
        {
            Program.Instance.CloseApplication();
            Application.Restart();
        }

        /// <summary>
        /// Inverse of setAllVars: language index 0 stores 1, client combo index 0 ("off") stores -1
        /// and index 2 stores screen 1, while the club index is stored unchanged.
        /// </summary>
        private void saveSettings()
        {
            Properties.Settings.Default.language = languageCombo.SelectedIndex + 1;
            Properties.Settings.Default.timeout = Convert.ToInt32(TimeoutUpDown.Value);
            Properties.Settings.Default.background_showing_time = Convert.ToInt32(backgroundVisibleCounter.Value);
            Properties.Settings.Default.short_history_length = Convert.ToInt32(shortHistoryCounter.Value);
            Properties.Settings.Default.client_screen = clientScreenCombo.SelectedIndex - 1;
            Properties.Settings.Default.club_screen = clubScreenCombo.SelectedIndex;
            Properties.Settings.Default.checkin_sound = enableSoundCheckBox.Checked;
            Properties.Settings.Default.checkin_popup = enablePopupCheckBox.Checked;
            Properties.Settings.Default.debug_mode = debugCheckBox.Checked;

            //REGISTER:
            if (registerPortCombo.SelectedIndex >= 0)
            {
                Properties.Settings.Default.register_drawer_comport = registerPortCombo.SelectedItem.ToString();
            }

            //RECEIPT PRINTER:
            if (receiptPrinterPortCombo.SelectedIndex >= 0)
            {
                Properties.Settings.Default.receipt_printer_comport = receiptPrinterPortCombo.SelectedItem.ToString();
            }

            //CARD READER:
            if (cardReaderForBackgrounds.SelectedIndex >= 0)
            {
                Properties.Settings.Default.card_reader_for_screen = cardReaderForBackgrounds.SelectedValue.ToString();
            }
            // Each action becomes one JSON string, and the whole card_readers collection is
            // replaced, so deleted actions drop out of the stored settings.
            StringCollection stringDataCardReaders = new StringCollection();
            foreach (CardReaderActionSetting s in RetrieveCardreaders.cardReaderActionSettingList)
            {

                var jsonSerializer = new JavaScriptSerializer();
                string dataCardReadersJson = jsonSerializer.Serialize(s);

                stringDataCardReaders.Add(dataCardReadersJson);
                Program.writeLog("CARDREADER SAVE:" + s.name);
            }
            Properties.Settings.Default.card_readers = stringDataCardReaders;

            // Nothing is persisted until this Save call writes the values to the settings store.
            Properties.Settings.Default.Save();
        }

        private void addCardReaderAction_Click(object sender, EventArgs e)
        {
            // The new setting is passed to the dialog for editing and is kept only on OK with a
            // non-empty API key and name.
            CardReaderActionSetting newCardReaderActionSetting = new CardReaderActionSetting();
            var cardReaderActionForm = new createEditCardReaderAction(newCardReaderActionSetting);
            DialogResult dialogResult = cardReaderActionForm.ShowDialog();
            if (dialogResult == DialogResult.OK && newCardReaderActionSetting.checkinApiKey != "" && newCardReaderActionSetting.name != "")
            {
                // Adding through the binding list puts the action into the shared list and raises
                // ListChanged, which rebuilds the background combo before the save.
                cardReaderActionSettingBindingList.Add(cardReaderActionForm.cardReaderActionSetting);
                saveSettings();
            }
        }

        private void groupBox_generalSettings_Enter(object sender, EventArgs e)
        {

        }

        private void cardReaderActionsGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void editCardReaderAction_Click(object sender, EventArgs e)
        {
            try
            {
                // With no row selected this throws, and the empty catch below ends the click with
                // no change.
                CardReaderActionSetting selectedCardReader = getSelectedCardReaderActionSetting(cardReaderActionsGrid);
                int cardReaderIndex = getCardReaderActionSettingIndex(selectedCardReader);

                var cardReaderActionForm = new createEditCardReaderAction(selectedCardReader);
                DialogResult dialogResult = cardReaderActionForm.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    // The edited action replaces the old one at the same index in both lists, and
                    // the binding list assignment raises ListChanged.
                    RetrieveCardreaders.cardReaderActionSettingList[cardReaderIndex] = cardReaderActionForm.cardReaderActionSetting;
                    cardReaderActionSettingBindingList[cardReaderIndex] = cardReaderActionForm.cardReaderActionSetting;
                    saveSettings();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The grid allows a single full-row selection, so row 0 of SelectedRows is the one chosen;
        /// DataBoundItem is the action that row is bound to. It throws when no row is selected.
        /// </summary>
        private CardReaderActionSetting getSelectedCardReaderActionSetting(DataGridView grid)
        {
            return (CardReaderActionSetting)grid.SelectedRows[0].DataBoundItem;
        }

        /// <summary>
        /// Returns -1 when the action is not in the shared list.
        /// </summary>
        private int getCardReaderActionSettingIndex(CardReaderActionSetting cardReaderActionSetting)
        {
            return RetrieveCardreaders.cardReaderActionSettingList.IndexOf(cardReaderActionSetting);
        }

        private void deleteCardReaderAction_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is removed unless the user answers Yes.
                DialogResult dialogResult = MessageBox.Show("Are you sure to delete this item ?", "Confirm Delete!!", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    CardReaderActionSetting selectedCardReader = getSelectedCardReaderActionSetting(cardReaderActionsGrid);
                    // Removal through the binding list raises ListChanged, so the background combo
                    // is rebuilt.
                    cardReaderActionSettingBindingList.Remove(selectedCardReader);
                    // The second removal finds its entry by reference, so another action with the
                    // same name stays.
                    CardReaderActionSetting c = RetrieveCardreaders.cardReaderActionSettingList.Find(u => u == selectedCardReader);
                    RetrieveCardreaders.cardReaderActionSettingList.Remove(c);
                    saveSettings();
                }
            }
            catch (Exception)
            {

            }

        }

        private void testRegisterBtn_Click(object sender, EventArgs e)
        {
            if (registerPortCombo.SelectedItem != null)
            {
                // Opens the chosen port at 9600 baud, 8 data bits, no parity, one stop bit, with
                // RTS handshaking, keeps it open 300 ms, then closes it.
                using (SerialPort serialPort = new SerialPort(registerPortCombo.SelectedItem.ToString(), 9600, Parity.None, 8, StopBits.One))
                {
                    serialPort.Handshake = Handshake.RequestToSend;
                    try
                    {
                        // A failed open, such as when the "no register" entry is selected, is
                        // swallowed, so the button gives no feedback.
                        serialPort.Open();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(300);
                    serialPort.Close();
                }
            }
        }

        private void testReceiptPrinterBtn_Click(object sender, EventArgs e)
        {
            if (receiptPrinterPortCombo.SelectedItem != null)
            {
                try
                {
                    // The path is relative to the current working directory; a missing file throws
                    // and is swallowed below.
                    string receiptString = File.ReadAllText("Resources/receipt_template.bin");
                    // ASCII encoding turns each character outside 0–127 into '?'.
                    byte[] data = Encoding.ASCII.GetBytes(receiptString);
                    string portName = receiptPrinterPortCombo.SelectedItem.ToString();
                    // Printing is handed to PointOfSaleListener with the selected port name.
                    PointOfSaleListener.Instance.StartPrinting(data, portName);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out both tabs, the card reader group and the restart button, and wires the button,
        /// grid and FormClosing handlers. The counter ranges set here are the bounds setAllVars
        /// must respect, the background combo and its label start disabled until
        /// enableDisableCardreaderForBackgroundsSelector enables them, and most texts here are
        /// replaced by localized ones in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(screenSettingsMainForm));
            this.settingsContentPanel = new System.Windows.Forms.Panel();
            this.settingsTabControl = new System.Windows.Forms.TabControl();
            this.settingsTabPage = new System.Windows.Forms.TabPage();
            this.enablePopupCheckBox = new System.Windows.Forms.CheckBox();
            this.enablePopupLbl = new System.Windows.Forms.Label();
            this.enableSoundCheckBox = new System.Windows.Forms.CheckBox();
            this.enableSoundLbl = new System.Windows.Forms.Label();
            this.languageLabel = new System.Windows.Forms.Label();
            this.languageCombo = new System.Windows.Forms.ComboBox();
            this.screenSelectionLabel = new System.Windows.Forms.Label();
            this.clubScreenLabel = new System.Windows.Forms.Label();
            this.clubScreenCombo = new System.Windows.Forms.ComboBox();
            this.clientScreenCombo = new System.Windows.Forms.ComboBox();
            this.advSettingsTabPage = new System.Windows.Forms.TabPage();
            this.TimeoutUpDown = new System.Windows.Forms.NumericUpDown();
            this.TimeoutLabel = new System.Windows.Forms.Label();
            this.TimeoutUnitLabel = new System.Windows.Forms.Label();
            this.debugCheckBox = new System.Windows.Forms.CheckBox();
            this.peopleLabel = new System.Windows.Forms.Label();
            this.testReceiptPrinterBtn = new System.Windows.Forms.Button();
            this.receiptPrinterPortCombo = new System.Windows.Forms.ComboBox();
            this.backgroundVisibleCounter = new System.Windows.Forms.NumericUpDown();
            this.receiptPrinterPortLabel = new System.Windows.Forms.Label();
            this.shortHistoryCounter = new System.Windows.Forms.NumericUpDown();
            this.testRegisterBtn = new System.Windows.Forms.Button();
            this.backgroundVisibleLabel = new System.Windows.Forms.Label();
            this.registerPortCombo = new System.Windows.Forms.ComboBox();
            this.shortHistoryLabel = new System.Windows.Forms.Label();
            this.registerPortLabel = new System.Windows.Forms.Label();
            this.secondsLabel = new System.Windows.Forms.Label();
            this.cardReaderSettingsPanel = new System.Windows.Forms.GroupBox();
            this.cardReaderForBackgroundsLabel = new System.Windows.Forms.Label();
            this.cardReaderForBackgrounds = new System.Windows.Forms.ComboBox();
            this.cardReaderActionsGrid = new System.Windows.Forms.DataGridView();
            this.editCardReaderAction = new System.Windows.Forms.Button();
            this.deleteCardReaderAction = new System.Windows.Forms.Button();
            this.addCardReaderAction = new System.Windows.Forms.Button();
            this.restartButton = new System.Windows.Forms.Button();
            this.settingsContentPanel.SuspendLayout();
            this.settingsTabControl.SuspendLayout();
            this.settingsTabPage.SuspendLayout();
            this.advSettingsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TimeoutUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundVisibleCounter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shortHistoryCounter)).BeginInit();
            this.cardReaderSettingsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cardReaderActionsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // settingsContentPanel
            // 
            this.settingsContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsContentPanel.Controls.Add(this.settingsTabControl);
            this.settingsContentPanel.Controls.Add(this.cardReaderSettingsPanel);
            this.settingsContentPanel.Controls.Add(this.restartButton);
            this.settingsContentPanel.Location = new System.Drawing.Point(12, 12);
            this.settingsContentPanel.Name = "settingsContentPanel";
            this.settingsContentPanel.Size = new System.Drawing.Size(407, 410);
            this.settingsContentPanel.TabIndex = 29;
            // 
            // settingsTabControl
            // 
            this.settingsTabControl.Controls.Add(this.settingsTabPage);
            this.settingsTabControl.Controls.Add(this.advSettingsTabPage);
            this.settingsTabControl.Location = new System.Drawing.Point(3, 3);
            this.settingsTabControl.Name = "settingsTabControl";
            this.settingsTabControl.SelectedIndex = 0;
            this.settingsTabControl.Size = new System.Drawing.Size(403, 161);
            this.settingsTabControl.TabIndex = 1;
            // 
            // settingsTabPage
            // 
            this.settingsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.settingsTabPage.Controls.Add(this.enablePopupCheckBox);
            this.settingsTabPage.Controls.Add(this.enablePopupLbl);
            this.settingsTabPage.Controls.Add(this.enableSoundCheckBox);
            this.settingsTabPage.Controls.Add(this.enableSoundLbl);
            this.settingsTabPage.Controls.Add(this.languageLabel);
            this.settingsTabPage.Controls.Add(this.languageCombo);
            this.settingsTabPage.Controls.Add(this.screenSelectionLabel);
            this.settingsTabPage.Controls.Add(this.clubScreenLabel);
            this.settingsTabPage.Controls.Add(this.clubScreenCombo);
            this.settingsTabPage.Controls.Add(this.clientScreenCombo);
            this.settingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.settingsTabPage.Name = "settingsTabPage";
            this.settingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.settingsTabPage.Size = new System.Drawing.Size(395, 135);
            this.settingsTabPage.TabIndex = 0;
            this.settingsTabPage.Text = "General Settings";
            // 
            // enablePopupCheckBox
            // 
            this.enablePopupCheckBox.AutoSize = true;
            this.enablePopupCheckBox.Location = new System.Drawing.Point(259, 103);
            this.enablePopupCheckBox.Name = "enablePopupCheckBox";
            this.enablePopupCheckBox.Size = new System.Drawing.Size(15, 14);
            this.enablePopupCheckBox.TabIndex = 31;
            this.enablePopupCheckBox.UseVisualStyleBackColor = true;
            // 
            // enablePopupLbl
            // 
            this.enablePopupLbl.AutoSize = true;
            this.enablePopupLbl.Location = new System.Drawing.Point(168, 102);
            this.enablePopupLbl.Name = "enablePopupLbl";
            this.enablePopupLbl.Size = new System.Drawing.Size(85, 13);
            this.enablePopupLbl.TabIndex = 30;
            this.enablePopupLbl.Text = "Check-in popup:";
            // 
            // enableSoundCheckBox
            // 
            this.enableSoundCheckBox.AutoSize = true;
            this.enableSoundCheckBox.Location = new System.Drawing.Point(96, 103);
            this.enableSoundCheckBox.Name = "enableSoundCheckBox";
            this.enableSoundCheckBox.Size = new System.Drawing.Size(15, 14);
            this.enableSoundCheckBox.TabIndex = 29;
            this.enableSoundCheckBox.UseVisualStyleBackColor = true;
            // 
            // enableSoundLbl
            // 
            this.enableSoundLbl.AutoSize = true;
            this.enableSoundLbl.Location = new System.Drawing.Point(6, 102);
            this.enableSoundLbl.Name = "enableSoundLbl";
            this.enableSoundLbl.Size = new System.Drawing.Size(84, 13);
            this.enableSoundLbl.TabIndex = 28;
            this.enableSoundLbl.Text = "Check-in sound:";
            // 
            // languageLabel
            // 
            this.languageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.languageLabel.AutoSize = true;
            this.languageLabel.Location = new System.Drawing.Point(6, 17);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Size = new System.Drawing.Size(58, 13);
            this.languageLabel.TabIndex = 23;
            this.languageLabel.Text = "Language:";
            // 
            // languageCombo
            // 
            this.languageCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.languageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageCombo.FormattingEnabled = true;
            this.languageCombo.Location = new System.Drawing.Point(168, 14);
            this.languageCombo.Name = "languageCombo";
            this.languageCombo.Size = new System.Drawing.Size(221, 21);
            this.languageCombo.TabIndex = 2;
            // 
            // screenSelectionLabel
            // 
            this.screenSelectionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.screenSelectionLabel.AutoSize = true;
            this.screenSelectionLabel.Location = new System.Drawing.Point(6, 45);
            this.screenSelectionLabel.Name = "screenSelectionLabel";
            this.screenSelectionLabel.Size = new System.Drawing.Size(71, 13);
            this.screenSelectionLabel.TabIndex = 24;
            this.screenSelectionLabel.Text = "Client screen:";
            // 
            // clubScreenLabel
            // 
            this.clubScreenLabel.AutoSize = true;
            this.clubScreenLabel.Location = new System.Drawing.Point(6, 74);
            this.clubScreenLabel.Name = "clubScreenLabel";
            this.clubScreenLabel.Size = new System.Drawing.Size(66, 13);
            this.clubScreenLabel.TabIndex = 27;
            this.clubScreenLabel.Text = "Club screen:";
            // 
            // clubScreenCombo
            // 
            this.clubScreenCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clubScreenCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clubScreenCombo.FormattingEnabled = true;
            this.clubScreenCombo.Location = new System.Drawing.Point(168, 71);
            this.clubScreenCombo.Name = "clubScreenCombo";
            this.clubScreenCombo.Size = new System.Drawing.Size(221, 21);
            this.clubScreenCombo.TabIndex = 4;
            // 
            // clientScreenCombo
            // 
            this.clientScreenCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clientScreenCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clientScreenCombo.FormattingEnabled = true;
            this.clientScreenCombo.Location = new System.Drawing.Point(168, 44);
            this.clientScreenCombo.Name = "clientScreenCombo";
            this.clientScreenCombo.Size = new System.Drawing.Size(221, 21);
            this.clientScreenCombo.TabIndex = 3;
            // 
            // advSettingsTabPage
            // 
            this.advSettingsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.advSettingsTabPage.Controls.Add(this.TimeoutUpDown);
            this.advSettingsTabPage.Controls.Add(this.TimeoutLabel);
            this.advSettingsTabPage.Controls.Add(this.TimeoutUnitLabel);
            this.advSettingsTabPage.Controls.Add(this.debugCheckBox);
            this.advSettingsTabPage.Controls.Add(this.peopleLabel);
            this.advSettingsTabPage.Controls.Add(this.testReceiptPrinterBtn);
            this.advSettingsTabPage.Controls.Add(this.receiptPrinterPortCombo);
            this.advSettingsTabPage.Controls.Add(this.backgroundVisibleCounter);
            this.advSettingsTabPage.Controls.Add(this.receiptPrinterPortLabel);
            this.advSettingsTabPage.Controls.Add(this.shortHistoryCounter);
            this.advSettingsTabPage.Controls.Add(this.testRegisterBtn);
            this.advSettingsTabPage.Controls.Add(this.backgroundVisibleLabel);
            this.advSettingsTabPage.Controls.Add(this.registerPortCombo);
            this.advSettingsTabPage.Controls.Add(this.shortHistoryLabel);
            this.advSettingsTabPage.Controls.Add(this.registerPortLabel);
            this.advSettingsTabPage.Controls.Add(this.secondsLabel);
            this.advSettingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.advSettingsTabPage.Name = "advSettingsTabPage";
            this.advSettingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.advSettingsTabPage.Size = new System.Drawing.Size(395, 135);
            this.advSettingsTabPage.TabIndex = 1;
            this.advSettingsTabPage.Text = "Advanced Settings";
            // 
            // TimeoutUpDown
            // 
            this.TimeoutUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TimeoutUpDown.Location = new System.Drawing.Point(167, 56);
            this.TimeoutUpDown.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.TimeoutUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.TimeoutUpDown.Name = "TimeoutUpDown";
            this.TimeoutUpDown.Size = new System.Drawing.Size(50, 20);
            this.TimeoutUpDown.TabIndex = 50;
            this.TimeoutUpDown.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // TimeoutLabel
            // 
            this.TimeoutLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TimeoutLabel.AutoSize = true;
            this.TimeoutLabel.Location = new System.Drawing.Point(4, 61);
            this.TimeoutLabel.Name = "TimeoutLabel";
            this.TimeoutLabel.Size = new System.Drawing.Size(48, 13);
            this.TimeoutLabel.TabIndex = 51;
            this.TimeoutLabel.Text = "Timeout:";
            // 
            // TimeoutUnitLabel
            // 
            this.TimeoutUnitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TimeoutUnitLabel.AutoSize = true;
            this.TimeoutUnitLabel.Location = new System.Drawing.Point(219, 60);
            this.TimeoutUnitLabel.Name = "TimeoutUnitLabel";
            this.TimeoutUnitLabel.Size = new System.Drawing.Size(47, 13);
            this.TimeoutUnitLabel.TabIndex = 52;
            this.TimeoutUnitLabel.Text = "seconds";
            // 
            // debugCheckBox
            // 
            this.debugCheckBox.AutoSize = true;
            this.debugCheckBox.Location = new System.Drawing.Point(307, 10);
            this.debugCheckBox.Margin = new System.Windows.Forms.Padding(2);
            this.debugCheckBox.Name = "debugCheckBox";
            this.debugCheckBox.Size = new System.Drawing.Size(87, 17);
            this.debugCheckBox.TabIndex = 49;
            this.debugCheckBox.Text = "Debug mode";
            this.debugCheckBox.UseVisualStyleBackColor = true;
            // 
            // peopleLabel
            // 
            this.peopleLabel.AutoSize = true;
            this.peopleLabel.Location = new System.Drawing.Point(219, 10);
            this.peopleLabel.Name = "peopleLabel";
            this.peopleLabel.Size = new System.Drawing.Size(39, 13);
            this.peopleLabel.TabIndex = 48;
            this.peopleLabel.Text = "people";
            // 
            // testReceiptPrinterBtn
            // 
            this.testReceiptPrinterBtn.Location = new System.Drawing.Point(264, 107);
            this.testReceiptPrinterBtn.Name = "testReceiptPrinterBtn";
            this.testReceiptPrinterBtn.Size = new System.Drawing.Size(75, 23);
            this.testReceiptPrinterBtn.TabIndex = 10;
            this.testReceiptPrinterBtn.Text = "Test port";
            this.testReceiptPrinterBtn.UseVisualStyleBackColor = true;
            this.testReceiptPrinterBtn.Click += new System.EventHandler(this.testReceiptPrinterBtn_Click);
            // 
            // receiptPrinterPortCombo
            // 
            this.receiptPrinterPortCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.receiptPrinterPortCombo.FormattingEnabled = true;
            this.receiptPrinterPortCombo.Location = new System.Drawing.Point(167, 108);
            this.receiptPrinterPortCombo.Name = "receiptPrinterPortCombo";
            this.receiptPrinterPortCombo.Size = new System.Drawing.Size(93, 21);
            this.receiptPrinterPortCombo.TabIndex = 9;
            // 
            // backgroundVisibleCounter
            // 
            this.backgroundVisibleCounter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.backgroundVisibleCounter.Location = new System.Drawing.Point(167, 32);
            this.backgroundVisibleCounter.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.backgroundVisibleCounter.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.backgroundVisibleCounter.Name = "backgroundVisibleCounter";
            this.backgroundVisibleCounter.Size = new System.Drawing.Size(50, 20);
            this.backgroundVisibleCounter.TabIndex = 6;
            this.backgroundVisibleCounter.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // receiptPrinterPortLabel
            // 
            this.receiptPrinterPortLabel.AutoSize = true;
            this.receiptPrinterPortLabel.Location = new System.Drawing.Point(4, 113);
            this.receiptPrinterPortLabel.Name = "receiptPrinterPortLabel";
            this.receiptPrinterPortLabel.Size = new System.Drawing.Size(100, 13);
            this.receiptPrinterPortLabel.TabIndex = 45;
            this.receiptPrinterPortLabel.Text = "Receipt printer port:";
            // 
            // shortHistoryCounter
            // 
            this.shortHistoryCounter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.shortHistoryCounter.Location = new System.Drawing.Point(167, 6);
            this.shortHistoryCounter.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.shortHistoryCounter.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.shortHistoryCounter.Name = "shortHistoryCounter";
            this.shortHistoryCounter.Size = new System.Drawing.Size(50, 20);
            this.shortHistoryCounter.TabIndex = 5;
            this.shortHistoryCounter.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // testRegisterBtn
            // 
            this.testRegisterBtn.Location = new System.Drawing.Point(264, 81);
            this.testRegisterBtn.Name = "testRegisterBtn";
            this.testRegisterBtn.Size = new System.Drawing.Size(75, 23);
            this.testRegisterBtn.TabIndex = 8;
            this.testRegisterBtn.Text = "Test port";
            this.testRegisterBtn.UseVisualStyleBackColor = true;
            this.testRegisterBtn.Click += new System.EventHandler(this.testRegisterBtn_Click);
            // 
            // backgroundVisibleLabel
            // 
            this.backgroundVisibleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.backgroundVisibleLabel.AutoSize = true;
            this.backgroundVisibleLabel.Location = new System.Drawing.Point(4, 35);
            this.backgroundVisibleLabel.Name = "backgroundVisibleLabel";
            this.backgroundVisibleLabel.Size = new System.Drawing.Size(93, 13);
            this.backgroundVisibleLabel.TabIndex = 39;
            this.backgroundVisibleLabel.Text = "Background timer:";
            // 
            // registerPortCombo
            // 
            this.registerPortCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.registerPortCombo.FormattingEnabled = true;
            this.registerPortCombo.Location = new System.Drawing.Point(167, 82);
            this.registerPortCombo.Name = "registerPortCombo";
            this.registerPortCombo.Size = new System.Drawing.Size(93, 21);
            this.registerPortCombo.TabIndex = 7;
            // 
            // shortHistoryLabel
            // 
            this.shortHistoryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.shortHistoryLabel.AutoSize = true;
            this.shortHistoryLabel.Location = new System.Drawing.Point(4, 9);
            this.shortHistoryLabel.Name = "shortHistoryLabel";
            this.shortHistoryLabel.Size = new System.Drawing.Size(74, 13);
            this.shortHistoryLabel.TabIndex = 40;
            this.shortHistoryLabel.Text = "History length:";
            // 
            // registerPortLabel
            // 
            this.registerPortLabel.AutoSize = true;
            this.registerPortLabel.Location = new System.Drawing.Point(4, 87);
            this.registerPortLabel.Name = "registerPortLabel";
            this.registerPortLabel.Size = new System.Drawing.Size(70, 13);
            this.registerPortLabel.TabIndex = 41;
            this.registerPortLabel.Text = "Register port:";
            // 
            // secondsLabel
            // 
            this.secondsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.secondsLabel.AutoSize = true;
            this.secondsLabel.Location = new System.Drawing.Point(219, 36);
            this.secondsLabel.Name = "secondsLabel";
            this.secondsLabel.Size = new System.Drawing.Size(47, 13);
            this.secondsLabel.TabIndex = 43;
            this.secondsLabel.Text = "seconds";
            // 
            // cardReaderSettingsPanel
            // 
            this.cardReaderSettingsPanel.Controls.Add(this.cardReaderForBackgroundsLabel);
            this.cardReaderSettingsPanel.Controls.Add(this.cardReaderForBackgrounds);
            this.cardReaderSettingsPanel.Controls.Add(this.cardReaderActionsGrid);
            this.cardReaderSettingsPanel.Controls.Add(this.editCardReaderAction);
            this.cardReaderSettingsPanel.Controls.Add(this.deleteCardReaderAction);
            this.cardReaderSettingsPanel.Controls.Add(this.addCardReaderAction);
            this.cardReaderSettingsPanel.Location = new System.Drawing.Point(3, 169);
            this.cardReaderSettingsPanel.Margin = new System.Windows.Forms.Padding(2);
            this.cardReaderSettingsPanel.Name = "cardReaderSettingsPanel";
            this.cardReaderSettingsPanel.Padding = new System.Windows.Forms.Padding(2);
            this.cardReaderSettingsPanel.Size = new System.Drawing.Size(400, 208);
            this.cardReaderSettingsPanel.TabIndex = 28;
            this.cardReaderSettingsPanel.TabStop = false;
            this.cardReaderSettingsPanel.Text = "Card Reader Settings";
            // 
            // cardReaderForBackgroundsLabel
            // 
            this.cardReaderForBackgroundsLabel.AutoSize = true;
            this.cardReaderForBackgroundsLabel.Enabled = false;
            this.cardReaderForBackgroundsLabel.Location = new System.Drawing.Point(5, 184);
            this.cardReaderForBackgroundsLabel.Name = "cardReaderForBackgroundsLabel";
            this.cardReaderForBackgroundsLabel.Size = new System.Drawing.Size(179, 13);
            this.cardReaderForBackgroundsLabel.TabIndex = 28;
            this.cardReaderForBackgroundsLabel.Text = "Use this cardreader for backgrounds";
            // 
            // cardReaderForBackgrounds
            // 
            this.cardReaderForBackgrounds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cardReaderForBackgrounds.Enabled = false;
            this.cardReaderForBackgrounds.FormattingEnabled = true;
            this.cardReaderForBackgrounds.Location = new System.Drawing.Point(266, 181);
            this.cardReaderForBackgrounds.Margin = new System.Windows.Forms.Padding(2);
            this.cardReaderForBackgrounds.Name = "cardReaderForBackgrounds";
            this.cardReaderForBackgrounds.Size = new System.Drawing.Size(129, 21);
            this.cardReaderForBackgrounds.TabIndex = 15;
            // 
            // cardReaderActionsGrid
            // 
            this.cardReaderActionsGrid.AllowUserToAddRows = false;
            this.cardReaderActionsGrid.AllowUserToDeleteRows = false;
            this.cardReaderActionsGrid.AllowUserToResizeRows = false;
            this.cardReaderActionsGrid.BackgroundColor = System.Drawing.SystemColors.InactiveCaption;
            this.cardReaderActionsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.cardReaderActionsGrid.Location = new System.Drawing.Point(4, 49);
            this.cardReaderActionsGrid.Margin = new System.Windows.Forms.Padding(2);
            this.cardReaderActionsGrid.MultiSelect = false;
            this.cardReaderActionsGrid.Name = "cardReaderActionsGrid";
            this.cardReaderActionsGrid.ReadOnly = true;
            this.cardReaderActionsGrid.RowHeadersVisible = false;
            this.cardReaderActionsGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.cardReaderActionsGrid.RowTemplate.Height = 24;
            this.cardReaderActionsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.cardReaderActionsGrid.Size = new System.Drawing.Size(389, 124);
            this.cardReaderActionsGrid.TabIndex = 14;
            this.cardReaderActionsGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.cardReaderActionsGrid_CellContentClick);
            // 
            // editCardReaderAction
            // 
            this.editCardReaderAction.Location = new System.Drawing.Point(108, 17);
            this.editCardReaderAction.Margin = new System.Windows.Forms.Padding(2);
            this.editCardReaderAction.Name = "editCardReaderAction";
            this.editCardReaderAction.Size = new System.Drawing.Size(100, 25);
            this.editCardReaderAction.TabIndex = 12;
            this.editCardReaderAction.Text = "Edit Selected";
            this.editCardReaderAction.UseVisualStyleBackColor = true;
            this.editCardReaderAction.Click += new System.EventHandler(this.editCardReaderAction_Click);
            // 
            // deleteCardReaderAction
            // 
            this.deleteCardReaderAction.Location = new System.Drawing.Point(212, 17);
            this.deleteCardReaderAction.Margin = new System.Windows.Forms.Padding(2);
            this.deleteCardReaderAction.Name = "deleteCardReaderAction";
            this.deleteCardReaderAction.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.deleteCardReaderAction.Size = new System.Drawing.Size(100, 25);
            this.deleteCardReaderAction.TabIndex = 13;
            this.deleteCardReaderAction.Text = "Delete Selected";
            this.deleteCardReaderAction.UseVisualStyleBackColor = true;
            this.deleteCardReaderAction.Click += new System.EventHandler(this.deleteCardReaderAction_Click);
            // 
            // addCardReaderAction
            // 
            this.addCardReaderAction.Location = new System.Drawing.Point(4, 17);
            this.addCardReaderAction.Margin = new System.Windows.Forms.Padding(2);
            this.addCardReaderAction.Name = "addCardReaderAction";
            this.addCardReaderAction.Size = new System.Drawing.Size(100, 25);
            this.addCardReaderAction.TabIndex = 11;
            this.addCardReaderAction.Text = "Add New";
            this.addCardReaderAction.UseVisualStyleBackColor = true;
            this.addCardReaderAction.Click += new System.EventHandler(this.addCardReaderAction_Click);
            // 
            // restartButton
            // 
            this.restartButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.restartButton.BackColor = System.Drawing.Color.Transparent;
            this.restartButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.restartButton.Location = new System.Drawing.Point(3, 382);
            this.restartButton.Name = "restartButton";
            this.restartButton.Size = new System.Drawing.Size(401, 24);
            this.restartButton.TabIndex = 16;
            this.restartButton.Text = "Restart program";
            this.restartButton.UseVisualStyleBackColor = false;
            this.restartButton.Click += new System.EventHandler(this.restart_button_Click);
            // 
            // screenSettingsMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(431, 434);
            this.Controls.Add(this.settingsContentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "screenSettingsMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onClose);
            this.settingsContentPanel.ResumeLayout(false);
            this.settingsTabControl.ResumeLayout(false);
            this.settingsTabPage.ResumeLayout(false);
            this.settingsTabPage.PerformLayout();
            this.advSettingsTabPage.ResumeLayout(false);
            this.advSettingsTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TimeoutUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundVisibleCounter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shortHistoryCounter)).EndInit();
            this.cardReaderSettingsPanel.ResumeLayout(false);
            this.cardReaderSettingsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cardReaderActionsGrid)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
