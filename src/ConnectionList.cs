using System.Threading;

/// <summary>
/// Counts the web requests to the vendor site that are open at the moment (CompanyLinks adds one
/// before a download and removes it after, in a finally block).
/// </summary>
internal static class ConnectionList
{
	private static int count;

	internal static void Add()
	{
		Interlocked.Increment(ref count);
	}

	internal static void Remove()
	{
		Interlocked.Decrement(ref count);
	}

	internal static int Count
	{
		get { return Volatile.Read(ref count); }
	}
}
