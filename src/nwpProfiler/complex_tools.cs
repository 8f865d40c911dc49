/*
 * Draws wind symbols on a Graphics surface. DrawWind and DrawWindOnMap build a staff of local
 * length 14, then triangles and barbs stepping back from its tip. All of these are laid out in a
 * local frame that RotateCoord and FindCoord scale by factor, rotate by the wind angle and move to
 * the base point. DrawWindOnMap also turns the symbol relative to the line between two points and
 * returns the staff midpoint. DrawArrowMp projects a point through a C_Map and draws an arrow
 * along the u,v vector with a two-stroke head.
 */
using System;
using System.Drawing;

namespace nwpProfiler
{
    //定义一些箭头的类型，以便计算，生成显示的时候调用的函数。

    public enum E_StringArrow
    {
        Left_Up, Left_Mid, Left_Down,
        Mid_Up, Mid_Mid, Mid_Down,
        Right_Up,Right_Mid, Right_Down,
    }

    /// <summary>
    /// 采用静态类来实现共用层次函数的集合，可以直接调用
    /// </summary>

    public static class section_res
    {
        /// <summary>
        /// 按风速绘制风杆和相应的风向
        /// </summary>
        /// <param name="canvas">绘图表面</param>
        /// <param name="baseXY">风杆相对的坐标点</param>
        /// <param name="fSpeed">风速</param>
        /// <param name="ang">风向</param>
        /// <param name="factor">风杆缩放因子</param>
        /// <param name="pen">绘图画笔，已经设好颜色</param>
        /// <param name="type">是南北(0)半球,确定画风杆的方向．</param>
        public static void DrawWind(System.Drawing.Graphics canvas,
                System.Drawing.PointF baseXY, float fSpeed,
                    float ang, float factor, System.Drawing.Pen pen, int type)
        {
            // The direction becomes 360 - ang + 90, wrapped once. Inputs from 0 to 360 end in [0,
            // 360); for example 0 gives 90, 90 gives 0, and 270 gives 180.
            ang = 360 - ang + 90;

            if (ang >= 360)ang -= 360;
            ang = ang * ((float)Math.PI / 180);

            int i, n;
            System.Drawing.PointF[] pt = new PointF[3];
            double ang1;

            int basex, basey;
            System.Drawing.PointF ptf = new System.Drawing.PointF();
            System.Drawing.PointF ptr = new System.Drawing.PointF();
            System.Drawing.PointF ptr1 = new PointF();

            // Adding one means any speed above -1 draws the staff, and a speed of 1 already yields
            // one short barb.
            fSpeed += 1;

            //计算各种风符号的数量
            n = (int)fSpeed / 50;
            n = 0;

            // With n at zero, m is the whole truncated speed, split into triangles of 20, long
            // barbs of 4 and at most one short barb of 2. Example: speed 45 becomes 46, which
            // gives two triangles, one long barb and one short barb.
            System.Int32 m = (int)fSpeed - n * 50;

            int numberHalfType = m / 20;

            int numberQuarterType = (m - numberHalfType * 20) / 4;

            int numberOneSixthType = (m - numberHalfType * 20- numberQuarterType * 4) / 2;

            // Rotating by the negated angle points the staff up the screen for direction 0, right
            // for 90 and down for 180, since screen Y grows downward.
            ang1 = -ang;


            //绘制基准线
            basex = (int)baseXY.X;
            basey = (int)baseXY.Y;
            // The staff tip sits 14 local units from the base, and symbols are laid out from the
            // tip toward the base by decreasing ptf.X.
            ptf.X = 14;
            ptf.Y = 0;

            if (fSpeed > 0)
            {
                RotateCoord(ptf, out ptr, baseXY, ang1, factor);
                canvas.DrawLine(pen, basex, basey, (int)ptr.X, (int)ptr.Y);
            }

            //绘制5个自然风
            if (n > 0)
            {
                for (i = 0; i < n; i++)
                {
                    ptf.X -= 3;
                    FindCoord(baseXY, ptf, pt, ang1, factor, type);
                    DrawWindspeed(canvas, pt, 1, pen);
                }
            }

            //绘制1个自然风
            if (numberHalfType > 0)
            {
                for (i = 0; i < numberHalfType; i++)
                {
                    // Each triangle takes 3 units along the staff and starts 3 behind the previous
                    // position.
                    ptf.X -= 3;
                    FindCoord(baseXY, ptf, pt, ang1, factor, type);
                    DrawWindspeed(canvas, pt, 1, pen);
                }
            }

            //绘制0.5个自然风
            if (numberQuarterType > 0)
            {
                // A 2-unit gap separates the last triangle from the first long barb. Each long
                // barb runs from the staff point to 4 units forward and 6 across; type 1 puts it
                // on the negative local Y side, and other values on the positive side.
                if (n > 0 || numberHalfType > 0)
                    ptf.X -= 2;
                for (i = 0; i < numberQuarterType; i++)
                {
                    ptr1.X = ptf.X + 4;
                    if (type == 1)
                        ptr1.Y = ptf.Y - 6;
                    else
                        ptr1.Y = ptf.Y + 6;
                    RotateCoord(ptr1, out ptr, baseXY, ang1, factor);
                    RotateCoord(ptf, out ptr1, baseXY, ang1, factor);
                    canvas.DrawLine(pen, ptr1.X, ptr1.Y, ptr.X, ptr.Y);
                    ptf.X -= 2;
                }
            }


            //绘制0.25个自然风
            if (numberOneSixthType > 0)
            {
                // The short barb is half the size of a long barb. It gets the extra 2-unit gap
                // only when triangles precede it directly, because the long-barb loop already
                // steps back 2 after each barb.
                if ((n > 0 || numberHalfType > 0) && numberQuarterType == 0)
                    ptf.X -= 2.0f;
                if (type == 1)
                    ptr1.Y = ptf.Y - 3;
                else
                    ptr1.Y = ptf.Y + 3;
                ptr1.X = ptf.X + 2;
                RotateCoord(ptr1, out ptr, baseXY, ang1, factor);
                RotateCoord(ptf, out ptr1, baseXY, ang1, factor);
                canvas.DrawLine(pen, ptr1.X, ptr1.Y, ptr.X, ptr.Y);
            }

        }

