/*
 * Contract for a traversal callback: doWhenTraverse receives an object and its index, optionally
 * with a When giving the stage of the visit, and its result says whether to stop. When offers
 * three fixed stage instances, and __Fields holds the two result values and the method's name as a
 * string.
 */
using System.Runtime.CompilerServices;
using java.util;
using IKVM.Attributes;

namespace com.lornetro.util
{
	public interface ITraverser
	{
		/// <summary>
		/// Return STOP_TRAVERSING (true) to end the traversal, or CONTINUE_TRAVERSING (false) to go
		/// on.
		/// </summary>
		bool doWhenTraverse(object aObject, int aIndex, global::com.lornetro.util.ITraverser.When aWhen);

		bool doWhenTraverse(object aObject, int aIndex);

		public class When : java.lang.Object
		{
			/// <summary>
			/// The constructor is private, so START, END and INTERMEDIATE are the only instances
			/// and can be compared by reference.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				133,
				66,
				105,
				104
			})]
			private When(string aLib)
			{
				this.pLib = aLib;
			}

			/// <summary>
			/// Returns the stage label, for example "END".
			/// </summary>
			[LineNumberTable(45)]
			public override string toString()
			{
				return this.pLib;
			}

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Static)]
			public static When START
			{
				[HideFromJava]
				get => When.pStart;
			}

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Static)]
			public static When END
			{
				[HideFromJava]
				get => When.pEnd;
			}

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Static)]
			public static When INTERMEDIATE
			{
				[HideFromJava]
				get => When.pIntermediate;
			}

			[LineNumberTable(new byte[]
			{
				159,
				136,
				66,
				112,
				112
			})]
			static When()
			{
				When.pStart = new When("START");
				When.pEnd = new When("END");
				When.pIntermediate = new When("INTERMEDIATE");
			}

			// Short names of the three instances.
			internal static When jy
			{
				get => When.pStart;
			}

			internal static When @in
			{
				get => When.pStart;
			}

			internal static When ka
			{
				get => When.pIntermediate;
			}

			internal static When jz
			{
				get => When.pEnd;
			}

			internal static global::com.lornetro.util.ITraverser.When pStart;

			internal static global::com.lornetro.util.ITraverser.When pEnd;

			internal static global::com.lornetro.util.ITraverser.When pIntermediate;

			internal string pLib;
		}

		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// false means keep going, so a callback that returns false by default never stops a
			/// traversal.
			/// </summary>
			public const bool CONTINUE_TRAVERSING = false;

			public const bool STOP_TRAVERSING = true;

			public const string LIB_METHOD_DO_WHEN_TRAVERSE = "doWhenTraverse";
		}
	}
}
