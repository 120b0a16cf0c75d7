using System;
using System.Windows.Forms;

namespace BeldeLix.Console.BusObj
{
   /// <summary>
   /// Key templates take the module name through "{0}" before lookup; the dictionary file name here
   /// is the fallback when the dictionary key has no value.
   /// </summary>
   public static class BusObjCST
   {
       
        /// <summary>
        /// Busobj module enabled key prefix
        /// </summary>
       public static readonly string CST_MODULE_BUSOBJ_ENABLED_KEY = "config.{0}.module.enabled";

        /// <summary>
        /// Busobj dictionary module key prefix
        /// </summary>
        public static readonly string CST_MODULE_DICTIONARY_BUSOBJ_KEY = "config.{0}.resources.dictionary.busobj";

        /// <summary>
        /// Nom du fichier dictionnaire par défaut pour le composant BusObj
        /// </summary>
        public static readonly string CST_DEFAULT_DICTIONARY_BUSOBJ_FILE = "bo_dict.xml";

        /// <summary>
        /// Set it to true to enable reset configuration buttons in the add or edition component screen (except this busobj)
        /// </summary>
        public static readonly string CST_MODULE_BUSOBJ_FORCERESET_ENABLED_KEY = "config.{0}.configuration.resetenabled";

        /// <summary>
        /// Name of the file that must be found AT THE ROOT of the server
        /// It is called to determine the publication area.
        /// </summary>
        public static readonly string CST_PUBLISH_FILENAME = "boworld.xml";

        /// <summary>
        /// Help file of the module
        /// </summary>
        public static readonly string CST_HELP_CHM = "ADX_Help_Install.chm";

        /// <summary>
        /// Help topic of the business objects server screen
        /// </summary>
        public static readonly string CST_HELP_HTM_SERVER = "CONSOLE/SRVBUSOBJ.htm";


    }
}
