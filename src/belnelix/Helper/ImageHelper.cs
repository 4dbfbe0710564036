/*
 * Draws a text string into a rectangle on an image and saves the result as a new bitmap. The
 * rectangle comes from two "x,y" strings. The font starts at the rectangle's height in pixels and
 * is stepped by 0.1 until the measured text width meets the rectangle's width, and the text is
 * then centred in the rectangle. The source image is redrawn onto a new canvas of the same size
 * before the text. The file is written in BMP format whatever imgOutputPath's extension.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace belnelix.Helper
{

    public class ImageHelper
    {
        public static bool AddText(string imgPath, string imgOutputPath, string locationLeftTop, string locationRightBottom, string text, Color color, string fontName = "Microsoft YaHei UI")
        {
            // Loaded outside the try, so a missing or unreadable image throws to the caller
            // instead of returning false.
            Image image = Image.FromFile(imgPath);
            //计算宽高
            int width = image.Width;
            int height = image.Height;
            //根据计算出来的宽高生成画布
            Bitmap bitmap = new Bitmap(width, height);
            //从画布生成Graphics对象
            Graphics graphics = Graphics.FromImage(bitmap);
            try
            {
                //转换左上坐标和右下坐标
                var locationLeftTopArr = locationLeftTop.Split(',');
                // float.Parse uses the current culture. A value that fails to parse, or a string
                // without a comma, throws and makes the method return false.
                float x = float.Parse(locationLeftTopArr[0]);
                float y = float.Parse(locationLeftTopArr[1]);
                var locationRightBottomArr = locationRightBottom.Split(',');
                float x2 = float.Parse(locationRightBottomArr[0]);
                float y2 = float.Parse(locationRightBottomArr[1]);
                //计算出区域的宽高
                float areaWidth = x2 - x;
                float areaHeight = y2 - y;

                //设置字体和大小  
                float fontSize = areaHeight;
                //定义字体
                Font font = new Font(fontName, fontSize, GraphicsUnit.Pixel);
                //计算文字长度和高度
                SizeF textSize = graphics.MeasureString(text, font);
                //判断文字是否超过区域宽度，是则循环减小文字大小，否则循环增大文字大小
                if (textSize.Width > areaWidth)
                {
                    // Shrinking stops at the first size whose width fits. For an area 200 px wide
                    // and 40 px tall where the text measures 250 px at 40 px, the size drops by
                    // 0.1 until the width is at most 200. If the size reaches zero or below, the
                    // Font constructor throws and the catch returns false.
                    while (textSize.Width > areaWidth)
                    {
                        fontSize -= 0.1f;
                        font.Dispose();
                        font = new Font(fontName, fontSize, GraphicsUnit.Pixel);
                        textSize = graphics.MeasureString(text, font);
                    }
                }
                else if (textSize.Width > 0 && textSize.Width < areaWidth) //空文字宽度为0,放大不会改变宽度
                {
                    // Growing stops at the first size whose width reaches or passes areaWidth, so
                    // the final text can be slightly wider than the area. Its height is not
                    // checked against areaHeight.
                    while (textSize.Width < areaWidth)
                    {
                        fontSize += 0.1f;
                        font.Dispose();
                        font = new Font(fontName, fontSize, GraphicsUnit.Pixel);
                        textSize = graphics.MeasureString(text, font);
                    }
                }
                //计算文字位置（左上坐标）
                x = x + (areaWidth - textSize.Width) / 2;
                // y is centred the same way, so text taller than the area starts above the given
                // top edge.
                y = y + (areaHeight - textSize.Height) / 2;
                //将底图绘入画布
                graphics.DrawImage(image, 0, 0, width, height);
                //添加文字
                using (var brush = new SolidBrush(color))
                {
                    graphics.DrawString(text, font, brush, x, y);
                }
                font.Dispose();
                //释放对象
                graphics.Dispose();
                // Image.FromFile keeps the source file locked until the image is disposed.
                // Disposing before saving lets imgOutputPath be the same path as imgPath.
                image.Dispose();
                //保存生成的图片为新文件
                bitmap.Save(imgOutputPath, ImageFormat.Bmp);
                //释放生成的图片
                bitmap.Dispose();
                return true;
            }
            catch
            {
                // On failure the canvas, its Graphics and the source image are released and
                // nothing is saved.
                graphics.Dispose();
                image.Dispose();
                bitmap.Dispose();
                return false;
            }
        }
    }
}
