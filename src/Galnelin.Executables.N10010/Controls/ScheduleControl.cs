using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Forms;
using Galnelin.Miscellaneous.N490003;

namespace Galnelin.Executables.N10010.Controls
{
	/// <summary>
	/// Summary description for ScheduleControl.
	/// </summary>
	internal class ScheduleControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		internal ScheduleControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The default accepts any input. Controls with fields to check override this to report
		/// problems.
		/// </summary>
		internal virtual ScheduleEditorForm.InvalidEntry ValidateData()
		{
			return new ScheduleEditorForm.InvalidEntry(true, null, String.Empty);
		}

		/// <summary>
		/// Ignores the schedule here; overrides read it as their own schedule type.
		/// </summary>
		internal virtual void LoadSchedule(ScheduleBase sbase)
		{
		}

		/// <summary>
		/// Returns null, so only an override produces a schedule.
		/// </summary>
		internal virtual ScheduleBase GetSchedule()
		{
			return null;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ScheduleControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ScheduleControl";
		}
		#endregion
	}
}
