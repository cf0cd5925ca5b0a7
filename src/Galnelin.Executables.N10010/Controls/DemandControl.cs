using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Forms;
using Galnelin.Miscellaneous.N490003;

namespace Galnelin.Executables.N10010.Controls
{
	/// <summary>
	/// Summary description for DemandControl.
	/// </summary>
	internal class DemandControl : ScheduleControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		internal DemandControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region ScheduleControl Members

		/// <summary>
		/// An on-demand schedule has nothing to enter, so this always reports valid.
		/// </summary>
		internal override ScheduleEditorForm.InvalidEntry ValidateData()
		{
			ScheduleEditorForm.InvalidEntry entry = new ScheduleEditorForm.InvalidEntry();
			entry.Valid = true;
			return entry;
		}

		/// <summary>
		/// The cast throws InvalidCastException for any schedule that is not a Demand. Nothing from
		/// it is shown.
		/// </summary>
		internal override void LoadSchedule(ScheduleBase sbase)
		{
			Demand d = (Demand)sbase;
		}

		/// <summary>
		/// Each call builds a fresh Demand, and no state from the control goes into it.
		/// </summary>
		internal override ScheduleBase GetSchedule()
		{
			return new Demand();
		}

		#endregion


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
			// DemandControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DemandControl";
		}
		#endregion
	}
}
