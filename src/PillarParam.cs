/*
 * Extends the axis parameters with one fill brush per value series and the bar width that
 * PillarChart computes and Pillar.Draw reads.
 */
using System.Drawing;

namespace PelmeNia
{
	public class PillarParam:AxisParam
	{
		public System.Drawing.Brush [] bshPillars;
		public float pillarWidth;
		public PillarParam()
		{
		}
		public PillarParam(ChartParam chartParam)
		{
			fontText=chartParam.fontText;
			bshText=chartParam.bshText;
		}

        /// <summary>
        /// 修改数据数量
        /// </summary>
        /// <param name="nCount"></param>
		public override void ChangeCount(int nCount)
		{
			base.ChangeCount (nCount);
			// Reallocating drops earlier brushes; the slots stay null until filled.
			bshPillars = new Brush[nCount];
		}

        /// <summary>
        /// 为柱状图创建随机颜色
        /// </summary>
		public override void SetBrushRandom()
		{
			for(int i=0;i<valueCount;i++)
			{
				bshPillars[i]=new SolidBrush(ColorCreate.GetColor(i));
			}
		}
	}
}
