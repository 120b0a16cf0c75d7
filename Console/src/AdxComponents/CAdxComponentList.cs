using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;

namespace BeldeLix.Console.AdxComponents
{
	/// <summary>
	/// This class group a list of Adx component : packages, collaborations ; modules.
	/// </summary>
	public class CAdxComponentList : IList
	{
        private readonly BeldeLix.Console.Resources.Configuration.Config _cfgConfig;

		/// <summary>
		/// Create a list of Adx components.
		/// </summary>
        public CAdxComponentList(BeldeLix.Console.Resources.Configuration.Config pConfig)
        {
            this._cfgConfig = pConfig;
        }

		/// <summary>
		/// Build an xmldocument containing a list of modules.
		/// </summary>
		/// <returns></returns>
		public XmlDocument ToXml()
		{
			XmlDocument _xmlReturn=new XmlDocument();
			_xmlReturn.LoadXml("<install/>");
			// A null slot, which the IList casts still let through, throws here when ToXml is
			// called on it.
			foreach(IAdxComponent _adxComp in this._adxComponents)
			{
				XmlDocumentFragment _xmlNode=_xmlReturn.CreateDocumentFragment();
				// Each component builds its own document, and its root markup is re-parsed into
				// this one. List order is kept.
				_xmlNode.InnerXml=_adxComp.ToXml().DocumentElement.OuterXml;
				_xmlReturn.DocumentElement.AppendChild(_xmlNode);
			}
			return _xmlReturn;
		}

		#region IList Members

		/// <summary>
		/// Get or set the parent IAdxSolution.  It may be null if no solution is used.
		/// </summary>
		public IAdxSolution AdxSolution { get; set; }

		/// <summary>
		/// Get or set the parent CAdxInstall instance.
		/// </summary>
		public CAdxInstall AdxInstall { get; set; }

		/// <summary>
		/// Indicate it the list os ReadOnly.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				// Delegated to the inner ArrayList, which is neither read-only nor fixed-size.
				return _adxComponents.IsReadOnly;
			}
		}

		/// <summary>
		/// Property to get object if possible if this index is contained in the list.
		/// </summary>
		public object this[int index]
		{
			get
			{
				// The casts make non-IAdxComponent values throw InvalidCastException at the call
				// instead of being stored. Null still passes.
				return (IAdxComponent)this._adxComponents[index];
			}
			set
			{
				this._adxComponents[index] = (IAdxComponent)value;
			}
		}

		/// <summary>
		/// Remove the index in the list.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			_adxComponents.RemoveAt(index);
		}

		/// <summary>
		/// Insert the object at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, object value)
		{
			this._adxComponents.Insert(index, (IAdxComponent)value);
		}

		/// <summary>
		/// Remove the object in the list.  IAdxComponent must only be ICollection object.
		/// </summary>
		/// <param name="value"></param>
		public void Remove(object value)
		{
			this._adxComponents.Remove((IAdxComponent)value);
		}

		/// <summary>
		/// Indicate if the list contains the object.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contains(object value)
		{
			// Uses the ArrayList's Equals-based search.
			return this._adxComponents.Contains((IAdxComponent)value);
		}

		/// <summary>
		/// Clear the list.
		/// </summary>
		public void Clear()
		{
			this._adxComponents.Clear();
		}

		/// <summary>
		/// Get the index of the object in the list or -1;
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int IndexOf(object value)
		{
			// Returns -1 when the value is absent.
			return this._adxComponents.IndexOf((IAdxComponent)value);
		}

		/// <summary>
		/// Add an object at the end of the list.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add(object value)
		{
			// Returns the index at which the component was added.
			return this._adxComponents.Add((IAdxComponent)value);
		}

		#endregion

		#region ICollection Members

		/// <summary>
		/// Indicates if the size of the list can change.
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return _adxComponents.IsFixedSize;
			}
		}

		/// <summary>
		/// Is the object used in multi-thread.
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				// The inner ArrayList is not synchronized; callers sharing the list across threads
				// must lock SyncRoot.
				return _adxComponents.IsSynchronized;
			}
		}

		/// <summary>
		/// Get the number of object in the list.
		/// </summary>
		public int Count
		{
			get
			{
				return this._adxComponents.Count;
			}
		}

		/// <summary>
		/// Copy the elements in an other array.
		/// </summary>
		/// <param name="array"></param>
		/// <param name="index"></param>
		public void CopyTo(Array array, int index)
		{
			this._adxComponents.CopyTo(array, index);
		}

		/// <summary>
		/// Get the object without blocking thread.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return _adxComponents.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Get an enumerator for elements in the list.
		/// </summary>
		/// <returns>The Enumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return this._adxComponents.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Stored Adx components.
		/// </summary>
		private readonly ArrayList _adxComponents = new ArrayList();
	}
}
