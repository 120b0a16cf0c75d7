using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Documentation.Forms;
namespace BeldeLix.Console.Documentation.ResultPanes
{
				/// <summary>
				/// Description résumée de DocumentationServerPanel.
				/// </summary>
				partial class DocumentationServerPanel
				{

            private BeldeLix.Console.CommonControls.AdxComposant adxComposant1;
				}
}
