/*
 * Defines the reason codes for failed facility operations and turns each code back into its
 * constant name. The constructors pass the code and an optional message to CException. The
 * three-argument form also passes the causing exception as the only element of an Object array.
 * whyToString answers the codes declared here and leaves every other code to the base class, so a
 * new code needs both a constant and a matching case.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;
using java.util;
using java.lang;
using com.lornetro.util;
using java.io;

namespace com.lornetro.util
{	
	[Serializable]
	public class CFacilitiesException:CException
	{
		private const long serialVersionUID = 3617577093693584944L;
		
		/// <summary>
		/// Codes come in blocks by hundreds: 101 to 111, 201 to 203, 301 to 302, and 401 to 404.
		/// Each value must stay unique because whyToString switches on it.
		/// </summary>
		public const int CANT_GET = 101;
		
		public const int FILE_NOT_FOUND = 102;
		
		public const int CANT_READ = 103;
		
		public const int CANT_WRITE = 104;
		
		public const int CANT_APPEND = 105;
		
		public const int CANT_ACCESS = 106;
		
		public const int CANT_DELETE = 107;
		
		public const int CANT_SETLASTMOFIFIED = 108;
		
		public const int CANT_COPY = 109;
		
		public const int CANT_CONVERT_BUFFER = 110;
		
		public const int BAD_CRYPTED_VALUE = 111;
		
		public const int CANT_LIST = 201;
		
		public const int BAD_NAME_FILTER = 202;
		
		public const int BAD_DATE_FILTER = 203;
		
		public const int CANT_LAUNCH = 301;
		
		public const int COMMAND_ERROR = 302;
		
		public const int TIMEOUT = 401;
		
		public const int INTERRUPTED = 402;
		
		public const int NO_REPLY = 403;
		
		public const int UNEXPECTED_EXCEPTION = 404;
		
		[LineNumberTable(new byte[]{159, 126, 162, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CFacilitiesException(int aWhy, System.String s):base(aWhy, s)
		{
		}
		
		[LineNumberTable(new byte[]{159, 128, 162, 106})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CFacilitiesException(int aWhy):base(aWhy)
		{
		}
		
		
		[LineNumberTable(new byte[]{159, 123, 66, 117})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CFacilitiesException(int aWhy, System.String s, System.Exception e):base(aWhy, s, new System.Object[]{e})
		{
		}
		
		/// <summary>
		/// Each case returns the matching constant name; for example, 105 gives "CANT_APPEND". A
		/// code such as 112 falls to the default branch and is named by CException.
		/// </summary>
		[LineNumberTable(new byte[]{159, 121, 98, 127, 160, 149, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override System.String whyToString(int aWhy)
		{
			switch (aWhy)
			{
				case 101: 
					return "CANT_GET";
				
				
				case 102: 
					return "FILE_NOT_FOUND";
				
				
				case 103: 
					return "CANT_READ";
				
				
				case 104: 
					return "CANT_WRITE";
				
				
				case 105: 
					return "CANT_APPEND";
				
				
				case 106: 
					return "CANT_ACCESS";
				
				
				case 107: 
					return "CANT_DELETE";
				
				
				case 108: 
					return "CANT_SETLASTMOFIFIED";
				
				
				case 109: 
					return "CANT_COPY";
				
				
				case 110: 
					return "CANT_CONVERT_BUFFER";
				
				
				case 111: 
					return "BAD_CRYPTED_VALUE";
				
				
				case 201: 
					return "CANT_LIST";
				
				
				case 202: 
					return "BAD_NAME_FILTER";
				
				
				case 203: 
					return "BAD_DATE_FILTER";
				
				
				case 301: 
					return "CANT_LAUNCH";
				
				
				case 302: 
					return "COMMAND_ERROR";
				
				
				case 401: 
					return "TIMEOUT";
				
				
				case 402: 
					return "INTERRUPTED";
				
				
				case 403: 
					return "NO_REPLY";
				
				
				case 404: 
					return "UNEXPECTED_EXCEPTION";
				
				
				default: 
					return base.whyToString(aWhy);
				
			}
		}
		
		/// <summary>
		/// Deserialization constructor that hands all state to the base class.
		/// </summary>
		[HideFromJava]
		protected CFacilitiesException(System.Runtime.Serialization.SerializationInfo a, StreamingContext b):base(a, b)
		{
		}
	}
}
