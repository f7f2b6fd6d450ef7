namespace TrendConverter
{
	/// <summary>
	/// A trend being reported on or converted; its data stays in the trend access library
	/// </summary>
	public class ATrend
	{
	}
}