        /// <summary>
        /// 绘箭头
        /// </summary>
        /// <param name="map">地图投影</param>
        /// <param name="canvas">绘图表面</param>
        /// <param name="baseX">箭头起点的经度</param>
        /// <param name="baseY">箭头起点的纬度</param>
        /// <param name="u">风的u分量</param>
        /// <param name="v">风的v分量</param>
        /// <param name="len">箭杆长度</param>
        /// <param name="arrowLen">箭头长度</param>
        /// <param name="pen">绘图画笔，已经设好颜色</param>
        public static void DrawArrowMp(renvofen.micaps3.C_Map  map, System.Drawing.Graphics canvas,
            float baseX, float baseY, float u, float v, float len,
            float arrowLen, System.Drawing.Pen pen)
        {
            //求一下角度
            float angle = (float)(2*Math.PI / 3);
            // atan2 gives the math angle of (u, v) in degrees; the next steps convert it as
            // DrawWind does and negate it, which leaves that angle minus 90 degrees, in radians.
            float ang=(float)(Math.Atan2(v, u) * 180 / Math.PI);
            
            ang = 360 - ang + 90;
            if (ang >= 360)ang -= 360;
            ang = -ang * (float)Math.PI / 180;

            //求到屏幕
            float baseX1 = 0, baseY1 = 0;
            map.MemTY(baseX, baseY, ref baseX1, ref baseY1);
            float baseX2 = 0, baseY2 = 0;
            // A second point one unit further in baseY is projected, so ang1 is the screen
            // direction of increasing baseY under this map.
            map.MemTY(baseX, baseY + 1, ref baseX2, ref baseY2);


            float ang1; //正北是正方向
            ang1=(float)Math.Atan2(baseY2-baseY1, baseX2-baseX1);
	
            float x1,y1;
            // The tip lies len pixels from the base in direction ang1 - ang, by the
            // angle-difference formulas. Example: u = 1, v = 0, with increasing baseY straight up
            // the screen, gives ang1 = ang = -pi/2, so the tip is len pixels to the right.
            x1=baseX1+ len*(float)(Math.Cos(ang1)*Math.Cos(ang)+
                Math.Sin(ang1)*Math.Sin(ang));

            y1=baseY1+ len*(float)(Math.Sin(ang1)*Math.Cos(ang)-
                Math.Cos(ang1)*Math.Sin(ang));

            canvas.DrawLine(pen,x1,y1,baseX1,baseY1);

            // ang2 is the shaft direction from base to tip; the head strokes leave the tip at ang2
            // plus and minus 120 degrees, each arrowLen long, so they slant back toward the base.
            float ang2=(float)Math.Atan2(y1-baseY1,x1-baseX1);

            //求箭头两点
            canvas.DrawLine(pen,x1,y1,
                (float)(x1+arrowLen*Math.Cos(ang2+angle)),
                (float)(y1+arrowLen*Math.Sin(ang2+angle))
                );

            canvas.DrawLine(pen,x1,y1,
                (float)(x1+arrowLen*Math.Cos(ang2-angle)),
                (float)(y1+arrowLen*Math.Sin(ang2-angle))
                );
        }

