/*
 * Subclass that newInstance returns when the factory's engine name matches ENGINE_RHINO. Its
 * constructor passes straight through with the default pool capacity, and its newScriptEngine
 * override builds the same CXJsEngine wrapper as the base class.
 */
#pragma warning disable 1591

namespace com.lornetro.scripting
{
	using global::java.lang;

	public class CXJsScriptFactoryRhino : global::com.lornetro.scripting.CXJsScriptFactory
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CXJsScriptFactoryRhino(javax.script.ScriptEngineFactory aFactory, string aCallName) : base(aFactory, aCallName)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override CXJsEngine newScriptEngine(javax.script.ScriptEngine aScriptEngine)
		{
			return new CXJsEngine(aScriptEngine, this);
		}
	}

}
