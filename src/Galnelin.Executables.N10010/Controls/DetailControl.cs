/*
 * Shows a titled box that collects link or label rows and then grows or shrinks its own height
 * toward the height those rows need, using a timer. Callers add rows with AddLink or AddLabel,
 * which only queue them in the list; UpdateLayout then recomputes the target height, starts the
 * animation and attaches the queued rows to the inner panel. Clear detaches and disposes the
 * queued rows so the next batch starts empty. The title strip is painted by hand with rounded top
 * corners, and its path, format and brush are built on the first paint and disposed with the
 * control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Galnelin.Executables.N10010.Controls
{
	/// <summary>
	/// Summary description for DetailControl.
	/// </summary>
	internal class DetailControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Rows queued by AddLink and AddLabel, in the order they were added until UpdateLayout
		/// reverses them.
		/// </summary>
		private System.Collections.ArrayList list;
		private string caption;

		/// <summary>
		/// Timer interval in ms once the animation is under way; the growth step only starts to
		/// grow after the interval has come down to this value.
		/// </summary>
		private const int TINTERVAL = 25;
		private const int TCHANGE = 25;
		private const int ADJCHANGE = 10;
		private int animationrate = 50;

		/// <summary>
		/// Pixels moved per tick; starts at 1 and grows by ADJCHANGE each tick after the first.
		/// </summary>
		private int adjustmentheight;
		/// <summary>
		/// Target height: the title, the padding, ADJCHANGE and the sum of the row heights.
		/// </summary>
		private int expandedheight;
		private bool done;
		private bool expanding;

		private GraphicsPath path;
		private StringFormat sf;
		private SolidBrush b;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.Panel titlelabel;
		private System.Windows.Forms.Panel panel3;
		private bool showheader = true;

		internal DetailControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			if (components == null)
				components = new System.ComponentModel.Container();

			list = new System.Collections.ArrayList();

			// Created inside the components container so that disposing components also disposes
			// the timer.
			timer = new System.Windows.Forms.Timer(components);
			timer.Interval = TINTERVAL;
			timer.Tick += new EventHandler(timerevent);

			// Sets the target to the empty-box height before any rows exist.
			ResetHeight();
		}

		internal string Title
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}

		internal bool ShowHeader
		{
			get
			{
				return showheader;
			}
			set
			{
				showheader = value;
				titlelabel.Visible = showheader;
			}
		}

		private void StartAnimation()
		{
			// Chooses the direction once: grow if below the target, otherwise shrink, including
			// when already at the target.
			expanding = (this.Height < expandedheight) ? true : false;
			done = false;
			adjustmentheight = 1;
			timer.Interval = animationrate;
			timer.Enabled = true;
		}

		private void timerevent(object sender, EventArgs e)
		{
			// The first tick starts at animationrate (50) and drops the interval to 25; every
			// later tick adds 10 to the step. Growing from 45 to a target of 100 gives steps of 1,
			// 11, 21, reaching 78, and the next step of 31 would pass 100, so the height is set to
			// 100 and the timer stops.
			if (timer.Interval > TINTERVAL)
				timer.Interval -= TCHANGE;
			else
				adjustmentheight += ADJCHANGE;

			if (expanding)
			{
				if (this.Height + adjustmentheight < expandedheight)
					this.Height += adjustmentheight;
				else
				{
					this.Height = expandedheight;
					done = true;
				}
			}
			else
			{
				if (this.Height - adjustmentheight >= expandedheight)
					this.Height -= adjustmentheight;
				else
				{
					this.Height = expandedheight;
					done = true;
				}
			}

			if (done)
				timer.Enabled = false;
		}

		/// <summary>
		/// With the designer values this is 23 + 2 + 2 + 10 = 37 pixels, before any row heights are
		/// added.
		/// </summary>
		private void ResetHeight()
		{
			expandedheight = 0;
			expandedheight += titlelabel.Height;
			expandedheight += DockPadding.Top + DockPadding.Bottom;
			expandedheight += ADJCHANGE;
		}

		internal LinkLabel AddLink(string text)
		{
			LinkLabel l = new LinkLabel();
			l.Dock = DockStyle.Top;
			l.Location = new System.Drawing.Point(0, 0);
			l.Size = new System.Drawing.Size(146, 18);
			l.TabIndex = 0;
			l.TabStop = true;
			l.Text = text;
			l.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// The row is only queued here; it becomes visible after UpdateLayout.
			list.Add(l);

			return l;
		}

		internal Label AddLabel()
		{
			Label l = new Label();
			l.Dock = DockStyle.Top;
			l.Location = new System.Drawing.Point(0, 0);
			l.Size = new System.Drawing.Size(146, 18);
			l.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			list.Add(l);

			return l;
		}

		internal void Clear()
		{
			// Removes the rows from the panel before disposing them, then empties the queue so
			// UpdateLayout does not add them again.
			panel3.Controls.Clear();
			foreach(Control c in list)
				c.Dispose();
			list.Clear();
		}

		internal void UpdateLayout()
		{
			// Controls docked to Top stack with the last collection entry on top, so reversing
			// makes rows show in the order they were added.
			list.Reverse();
			ResetHeight();

			// Each row adds its height, 18 pixels by default, so three labels give a target of 37
			// + 54 = 91.
			foreach(Control c in list)
				expandedheight += c.Height;

			StartAnimation();
			panel3.Controls.AddRange((Control[])list.ToArray(typeof(Control)));
		}

		private void TitlelabelPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = titlelabel.ClientRectangle;

			// Built only on the first paint from that paint's rectangle and reused afterwards: a
			// straight left edge, a 10-pixel arc at each top corner and a closing bottom edge.
			if (path == null)
			{
				path = new GraphicsPath();

				System.Drawing.Rectangle arc = new Rectangle(r.X, r.Y, ADJCHANGE, ADJCHANGE);
				path.StartFigure();
				path.AddLine(new Point(r.X, r.Bottom), new Point(arc.X, arc.Bottom));
				path.AddArc(arc, 180, 90);

				Point p = new Point(arc.Right, arc.Y);
				arc.Offset(r.Width - arc.Width, 0);
				path.AddLine(p, new Point(arc.X, arc.Y));
				path.AddArc(arc, 270, 90);
				p.X = r.Right;
				p.Y = r.Bottom;
				path.AddLine(new Point(arc.Right, arc.Bottom), p);
				path.CloseFigure();
			}

			if (sf == null)
			{
				sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Center;
			}

			if (b == null)
				b = new SolidBrush(Color.FromArgb(145, 178, 235));

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.FillPath(b, path);

			// Moves the text 5 pixels in from the rounded left edge; sf centres it vertically.
			r.Offset(5, 0);
			g.DrawString(Title, Font, Brushes.DarkBlue, r, sf);
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();

				// path, sf and b are created lazily by the paint handler, so they may still be
				// null here.
				if (path != null)
					path.Dispose();

				if (sf != null)
					sf.Dispose();

				if (b != null)
					b.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel3 = new System.Windows.Forms.Panel();
			this.titlelabel = new System.Windows.Forms.Panel();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(2, 25);
			this.panel3.Name = "panel3";
			this.panel3.Padding = new System.Windows.Forms.Padding(5);
			this.panel3.Size = new System.Drawing.Size(146, 18);
			this.panel3.TabIndex = 3;
			// 
			// titlelabel
			// 
			this.titlelabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.titlelabel.Location = new System.Drawing.Point(2, 2);
			this.titlelabel.Name = "titlelabel";
			this.titlelabel.Size = new System.Drawing.Size(146, 23);
			this.titlelabel.TabIndex = 2;
			this.titlelabel.Text = "Title";
			this.titlelabel.Paint += new System.Windows.Forms.PaintEventHandler(this.TitlelabelPaint);
			// 
			// DetailControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.titlelabel);
			this.Name = "DetailControl";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.Size = new System.Drawing.Size(150, 45);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
