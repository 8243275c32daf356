/// <summary>
/// Three static key flags, each false until some code sets it.
/// </summary>
public static class UniversalInput
{
	public static bool SkipKey;
	public static bool PrevKey;
	public static bool PauseKey;
}
