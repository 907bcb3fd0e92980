/*
 * Extends the axis parameters with one pen per value series for PolyChart's lines; pens are
 * reallocated with the series count and filled with indexed colours.
 */
using System.Drawing;

namespace PelmeNia
{
	public class PolyParam:AxisParam
	{
		public System.Drawing.Pen [] penPoly;
		public PolyParam()
		{
		}

		public PolyParam(ChartParam chartParam)
		{
			fontText=chartParam.fontText;
			bshText=chartParam.bshText;
			bShowValueText=chartParam.bShowValueText;
		}

		public override void ChangeCount(int nCount)
		{
			base.ChangeCount (nCount);
			penPoly=new Pen[nCount];
		}

		public override void SetBrushRandom()
		{
			for(int i=0;i<valueCount;i++)
			{
				penPoly[i]=new Pen(ColorCreate.GetColor(i));
			}
		}
	}
}
