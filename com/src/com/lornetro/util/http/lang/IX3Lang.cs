/*
 * Gives a language both through getLang and through getLangX3.
 */
using System;

namespace com.lornetro.util.http.lang
{
    public interface IX3Lang
    {
	    String getLangX3();
	    String getLang();
    }
}
