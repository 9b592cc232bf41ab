/*
 * Dialog for one card reader action, bound to the action object passed in and shared with the
 * caller. The constructor fills the reader and port lists, loads the action's values into the
 * controls and sets the labels from Language. okButton_Click copies the controls back into the
 * same object. Both buttons carry a DialogResult, so either one closes the form when shown with
 * ShowDialog, and the caller decides what to save.
 */
using System;
using System.Windows.Forms;

namespace CheckInClient
{
    /// <summary>
    /// Adds or edits one card reader action. OK writes the fields into the action it was given;
    /// Cancel leaves it unchanged.
    /// </summary>
    public class createEditCardReaderAction : Form
    {
        /// <summary>
        /// The same instance the caller passed; changes made on OK reach the caller without a
        /// return value.
        /// </summary>
        public CardReaderActionSetting cardReaderActionSetting;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label checkinApiKeyLabel;
        private System.Windows.Forms.TextBox checkinApiKeyTextBox;
        private System.Windows.Forms.Label cardReaderLabel;
        private System.Windows.Forms.ComboBox cardReaderCombo;
        private System.Windows.Forms.CheckBox relayEnabledCheckBox;
        private System.Windows.Forms.Label comPortNameLabel;
        private System.Windows.Forms.ComboBox comPortNameCombo;
        private System.Windows.Forms.Label relayNumberLabel;
        private System.Windows.Forms.NumericUpDown relayNumberUpDown;
        private System.Windows.Forms.Label relayTriggerTimeLabel;
        private System.Windows.Forms.NumericUpDown relayTriggerTimeUpDown;
        private System.Windows.Forms.CheckBox enableRelayFailedConnectionCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public createEditCardReaderAction(CardReaderActionSetting cardReaderActionSetting)
        {
            this.cardReaderActionSetting = cardReaderActionSetting;

            InitializeComponent();

            // The choice lists the readers attached now, shown by name, with the serial as value.
            cardReaderCombo.DataSource = new BindingSource(RetrieveCardreaders.cardReaders, null);
            // Value is the reader name and Key its serial, taken from the dictionary's
            // KeyValuePair entries.
            cardReaderCombo.DisplayMember = "Value";
            cardReaderCombo.ValueMember = "Key";
            // Relay ports list the serial ports present now; the combo also takes typed text, so a
            // port not attached can be kept.
            comPortNameCombo.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());

            nameTextBox.Text = cardReaderActionSetting.name;
            checkinApiKeyTextBox.Text = cardReaderActionSetting.checkinApiKey;
            cardReaderCombo.SelectedValue = cardReaderActionSetting.cardReaderSerial;
            relayEnabledCheckBox.Checked = cardReaderActionSetting.relayEnabled;
            // Set as text rather than as a selection, so a saved port that is not attached now
            // still shows.
            comPortNameCombo.Text = cardReaderActionSetting.comPortName;
            // A new action has relay number -1, below the lowest channel.
            relayNumberUpDown.Value = Math.Max(relayNumberUpDown.Minimum, cardReaderActionSetting.relayNumber);
            // The stored time must lie between 0.01 and 60 seconds, the control's bounds, or
            // setting Value throws.
            relayTriggerTimeUpDown.Value = Convert.ToDecimal(cardReaderActionSetting.relayTriggerTime);
            enableRelayFailedConnectionCheckBox.Checked = cardReaderActionSetting.enableRelayFailedConnection;

