/// <summary>
/// Formats seconds as minutes:seconds:hundredths, e.g. 75.5 gives 01:15:50.
/// </summary>
public static class MathExt
{
	public static string formatTime(float seconds)
	{
		int hundredths = (int)System.Math.Round(seconds * 100);
		return string.Format("{0:00}:{1:00}:{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}
}
