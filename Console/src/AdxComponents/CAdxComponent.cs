using System;
using System.Collections;
using System.Xml;
using System.IO;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.AdxComponents
{
	/// <summary>
	/// Base class for treat some Lornetro component like a package or collaboration.  For components type implementations, report CAdxComponentsFactory.
	/// </summary>
	public class CAdxComponent : IAdxComponent
	{
		protected Config _cfgConfig;

		/// <summary>
		/// Create a null instance.
		/// </summary>
		public CAdxComponent(Config pConfig)
		{
			_cfgConfig=pConfig;
		}

		/// <summary>
		/// Create an instance and initialze fields from an Xml document.
		/// </summary>
		/// <param name="pxmlNode"></param>
		public CAdxComponent(XmlDocument pxmlNode, Config pConfig):this(pConfig)
		{
			// The result of FromXml is discarded, so a rejected document leaves this instance with
			// no name, family or property entries.
			this.FromXml(pxmlNode);
		}

		/// <summary>
		/// Build an Xml document describing the component and all its properties.  At each call, a new XmlDocument is build.
		/// </summary>
		/// <returns>XmlDocument containing the module definition.</returns>
		public virtual XmlDocument ToXml()
		{
			XmlDocument _xmlReturn=new XmlDocument();
			// Name, family and type are pasted into markup unescaped. A quote, '<' or '&' in them
			// makes LoadXml throw, and null values become empty attributes.
			_xmlReturn.LoadXml("<module name=\""+this.Name+"\" family=\""+this.Family+"\" type=\""+this.Type+"\" />");

			// The keys come from a SortedList, so child elements are written in sorted key order.
			// Each key must be a valid XML element name, or CreateElement throws.
			foreach(string _key in this.Keys())
			{
				XmlNode _xmlNode=_xmlReturn.CreateElement(_key) ;
				_xmlNode.InnerText=this.GetStringValue(_key) ;
				_xmlReturn.DocumentElement.AppendChild(_xmlNode) ;
			}

			return _xmlReturn ;
		}

		/// <summary>
		/// Build an CAdxComponent instance from a XmlNode.  This is used for treating Lornetro composnents like Enterprise Server instances, Adoinx packages...
		/// </summary>
		/// <param name="pxmlNode">The module packages XmlDocument</param>
		/// <returns>An CAdxComponent object or null on error.</returns>
		public virtual IAdxComponent FromXml(XmlDocument pxmlNode)
		{
			// The document is rejected, returning null and changing nothing, unless the root is
			// <module> with name, type and family attributes. Clear() runs only after those checks
			// pass and always returns true. A null document throws.
			if((pxmlNode.DocumentElement.Name=="module")&&(pxmlNode.DocumentElement.Attributes["name"]!=null)&&(pxmlNode.DocumentElement.Attributes["type"]!=null)&&(pxmlNode.DocumentElement.Attributes["family"]!=null)&&(this.Clear()))
			{
				this.Name=pxmlNode.DocumentElement.Attributes["name"].InnerText ;
				this.Type=pxmlNode.DocumentElement.Attributes["type"].InnerText ;
				// Family must be set before the Path, ServerName, Version and Status setters
				// below, because it builds the keys those setters write under.
				this.Family=pxmlNode.DocumentElement.Attributes["family"].InnerText ;
				// These resets write empty "path", "servername" and "version" entries under the
				// family keys, so the element list below can overwrite them.
				this.Path="";
				this.ServerName="";
				this.Status=CAdxComponentStatus.UNKNOW ;
				this.Version="";
				// These links are cleared rather than read from XML. The caller is expected to set
				// them afterwards, as CAdxInstall does with AdxInstall.
				this.Solution = null;
				this.AdxInstall = null;
				this.Requirements = null;

				foreach(XmlNode _xmlNode in pxmlNode.DocumentElement.ChildNodes)
				{
					if(_xmlNode.NodeType==XmlNodeType.Element)
					{
						// Each child element becomes a property named by its element name,
						// lower-cased, and holding its flattened InnerText. Later duplicates
						// overwrite earlier ones, and elements named like a family key also update
						// the matching field.
						this.SetOrAdd(_xmlNode.Name,_xmlNode.InnerText) ;
					}
				}
				return this ;
			} // End ofif(...)
			return null ;
		}

		/// <summary>
		/// Get or set the parent AdxSolution if it exists for this Adx package.
		/// </summary>
		public virtual IAdxSolution Solution { get; set; }

		/// <summary>
		/// Get or set the reference CAdxInstall for the current module.
		/// </summary>
		public virtual CAdxInstall AdxInstall { get; set; }

		/// <summary>
		/// Get or set the module's name.
		/// </summary>
		public virtual string Name 
		{
			get
			{
				return _strName;
			}
			set
			{
				// Stored upper-case in the current culture. Null throws NullReferenceException.
				this._strName=value.ToUpper() ;
			}
		}
		protected string _strName=null ;

		/// <summary>
		/// Get or set the module's type.  This is application dependent.
		/// </summary>
		public virtual string Type { get; set; }

		/// <summary>
		/// Get or set the module's family.
		/// </summary>
		public virtual string Family 
		{
			get
			{
				return this._strFamily;
			}
			set
			{
				this._strFamily=value.ToUpper() ;
				// The keys use the lower-cased family. For example, family "Server" is stored as
				// "SERVER" with path key "component.server.path". Entries kept under an earlier
				// family's keys are not moved.
				this._strPathKey="component."+this._strFamily.ToLower()+".path";
				this._strVersionKey="component."+this._strFamily.ToLower()+".version";
				this._strStatusKey="component."+this._strFamily.ToLower()+".installstatus";
				this._strServerNameKey="component."+this._strFamily.ToLower()+".servername";
			}
		}
		protected string _strFamily=null ;

		/// <summary>
		/// Get or set the module's installed path.
		/// </summary>
		public virtual string Path 
		{
			get
			{
				return this._strPath;
			}
			set
			{
				// Writes through UpdateProperties so that the field and the property entry stay
				// equal. It throws if Family has not been set, because the key is then null.
				this.UpdateProperties(this._strPathKey,value) ;
			}
		}
		protected string _strPath=null ;

		/// <summary>
		/// Get or set the module's version.
		/// </summary>
		public virtual string Version 
		{
			get
			{
				return this._strVersion;
			}
			set
			{
				this.UpdateProperties(this._strVersionKey,value) ;
			}
		}
		protected string _strVersion=null ;

		/// <summary>
		/// Get or set the module's Enterprise Server's name.
		/// </summary>
		public virtual string ServerName 
		{
			get
			{
				return this._strServerName;
			}
			set
			{
				this.UpdateProperties(this._strServerNameKey,value) ;
			}
		}
		protected string _strServerName=null ;

		/// <summary>
		/// Get or set the module's installation status.
		/// </summary>
		public virtual CAdxComponentStatus Status 
		{
			get
			{
				return this._status;
			}
			set
			{
				// Only IDLE, ACTIVE and UPDATE are recorded. Any other value, such as UNKNOW,
				// leaves both the field and the property list unchanged.
				switch(value)
				{
					case CAdxComponentStatus.IDLE:
						this.UpdateProperties(this._strStatusKey,"idle");
						break;
					case CAdxComponentStatus.ACTIVE:
						this.UpdateProperties(this._strStatusKey,"active");
						break;
					case CAdxComponentStatus.UPDATE:
						this.UpdateProperties(this._strStatusKey,"update");
						break;
				}
			}
		}
		protected CAdxComponentStatus _status ;
		protected string _strPathKey=null ;
		protected string _strVersionKey=null ;
		protected string _strServerNameKey=null ;
		protected string _strStatusKey=null ;

		/// <summary>
		/// Get the IDictionary for the CAdxComponent properties list.
		/// </summary>
		public IDictionary Dictionary 
		{
			get
			{
				// Exposes the live SortedList. Writes through it skip key lower-casing and field
				// syncing.
				return (IDictionary)_lstProperties;
			}
		}

		/// <summary>
		/// Get or set CAdxRequirements used by this module.  May be empty if module has no influence of system configuration.
		/// </summary>
		public CAdxRequirements Requirements { get; set; }

		/// <summary>
		/// Add a value to list if value does not exist.
		/// </summary>
		/// <param name="pstrKey">Name/key of the value. Always cast the parmater to lowercase !.</param>
		/// <param name="pstrValue">Value of the stored entry.</param>
		/// <returns>Operation status.</returns>
		public virtual bool Add(string pstrKey, string pstrValue)
		{
			bool bReturn=false ;
			// A duplicate key returns false and keeps the old value. The key is stored
			// lower-cased, while UpdateProperties lower-cases it on its own.
			if(!this.ContainsKey(pstrKey.ToLower()))
			{
				this._lstProperties.Add(pstrKey.ToLower(),pstrValue) ;
				bReturn=true ;
				this.UpdateProperties(pstrKey,pstrValue) ;
			}
			return bReturn ;
		}

		/// <summary>
		/// Add or update a value to the list.
		/// </summary>
		/// <param name="pstrKey">Name/key of the value. Always cast the parmater to lowercase !.</param>
		/// <param name="pstrValue">Value of the stored entry.</param>
		public void SetOrAdd(string pstrKey, string pstrValue)
		{
			if(this.ContainsKey(pstrKey.ToLower()))
			{
				this.Set(pstrKey,pstrValue) ;
			}
			else
			{
				this.Add(pstrKey,pstrValue) ;
			}
		}

		/// <summary>
		/// Update a value if value is present in the list.
		/// </summary>
		/// <param name="pstrKey">Name/key of the value. Always cast the parmater to lowercase !.</param>
		/// <param name="pstrValue">Value of the stored entry.</param>
		/// <returns></returns>
		public virtual bool Set(string pstrKey, string pstrValue)
		{
			bool bReturn=false ;
			if(this.ContainsKey(pstrKey.ToLower()))
			{
				this._lstProperties[pstrKey.ToLower()]=pstrValue ;
				bReturn=true ;
				this.UpdateProperties(pstrKey,pstrValue) ;
			}
			return bReturn ;
		}

		/// <summary>
		/// When list's values has been updated, this mehod ensure to update the matching fields and to calculate a coherent state.
		/// </summary>
		private void UpdateProperties(string pstrKey, string pstrValue)
		{
            // Keys are matched only against the current family's keys; any other key just stays in
            // the list. Until Family is set every key field is null, so nothing matches.
            if (pstrKey.ToLower() == this._strServerNameKey)
            {
                this._strServerName = pstrValue;
                this._lstProperties[this._strServerNameKey] = pstrValue;
            }
            else if (pstrKey.ToLower() == this._strVersionKey)
            {
                this._strVersion = pstrValue;
                this._lstProperties[this._strVersionKey] = pstrValue;
            }
            else if (pstrKey.ToLower() == this._strPathKey)
            {
                this._strPath = pstrValue;
                this._lstProperties[this._strPathKey] = pstrValue;
            }
			else if(pstrKey.ToLower()==this._strStatusKey)
			{
				// Status text is matched case-insensitively and normalised to lower case. For
				// example, "Active" is stored as "active" with ACTIVE. An unrecognised value keeps
				// its raw text in the list and leaves _status as it was.
				if(String.Compare("IDLE",pstrValue,true)==0)
				{
					this._lstProperties[this._strStatusKey]="idle";
					this._status=CAdxComponentStatus.IDLE ;
				}
				else if(String.Compare("ACTIVE",pstrValue,true)==0)
				{
					this._lstProperties[this._strStatusKey]="active";
					this._status=CAdxComponentStatus.ACTIVE ;
				}
				else if(String.Compare("UPDATE",pstrValue,true)==0)
				{
					this._lstProperties[this._strStatusKey]="update";
					this._status=CAdxComponentStatus.UPDATE ;
				}
			}
		}

		/// <summary>
		/// Indicate if value is a bool.
		/// </summary>
		/// <param name="pstrKey"></param>
		/// <returns></returns>
		public bool GetBoolValue(string pstrKey)
		{
			bool bReturn=false ;
			string strValue=this.GetStringValue(pstrKey);
			// "true" and "false" parse in any case; otherwise only "yes", in any case, is true. A
			// missing key gives false, and so does a value like "1".
			if((null!=strValue)&&(!bool.TryParse(strValue,out bReturn)))
			{
				bReturn=strValue.Equals("yes",StringComparison.CurrentCultureIgnoreCase) ;
			}
			return bReturn ;
		}

		/// <summary>
		/// Get value from its key.
		/// </summary>
		/// <param name="pstrKey">Value reference.</param>
		/// <returns></returns>
		public virtual string GetStringValue(string pstrKey)
		{
			if(this.ContainsKey(pstrKey.ToLower()))
			{
				// This throws InvalidCastException if a non-string was put in through Dictionary.
				return (string)this._lstProperties[pstrKey.ToLower()];
			}
			return null;
		}

		/// <summary>
		/// Clear storage.
		/// </summary>
		/// <returns>Process status.</returns>
		public virtual bool Clear()
		{
			// Only the property list is emptied. Name, Family, Path and the other fields keep
			// their values.
			this._lstProperties.Clear() ;
			return true ;
		}

		/// <summary>
		/// Test if a key is available in storage.
		/// </summary>
		/// <param name="pstrKey">Value reference.</param>
		/// <returns>Indicate if key is available.</returns>
		public virtual bool ContainsKey(string pstrKey)
		{
			return this._lstProperties.ContainsKey(pstrKey.ToLower()) ;
		}

		/// <summary>
		/// Remove a key from storage.
		/// </summary>
		/// <param name="pstrKey">Value reference.</param>
		/// <returns>Process status.</returns>
		public virtual bool Remove(string pstrKey)
		{
			// The matching field is not reset, so Path, Version or ServerName can still return a
			// removed value. Always returns true, even when the key was absent.
			this._lstProperties.Remove(pstrKey.ToLower()) ;
			return true ;
		}

		/// <summary>
		/// Return an ICollection of used keys.
		/// </summary>
		/// <returns>ICollection of used keys.</returns>
		public virtual ICollection Keys()
		{
			// This is the live key collection. Changing the list while iterating it, as ToXml
			// does, throws.
			return this._lstProperties.Keys ;
		}

		/// <summary>
		/// Stored properties of the component.
		/// </summary>
		protected SortedList _lstProperties=new SortedList() ;


		/// <summary>
		/// Allow to access stored value with property getter/setter.  String representation is used for both entries.
		/// 
		/// Values are always casted to lowercase.
		/// 
		/// Getter will return null if value does not exist.
		/// </summary>
		virtual public string this[string pstrKey]
		{
			// Only the key is lower-cased; the value is stored as given, and a missing key reads
			// as null.
			get{return this.GetStringValue(pstrKey.ToLower());}
			set{this.SetOrAdd(pstrKey.ToLower(),value);}
		}
	}
}