        /// <summary>
        /// 计算风符号的坐标,标注一个剖面与另一个图像的相关性。主要为了风干线与 时间——历史剖面相关性
        /// </summary>
        /// <param name="canvas">绘图表面</param>
        /// <param name="baseXY0">风杆相对的坐标点 第一个点</param>
        /// <param name="baseXY1">风杆相對的坐標點 第二個點</param>
        /// <param name="fSpeed">風速</param>
        /// <param name="ang">风向</param>
        /// <param name="factor">风杆缩放因子</param>
        /// <param name="pen">绘图画笔，已经设好颜色</param>
        /// <param name="type">是南北(0)半球,确定画风杆的方向．</param>
        public static System.Drawing.Point DrawWindOnMap(System.Drawing.Graphics canvas,
            System.Drawing.PointF baseXY0, System.Drawing.PointF baseXY1,
               float fSpeed, float ang, float factor, System.Drawing.Pen pen, int type)
        {
            ang = 360 - ang + 90;

            if (ang >= 360)ang -= 360;
            ang = ang * ((float)Math.PI / 180);

            int i, n;
            System.Drawing.PointF[] pt = new PointF[3];

            // ang2 is the direction from baseXY1 to baseXY0 plus a quarter turn, and subtracting
            // it makes the symbol's angle relative to that segment. Example: baseXY0 straight to
            // the right of baseXY1 gives ang2 = pi/2, turning the wind back by 90 degrees.
            double ang2 = Math.Atan2(baseXY0.Y - baseXY1.Y, baseXY0.X - baseXY1.X);
            ang2 = ang2 + 3.14159 / 2;
            ang = (float)(ang - ang2);

            fSpeed += 1;

            //计算各种风符号的数量
            n = (int)fSpeed / 50;
            n = 0;
            // Counting and layout below match DrawWind, with baseXY0 as the base point.
            System.Int32 m = (int)fSpeed - n * 50;
            int numberHalfType = m / 20;
            int numberQuarterType = (m - numberHalfType * 20) / 4;
            int numberOneSixthType = (m - numberHalfType * 20 - numberQuarterType * 4) / 2;

            double ang1;
            ang1 = -ang;
            System.Drawing.PointF ptf = new PointF();
            System.Drawing.PointF ptr = new PointF();
            System.Drawing.PointF ptr1 = new PointF();

            int basex, basey;
            basex = (int)baseXY0.X; basey = (int)baseXY0.Y;
            ptf.X = 14; ptf.Y = 0;
            // Stays (0,0) when no staff is drawn, that is, for speeds of -1 or below.
            System.Drawing.Point returnPoint = new Point();

            //绘制基准线
            if (fSpeed > 0)
            {
                RotateCoord(ptf, out ptr, baseXY0, ang1, factor);
                canvas.DrawLine(pen, basex, basey, (int)ptr.X, (int)ptr.Y);

                // The staff midpoint in whole pixels; for example, base (100,50) and tip (100,36)
                // give (100,43).
                returnPoint.X = (basex + (int)ptr.X) / 2;
                returnPoint.Y = (basey + (int)ptr.Y) / 2;
            }


            //绘制5个自然风
            if (n > 0)
            {
                for (i = 0; i < n; i++)
                {
                    ptf.X -= 3;
                    FindCoord(baseXY0, ptf, pt, ang1, factor, type);
                    DrawWindspeed(canvas, pt, 1, pen);

                }
            }

            //绘制5个自然风
            if (numberHalfType > 0)
            {
                for (i = 0; i < numberHalfType; i++)
                {
                    ptf.X -= 3;
                    FindCoord(baseXY0, ptf, pt, ang1, factor, type);
                    DrawWindspeed(canvas, pt, 1, pen);
                }
            }

            //绘制1个自然风
            if (numberQuarterType > 0)
            {
                if (n > 0 || numberHalfType > 0)
                    ptf.X -= 2;
                for (i = 0; i < numberQuarterType; i++)
                {
                    ptr1.X = ptf.X + 4;
                    if (type == 1)
                        ptr1.Y = ptf.Y - 6;
                    else
                        ptr1.Y = ptf.Y + 6;
                    RotateCoord(ptr1, out ptr, baseXY0, ang1, factor);
                    RotateCoord(ptf, out ptr1, baseXY0, ang1, factor);
                    canvas.DrawLine(pen, ptr1.X, ptr1.Y, ptr.X, ptr.Y);
                    ptf.X -= 2;
                }
            }


            //绘制0.5个自然风
            if (numberOneSixthType > 0)
            {

                if ((n > 0 || numberHalfType > 0) && numberQuarterType == 0)
                    ptf.X -= 2;
                if (type == 1)
                   ptr1.Y = ptf.Y - 3;
                else
                    ptr1.Y = ptf.Y + 3;
                ptr1.X = ptf.X + 2;
                RotateCoord(ptr1, out ptr, baseXY0, ang1, factor);
                RotateCoord(ptf, out ptr1, baseXY0, ang1, factor);
                 canvas.DrawLine(pen, ptr1.X, ptr1.Y, ptr.X, ptr.Y);
            }
            return returnPoint;
        }

