/*
 * Draws one group of bars side by side, one bar per value, then the group's label rotated under
 * the axis. The chart supplies precomputed heights and the group's left edge.
 */
using System.Drawing;

namespace PelmeNia
{
	class Pillar
	{
		public float[] fHeight;
		public float[] fValues;
		public string strText;

		public Pillar(int nValueCount)
		{
			fHeight = new float[nValueCount];
			fValues = new float[nValueCount];
		}
		public void Draw(ref Graphics g,PillarParam param,float fCurX)
		{
			float fPillarWidth = param.pillarWidth;
			float fOrigin, yNow;
			float fXCur=fCurX;
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Far;
            sf.Alignment = StringAlignment.Center;
            for (int i = 0; i < param.valueCount; i++)
            {
				if(param.bRedraw[i])
				{
					if(param.userY[i])
					{
						fOrigin=param.origin[1];
					}
					else
					{
						fOrigin=param.origin[0];
					}
					// A value below its axis origin hangs down from yOrigin; otherwise the bar
					// rises, its top at yOrigin minus the height.
					if(fValues[i]<fOrigin)
					{
						yNow=param.yOrigin;
					}
					else
					{
						yNow=param.yOrigin-fHeight[i];
					}
					g.FillRectangle(param.bshPillars[i], fCurX, yNow, fPillarWidth, fHeight[i]);
					if (param.bShowValueText)
                    {
						g.DrawString(fValues[i].ToString("0.##"), param.fontText, param.bshText, fCurX + fPillarWidth / 2, yNow, sf);
					}
				}
				fCurX+=fPillarWidth;

            }
			// The label sits at the group's centre on the axis, turned 45 degrees; the transforms
			// are undone in reverse order so later drawing is unaffected.
			g.TranslateTransform(fXCur+fPillarWidth*param.valueCount/2,param.yOrigin);
			g.RotateTransform(45);
			g.DrawString(strText, param.fontText, param.bshText,0,0);
			g.RotateTransform(-45);
			g.TranslateTransform(-(fXCur+fPillarWidth*param.valueCount/2),-param.yOrigin);
			sf.Dispose();

		}
	}
}
