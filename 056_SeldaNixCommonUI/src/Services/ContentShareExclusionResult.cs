namespace SeldaNix.Common.UI.Services
{
	/// <summary>
	/// Holds the result of a set exclusion flags operation
	/// </summary>
	public class ContentShareExclusionSetResult
	{
		/// <summary>
		/// Result is false when the flags could not be written. ErrorCode is -1 when input was
		/// rejected before any native call, and otherwise it is the Win32 last-error value.
		/// </summary>
		public bool Result { get; }
		public int ErrorCode { get; }

		public ContentShareExclusionSetResult(bool result, int errorCode)
		{
			Result = result;
			ErrorCode = errorCode;
		}
	}

	/// <summary>
	/// Holds the result of a get exclusion flags operation
	/// </summary>
	public class ContentShareExclusionQueryResult
	{
		/// <summary>
		/// Value is 0 whenever Result is false, and it can also be 0 when the query succeeds but no
		/// flags were ever stored.
		/// </summary>
		public bool Result { get; }
		public uint Value { get; }

		public ContentShareExclusionQueryResult(bool result, uint value)
		{
			Result = result;
			Value = value;
		}
	}
}
