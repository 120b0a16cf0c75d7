/*
 * Typed list of argument strings that CArgsTokenizer fills; its internal constructor keeps
 * creation within the assembly.
 */
using System;

using java.lang;
using java.util;
using com.lornetro.util;

namespace com.lornetro.util{
[Serializable]
public class CArgsList : java.util.ArrayList/*<java.lang.String>*/{
    private const long serialVersionUID = 3012302048690682233L;
    internal CArgsList() : base(){
    }
}
} // namespace com.lornetro.util
