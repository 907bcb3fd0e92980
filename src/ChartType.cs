namespace PelmeNia
{
	/// <summary>
	/// The integer values are fixed explicitly, so stored codes keep their meaning.
	/// </summary>
	public enum ChartType:int
	{
		/// <summary>
		/// 空图
		/// </summary>
		Chart_None=0,
		/// <summary>
		/// 柱状图
		/// </summary>
		Chart_Pillar=1,
		/// <summary>
		/// 饼状图
		/// </summary>
		Chart_Pie=2,

	}
}
