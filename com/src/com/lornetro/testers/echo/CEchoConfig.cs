/*
 * Loads a properties file into a ResourceBundle at construction and reads values from it. A
 * missing or unreadable file throws CEchoException, so the getters can assume the bundle is set.
 */
using System;
using com.lornetro.util;
using java.io;
using java.util;

namespace com.lornetro.testers.echo {
	public class CEchoConfig {
		private ResourceBundle pResourceBundle;
		private void load(CXFile aConfigFile) {
			if (!aConfigFile.exists())
				throw new CEchoException(CEchoException.CANT_LOAD_CONFIG, "unknown file [%s].", aConfigFile.getAbsolutePath());
			try {
				pResourceBundle = new PropertyResourceBundle(new FileInputStream(aConfigFile));
			}
			catch (Exception e) {
				throw new CEchoException(CEchoException.CANT_LOAD_CONFIG, e);
			}
		}

		/// <summary>
		/// Appends each key as format(aFormat, key, value), putting aSeparator before an entry only
		/// when the builder already holds text; with " - %s=[%s]" and port=7 this gives " -
		/// port=[7]".
		/// </summary>
		public virtual java.lang.StringBuilder dumpPropertiesInSB(java.lang.StringBuilder aSB, String aFormat, String aSeparator) {
			for (Iterator it = pResourceBundle.keySet().iterator(); it.hasNext(); ) {
				String key = (String)it.next();
				if (aSB.length() > 0) aSB.append(aSeparator);
				aSB.append(java.lang.String.format(aFormat, key, getProperty(key)));
			}
			return aSB;
		}

		internal virtual String getProperty(String aId) {
			return pResourceBundle.getString(aId);
		}

		internal virtual int getIntProperty(String aId) {
			try {
				return java.lang.Integer.parseInt(getProperty(aId));
			}
			catch (Exception e) {
				return -1;
			}
		}

		internal CEchoConfig(CXFile aConfigFile) {
			pResourceBundle = null;
			load(aConfigFile);
		}

		public virtual String dumpProperties(String aFormat, String aSeparator) {
			return dumpPropertiesInSB(new java.lang.StringBuilder(), aFormat, aSeparator).toString();
		}

		internal virtual int getPort() {
			return getIntProperty("port");
		}
	}
}
