namespace prironor.Shared.Results
{
	public interface IResult
	{
		bool IsOk { get; }

		object OkReturnValue { get; }
	}

	/// <summary>
	/// A successful result; a data command carries its value in it.
	/// </summary>
	public class Ok : IResult
	{
		public Ok(object okReturnValue = null)
		{
			OkReturnValue = okReturnValue;
		}

		public bool IsOk => true;

		public object OkReturnValue { get; }
	}

	/// <summary>
	/// The result of a command that failed, with the reason.
	/// </summary>
	public class Failed : IResult
	{
		public Failed(string error)
		{
			Error = error;
		}

		public bool IsOk => false;

		public object OkReturnValue => null;

		public string Error { get; }
	}
}
