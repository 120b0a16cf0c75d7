/*
 * Drives the console's bottom status strip: the left label shows messages with an icon, the middle
 * label serves as the network activity monitor, and the right label plus a drop-down button show
 * the selected runtime and let the user pick another. Icons are loaded once in the constructor
 * into a table keyed by file name, and the text and monitor methods read them back by those keys.
 * Each update method re-invokes itself on the control's thread when called from another thread,
 * then groups its changes between SuspendLayout and ResumeLayout. The parameterless constructor
 * leaves configuration, helpers and the icon table empty.
 */
namespace BeldeLix.Console.Components
{
    using Resources;
    using Resources.Configuration;
    using Resources.Texts;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using Modules;
	using Traces;
	using Comm;
	using AdxComponents;
	using System.Collections.Generic;

	#region "ConsoleMainStatusBar"
	/// <summary>Extension for status bar</summary>
	public class ConsoleMainStatusBar : StatusStrip, IConsoleNetActivityMonitor
	{
		#region "Members"
		private readonly Config _cfgConfig;
		private readonly ITrace _traceHelper;
		private readonly IText _txtHelper;
		/// <summary>
		/// Filled by the constructor with the same file names passed to GetResource; ShowText reads
		/// "info16.ico" and ShowMonitor reads "communicate.ico" from it.
		/// </summary>
		private readonly Hashtable tblIcons = new Hashtable();
		private readonly ToolStripStatusLabel statusBarPanel1        = new ToolStripStatusLabel();
		private readonly ToolStripStatusLabel statusBarPanel2        = new ToolStripStatusLabel();
		private readonly ToolStripStatusLabel statusBarPanel3        = new ToolStripStatusLabel();
		private readonly ToolStripDropDownButton statusBarMenu        = new ToolStripDropDownButton();
		#endregion

		#region "Constructors"
		/// <summary>Constructor</summary>
		public ConsoleMainStatusBar()
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="pConfig">Console configuration</param>
		public ConsoleMainStatusBar(Config pConfig)
		{
			this._cfgConfig = pConfig;
			_traceHelper = ResourceHelper.GetModuleTrace(_cfgConfig);
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
            // 
            // statusBar1
            // 
            this.Dock = System.Windows.Forms.DockStyle.Bottom;
            // statusBarPanel1
            statusBarPanel1.AutoSize = true;
            statusBarPanel1.Width = 300;

            // statusBarPanel2
            statusBarPanel2.Width = 200;
            // Spring makes this panel take the width the other items leave over, so monitor text
            // sits between the message and the runtime display.
            statusBarPanel2.Spring = true;

            // statusPanelVerbose
            statusBarPanel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            statusBarPanel3.Width = 150;
            statusBarPanel3.AutoSize = true;

            // 
            // statusBar1
            // 
            this.Name = "statusBar";
			// The order of this array sets the left-to-right order: message, monitor, runtime
			// label, runtime drop-down.
			this.Items.AddRange(new ToolStripItem[] { this.statusBarPanel1, this.statusBarPanel2, this.statusBarPanel3, this.statusBarMenu });

			this.Size = new System.Drawing.Size(800, 22);
            this.Visible = true;
			// Each resource is cast to Icon, so a resource of another type throws
			// InvalidCastException here and stops construction.
			tblIcons.Add("error16.ico", (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "error16.ico", pConfig));
			tblIcons.Add("info16.ico", (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "info16.ico", pConfig));
			tblIcons.Add("warning16.ico", (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "warning16.ico", pConfig));
            tblIcons.Add("communicate.ico", (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "communicate.ico", pConfig));
        }
		#endregion

		#region "ShowRuntime(solution, selectRuntime)"
		/// <summary>Show the active runtime</summary>
		/// <param name="solution">Solution holding the runtimes</param>
		/// <param name="selectRuntime">Selected runtime</param>
		public void ShowRuntime(IAdxSolution solution, IAdxComponent selectRuntime)
		{
			Icon pIco = null;
			if (this.InvokeRequired)
			{
				// Re-enters this same method on the control's thread; Invoke waits for it to
				// finish, and this call does no update itself.
				this.Invoke(new ShowRuntimeDelegate(this.ShowRuntime), new object[] { solution, selectRuntime });
			}
			else
			{
				this.SuspendLayout();
				List<IAdxComponent> listRt = solution.ComponentRuntimeMains;

				// With several main runtimes the label shows the localized default-runtime text;
				// with one or none it shows the fixed "Runtime : " caption.
				this.statusBarPanel3.Text = listRt.Count > 1 ? _txtHelper.GetText("lblDefaultRuntime"): "Runtime : ";
				// pIco stays null in this method, so this always clears the runtime label's image.
				this.statusBarPanel3.Image = pIco != null ? pIco.ToBitmap() : null;
				this.statusBarMenu.DropDownItems.Clear();
				// The arrow appears only when there is more than one runtime to choose from.
				this.statusBarMenu.ShowDropDownArrow = listRt.Count > 1;
				// With no runtimes the list stays empty and the button keeps its previous text;
				// selectRuntime is only dereferenced when the list is non-empty.
				if (listRt.Count > 0)
				{
					// Caption format is short server name, " / ", runtime name, ":" and port; for
					// example server "srv1", runtime "RT1" and port "1801" give "srv1 / RT1:1801".
					this.statusBarMenu.Text = CAdxSolution.GetShortServername(selectRuntime.ServerName) + " / " + selectRuntime.Name + ":" + selectRuntime.GetStringValue("runtime.adxd.adxport");
					foreach (var item in listRt)
					{
						// The component is stored in Tag so Runtime_Click can recover it from the
						// clicked item; item.Name becomes the item's Name.
						ToolStripMenuItem it = new ToolStripMenuItem(CAdxSolution.GetShortServername(item.ServerName) + " / " + item.Name + ":" + item.GetStringValue("runtime.adxd.adxport"), null, new System.EventHandler(this.Runtime_Click), item.Name) { Tag = item };
						this.statusBarMenu.DropDownItems.Add(it);
					}
				}
				this.ResumeLayout(true);
				this.Invalidate(true);
			}
		}