        /// <summary>
        /// Closes the three corners by repeating the first. Style 1, which every caller here
        /// passes, draws the outline; any other value fills the triangle in the pen's colour.
        /// </summary>
        private static void DrawWindspeed(System.Drawing.Graphics canvas, System.Drawing.PointF[] pt, int style_w, System.Drawing.Pen pen)
        {
            PointF[] pt1 = new PointF[4];
            for (int i = 0; i < 3; i++)
                pt1[i] = pt[i];
            pt1[3] = pt1[0];

            if (style_w == 1)
            {
                canvas.DrawPolygon(pen, pt1);

            }
            else
                //填充色区.
                canvas.FillPolygon(new SolidBrush(Color.FromArgb(pen.Color.ToArgb())), pt1);
        }

        /// <summary>
        /// Scales pt by factor, rotates it by ang with the standard rotation matrix and offsets it
        /// by base0; for example (14,0) with factor 1 and ang -pi/2 maps to base0 + (0,-14).
        /// </summary>
        private static void RotateCoord(System.Drawing.PointF pt, out System.Drawing.PointF ptr, System.Drawing.PointF base0, double ang, float factor)
        {
            System.Drawing.PointF p1 = new PointF();
            p1.X = pt.X * factor;
            p1.Y = pt.Y * factor;
            ptr = new PointF();
            ptr.X = base0.X + (float)(p1.X * Math.Cos(ang) - p1.Y * Math.Sin(ang));
            ptr.Y = base0.Y + (float)(p1.X * Math.Sin(ang) + p1.Y * Math.Cos(ang));
        }

        /// <summary>
        /// Writes three corners into ptxy, which must hold at least three points: local (0,0),
        /// (3,0) and (5, ±6.5), shifted by first, rotated, then scaled, which gives the same result
        /// as RotateCoord's scale-then-rotate. type 0 puts the apex on positive local Y, any other
        /// value on negative.
        /// </summary>
        private static void FindCoord(System.Drawing.PointF base0, System.Drawing.PointF first, System.Drawing.PointF[] ptxy, double ang, float factor, int type)
        {
            int i;
            System.Drawing.PointF p1 = new PointF();
            PointF[] p = new PointF[3];
            p[0].X = 0; p[0].Y = 0;
            p[1].X = 3; p[1].Y = 0;
            p[2].X = 5;
            if (type == 0)
                p[2].Y = 6.5f;
            else
                p[2].Y = -6.5f;

            for (i = 0; i < 3; i++)
            {
                p1.X = p[i].X + first.X;
                p1.Y = p[i].Y + first.Y;
                ptxy[i].X = base0.X + (float)((p1.X * Math.Cos(ang) - p1.Y * Math.Sin(ang)) * factor);
                ptxy[i].Y = base0.Y + (float)((p1.X * Math.Sin(ang) + p1.Y * Math.Cos(ang)) * factor);
            }
        }

    }

}
