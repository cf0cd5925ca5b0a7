/*
 * A modal dialog collects a display name and an address, and closes with OK only once both text
 * boxes are non-empty. The caller seeds and reads the two values through UriName and Uri, which go
 * straight to the text boxes. A Ping button sends an ICMP echo to the address text and reports the
 * outcome in a message box. The form is passed to Settings on Load and again on every FormClosing,
 * to restore and then record its position and size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using static Galnelin.Executables.N100003a.Resources;

namespace Galnelin.Executables.N100003a.Forms
{
    /// <summary>
    /// Dialog for entering a named web server address. The caller reads UriName and Uri after it
    /// returns DialogResult.OK.
    /// </summary>
    internal class WebServerForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button bPing;
        private Button bCancel;
        private Button bSave;
        private Label label2;
        /// <summary>
        /// Backs the Uri property and is the host that BPingClick passes to Ping.
        /// </summary>
        private TextBox tUri;
        /// <summary>
        /// Backs UriName; with TabIndex 0 and only a label sharing that index, it takes the first
        /// focus.
        /// </summary>
        private TextBox tName;
        private Label label1;

        //----------------------------------------------------------------------------------------
        internal WebServerForm() : base()
        {
            //
            // Initialise the form
            //
            this.InitializeComponent();
        }

        //----------------------------------------------------------------------------------------
        private bool ValidateData()
        {
            //
            // Is there a name
            //
            if (this.tName.Text.Length == 0)
            {
                // Only an empty field is rejected; a name of spaces passes.
                MessageBox.Show("Please provide a name for this Uri.",
                    this.Text,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                this.tName.Focus();
                return false;
            }
            //
            // Is there a Uri
            //
            if (this.tUri.Text.Length == 0)
            {
                // The name check runs first, so when both fields are empty only the name message
                // appears and focus lands on tName.
                MessageBox.Show("Please provide a Uri.",
                    this.Text,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                this.tUri.Focus();
                return false;
            }
            //
            //
            //
            return true;
        }

        //----------------------------------------------------------------------------------------
        internal string UriName
        {
            // Reads and writes tName.Text as is, with no trimming, so a value set before
            // ShowDialog shows as the starting text.
            get { return this.tName.Text; }
            set { this.tName.Text = value; }
        }

        //----------------------------------------------------------------------------------------
        internal string Uri
        {
            // Reads and writes tUri.Text as is; nothing here checks that the text is a well-formed
            // URI.
            get { return this.tUri.Text; }
            set { this.tUri.Text = value; }
        }

        //----------------------------------------------------------------------------------------
        private void BSaveClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog, so invalid input keeps the form open
            // with focus on the faulty field.
            if (this.ValidateData())
            {
                // bSave is the AcceptButton and has no DialogResult of its own, so Enter in a text
                // box runs this same validation, and only this line closes the dialog with OK.
                this.DialogResult = DialogResult.OK;
            }
        }

        //----------------------------------------------------------------------------------------
        private void BCancelClick(object sender, EventArgs e)
        {
            // bCancel also has DialogResult.Cancel set in the designer and is the CancelButton, so
            // Escape ends the dialog the same way.
            this.DialogResult = DialogResult.Cancel;
        }

        //----------------------------------------------------------------------------------------
        private void BPingClick(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Net.NetworkInformation.PingReply reply;
                // Ping.Send blocks the UI thread until a reply or the timeout, hence the wait
                // cursor. The text is passed as typed and must be a host name or IP address, not a
                // full URI.
                using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
                {
                    // An empty tUri makes Send throw, and an unresolvable host throws too; both go
                    // to the catch branch rather than producing a reply.
                    reply = ping.Send(this.tUri.Text);
                }
                // Reset before the message box so the busy cursor does not stay up while it is
                // open. The catch branch resets it too, because an exception skips this line.
                this.Cursor = Cursors.Default;
                // Every status other than Success, such as a timeout, gets the same message; the
                // actual status value is not shown.
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    MessageBox.Show("Uri is valid", "Ping server", System.Windows.Forms.MessageBoxButtons.OK);
                }
                else
                {
                    MessageBox.Show("Invalid Uri or other network error", "Ping server", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }
            catch
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("Error sending ping.",
                    "Ping server",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //----------------------------------------------------------------------------------------
        private void WebServerFormLoad(object sender, EventArgs e)
        {
            //
            // Position the form
            //
            Settings.SetFormLocation(this);
            // Restored on Load, when the designer's size and position are already applied and can
            // be overridden.
            Settings.SetFormSize(this);
        }

        //----------------------------------------------------------------------------------------
        private void WebServerFormFormClosing(object sender, FormClosingEventArgs e)
        {
            //
            // Store the current position
            //
            Settings.StoreFormLocation(this);
            // Stored on every close, including Cancel and Escape, so the next opening reuses the
            // last placement and size.
            Settings.StoreFormSize(this);
        }

        //----------------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // The null check lets Dispose run when no container was ever assigned to components.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        //----------------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tName = new System.Windows.Forms.TextBox();
            this.tUri = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bSave = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.bPing = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(18, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tName
            // 
            this.tName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tName.Location = new System.Drawing.Point(90, 18);
            this.tName.Name = "tName";
            this.tName.Size = new System.Drawing.Size(189, 20);
            this.tName.TabIndex = 0;
            // 
            // tUri
            // 
            this.tUri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tUri.Location = new System.Drawing.Point(90, 45);
            this.tUri.Name = "tUri";
            this.tUri.Size = new System.Drawing.Size(189, 20);
            this.tUri.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(18, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 21);
            this.label2.TabIndex = 2;
            this.label2.Text = "URI";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bSave
            // 
            this.bSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bSave.Location = new System.Drawing.Point(110, 81);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(72, 23);
            this.bSave.TabIndex = 3;
            this.bSave.Text = "OK";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.BSaveClick);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(182, 81);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(72, 23);
            this.bCancel.TabIndex = 4;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.BCancelClick);
            // 
            // bPing
            // 
            this.bPing.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bPing.Location = new System.Drawing.Point(38, 81);
            this.bPing.Name = "bPing";
            this.bPing.Size = new System.Drawing.Size(72, 23);
            this.bPing.TabIndex = 2;
            this.bPing.Text = "Ping";
            this.bPing.UseVisualStyleBackColor = true;
            this.bPing.Click += new System.EventHandler(this.BPingClick);
            // 
            // WebServerForm
            // 
            this.AcceptButton = this.bSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(292, 116);
            this.Controls.Add(this.bPing);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bSave);
            this.Controls.Add(this.tUri);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tName);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebServerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Web server";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WebServerFormFormClosing);
            this.Load += new System.EventHandler(this.WebServerFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
