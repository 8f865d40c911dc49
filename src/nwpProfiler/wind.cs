/*
 * Wind.DrawWind receives a Graphics surface, a pen and a data list, and returns at once when the
 * list is null.
 */
using System.Collections;
using System.Drawing;

namespace nwpProfiler
{
    /// <summary>
    /// Wind 的摘要说明。
    /// </summary>
    /// 

    public class Wind
    {
        //这里为了可重新编辑后绘图，增加一个数组ListData来保存数据
        public void DrawWind(System.Drawing.Graphics pDC,
                    System.Drawing.Pen sectionPen, ArrayList ListData)
        {
            if (ListData == null)
            {
                return;
            }

        }

    }





}
