/*
 * Shows a dialog describing an exception and the environment it happened in, and can mail a report
 * of it. Setting the Exception property copies the exception's details and facts about the
 * machine, user and executing assembly into labels and text boxes. The Submit handler reads those
 * controls back, not the stored exception, builds an indented XML document in memory, and mails it
 * through an SMTP server on the local host. The controls are therefore the state shared between
 * the setter and Submit; submitting before the property is set sends the designer's default texts.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Net.Mail;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;

namespace Galnelin.Executables.N100003.Forms
{
	/// <summary>
	/// Shows the details of an exception. Setting Exception fills the labels, and Submit mails them
	/// as an XML report.
	/// </summary>
	internal class ExceptionForm : System.Windows.Forms.Form
	{
		private System.Exception ex;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lException;
		private System.Windows.Forms.Label lDateTime;
		private System.Windows.Forms.Label Label2;
		private System.Windows.Forms.Label Label3;
		private System.Windows.Forms.Label lMachineName;
		private System.Windows.Forms.Label Label5;
		private System.Windows.Forms.Label Label6;
		private System.Windows.Forms.Label Label7;
		private System.Windows.Forms.Label Label8;
		private System.Windows.Forms.Label Label9;
		private System.Windows.Forms.Label Label10;
		private System.Windows.Forms.Label lIPAddress;
		private System.Windows.Forms.Label lCurrentUser;
		private System.Windows.Forms.Label lProduct;
		private System.Windows.Forms.Label lAssembly;
		private System.Windows.Forms.Label lCodeBase;
		private System.Windows.Forms.Label lVersion;
		private System.Windows.Forms.Label Label1;
		private System.Windows.Forms.Label Label4;
		private System.Windows.Forms.Label lMethod;
		private System.Windows.Forms.Label Label13;
		private System.Windows.Forms.TextBox lMessage;
		private System.Windows.Forms.Button bClose;
		private System.Windows.Forms.Panel Panel1;
		private System.Windows.Forms.Button bSubmit;
		private System.Windows.Forms.Button bTrace;
		private System.Windows.Forms.TextBox lTrace;

		#region Constructor
		internal ExceptionForm()
		{
			InitializeComponent();
			Images image = new Images();
			// The icon is loaded by resource name after InitializeComponent, so it replaces
			// whatever icon the designer settings give the form.
			Icon = image.GetEmbeddedIcon("Courier.ico");
		}
		#endregion

		#region Properties
		internal System.Exception Exception
		{
			get { return ex; }
			// All labels are filled at the moment of assignment, so the date shown is the time the
			// exception is set, not the time the form is displayed.
			set
			{
				ex = value;
				lException.Text = "Futures encountered an unexpected error";

				Computer computer = new Computer();
				// GetExecutingAssembly returns the assembly containing this form, so product, code
				// base, name and version describe it rather than the assembly where the exception
				// was thrown.
				Assembly asm = Assembly.GetExecutingAssembly();
				lDateTime.Text	= DateTime.Now.ToString();
				lMachineName.Text = Environment.MachineName;
				lCurrentUser.Text = Environment.UserName;
				// Only the first entry of the resolved address list is shown; a machine with
				// several addresses shows whichever one the lookup returns first.
				IPHostEntry he = Dns.GetHostEntry(Environment.MachineName);
				IPAddress [] address = he.AddressList;
				lIPAddress.Text = address[0].ToString();

				Type type = typeof(AssemblyProductAttribute);
				object[] attribs = asm.GetCustomAttributes(type, false);
				// The cast and the [0] index need the assembly to carry an
				// AssemblyProductAttribute.
				lProduct.Text = ((AssemblyProductAttribute)attribs[0]).Product;

				lCodeBase.Text = asm.CodeBase;
				lAssembly.Text = asm.FullName;
				lVersion.Text = asm.GetName().Version.ToString();
				// TargetSite can be null. In that case lMethod keeps its current text.
				if(ex.TargetSite != null)
					lMethod.Text = ex.TargetSite.Name;
				lMessage.Text = ex.Message;
				// An exception that was never thrown has a null stack trace, so the trace box and
				// the report's trace section end up empty.
				lTrace.Text	= ex.StackTrace;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Both branches change the height by the same 100, so each pair of clicks returns the form
		/// to its starting size.
		/// </summary>
		private void BTraceClick(object sender, EventArgs e)
		{
			if(!lTrace.Visible)
			{
				// lTrace and Panel1 are anchored on all four sides, so growing the form by 100
				// also stretches them; the 27-pixel trace box becomes 127 pixels tall.
				Height = Height + 100;
				lTrace.Visible = true;
				bTrace.Text = "Trace <<";
			}
			else
			{
				Height = Height - 100;
				lTrace.Visible = false;
				bTrace.Text = "Trace >>";
			}
		}
		private void BSubmitClick(object sender, EventArgs e)
		{
			// The XML is built in memory and only turned into a string for the mail body; nothing
			// is written to disk.
			MemoryStream memoryStream = new MemoryStream();
			// With false, no byte order mark is written, so the decoded body does not begin with a
			// U+FEFF character.
			UTF8Encoding encoding = new UTF8Encoding(false);
			XmlTextWriter writer = new XmlTextWriter(memoryStream, encoding);
			// With Indented formatting, each nesting level is indented by four of the writer's
			// indent characters.
			writer.Indentation = 4;
			writer.Formatting = Formatting.Indented;
			// Passing true writes standalone="yes" in the declaration.
			writer.WriteStartDocument(true);
			// Every report element is a direct child of this single root element, in the order
			// written below.
			writer.WriteStartElement("errorreport");

			writer.WriteElementString("product", lProduct.Text);
			writer.WriteElementString("version", lVersion.Text);
			writer.WriteElementString("exception", lException.Text);
			writer.WriteElementString("date", lDateTime.Text);
			writer.WriteElementString("codebase", lCodeBase.Text);
			writer.WriteElementString("assembly", lAssembly.Text);
			writer.WriteStartElement("message");
			// Message and trace go into CDATA, so markup characters in them are not escaped.
			writer.WriteCData(lMessage.Text);
			writer.WriteEndElement();
			writer.WriteStartElement("trace");
			writer.WriteCData(lTrace.Text);
			writer.WriteEndElement();

			writer.WriteEndElement();
			writer.WriteEndDocument();
			// The writer must be flushed before the stream is read, or buffered output would be
			// missing from the body.
			writer.Flush();
			// The body holds only product, version, exception, date, code base, assembly, message
			// and trace. Machine name, IP, user and method are not sent.
			string msgbody = Encoding.UTF8.GetString(memoryStream.ToArray());

			Registry registry = new Registry();
			// The report is sent from and to the same registry address.
			MailAddress from = new MailAddress(registry.ErrorReport);
			MailAddress to = new MailAddress(registry.ErrorReport);
			MailMessage mm = new MailMessage(from, to);
			mm.Priority = MailPriority.High;
			mm.IsBodyHtml = false;
			mm.SubjectEncoding = Encoding.UTF8;
			mm.BodyEncoding = Encoding.UTF8;
			// The product name goes into the subject, so reports from different products can be
			// told apart without opening the body.
			mm.Subject = "Exception report - " + lProduct.Text;
			mm.Body = msgbody;
			// The writer is closed only after the body string has been taken from the stream.
			writer.Close();

			try
			{
				// This uses the SMTP server on the local machine. Any exception thrown in this
				// block ends in the "could not connect" message.
				using (SmtpClient client = new SmtpClient("localhost"))
				{
					client.Send(mm);
				}
				MessageBox.Show("Thank you for helping improve Courier.", "Error reporting", MessageBoxButtons.OK);
			}
			catch
			{
				MessageBox.Show("We appreciate your effort to improve Courier" + Environment.NewLine + "However Courier could not connect to the mail server to send the error information.", "Error reporting", MessageBoxButtons.OK);
			}
			// The message is disposed after either outcome of the send, once no further use of it
			// remains.
			mm.Dispose();
		}
		private void BCloseClick(object sender, EventArgs e) 
		{
			// Closing sends nothing; a report leaves the form only through Submit.
			Close();
		}
		#endregion

		#region "Clean up"
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose call, not when the runtime
			// finalizes the form.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			// The base Form disposal releases the child controls, including the panel and its
			// labels.
			base.Dispose( disposing );
		}
		#endregion

		#region "Windows Form Designer generated code"
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
		#endregion
	}
}
