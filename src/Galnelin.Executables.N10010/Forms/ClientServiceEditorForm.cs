/*
 * A dialog for editing one client service. Before showing it, the caller sets ServiceName and
 * Date, which are display-only, picks Status and Priority, and calls LoadEmails. After ShowDialog
 * returns OK, the caller reads Status, Priority and DefaultEmail back. The Status and Priority
 * getters parse the selected enum name, so they need a selection. The window position is restored
 * on Load from Properties.Settings and saved there again on FormClosing.
 */
namespace Galnelin.Executables.N10010.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using static Galnelin.Executables.N10010.Database.Edit.EMail.EmailAddresses;

    internal class ClientServiceEditorForm : Form
    {
        private IContainer components;
        private Button bCancel;
        private Button bOK;
        private Label label5;
        private ComboBox cPriority;
        private Label label4;
        private ComboBox cEmailAddress;
        private ComboBox cStatus;
        private Label label3;
        private Label lDate;
        private Label label2;
        private Label lService;
        private Label label1;

        internal ClientServiceEditorForm()
        {
            this.InitializeComponent();
            // Items are the enum names, so the getters parse the selected text and the setters
            // select by ToString().
            this.cStatus.Items.AddRange(Enum.GetNames(typeof(ClientServiceStatus)));
            this.cPriority.Items.AddRange(Enum.GetNames(typeof(PriorityType)));
        }

        internal string ServiceName { set { this.lService.Text = value; } }

        /// <summary>
        /// Formats with the current culture's default DateTime pattern.
        /// </summary>
        internal DateTime Date { set { this.lDate.Text = value.ToString(); } }

        internal ClientServiceStatus Status
        {
            // Parses the selected item, so a status must be set or chosen first; with nothing
            // selected Enum.Parse gets null and throws.
            get { return ((ClientServiceStatus)Enum.Parse(typeof(ClientServiceStatus), (string)this.cStatus.SelectedItem)); }
            set { this.cStatus.SelectedItem = value.ToString(); }
        }

        internal void LoadEmails(EmailAddress[] emails)
        {
            // Appends the objects themselves, shown by their ToString. A second call adds
            // duplicates.
            this.cEmailAddress.Items.AddRange(emails);
            foreach (EmailAddress email in emails)
            {
                // Only the first address flagged IsDefault is preselected.
                if (email.IsDefault)
                {
                    // The selection holds the same object that was in the array, so DefaultEmail
                    // hands back that instance.
                    this.cEmailAddress.SelectedItem = email;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns whatever is selected, which may not be the IsDefault address; null when the
        /// array held no default.
        /// </summary>
        internal EmailAddress DefaultEmail { get { return (EmailAddress)this.cEmailAddress.SelectedItem; } }

        internal PriorityType Priority
        {
            // Throws in the same way as Status when no priority has been chosen.
            get { return ((PriorityType)Enum.Parse(typeof(PriorityType), (string)this.cPriority.SelectedItem)); }
            set { this.cPriority.SelectedItem = value.ToString(); }
        }

        private void TMaxFrequencyKeyPress(object sender, KeyPressEventArgs e)
        {
            StaticMethods.NumericKeyPressValidator(e);
        }

        private void BOKClick(object sender, EventArgs e)
        {
            // bOK has no DialogResult of its own, so this assignment is what closes a modal form
            // with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void BCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void ClientServiceEditorLoad(object sender, EventArgs e)
        {
            // Takes effect because StartPosition is Manual.
            Properties.Settings.SetFormLocation(this);
        }

        private void ClientServiceEditorFormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every way of closing, whether OK, Cancel or Escape, so the next Load reopens
            // the form at its last position.
            Properties.Settings.StoreFormLocation(this);
        }

        private void ClientServiceEditorFormKeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see Escape before the focused control; closing a modal form
            // this way makes ShowDialog return Cancel.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the combos and buttons take focus. Their TabIndex values run 0 to 4 from Status
        /// through Cancel, so focus starts on Status.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.lService = new Label();
            this.label2 = new Label();
            this.lDate = new Label();
            this.label3 = new Label();
            this.cStatus = new ComboBox();
            this.cEmailAddress = new ComboBox();
            this.label4 = new Label();
            this.cPriority = new ComboBox();
            this.label5 = new Label();
            this.bOK = new Button();
            this.bCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(18, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(72, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Service";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lService
            // 
            this.lService.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lService.Location = new Point(108, 18);
            this.lService.Name = "lService";
            this.lService.Size = new Size(155, 21);
            this.lService.TabIndex = 1;
            this.lService.Text = "Service";
            this.lService.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new Point(18, 45);
            this.label2.Name = "label2";
            this.label2.Size = new Size(72, 21);
            this.label2.TabIndex = 2;
            this.label2.Text = "Date";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lDate
            // 
            this.lDate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lDate.Location = new Point(108, 45);
            this.lDate.Name = "lDate";
            this.lDate.Size = new Size(155, 21);
            this.lDate.TabIndex = 3;
            this.lDate.Text = "Date";
            this.lDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new Point(18, 72);
            this.label3.Name = "label3";
            this.label3.Size = new Size(72, 21);
            this.label3.TabIndex = 4;
            this.label3.Text = "Status";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cStatus
            // 
            this.cStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cStatus.FormattingEnabled = true;
            this.cStatus.Location = new Point(108, 72);
            this.cStatus.Name = "cStatus";
            this.cStatus.Size = new Size(121, 22);
            this.cStatus.TabIndex = 0;
            // 
            // cEmailAddress
            // 
            this.cEmailAddress.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cEmailAddress.FormattingEnabled = true;
            this.cEmailAddress.Location = new Point(108, 99);
            this.cEmailAddress.Name = "cEmailAddress";
            this.cEmailAddress.Size = new Size(121, 22);
            this.cEmailAddress.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.Location = new Point(18, 99);
            this.label4.Name = "label4";
            this.label4.Size = new Size(81, 21);
            this.label4.TabIndex = 6;
            this.label4.Text = "Email address";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cPriority
            // 
            this.cPriority.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cPriority.FormattingEnabled = true;
            this.cPriority.Location = new Point(108, 126);
            this.cPriority.Name = "cPriority";
            this.cPriority.Size = new Size(121, 22);
            this.cPriority.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.Location = new Point(18, 126);
            this.label5.Name = "label5";
            this.label5.Size = new Size(81, 21);
            this.label5.TabIndex = 8;
            this.label5.Text = "Priority";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // bOK
            // 
            this.bOK.Anchor = AnchorStyles.Bottom;
            this.bOK.Location = new Point(69, 163);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(72, 23);
            this.bOK.TabIndex = 3;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.BOKClick);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = AnchorStyles.Bottom;
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(141, 163);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(72, 23);
            this.bCancel.TabIndex = 4;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new EventHandler(this.BCancelClick);
            // 
            // ClientServiceEditorForm
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(283, 202);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.cPriority);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cEmailAddress);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cStatus);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lService);
            this.Controls.Add(this.label1);
            this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientServiceEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Client Service Editor";
            this.FormClosing += new FormClosingEventHandler(this.ClientServiceEditorFormClosing);
            this.KeyDown += new KeyEventHandler(this.ClientServiceEditorFormKeyDown);
            this.Load += new EventHandler(this.ClientServiceEditorLoad);
            this.ResumeLayout(false);
        }
    }
}