		private void Runtime_Click(Object sender, EventArgs e)
		{
			// If the sender is not a ToolStripMenuItem or its Tag is not an IAdxComponent, c is
			// null and the click does nothing.
			IAdxComponent c = (sender as ToolStripMenuItem)?.Tag as IAdxComponent;
			if (c != null)
			{
				// This caption leaves out the server part that ShowRuntime adds, and the choice is
				// saved to settings only when the solution has more than one main runtime.
				this.statusBarMenu.Text = c.Name + ":" + c.GetStringValue("runtime.adxd.adxport");
				if(c.Solution.ComponentRuntimeMains.Count> 1)
				{
					SolutionHelper.SaveDefaultRuntimeInSettings(c);
				}
			}
		}
		private delegate void ShowRuntimeDelegate(IAdxSolution solution, IAdxComponent runtime);
		#endregion

		#region "ShowText(pstrText)"
		/// <summary>Show a text</summary>
		/// <param name="pstrText">text to display</param>
		public void ShowText(String pstrText)
		{
			// When the icon table is empty, the Hashtable indexer returns null and the message is
			// shown without an image.
			this.ShowText((Icon)this.tblIcons["info16.ico"], pstrText);
		}
		#endregion

		#region "ShowText(pIco, pstrText)"
		/// <summary>Show a text with an icon</summary>
		/// <param name="pIco">Icon to display</param>
		/// <param name="pstrText">text to display</param>
		public void ShowText(Icon pIco, String pstrText)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new ShowTextDelegate(this.ShowText), new object[] { pIco, pstrText });
			}
			else
			{
				this.SuspendLayout();
				this.statusBarPanel1.Text = pstrText;
				this.statusBarPanel1.Image = pIco != null ? pIco.ToBitmap() : null;
				this.ResumeLayout(true);
				this.Invalidate(true);
			}
		}
		private delegate void ShowTextDelegate(Icon pIco, String pstrText);
		#endregion

		#region IConsoleNetActivityMonitor Membres
		#region "ShowMonitor(pstrMessage)"
		/// <summary>Show the monitor</summary>
		/// <param name="pstrMessage">Message for hint</param>
		public void ShowMonitor(String pstrMessage)
		{
			this.UpdateMonitor((Icon)this.tblIcons["communicate.ico"], pstrMessage);
		}
		#endregion

		#region "HideMonitor()"
		/// <summary>Hide the monitor</summary>
		public void HideMonitor()
		{
			// An empty hint and null icon clear the middle panel's text and image; the panel
			// itself stays visible.
			this.UpdateMonitor(null, "");
		}
		#endregion

		#region "UpdateMonitor(pIco, pstrText)"
		/// <summary>Update the monitor</summary>
		/// <param name="pIco">Icon</param>
		/// <param name="pstrText">Hint</param>
		private void UpdateMonitor(Icon pIco, String pstrText)
		{
			if (this.InvokeRequired)
			{
				// Invoke is skipped unless the calling thread is Running (background or not), so the
				// update can be dropped when that thread is in some other state.
				if ((System.Threading.Thread.CurrentThread.ThreadState & ~System.Threading.ThreadState.Background) == System.Threading.ThreadState.Running)
				{
					this.Invoke(new UpdateMonitorDelegate(this.UpdateMonitor), new object[] { pIco, pstrText });
				}
			}
			else
			{
				this.SuspendLayout();
				this.statusBarPanel2.Text = pstrText;
				this.statusBarPanel2.Image = pIco != null ? pIco.ToBitmap() : null;
				this.ResumeLayout(true);
				this.Invalidate(true);
			}
		}
		private delegate void UpdateMonitorDelegate(Icon pIco, String pstrText);
		#endregion
		#endregion
	}
	#endregion
}
