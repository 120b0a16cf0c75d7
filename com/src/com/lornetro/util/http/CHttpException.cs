/*
 * Exception carrying a numeric reason code from the HTTP layer, passed to the base class with an
 * optional message. Codes are grouped by range: 1 to 3 for reply outcomes, the 100s for connection
 * problems and the 200s for data source operations. whyToString turns a code back into its
 * constant name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.lornetro.util.http
{
	[Serializable]
	public class CHttpException : CException
	{
		private const long serialVersionUID = 3258130275803673652L;

		public const int TIMEOUT = 1;

		public const int UNAUTHORIZED = 2;

		public const int REPLY_NOT_OK = 3;

		public const int HUC_CLOSED = 100;

		public const int HUC_CANT_OPEN = 101;

		public const int DATASRC_CANT_INSERT = 201;

		public const int DATASRC_CANT_APPEND = 202;

		public const int DATASRC_CANT_REMOVE = 203;

		public const int DATASRC_CANT_GET_FIRST = 204;

		[LineNumberTable(new byte[]
		{
			159, 132, 98, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CHttpException(int aWhy, string s) : base(aWhy, s)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 66, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CHttpException(int aWhy) : base(aWhy)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 130, 127, 48, 103, 103, 103, 103, 103,
			103, 103, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string whyToString(int aWhy)
		{
			checked
			{
				// Codes without a case here, TIMEOUT among them, are named by the base class.
				switch (aWhy)
				{
				case 2:
					return "UNAUTHORIZED";
				case 3:
					return "REPLY_NOT_OK";
				default:
					switch (aWhy)
					{
					case 100:
						return "HUC_CLOSED";
					case 101:
						return "HUC_CANT_OPEN";
					default:
						switch (aWhy)
						{
						case 201:
							return "DATASRC_CANT_INSERT";
						case 202:
							return "DATASRC_CANT_APPEND";
						case 203:
							return "DATASRC_CANT_REMOVE";
						case 204:
							return "DATASRC_CANT_GET_FIRST";
						default:
							return base.whyToString(aWhy);
						}
					}
				}
			}
		}

		/// <summary>
		/// Constructor used by .NET serialization to rebuild the exception from stored data.
		/// </summary>
		[HideFromJava]
		protected CHttpException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
