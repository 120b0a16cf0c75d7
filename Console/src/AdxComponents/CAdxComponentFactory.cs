using System;
using System.Collections;
using System.Reflection;

using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.AdxComponents
{
	/// <summary>
	/// This calss mange how to return type of Adx components.
	/// </summary>
	static public class CAdxComponentFactory
	{
		#region members
		/// <summary>
		/// Default type value.
		/// </summary>
		public static readonly Type CST_DEFAULT_COMPONENT_TYPE;

		/// <summary>
		/// Default type name.
		/// </summary>
		public static readonly string CST_DEFAULT_COMPONENT_TYPENAME;

		/// <summary>
		/// Hashtable of registered Adx component types.
		/// </summary>
		private static Hashtable _tblComponentsTypes;
		#endregion


		#region constructor
		/// <summary>
		/// Initialize all wanting to be statically initialized.
		/// </summary>
		static CAdxComponentFactory()
		{
			CST_DEFAULT_COMPONENT_TYPE=typeof(CAdxComponent);
			// The fallback type is registered under this name. UnregisterType refuses it, so the
			// default lookup always resolves.
			CST_DEFAULT_COMPONENT_TYPENAME="CAdxComponent";

			_tblComponentsTypes=new Hashtable();
			_tblComponentsTypes.Add(CST_DEFAULT_COMPONENT_TYPENAME,CST_DEFAULT_COMPONENT_TYPE);
		} // End of CAdxComponentFactory()

		#endregion

		#region managements mathods
		/// <summary>
		/// Register a value to the Hashtable.
		/// </summary>
		/// <param name="pstrTypeName"></param>
		/// <param name="pAdxCompType"></param>
		/// <returns></returns>
		public static bool RegisterNewType(string pstrTypeName, Type pAdxCompType, Config pConfig)
		{
			bool bReturn=false ;
			// The first registration of a name wins and is never replaced. The type must be
			// non-null and have an interface whose simple name is that of IAdxComponent. A null
			// name throws.
			if((!_tblComponentsTypes.ContainsKey(pstrTypeName))&&(pAdxCompType != null)&&(pAdxCompType.GetInterface(typeof(IAdxComponent).Name) != null))
			{
				_tblComponentsTypes.Add(pstrTypeName,pAdxCompType) ;
				bReturn = true ;
			} // End of if((!_tblComponentsTypes.ContainsKey(pstrTypeName)...)
			return bReturn ;
		}

		/// <summary>
		/// Unregister a registered type.
		/// </summary>
		/// <param name="pstrTypeName"></param>
		/// <returns></returns>
		public static bool UnregisterType(string pstrTypeName, Config pConfig)
		{
			bool bReturn = false ;
			if((pstrTypeName!=CST_DEFAULT_COMPONENT_TYPENAME)&&(_tblComponentsTypes.ContainsKey(pstrTypeName)))
			{
				_tblComponentsTypes.Remove(pstrTypeName) ;
				bReturn = true ;
			} // End of if((pstrTypeName!=CAdxComponentFactory.CST_DEFAULT_COMPONENT_TYPENAME)&&(_tblComponentsTypes.ContainsKey(pstrTypeName)))
			return bReturn ;
		}

		/// <summary>
		/// Retreive an IAdxComponent object for specified type.
		/// </summary>
		/// <param name="pstrType"></param>
		/// <param name="pbDefType"></param>
		/// <returns></returns>
		public static IAdxComponent GetAdxComponentFromType(string pstrType,bool pbDefType, Config pConfig)
		{
			IAdxComponent _return=null ;
			Type _type=null ;
			// The lookup is exact and case-sensitive. When pbDefType is true, an unknown name
			// falls back to CAdxComponent.
			if(_tblComponentsTypes.ContainsKey(pstrType)) // if is a known type
			{
				_type = (Type)_tblComponentsTypes[pstrType] ;
			} // End of if(_tblComponentsTypes.ContainsKey(pstrType))
			else if(pbDefType)  // else, if force default type
			{
				_type = (Type)_tblComponentsTypes[CST_DEFAULT_COMPONENT_TYPENAME] ;
			} // End of else if(pbDefType)

			if(_type != null)  // Accepted type
			{
				try
				{
					// This needs a public constructor taking one Config. If it is missing, or the
					// type is abstract, creation throws; the error is logged and null is returned.
					_return=(IAdxComponent)_type.Assembly.CreateInstance(_type.FullName,false,BindingFlags.Default,null,new object[]{pConfig},null,new object[0]);
				} // End of try
				 
					catch(Exception _e)
				{
				    // pConfig must be non-null, or this logging itself throws.
				    pConfig.MODULETRACE.Error("Could not create component type "+pstrType);
                    pConfig.MODULETRACE.Error(_e);
				} // End of catch
			} // End of if(type != null)
			return _return ;
		}

		/// <summary>
		/// Return an IAdxComponent object for specified type but return null if type was not found.
		/// </summary>
		/// <param name="pstrType"></param>
		/// <returns></returns>
		public static IAdxComponent GetAdxComponentFromType(string pstrType, Config pConfig)
		{
			// There is no fallback here, so an unregistered type gives null.
			return GetAdxComponentFromType(pstrType,false, pConfig);
		}

		#endregion

	}
}
