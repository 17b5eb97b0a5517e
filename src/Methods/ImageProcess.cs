/*
 * Turns controls and images into pictures for a report and edits their pixels. Control captures go
 * through DrawToBitmap or a copy from the screen. GetChartImage resizes the control for the
 * capture and then restores it, and the GetImage overloads draw the capture onto a blank or titled
 * canvas through CombinImage. GetX and GetY scan a bitmap for runs of plain black or white columns
 * and rows, and ReverseColorForMultiChart swaps dark and light inside the areas they find. The
 * static changeRate is shared by both scans; the other statics are fixed sizes and thresholds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DrawingImage = System.Drawing.Image;
using System.Windows.Forms;
using ReportOpenXml.UI;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace ReportOpenXml.Methods
{
    class ImageProcess
    {
        #region 图片处理

        /// <summary>
        /// Title drawing: font size 10, an estimated 12 pixels per character for centring, a
        /// 16-pixel band added above pictures, and text drawn 1 pixel from the top.
        /// </summary>
        static int imgFontSize = 10;
        static double imgCharWidth = 12;
        static int imgFontHeight = 16;
        static int imgFontTop = 1;
        /// <summary>
        /// Fractions of a column's or row's pixels used as scan thresholds: 0.5 when looking for a
        /// plain run and to confirm any switch, 0.05 when looking for its end.
        /// </summary>
        static float rateBeforeChange = 0.50f;
        static float rateAfterChange = 0.05f;
        /// <summary>
        /// Set by GetX and GetY at their start and while scanning; it holds the fraction for the
        /// current mode.
        /// </summary>
        static float changeRate;

        #region 改变图片大小，并保存
        /// <summary>
        /// Writes a copy of TheImage stretched to TheWidth x TheHeight over path, replacing any
        /// existing file. Any failure (a non-image argument, zero size, a locked path) is
        /// thrown on to the caller.
        /// </summary>
        public static void ChangePicSizeToSave(object TheImage, int TheWidth, int TheHeight, string path)
        {
            try
            {
                Bitmap TheNewImage;
                // The source is copied to a Bitmap first, so a non-image argument fails at this
                // cast and the caller's image is only read; the copy is disposed after stretching.
                Bitmap img = new Bitmap((DrawingImage)TheImage);

                TheNewImage = new Bitmap(img, TheWidth, TheHeight);
                img.Dispose();

                // An existing file is deleted before saving, so the new picture replaces it.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                TheNewImage.Save(path);
                TheNewImage.Dispose();
            }
            catch { throw; }
        }
        #endregion

        #region 获得控件的图像
        /// <summary>
        /// 获得控件的图像
        /// </summary>
        /// <param name="ctrl">控件</param>

        public static System.Drawing.Bitmap GetCtrlImg(Control ctrl) //取得控件的图像
        {
            // DrawToBitmap renders the control at its current size even where other windows cover
            // it; a control of zero width or height makes the Bitmap constructor throw. The caller
            // owns the returned bitmap.
            Bitmap bitmap = new Bitmap(ctrl.Width, ctrl.Height);
            ctrl.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));  //取得控件的图像

            return bitmap;
        }

        public static DrawingImage GetCtrlImgOpenGL(Control control)
        {
            //实际图片大小
            Size s = control.Size;
            //客户区 
            Rectangle r = control.ClientRectangle;
            //全区域
            Rectangle cr = Rectangle.Empty;

            // A non-zero return from the Win32API wrapper is taken as success; otherwise no
            // capture is made and null is returned.
            IntPtr ptr = Win32API.GetWindowRect(control.Handle, ref cr);

            if (ptr != IntPtr.Zero)
            {
                // The bitmap is sized to the client area, and the copy starts at the client area's
                // top-left corner on the screen, so a border or caption is left out.
                System.Drawing.Bitmap image = new System.Drawing.Bitmap(r.Width, r.Height);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
                {
                    //只复制窗体上的图像
                    g.CopyFromScreen(control.PointToScreen(r.Location), Point.Empty, r.Size, CopyPixelOperation.SourceCopy);
                    //最后根据控件的大小重新调整得出控件图像
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                    // The Graphics is disposed on leaving the using block; the bitmap itself goes
                    // to the caller.
                    return image;
                }
            }
            else return null;
        }
        /// <summary>
        /// Copies the control's area from the screen, so anything drawn over it, such as another
        /// window, is captured too.
        /// </summary>
        public static System.Drawing.Bitmap GetCtrlImg2(Control ctrl) //取得控件的图像
        {
            Bitmap bitmap = new Bitmap(ctrl.Width, ctrl.Height);
            Graphics g = Graphics.FromImage(bitmap);

            g.CompositingQuality = CompositingQuality.HighQuality;

            g.CopyFromScreen(ctrl.PointToScreen(Point.Empty), Point.Empty, ctrl.Size);
            g.Dispose();


            return bitmap;
        }

        #endregion

        #region 获得图像
        /// <summary>
        /// Undocks and resizes the control to width by height, refreshes its parent and captures
        /// it, then restores the original position, size and Dock. The control must have a parent.
        /// </summary>
        public static DrawingImage GetChartImage(Control ctrl, int width, int height, bool isInit, bool isCreatePictureBox)
        {
            int left = ctrl.Left;
            int top = ctrl.Top;
            int w = ctrl.Width;
            int h = ctrl.Height;

            DockStyle ds = ctrl.Dock;

            // The cover is only shown when isCreatePictureBox is true; otherwise this empty
            // PictureBox is just disposed below.
            PictureBox tempPic = new PictureBox();
            if (isCreatePictureBox)
            {
                CoverPicOnCtrl(ctrl, ref tempPic);
            }
            // Dock is cleared first because a docked control's size is set by its parent's layout,
            // which would override Width and Height.
            ctrl.Dock = DockStyle.None;
            ctrl.Width = width;
            ctrl.Height = height;
            ctrl.Parent.Refresh();


            DrawingImage img = GetCtrlImg(ctrl);

            // Dock is restored last, after the old bounds, so a docked control is laid out again
            // by its parent.
            ctrl.Left = left;
            ctrl.Top = top;
            ctrl.Width = w;
            ctrl.Height = h;
            ctrl.Dock = ds;

            // Removing the cover by disposing it also takes it out of the parent's Controls; its
            // snapshot is disposed after it.
            DrawingImage cover = tempPic.Image;
            tempPic.Dispose();
            if (cover != null) cover.Dispose();

            return img;
        }
        public static DrawingImage GetChartImageForOpenGL(Control ctrl)
        {
            return GetCtrlImgOpenGL(ctrl);
        }
        public static void CoverPicOnCtrl(Control ctrl, ref PictureBox tempPic)
        {
            // The cover shows a snapshot of the parent and fills it in front of its other
            // controls, hiding the resize underneath.
            tempPic.Image = GetCtrlImg(ctrl.Parent);
            tempPic.Dock = DockStyle.Fill;
            ctrl.Parent.Controls.Add(tempPic);
            tempPic.BringToFront();
        }
        public static DrawingImage GetImage(Control ctrl, int width, int height, bool isInit, bool isCreatePictureBox)
        {
            // The capture is drawn at 0,0 on a blank canvas of the same size and then disposed;
            // the canvas is returned.
            DrawingImage img = GetChartImage(ctrl, width, height, false, isCreatePictureBox);
            DrawingImage backImg = GetEmptyCanvas(width, height);
            DrawingImage combined = CombinImage(img, backImg, 0, 0);
            img.Dispose();
            return combined;
        }
        public static DrawingImage GetImage(Control ctrl, int width, int height, bool isInit, string title, bool isCreatePictureBox)
        {
            DrawingImage img = GetChartImage(ctrl, width, height, false, isCreatePictureBox);
            // The canvas is imgFontHeight taller, with the title at the top and the capture drawn
            // 16 pixels down; a 500 by 300 capture yields 500 by 316.
            DrawingImage backImg = StringToImage(title, width, height + imgFontHeight);
            DrawingImage combined = CombinImage(img, backImg, 0, imgFontHeight);
            img.Dispose();
            return combined;
        }
        public static DrawingImage GetImageForOpenGL(Control ctrl, int width, int height, string title, bool isCreatePictureBox)
        {
            DrawingImage img = GetChartImageForOpenGL(ctrl);
            // The screen copy is stretched to width by height before the title band is added.
            Bitmap bitImg = new Bitmap(img, width, height);
            DrawingImage backImg = StringToImage(title, width, height + imgFontHeight);
            return CombinImage(bitImg, backImg, 0, imgFontHeight);
        }
        public static DrawingImage GetImage(DrawingImage img, string title)
        {
            // img is drawn onto the new canvas but not disposed, so the caller still owns it.
            DrawingImage backImg = StringToImage(title, img.Width, img.Height + imgFontHeight);
            return CombinImage(img, backImg, 0, imgFontHeight);
        }
        #endregion


        #region 转图片
        public static DrawingImage StringToImage(string str, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bitmap);
            Font font = new Font(SystemFonts.DefaultFont.Name, imgFontSize); //draw font
            // Centring uses the estimated 12 pixels per character, not a measured width: 10
            // characters in a 500-pixel band give a width of 120 and a left edge of 190. Text
            // estimated wider than the band gets a negative left edge.
            int stringWidth = (int)Math.Ceiling(str.Length * imgCharWidth);//draw string width
            int left = (int)Math.Floor((width - stringWidth) / 2.0);
            g.DrawString(str, font, Brushes.Black, left, imgFontTop);//draw name,and padding left/2

            MemoryStream stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Jpeg);
            g.Dispose();
            font.Dispose();

            return bitmap;
        }
        public static DrawingImage StringToImage2(string str, int width, int height)
        {
            // The label is rendered off-screen with DrawToBitmap and centred across a canvas of
            // width by height.
            Label label = new Label();
            label.AutoSize = true;
            label.Text = str;
            label.BackColor = Color.White;

            DrawingImage label_img = GetCtrlImg(label);

            Bitmap bitmap = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bitmap);

            MemoryStream stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Jpeg);
            DrawingImage img = bitmap;


            // Example: a 60-pixel label on a 500-pixel canvas starts at 220.
            int left = (int)Math.Floor((img.Width - label_img.Width) / 2.0);
            DrawingImage title_img = CombinImage(label_img, img, left, 0);

            g.Dispose();

            return title_img;
        }

        /// <summary>
        /// Draws img onto imgBack at X, Y and returns imgBack itself, changed in place; img is left
        /// to the caller.
        /// </summary>
        static DrawingImage CombinImage(DrawingImage img, DrawingImage imgBack, int X, int Y)
        {
            Graphics g = Graphics.FromImage(imgBack);
            g.DrawImage(imgBack, 0, 0, imgBack.Width, imgBack.Height);
            g.DrawImage(img, X, Y, img.Width, img.Height);
            g.Dispose();
            // Forces a full collection after each combine because the callers' bitmaps are not
            // disposed here.
            System.GC.Collect();

            return imgBack;
        }

        /// <summary>
        /// Returns a new blank bitmap of the given size.
        /// </summary>
        static DrawingImage GetEmptyCanvas(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            MemoryStream stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Jpeg);
            return bitmap;
        }
        #endregion


        #region 去除边框
        /// <summary>
        /// Scans columns left to right. A pixel counts as plain when it is pure black or white, or
        /// its channel sum is under 20 or over 700. The first state needs at least half the column
        /// plain and the other state fewer than 5 percent, and each switch needs two passing
        /// columns in a row, the second checked against half the height. Example with height 100:
        /// columns with 60 and 55 plain pixels at x 10 and 11 record 10; later columns with 3 and
        /// 30 at x 40 and 41 record 40.
        /// </summary>
        static List<int> GetX(Bitmap bitmap)
        {
            changeRate = rateBeforeChange;
            Color color;
            int sumTh, countTh;
            bool awaitingConfirmation = false, isAfterUp = false;
            bool meetsTest;
            List<int> listImagePos = new List<int>();
            sumTh = (int)Math.Ceiling(bitmap.Height * changeRate);
            for (int x = 0; x < bitmap.Width; x++)
            {
                countTh = 0;
                for (int y = 0; y < bitmap.Height; y++)
                {
                    color = bitmap.GetPixel(x, y);
                    if ((color.R == color.G && color.G == color.B && (color.R == 0 || color.R == 255)) ||
                        color.R + color.G + color.B < 20 || color.R + color.G + color.B > 700)
                    {
                        countTh += 1;
                    }
                }
                // isAfterUp flips the test from at least the threshold to fewer than it.
                meetsTest = isAfterUp ? (countTh < sumTh) : (countTh >= sumTh);
                if (meetsTest)
                {
                    if (awaitingConfirmation)
                    {
                        // The recorded position is the first of the two passing columns.
                        listImagePos.Add(x - 1);
                        awaitingConfirmation = false;
                        isAfterUp = !isAfterUp;
                        changeRate = isAfterUp ? rateAfterChange : rateBeforeChange;
                        sumTh = (int)Math.Ceiling(bitmap.Height * changeRate);
                    }
                    else
                    {
                        awaitingConfirmation = true;
                        sumTh = (int)Math.Ceiling(bitmap.Height * rateBeforeChange);
                    }
                }
                else
                {
                    // A failing column cancels a pending switch and restores the threshold for the
                    // current mode.
                    awaitingConfirmation = false;
                    sumTh = (int)Math.Ceiling(bitmap.Height * changeRate);
                }
            }
            return listImagePos;
        }

        /// <summary>
        /// Same state machine as GetX, run over rows top to bottom against the width.
        /// </summary>
        static List<int> GetY(Bitmap bitmap)
        {
            changeRate = rateBeforeChange;
            Color color;
            int sumTh, countTh;
            bool awaitingConfirmation = false, isAfterUp = false;
            bool meetsTest;
            List<int> listImagePos = new List<int>();
            sumTh = (int)Math.Ceiling(bitmap.Width * changeRate);
            for (int y = 0; y < bitmap.Height; y++)
            {
                countTh = 0;
                for (int x = 0; x < bitmap.Width; x++)
                {
                    color = bitmap.GetPixel(x, y);
                    if ((color.R == color.G && color.G == color.B && (color.R == 0 || color.R == 255)) ||
                        color.R + color.G + color.B < 20 || color.R + color.G + color.B > 700)
                    {
                        countTh += 1;
                    }
                }
                meetsTest = isAfterUp ? (countTh < sumTh) : (countTh >= sumTh);
                if (meetsTest)
                {
                    if (awaitingConfirmation)
                    {
                        listImagePos.Add(y - 1);
                        awaitingConfirmation = false;
                        isAfterUp = !isAfterUp;
                        changeRate = isAfterUp ? rateAfterChange : rateBeforeChange;
                        sumTh = (int)Math.Ceiling(bitmap.Width * changeRate);
                    }
                    else
                    {
                        awaitingConfirmation = true;
                        sumTh = (int)Math.Ceiling(bitmap.Width * rateBeforeChange);
                    }
                }
                else
                {
                    awaitingConfirmation = false;
                    sumTh = (int)Math.Ceiling(bitmap.Width * changeRate);
                }
            }
            return listImagePos;
        }
        #endregion


        #region 反转图片
        /// <summary>
        /// Recolours each panel found by the two scans, pairing positions as (start, end): [0] with
        /// [1], [2] with [3], and so on. A last start with no end (an odd count) is closed at the
        /// last column or row.
        /// </summary>
        public static Bitmap ReverseColorForMultiChart(Bitmap bitmap)
        {
            List<int> listPosX, listPosY;
            listPosX = GetX(bitmap);
            listPosY = GetY(bitmap);
            // If either scan records nothing, the bitmap is returned unchanged.
            if (listPosX.Count > 0 && listPosY.Count > 0)
            {
                if (listPosX.Count % 2 == 1)
                {
                    listPosX.Add(bitmap.Width - 1);
                }
                if (listPosY.Count % 2 == 1)
                {
                    listPosY.Add(bitmap.Height - 1);
                }
                for (int i = 0; i < listPosX.Count; i += 2)
                {
                    for (int j = 0; j < listPosY.Count; j += 2)
                    {
                        // Each X pair is crossed with each Y pair; ChangeColor edits the bitmap in
                        // place and returns the same object.
                        bitmap = ChangeColor(bitmap, listPosX[i], listPosY[j], listPosX[i + 1], listPosY[j + 1]);
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Bounds are inclusive. Greys under 35 become white and greys over 230 become black; other
        /// greys are kept. A non-grey pixel with a channel sum under 120 becomes white, and one
        /// with every channel over 230 becomes black. Example: (20,20,20) turns white, (40,30,40)
        /// with sum 110 turns white, and (200,100,50) stays.
        /// </summary>
        private static Bitmap ChangeColor(Bitmap bitmap, int startX, int startY, int endX, int endY)
        {
            int sub;
            Color tempColor;
            for (int x = startX; x <= endX; x++)
            {
                for (int y = startY; y <= endY; y++)
                {
                    tempColor = bitmap.GetPixel(x, y);
                    if (tempColor.R == tempColor.G && tempColor.G == tempColor.B)
                    {
                        if (tempColor.R < 35)
                        {
                            sub = 255;
                            bitmap.SetPixel(x, y, Color.FromArgb(sub, sub, sub));
                        }
                        else if (tempColor.R > 230)
                        {
                            sub = 0;
                            bitmap.SetPixel(x, y, Color.FromArgb(sub, sub, sub));
                        }
                    }
                    else if (tempColor.R + tempColor.G + tempColor.B < 120 ||
                        (tempColor.R < 35 && tempColor.G < 35 && tempColor.B < 35))
                    {
                        sub = 255;
                        bitmap.SetPixel(x, y, Color.FromArgb(sub, sub, sub));
                    }
                    else if (tempColor.R > 230 && tempColor.G > 230 && tempColor.B > 230)
                    {
                        sub = 0;
                        bitmap.SetPixel(x, y, Color.FromArgb(sub, sub, sub));
                    }
                }
            }
            return bitmap;
        }
        /// <summary>
        /// Applies ChangeColor's rule to every pixel of the bitmap in place.
        /// </summary>
        public static Bitmap ReverseColor(Bitmap bitmap)
        {
            int sub;
            Color tempColor;
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    tempColor = bitmap.GetPixel(x, y);
                    if (tempColor.R == tempColor.G && tempColor.G == tempColor.B)
                    {
                        if (tempColor.R < 35)
                        {
                            sub = 255;
                            bitmap.SetPixel(x, y, Color.FromArgb(sub, sub, sub));
                        }
                        else if (tempColor.R > 230)
                        {
                            sub = 0;
                            bitmap.SetPixel(x, y, Color.FromArgb(sub, sub, sub));
                        }
                    }
                    else if (tempColor.R + tempColor.G + tempColor.B < 120 ||
                        (tempColor.R < 35 && tempColor.G < 35 && tempColor.B < 35))
                    {
                        sub = 255;
                        bitmap.SetPixel(x, y, Color.FromArgb(sub, sub, sub));
                    }
                    else if (tempColor.R > 230 && tempColor.G > 230 && tempColor.B > 230)
                    {
                        sub = 0;
                        bitmap.SetPixel(x, y, Color.FromArgb(sub, sub, sub));
                    }
                }
            }
            return bitmap;
        }

        #endregion


        #region 根据dpi设置比例
        //返回dpiX的比例
        public static float GetDpiXRate()
        {
            // Returns 100 divided by the screen's horizontal DPI after a round trip through a
            // ten-decimal string; 96 DPI gives about 1.0417 and 120 gives 0.8333.
            float dpiX, scale;
            string s;
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = g.DpiX;
            }

            scale = 100/ dpiX;
            s = scale.ToString("#0.0000000000");
            scale = float.Parse(s);
            return scale;
        }
        //返回dpiY的比例
        public static float GetDpiYRate()
        {
            // Same as GetDpiXRate, for the vertical DPI.
            float dpiY, scale;
            string s;
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiY = g.DpiY;
            }
            scale = 100.0f / dpiY;
            s = scale.ToString("#0.0000000000");
            scale = float.Parse(s);
            return scale;
        }
        #endregion
        #endregion
    }
}
