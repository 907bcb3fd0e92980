using System.Drawing;
using System.Drawing.Text;

namespace PelmeNia
{
	/// <summary>
	/// Per-series settings shared by axis charts; userY marks the series plotted against the second
	/// Y axis.
	/// </summary>
	public class AxisParam
	{
		public int valueCount=2;
		public bool[] bRedraw;
		public bool[] userY;
		public bool bShowValueText;

		public float yOrigin;
		public float [] origin;

		public System.Drawing.Brush bshText;
		public System.Drawing.Font fontText;

		public void SetChartParam(ChartParam chartParam)
		{
			bRedraw=chartParam.bRedraws;
			fontText=chartParam.fontText;
			bshText=chartParam.bshText;
			bShowValueText=chartParam.bShowValueText;
		}

		public void RestoreDefault()
		{
			if(userY!=null)
			{
				userY=null;
			}
		}

		public virtual void SetBrushRandom()
		{
		}

		/// <summary>
		/// Reallocates the per-series arrays and the two axes' origins, which clears axis flags and
		/// origins set earlier.
		/// </summary>
		public virtual void ChangeCount(int nCount)
		{
			valueCount=nCount;
			userY = new bool[nCount];
			origin = new float[2];
		}

	}
}