            // Labels take the texts of the chosen language column; an untranslated key appears as
            // the key itself.
            this.Text = Language.Instance.GetVar("card reader action");
            this.nameLabel.Text = Language.Instance.GetVar("name");
            this.checkinApiKeyLabel.Text = Language.Instance.GetVar("connection key");
            this.cardReaderLabel.Text = Language.Instance.GetVar("card reader");
            this.relayEnabledCheckBox.Text = Language.Instance.GetVar("relay enabled");
            this.comPortNameLabel.Text = Language.Instance.GetVar("relay port");
            this.relayNumberLabel.Text = Language.Instance.GetVar("relay number");
            this.relayTriggerTimeLabel.Text = Language.Instance.GetVar("relay trigger time");
            this.enableRelayFailedConnectionCheckBox.Text = Language.Instance.GetVar("relay when server unreachable");
            this.okButton.Text = Language.Instance.GetVar("ok");
            this.cancelButton.Text = Language.Instance.GetVar("cancel");
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            cardReaderActionSetting.name = nameTextBox.Text;
            cardReaderActionSetting.checkinApiKey = checkinApiKeyTextBox.Text;
            // With no reader attached the list is empty and SelectedIndex is -1, so the action
            // keeps its old reader.
            if (cardReaderCombo.SelectedIndex >= 0)
            {
                // The serial goes first: the readerName setter looks the name up by it.
                cardReaderActionSetting.cardReaderSerial = cardReaderCombo.SelectedValue.ToString();
                cardReaderActionSetting.readerName = cardReaderCombo.Text;
            }
            cardReaderActionSetting.relayEnabled = relayEnabledCheckBox.Checked;
            cardReaderActionSetting.comPortName = comPortNameCombo.Text;
            // The control ranges from 0 to 255, so a new action saved with OK gets channel 0 or
            // above, never -1.
            cardReaderActionSetting.relayNumber = Convert.ToInt32(relayNumberUpDown.Value);
            // Decimal to double; the 0.05 Increment yields values such as 1.25.
            cardReaderActionSetting.relayTriggerTime = Convert.ToDouble(relayTriggerTimeUpDown.Value);
            cardReaderActionSetting.enableRelayFailedConnection = enableRelayFailedConnectionCheckBox.Checked;
        }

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
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.checkinApiKeyLabel = new System.Windows.Forms.Label();
            this.checkinApiKeyTextBox = new System.Windows.Forms.TextBox();
            this.cardReaderLabel = new System.Windows.Forms.Label();
            this.cardReaderCombo = new System.Windows.Forms.ComboBox();
            this.relayEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.comPortNameLabel = new System.Windows.Forms.Label();
            this.comPortNameCombo = new System.Windows.Forms.ComboBox();
            this.relayNumberLabel = new System.Windows.Forms.Label();
            this.relayNumberUpDown = new System.Windows.Forms.NumericUpDown();
            this.relayTriggerTimeLabel = new System.Windows.Forms.Label();
            this.relayTriggerTimeUpDown = new System.Windows.Forms.NumericUpDown();
            this.enableRelayFailedConnectionCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.relayNumberUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.relayTriggerTimeUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(6, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "Name:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(170, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(221, 20);
            this.nameTextBox.TabIndex = 1;
            // 
            // checkinApiKeyLabel
            // 
            this.checkinApiKeyLabel.AutoSize = true;
            this.checkinApiKeyLabel.Location = new System.Drawing.Point(6, 42);
            this.checkinApiKeyLabel.Name = "checkinApiKeyLabel";
            this.checkinApiKeyLabel.Text = "Connection key:";
            // 
            // checkinApiKeyTextBox
            // 
            this.checkinApiKeyTextBox.Location = new System.Drawing.Point(170, 39);
            this.checkinApiKeyTextBox.Name = "checkinApiKeyTextBox";
            this.checkinApiKeyTextBox.Size = new System.Drawing.Size(221, 20);
            this.checkinApiKeyTextBox.TabIndex = 2;
            // 
            // cardReaderLabel
            // 
            this.cardReaderLabel.AutoSize = true;
            this.cardReaderLabel.Location = new System.Drawing.Point(6, 69);
            this.cardReaderLabel.Name = "cardReaderLabel";
            this.cardReaderLabel.Text = "Card reader:";
            // 
            // cardReaderCombo
            // 
            this.cardReaderCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cardReaderCombo.Location = new System.Drawing.Point(170, 66);
            this.cardReaderCombo.Name = "cardReaderCombo";
            this.cardReaderCombo.Size = new System.Drawing.Size(221, 21);
            this.cardReaderCombo.TabIndex = 3;
            // 
            // relayEnabledCheckBox
            // 
            this.relayEnabledCheckBox.AutoSize = true;
            this.relayEnabledCheckBox.Location = new System.Drawing.Point(9, 95);
            this.relayEnabledCheckBox.Name = "relayEnabledCheckBox";
            this.relayEnabledCheckBox.TabIndex = 4;
            this.relayEnabledCheckBox.Text = "Relay enabled";
            // 
            // comPortNameLabel
            // 
            this.comPortNameLabel.AutoSize = true;
            this.comPortNameLabel.Location = new System.Drawing.Point(6, 123);
            this.comPortNameLabel.Name = "comPortNameLabel";
            this.comPortNameLabel.Text = "Relay port:";
            // 
            // comPortNameCombo
            // 
            this.comPortNameCombo.Location = new System.Drawing.Point(170, 120);
            this.comPortNameCombo.Name = "comPortNameCombo";
            this.comPortNameCombo.Size = new System.Drawing.Size(221, 21);
            this.comPortNameCombo.TabIndex = 5;
            // 
            // relayNumberLabel
            // 
            this.relayNumberLabel.AutoSize = true;
            this.relayNumberLabel.Location = new System.Drawing.Point(6, 150);
            this.relayNumberLabel.Name = "relayNumberLabel";
            this.relayNumberLabel.Text = "Relay number:";
            // 
            // relayNumberUpDown
            // 
            this.relayNumberUpDown.Location = new System.Drawing.Point(170, 147);
            this.relayNumberUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.relayNumberUpDown.Name = "relayNumberUpDown";
            this.relayNumberUpDown.Size = new System.Drawing.Size(60, 20);
            this.relayNumberUpDown.TabIndex = 6;
            // 
            // relayTriggerTimeLabel
            // 
            this.relayTriggerTimeLabel.AutoSize = true;
            this.relayTriggerTimeLabel.Location = new System.Drawing.Point(6, 176);
            this.relayTriggerTimeLabel.Name = "relayTriggerTimeLabel";
            this.relayTriggerTimeLabel.Text = "Relay time (seconds):";
            // 
            // relayTriggerTimeUpDown
            // 
            this.relayTriggerTimeUpDown.DecimalPlaces = 2;
            this.relayTriggerTimeUpDown.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.relayTriggerTimeUpDown.Location = new System.Drawing.Point(170, 173);
            this.relayTriggerTimeUpDown.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.relayTriggerTimeUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            this.relayTriggerTimeUpDown.Name = "relayTriggerTimeUpDown";
            this.relayTriggerTimeUpDown.Size = new System.Drawing.Size(60, 20);
            this.relayTriggerTimeUpDown.TabIndex = 7;
            // 
            // enableRelayFailedConnectionCheckBox
            // 
            this.enableRelayFailedConnectionCheckBox.AutoSize = true;
            this.enableRelayFailedConnectionCheckBox.Location = new System.Drawing.Point(9, 202);
            this.enableRelayFailedConnectionCheckBox.Name = "enableRelayFailedConnectionCheckBox";
            this.enableRelayFailedConnectionCheckBox.TabIndex = 8;
            this.enableRelayFailedConnectionCheckBox.Text = "Open relay when the server can't be reached";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(235, 235);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 9;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(316, 235);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Cancel";
            // 
            // createEditCardReaderAction
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(403, 270);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.checkinApiKeyLabel);
            this.Controls.Add(this.checkinApiKeyTextBox);
            this.Controls.Add(this.cardReaderLabel);
            this.Controls.Add(this.cardReaderCombo);
            this.Controls.Add(this.relayEnabledCheckBox);
            this.Controls.Add(this.comPortNameLabel);
            this.Controls.Add(this.comPortNameCombo);
            this.Controls.Add(this.relayNumberLabel);
            this.Controls.Add(this.relayNumberUpDown);
            this.Controls.Add(this.relayTriggerTimeLabel);
            this.Controls.Add(this.relayTriggerTimeUpDown);
            this.Controls.Add(this.enableRelayFailedConnectionCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "createEditCardReaderAction";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Card reader action";
            ((System.ComponentModel.ISupportInitialize)(this.relayNumberUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.relayTriggerTimeUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
