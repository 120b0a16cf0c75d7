#region Using directives
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	
	using System.Xml.XPath;
	
	
	using log4net;
	using BeldeLix.Console.AdxComponents;
	using BeldeLix.Console.CommonControls;
	using BeldeLix.Console.ModulesCommons;
	using BeldeLix.Console.ModulesCommons.Forms;
	using BeldeLix.Console.Resources;
	using BeldeLix.Console.Resources.Configuration;
	using BeldeLix.Console.Comm;
	using BeldeLix.Console.Comm.Client;
#endregion
namespace BeldeLix.Console.BusObj.Forms
{
	/// <summary>
	/// Solution list window showing the product icon of each solution.
	/// </summary>
	public class FrmLstSolBi : FrmLstSol
	{
		/// <summary>
		/// Constructor defining the window 
		/// </summary>
		/// <param name="plstSols">list of solutions</param>
		/// <param name="pConfig">Object with the configuration</param>
		public FrmLstSolBi(CAdxSolutionList plstSols, Config pConfig) : base(plstSols, pConfig)  {

		}
		protected override void LoadSolutions(ICollection pLstSol) {
			// fill list
			foreach (IAdxSolution solution in pLstSol) {
				// Each solution appends its own icon to the small image list. The returned index
				// ties the row to that image, even when the list already holds images.
				int imgIdx=this.listView1.SmallImageList.Images.Add(ModuleCtrl.GetProductIcon(solution.Type,true,_cfgConfig).ToBitmap(),Color.Transparent);
				ListViewItem item=new ListViewItem(new string[] {solution.Name,solution.Label,""},imgIdx);
				// The row keeps the solution object itself, so a selected row maps back to it
				// without matching by name.
				item.Tag=solution;
				this.listView1.Items.Add(item);
			}
			// Rows are added unsorted; the sort runs once after the loop.
			this.listView1.Sort();
			return;
		}
	}
}
