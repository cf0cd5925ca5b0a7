/*
 * A Windows Forms dialog that reports an exception. Setting Exception fills the labels with the
 * time, machine, user, IP address, assembly details and the exception's method, message and stack
 * trace. The Trace button shows or hides the stack trace box. Submit builds an XML error report
 * from the label texts, not from the exception object, and mails it through an SMTP server on the
 * local machine. If Submit is pressed before Exception is set, the report carries the designer
 * texts: "Exception" for the heading and empty strings for the rest.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Net.Mail;
using System.Net.NetworkInformation;

namespace Galnelin.Executables.N100003a.Forms
{
    /// <summary>
    /// Dialog that shows where and how an exception happened and can mail the details as an XML
    /// error report. Its labels are empty until Exception is set.
    /// </summary>
    internal class ExceptionForm : Form
    {
        /// <summary>
        /// The exception last assigned through the Exception property; only the property getter and
        /// setter read this field.
        /// </summary>
        private System.Exception ex;
        /// <summary>
        /// Released in Dispose, but only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label lException;
        private Label lDateTime;
        private Label Label2;
        private Label Label3;
        private Label lMachineName;
        private Label Label5;
        private Label Label6;
        private Label Label7;
        private Label Label8;
        private Label Label9;
        private Label Label10;
        private Label lIPAddress;
        private Label lCurrentUser;
        private Label lProduct;
        private Label lAssembly;
        private Label lCodeBase;
        private Label lVersion;
        private Label Label1;
        private Label Label4;
        private Label lMethod;
        private Label Label13;
        private TextBox lMessage;
        private Button bClose;
        private Panel Panel1;
        private Button bSubmit;
        private Button bTrace;
        private TextBox lTrace;

        //----------------------------------------------------------------------------------------
        internal ExceptionForm()
        {
            //
            // Initialise the form
            //
            this.InitializeComponent();
            //
            //
            //
            Images images = new Images();
            this.Icon = images.GetEmbeddedIcon("Courier.ico");
        }

        //----------------------------------------------------------------------------------------
        internal Exception Exception
        {
            get
            {
                return (this.ex);
            }
            // Setting the exception fills every label at once, so it must be set after
            // construction and before the form is shown. The value must not be null, because its
            // members are read straight away.
            set
            {
                this.ex = value;
                //
                //
                //
                this.lException.Text = "Futures encountered an unexpected error";
                //
                //
                //
                Computer computer = new Computer();
                // GetExecutingAssembly returns the assembly this form is compiled into, so the
                // product, code base, assembly name and version describe that assembly, whichever
                // assembly threw.
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                //
                //
                //
                this.lDateTime.Text = DateTime.Now.ToString();
                this.lMachineName.Text = System.Environment.MachineName;
                this.lCurrentUser.Text = System.Environment.UserName;
                // This does a DNS lookup of the local machine's own name, and only the first
                // address returned is shown.
                System.Net.IPHostEntry ipe = System.Net.Dns.GetHostEntry(System.Environment.MachineName);
                System.Net.IPAddress[] ipa;
                ipa = ipe.AddressList;
                // The resolver chooses the order of the addresses, so this first entry may be an
                // IPv6 or an IPv4 address.
                this.lIPAddress.Text = ipa[0].ToString();
                Type typeAssemblyProductAttribute = typeof(AssemblyProductAttribute);
                object[] customAttributes;
                customAttributes = assembly.GetCustomAttributes(typeAssemblyProductAttribute, false);
                // Assumes the executing assembly carries an AssemblyProductAttribute; the first
                // one found supplies the product name.
                this.lProduct.Text = ((AssemblyProductAttribute)customAttributes[0]).Product;
                this.lCodeBase.Text = assembly.CodeBase;
                this.lAssembly.Text = assembly.FullName;
                this.lVersion.Text = assembly.GetName().Version.ToString();
                //
                //
                //
                if (this.ex.TargetSite != null)
                {
                    // TargetSite is null for an exception that was never thrown, and then lMethod
                    // keeps its empty designer text.
                    this.lMethod.Text = this.ex.TargetSite.Name;
                }
                this.lMessage.Text = this.ex.Message;
                // StackTrace is null for an unthrown exception, and assigning null leaves the text
                // box empty.
                this.lTrace.Text = this.ex.StackTrace;
            }
        }

        //----------------------------------------------------------------------------------------
        private void BTraceClick(object sender, EventArgs e)
        {
            // Each toggle changes the height by the same 100, so two clicks restore the original
            // size. The trace box is anchored on all sides and grows with the form.
            if (!this.lTrace.Visible)
            {
                // The form's border is FixedDialog, so the user cannot resize it, and only this
                // handler changes its height.
                this.Height += 100;
                this.lTrace.Visible = true;
                this.bTrace.Text = "Trace <<";
            }
            else
            {
                this.Height -= 100;
                this.lTrace.Visible = false;
                this.bTrace.Text = "Trace >>";
            }
        }

        //----------------------------------------------------------------------------------------
        private void BSubmitClick(object sender, EventArgs e)
        {
            // The report is built entirely in memory, and these bytes later become the mail body.
            MemoryStream strm = new MemoryStream();
            // No byte order mark, so the body string decoded below starts with the XML declaration
            // itself.
            System.Text.Encoding encoding = new UTF8Encoding(false);
            XmlTextWriter xml = new XmlTextWriter(strm, encoding);
            // Indented formatting with an Indentation of 4 puts each nested element four spaces
            // further in than its parent.
            xml.Indentation = 4;
            xml.Formatting = Formatting.Indented;
            //
            xml.WriteStartDocument(true);
            // The root element is errorreport. WriteStartDocument(true) gives the declaration
            // before it standalone="yes".
            xml.WriteStartElement("errorreport");
            xml.WriteElementString("product", this.lProduct.Text);
            xml.WriteElementString("version", this.lVersion.Text);
            xml.WriteElementString("exception", this.lException.Text);
            // This is the date and time text formatted with the current culture when Exception was
            // set, not the time of Submit.
            xml.WriteElementString("date", this.lDateTime.Text);
            xml.WriteElementString("codebase", this.lCodeBase.Text);
            xml.WriteElementString("assembly", this.lAssembly.Text);
            //
            xml.WriteStartElement("message");
            // Message and trace go in as CDATA so that angle brackets and ampersands in them need
            // no escaping.
            xml.WriteCData(this.lMessage.Text);
            xml.WriteEndElement();
            //
            xml.WriteStartElement("trace");
            // The CDATA section cannot hold the sequence "]]>". A trace containing it makes
            // WriteCData throw here, which is outside the try block below.
            xml.WriteCData(this.lTrace.Text);
            xml.WriteEndElement();
            //
            xml.WriteEndElement();
            xml.WriteEndDocument();
            // Flush before strm.ToArray, otherwise buffered output would be missing from the mail
            // body.
            xml.Flush();
            //
            //
            //
            Registry registry = new Registry();
            //
            MailAddress to = new MailAddress(registry.ErrorReport);
            // The configured error report address is used as both sender and recipient.
            MailAddress from = new MailAddress(registry.ErrorReport);
            //
            MailMessage mail = new MailMessage(from, to);
            // The message is sent as high priority, in plain text, with the subject and body both
            // encoded as UTF-8.
            mail.Priority = MailPriority.High;
            mail.IsBodyHtml = false;
            mail.SubjectEncoding = System.Text.Encoding.UTF8;
            mail.BodyEncoding = System.Text.Encoding.UTF8;
            mail.Subject = "Exception report - " + this.lProduct.Text;
            // Decoding as UTF-8 matches the writer's encoding, and the body is read while the
            // writer is still open, before xml.Close.
            mail.Body = Encoding.UTF8.GetString(strm.ToArray());
            //
            xml.Close();
            //
            // send it
            //
            try
            {
                // Mail goes through an SMTP server on the local machine. Any failure, not only a
                // refused connection, ends in the same message below.
                using (SmtpClient client = new SmtpClient("localhost"))
                {
                    // Send is synchronous, so the dialog stays unresponsive until the server
                    // accepts the mail or the client times out.
                    client.Send(mail);
                }
                MessageBox.Show("Thank you for helping improve Futures.",
                    "Error reporting",
                    MessageBoxButtons.OK
                    );
            }
            catch
            {
                // The catch takes every exception, so an invalid address or a rejected recipient
                // also produces this connection message.
                MessageBox.Show("We appreciate your effort to improve Futures" + System.Environment.NewLine +
                    "However Futures could not connect to the mail server to send the error information.",
                    "Error reporting",
                    MessageBoxButtons.OK
                    );
            }
            // The message is disposed on both paths, because the catch above lets no exception
            // leave the try.
            mail.Dispose();
        }

        //----------------------------------------------------------------------------------------
        private void BCloseClick(object sender, EventArgs e)
        {
            // Close raises the normal closing events, and a modeless form is disposed after that.
            this.Close();
        }

        //----------------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base Form disposes its child controls, including the panel and every label and
            // box on it.
            base.Dispose(disposing);
        }

        //----------------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.lException = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.lDateTime = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.lMachineName = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.Label10 = new System.Windows.Forms.Label();
            this.lIPAddress = new System.Windows.Forms.Label();
            this.lCurrentUser = new System.Windows.Forms.Label();
            this.lProduct = new System.Windows.Forms.Label();
            this.lAssembly = new System.Windows.Forms.Label();
            this.lCodeBase = new System.Windows.Forms.Label();
            this.lVersion = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.lMethod = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.lMessage = new System.Windows.Forms.TextBox();
            this.bClose = new System.Windows.Forms.Button();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.lTrace = new System.Windows.Forms.TextBox();
            this.bTrace = new System.Windows.Forms.Button();
            this.bSubmit = new System.Windows.Forms.Button();
            this.Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lException
            // 
            this.lException.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lException.Location = new System.Drawing.Point(18, 18);
            this.lException.Name = "lException";
            this.lException.Size = new System.Drawing.Size(593, 23);
            this.lException.TabIndex = 0;
            this.lException.Text = "Exception";
            this.lException.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label1
            // 
            this.Label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.Location = new System.Drawing.Point(9, 9);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(593, 23);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Where:";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lDateTime
            // 
            this.lDateTime.Location = new System.Drawing.Point(108, 36);
            this.lDateTime.Name = "lDateTime";
            this.lDateTime.Size = new System.Drawing.Size(494, 18);
            this.lDateTime.TabIndex = 0;
            this.lDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label2
            // 
            this.Label2.Location = new System.Drawing.Point(18, 36);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(89, 18);
            this.Label2.TabIndex = 3;
            this.Label2.Text = "Date && time:";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label3
            // 
            this.Label3.Location = new System.Drawing.Point(18, 54);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(89, 18);
            this.Label3.TabIndex = 5;
            this.Label3.Text = "Machine name:";
            this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lMachineName
            // 
            this.lMachineName.Location = new System.Drawing.Point(108, 54);
            this.lMachineName.Name = "lMachineName";
            this.lMachineName.Size = new System.Drawing.Size(494, 18);
            this.lMachineName.TabIndex = 1;
            this.lMachineName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label5
            // 
            this.Label5.Location = new System.Drawing.Point(18, 72);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(89, 18);
            this.Label5.TabIndex = 6;
            this.Label5.Text = "IP address:";
            this.Label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label6
            // 
            this.Label6.Location = new System.Drawing.Point(18, 90);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(89, 18);
            this.Label6.TabIndex = 7;
            this.Label6.Text = "Current user:";
            this.Label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label7
            // 
            this.Label7.Location = new System.Drawing.Point(18, 108);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(89, 18);
            this.Label7.TabIndex = 8;
            this.Label7.Text = "Product:";
            this.Label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label8
            // 
            this.Label8.Location = new System.Drawing.Point(18, 144);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(89, 18);
            this.Label8.TabIndex = 9;
            this.Label8.Text = "Code base:";
            this.Label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label9
            // 
            this.Label9.Location = new System.Drawing.Point(18, 126);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(89, 18);
            this.Label9.TabIndex = 10;
            this.Label9.Text = "Assembly:";
            this.Label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label10
            // 
            this.Label10.Location = new System.Drawing.Point(18, 162);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(89, 18);
            this.Label10.TabIndex = 11;
            this.Label10.Text = "Version:";
            this.Label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lIPAddress
            // 
            this.lIPAddress.Location = new System.Drawing.Point(108, 72);
            this.lIPAddress.Name = "lIPAddress";
            this.lIPAddress.Size = new System.Drawing.Size(494, 18);
            this.lIPAddress.TabIndex = 2;
            this.lIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lCurrentUser
            // 
            this.lCurrentUser.Location = new System.Drawing.Point(108, 90);
            this.lCurrentUser.Name = "lCurrentUser";
            this.lCurrentUser.Size = new System.Drawing.Size(494, 18);
            this.lCurrentUser.TabIndex = 3;
            this.lCurrentUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lProduct
            // 
            this.lProduct.Location = new System.Drawing.Point(108, 108);
            this.lProduct.Name = "lProduct";
            this.lProduct.Size = new System.Drawing.Size(494, 18);
            this.lProduct.TabIndex = 4;
            this.lProduct.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lAssembly
            // 
            this.lAssembly.Location = new System.Drawing.Point(108, 126);
            this.lAssembly.Name = "lAssembly";
            this.lAssembly.Size = new System.Drawing.Size(494, 18);
            this.lAssembly.TabIndex = 5;
            this.lAssembly.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lCodeBase
            // 
            this.lCodeBase.Location = new System.Drawing.Point(108, 144);
            this.lCodeBase.Name = "lCodeBase";
            this.lCodeBase.Size = new System.Drawing.Size(494, 18);
            this.lCodeBase.TabIndex = 6;
            this.lCodeBase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lVersion
            // 
            this.lVersion.Location = new System.Drawing.Point(108, 162);
            this.lVersion.Name = "lVersion";
            this.lVersion.Size = new System.Drawing.Size(494, 18);
            this.lVersion.TabIndex = 7;
            this.lVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label4
            // 
            this.Label4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label4.Location = new System.Drawing.Point(9, 189);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(593, 23);
            this.Label4.TabIndex = 18;
            this.Label4.Text = "What Happened:";
            this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lMethod
            // 
            this.lMethod.Location = new System.Drawing.Point(99, 216);
            this.lMethod.Name = "lMethod";
            this.lMethod.Size = new System.Drawing.Size(494, 18);
            this.lMethod.TabIndex = 21;
            this.lMethod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label13
            // 
            this.Label13.Location = new System.Drawing.Point(9, 216);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(89, 18);
            this.Label13.TabIndex = 20;
            this.Label13.Text = "Method:";
            this.Label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lMessage
            // 
            this.lMessage.Location = new System.Drawing.Point(18, 243);
            this.lMessage.Multiline = true;
            this.lMessage.Name = "lMessage";
            this.lMessage.ReadOnly = true;
            this.lMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lMessage.Size = new System.Drawing.Size(585, 108);
            this.lMessage.TabIndex = 8;
            // 
            // bClose
            // 
            this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bClose.Location = new System.Drawing.Point(558, 468);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(72, 23);
            this.bClose.TabIndex = 3;
            this.bClose.Text = "Close";
            this.bClose.Click += new System.EventHandler(this.BCloseClick);
            // 
            // Panel1
            // 
            this.Panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Panel1.Controls.Add(this.lTrace);
            this.Panel1.Controls.Add(this.bTrace);
            this.Panel1.Controls.Add(this.lAssembly);
            this.Panel1.Controls.Add(this.lCodeBase);
            this.Panel1.Controls.Add(this.lVersion);
            this.Panel1.Controls.Add(this.Label4);
            this.Panel1.Controls.Add(this.lMethod);
            this.Panel1.Controls.Add(this.Label13);
            this.Panel1.Controls.Add(this.lMessage);
            this.Panel1.Controls.Add(this.Label1);
            this.Panel1.Controls.Add(this.lDateTime);
            this.Panel1.Controls.Add(this.Label2);
            this.Panel1.Controls.Add(this.Label3);
            this.Panel1.Controls.Add(this.lMachineName);
            this.Panel1.Controls.Add(this.Label5);
            this.Panel1.Controls.Add(this.Label6);
            this.Panel1.Controls.Add(this.Label7);
            this.Panel1.Controls.Add(this.Label8);
            this.Panel1.Controls.Add(this.Label9);
            this.Panel1.Controls.Add(this.Label10);
            this.Panel1.Controls.Add(this.lIPAddress);
            this.Panel1.Controls.Add(this.lCurrentUser);
            this.Panel1.Controls.Add(this.lProduct);
            this.Panel1.Location = new System.Drawing.Point(18, 54);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(621, 396);
            this.Panel1.TabIndex = 1;
            // 
            // lTrace
            // 
            this.lTrace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lTrace.Location = new System.Drawing.Point(90, 360);
            this.lTrace.Multiline = true;
            this.lTrace.Name = "lTrace";
            this.lTrace.ReadOnly = true;
            this.lTrace.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lTrace.Size = new System.Drawing.Size(513, 27);
            this.lTrace.TabIndex = 10;
            this.lTrace.Visible = false;
            // 
            // bTrace
            // 
            this.bTrace.Location = new System.Drawing.Point(18, 360);
            this.bTrace.Name = "bTrace";
            this.bTrace.Size = new System.Drawing.Size(63, 23);
            this.bTrace.TabIndex = 9;
            this.bTrace.Text = "Trace >>";
            this.bTrace.Click += new System.EventHandler(this.BTraceClick);
            // 
            // bSubmit
            // 
            this.bSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSubmit.Location = new System.Drawing.Point(486, 468);
            this.bSubmit.Name = "bSubmit";
            this.bSubmit.Size = new System.Drawing.Size(72, 23);
            this.bSubmit.TabIndex = 2;
            this.bSubmit.Text = "Submit";
            this.bSubmit.Click += new System.EventHandler(this.BSubmitClick);
            // 
            // ExceptionForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(658, 508);
            this.Controls.Add(this.bSubmit);
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.lException);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " Futures Error";
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
