/*
 * Gives an object a string id, returned by getIdObservable.
 */
using System;

namespace com.lornetro.util
{
    public interface IIdentifiable
    {
	    String getIdObservable();
    }
}
