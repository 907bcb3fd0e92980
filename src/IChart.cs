using System.Drawing;

namespace PelmeNia
{
    /// <summary>
    /// IChart 的图表需要实现的接口
    /// </summary>
    public interface IChart
    {
        /// <summary>
        /// 改变绘图区域
        /// </summary>
        /// <param name="rcDraw">区域</param>
        void ChangeDrawSize(Rectangle rcDraw);

        /// <summary>
        /// 绘制图表
        /// </summary>
        /// <param name="g">绘制的画布</param>
        /// <param name="p">绘制的参数</param>
        void DrawChart(ref Graphics g, ChartParam p);


        /// <summary>
        /// 设置绘制数据
        /// </summary>
        /// <param name="pData">数据列表</param>
        /// <param name="nSubCount">子项个数</param>
        void SetData(IDSKData[] pData, int nSubCount);
        /// <summary>
        /// 获取子项数
        /// </summary>
        /// <returns>返回子项数目</returns>
        int GetDataValueCount();
        /// <summary>
        /// 获取子项标题
        /// </summary>
        /// <param name="nIndex">子项索引</param>
        /// <returns>返回子项标题</returns>
        string GetValueTitle(int nIndex);

        /// <summary>
        /// 设置子项标题
        /// </summary>
        /// <param name="nIndex">子项索引</param>
        /// <param name="strTitle">子项标题</param>
        void SetValueTitle(int nIndex, string strTitle);

        /// <summary>
        /// Returns the fill used for the legend of series nIndex.
        /// </summary>
        Brush GetValueBrush(int nIndex);

    }
}
