// Stand-in assembly attributes: Java's protected members are declared protected internal here, and
// the com library (assembly com) overrides them as protected internal, which needs its internals view.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("com")]
