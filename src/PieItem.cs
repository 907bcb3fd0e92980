/*
 * Holds one pie slice and draws it: the filled wedge, a leader polyline and two labels at the
 * polyline's ends. Both Draw overloads do the same work; one takes the font, text brush and pen
 * directly, the other reads them from a ChartParam.
 */
using System;
using System.Drawing;

namespace PelmeNia
{
	class PieItem:IDisposable
	{
		public float fAngle;
		public Brush bshPie;
		public StringAlignment align;
		public PointF[] LinePts;
		public string strText;
		public float fValue;
		public PieItem()
		{
			// The leader line gets three points; Draw writes the value at the first and the text
			// at the third.
			LinePts=new PointF[PointNum];
		}
		private static int PointNum=3;

		public void Draw(ref Graphics g,
			System.Drawing.Rectangle rc,
			System.Drawing.Font font,
			System.Drawing.Brush bshText,
			float fStart,
			System.Drawing.Pen pen)
		{
			g.FillPie(bshPie,rc,fStart,fAngle);
			g.DrawLines(pen,LinePts);

			StringFormat sf=new StringFormat();
			sf.LineAlignment=StringAlignment.Center;
			sf.Alignment=align;
			g.DrawString(fValue.ToString(),font,bshText,LinePts[0],sf);
			g.DrawString(strText,font,bshText,LinePts[2],sf);
			sf.Dispose();
		}
		public void Draw(ref Graphics g,
			Rectangle rc,
			ChartParam cParam,
			float fStart)
		{
			g.FillPie(bshPie,rc,fStart,fAngle);
			g.DrawLines(cParam.pen,LinePts);

			StringFormat sf=new StringFormat();
			sf.LineAlignment=StringAlignment.Center;
			sf.Alignment=align;
			g.DrawString(fValue.ToString(),cParam.fontText,cParam.bshText,LinePts[0],sf);
			g.DrawString(strText,cParam.fontText,cParam.bshText,LinePts[2],sf);
			sf.Dispose();
		}
		public void Dispose ()
		{
			if(bshPie!=null)
			{
				bshPie.Dispose();
				bshPie=null;
			}
		}

	}
}
