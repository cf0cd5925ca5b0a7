using System;
using System.Windows.Forms;

namespace Galnelin.Executables.N10010.Forms
{
	/// <summary>
	/// The main window: the client list with its details, and the menu to the other windows.
	/// </summary>
	internal partial class MainForm : Form
	{
		internal MainForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		void MainFormLoad(object sender, EventArgs e)
		{
			Properties.Settings.SetFormSize(this);
			Properties.Settings.SetFormLocation(this);

			// The list makes no criteria of the query and filter: every client is listed.
			mainPanel.SetClientList(string.Empty, 0);
		}

		/// <summary>
		/// The list keeps no settings of its own, so its columns are stored here before the
		/// settings file is written.
		/// </summary>
		void MainFormFormClosing(object sender, FormClosingEventArgs e)
		{
			mainPanel.StoreColumnProperties();
			Properties.Settings.StoreFormSize(this);
			Properties.Settings.StoreFormLocation(this);
			Properties.Settings.Save();
		}

		void NewClientClick(object sender, EventArgs e)
		{
			mainPanel.NewClient();
		}

		/// <summary>
		/// Modal, because the error log's data set name allows one window at a time.
		/// </summary>
		void ErrorLogClick(object sender, EventArgs e)
		{
			ErrorlogForm f = new ErrorlogForm();
			f.ShowDialog(this);
			f.Dispose();
		}

		/// <summary>
		/// Modal, because the groups' data set name allows one window at a time. The selected
		/// client's details are shown anew, as its groups may have changed.
		/// </summary>
		void GroupsClick(object sender, EventArgs e)
		{
			GroupAdministrationForm f = new GroupAdministrationForm();
			f.ShowDialog(this);
			f.Dispose();
			mainPanel.PerformSelect();
		}

		/// <summary>
		/// Modal, because the editor's data set name allows one window at a time.
		/// </summary>
		void SchedulesClick(object sender, EventArgs e)
		{
			ScheduleEditorForm f = new ScheduleEditorForm();
			f.ShowDialog(this);
			f.Dispose();
		}
	}
}
