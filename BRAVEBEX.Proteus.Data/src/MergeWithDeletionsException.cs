/*
 * Exception type with no extra data; its three constructors forward to the matching base Exception
 * constructors.
 */
using System;

namespace BRAVEBEX.Proteus.Data.Data
{
	public class MergeWithDeletionsException : Exception
	{
		public MergeWithDeletionsException()
			: base()
		{ }
		public MergeWithDeletionsException(string pMessage)
			: base(pMessage)
		{ }
		public MergeWithDeletionsException(string pMessage, Exception pInnerException)
			: base(pMessage, pInnerException)
		{ }
	}
}
