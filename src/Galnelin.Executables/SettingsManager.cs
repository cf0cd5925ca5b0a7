/*
 * Persists form sizes, form positions and list view column layouts in the inherited configuration
 * node tree, and reads or writes that tree as one file whose path comes from Registry. Form values
 * sit under a "forms" section, keyed by the form's type name plus "size" or "location". Column
 * layouts sit in a "columns" child of that section. Set methods apply stored values, or record the
 * current ones when none exist, and Store methods overwrite them. Changes reach disk only through
 * Save.
 */
using System;

using Galnelin.XML.N470005;

using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace Galnelin.Executables
{
	class SettingsManager : Configuration
	{
		internal SettingsManager()
		{
		}

		#region Location/Size

		/// <summary>
		/// When no size is stored, the form keeps its current size and that size is recorded, so
		/// the first run sets the default that later runs restore.
		/// </summary>
		internal void SetFormSize(Form frm)
		{
			String nodeName = frm.GetType().Name + "size";

			SizeConverter convertor = new SizeConverter();

			Node node = FindKeySection("forms");
			if (node == null) node = CreateKey(Root, "forms");

			Node sizeNode = FindNode(node, nodeName, false);
			if (sizeNode == null)
			{
				CreateNode(node, nodeName, convertor.ConvertToString(frm.Size));

				frm.Size = frm.Size;
			}
			else
			{
				frm.Size = (Size)convertor.ConvertFromString(sizeNode.Value);
			}
		}

		internal void StoreFormSize(Form frm)
		{
			String nodeName = frm.GetType().Name + "size";

			SizeConverter convertor = new SizeConverter();

			Node node = FindKeySection("forms");
			if (node == null) node = CreateKey(Root, "forms");

			Node sizeNode = FindNode(node, nodeName, false);
			if (sizeNode == null)
			{
				CreateNode(node, nodeName, convertor.ConvertToString(frm.Size));
			}
			else
			{
				sizeNode.Value = convertor.ConvertToString(frm.Size);
			}
		}

		internal void SetFormLocation(Form frm)
		{
			String nodeName = frm.GetType().Name + "location";

			PointConverter convertor = new PointConverter();

			Node node = FindKeySection("forms");
			if (node == null) node = CreateKey(Root, "forms");

			Node locationNode = FindNode(node, nodeName, false);
			if (locationNode == null)
			{
				Computer comp = new Computer();

				Rectangle screenRect = comp.ScreenRectAtCursor();
				// With no saved position the form is centred on the screen under the cursor; a
				// 200x100 form on a 1920x1080 screen at (0, 0) gets (860, 490).
				Point p = new Point(screenRect.X + (int)((screenRect.Width - frm.Width) * 0.5), screenRect.Y + (int)((screenRect.Height - frm.Height) * 0.5));

				// The centred point is recorded, so later calls restore it instead of centring
				// again under the cursor.
				CreateNode(node, nodeName, convertor.ConvertToString(p));
				frm.Location = p;
			}
			else
			{
				frm.Location = (Point)convertor.ConvertFromString(locationNode.Value);
			}
		}

		internal void StoreFormLocation(Form frm)
		{
			String nodeName = frm.GetType().Name + "location";

			PointConverter convertor = new PointConverter();

			Node node = FindKeySection("forms");
			if (node == null) node = CreateKey(Root, "forms");

			Node locationNode = FindNode(node, nodeName, false);
			if (locationNode == null)
			{
				CreateNode(node, nodeName, convertor.ConvertToString(frm.Location));
			}
			else
			{
				locationNode.Value = convertor.ConvertToString(frm.Location);
			}
		}

		#endregion

		#region Persist/Restore column state

		Node ColumnsElement()
		{
			// Unlike the size and location methods, this does not create the forms section, so
			// that section must already exist before column state is read or written.
			Node root = FindKeySection("forms");
			Node n = root.FindNode("columns", false);
			if (n == null)
			{
				n = new Node("columns");
				root.AddNode(n);
			}

			return n;
		}

		String ColumnElementName(ListView lv)
		{
			// The key joins the form's Name and the list view's Name, for example Main.fileList.
			// The form must be found, since its Name is read.
			return String.Format("{0}.{1}", lv.FindForm().Name, lv.Name);
		}

		Node FindListViewColumnNode(ListView lv)
		{
			if (lv.FindForm() == null) return null;

			return ColumnsElement().FindNode(ColumnElementName(lv), false);
		}
		Node CreateLVColumnNode(ListView lv)
		{
			Node cols = ColumnsElement();
			Node lvNode = new Node(ColumnElementName(lv), lv.Name);
			cols.AddNode(lvNode);

			return lvNode;
		}

		internal void Load()
		{
			Registry registry = new Registry();
			String fileName = registry.ConfigurationFilePath;

			if (!File.Exists(fileName)) throw new FileNotFoundException(String.Format("Configuration file {0} not found", fileName));

			String content;
			using (StreamReader sr = new StreamReader(fileName))
			{
				content = sr.ReadToEnd();
			}

			Load(content);
		}
		internal void Save()
		{
			Registry registry = new Registry();
			String fileName = registry.ConfigurationFilePath;


			String content = Serialize();

			// The old file is replaced only by a fully written new one, so a failure while writing
			// leaves it as it was.
			using (StreamWriter sw = new StreamWriter(fileName + ".new"))
			{
				sw.Write(content);
				sw.Flush();
			}
			// File.Move fails if the destination exists, so the old file is removed first.
			if (File.Exists(fileName)) File.Delete(fileName);
			File.Move(fileName + ".new", fileName);
		}

		internal void SetColumnProperties(ListView lv)
		{
			Node lvNode = FindListViewColumnNode(lv);
			if (lvNode == null) return;

			// The list view node's first attribute is the View name that StoreColumnProperties
			// wrote, such as Details.
			if (lvNode.Attributes != null) lv.View = (View)Enum.Parse(typeof(View), lvNode.Attributes[0].Value);

			Node[] colnodes = lvNode.Nodes;
			foreach (ColumnHeader ch in lv.Columns)
			{
				// Column nodes are matched by their first attribute, the column's index.
				Node chn = Array.Find(colnodes, delegate(Node n) { return (n.Attributes[0].Value == ch.Index.ToString()); });
				if (chn == null) continue;

				Win32.LV_COLUMN lvc = new Win32.LV_COLUMN();
				lvc.mask = Win32.LVCF_ORDER;
				lvc.iOrder = Convert.ToInt32(chn.Attributes[1].Value);
				// The native column is addressed by the node's position among the stored nodes.
				// That position matches the column index when StoreColumnProperties wrote the
				// nodes in column order.
				Win32.SendMessage(lv.Handle, Win32.LVM_SETCOLUMN, Array.IndexOf<Node>(colnodes, chn), ref lvc);
				ch.Width = Convert.ToInt32(chn.Attributes[2].Value);
			}
		}

		internal void StoreColumnProperties(ListView lv)
		{
			Node lvNode = FindListViewColumnNode(lv);
			if (lvNode == null) lvNode = CreateLVColumnNode(lv);

			if (lvNode.Attributes == null) lvNode.AddAttribute("style", lv.View.ToString());
			else lvNode.Attributes[0].Value = lv.View.ToString();

			// Old column nodes are dropped first, so the stored set matches the current columns,
			// in Columns order.
			lvNode.RemoveNodes();
			foreach (ColumnHeader ch in lv.Columns)
			{
				Node n = new Node("column");

				n.AddAttribute("index", ch.Index.ToString());

				Win32.LV_COLUMN lvc = new Win32.LV_COLUMN();
				lvc.mask = Win32.LVCF_ORDER;
				// With only LVCF_ORDER in the mask, the control fills just iOrder, the column's
				// display position. A column at index 2 dragged to the front is stored as index 2,
				// order 0.
				Win32.SendMessage(lv.Handle, Win32.LVM_GETCOLUMN, ch.Index, ref lvc);
				n.AddAttribute("order", lvc.iOrder.ToString());

				n.AddAttribute("width", ch.Width.ToString());

				lvNode.AddNode(n);
			}
		}

		#endregion
	}
}
