using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ReportOpenXml.UI
{
    /// <summary>
    /// Win32 API
    /// </summary>
    public static class Win32API
    {
        #region DLL

        /// <summary>
        /// Window message codes for reading and setting a control's text and for clicking a button.
        /// </summary>
        private const int WM_GETTEXT = 13;
        private const int WM_SETTEXT = 12;
        private const int BM_CLICK = 245;

        /// <summary>
        /// 位块转换,转换屏幕外设备的颜色格式。
        /// </summary>
        /// <param name="hdcDest">指向目标设备环境的句柄</param>
        /// <param name="xDest">目标矩形的左上角的逻辑X-坐标</param>
        /// <param name="yDest">目标矩形的左上角的逻辑Y-坐标</param>
        /// <param name="wDest">目标矩形的逻辑宽度</param>
        /// <param name="hDest">目标矩形的逻辑高度</param>
        /// <param name="hdcSource">源设备环境句柄</param>
        /// <param name="xSrc">源矩形的左上角的逻辑X-坐标</param>
        /// <param name="ySrc">指向源矩形的左上角逻辑Y-坐标</param>
        /// <param name="rop">栅格运算编码</param>
        /// <returns>非零表示成功，零表示失败。</returns>
        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest, IntPtr hdcSource, int xSrc, int ySrc, CopyPixelOperation rop );

        /// <summary>
        /// 释放设备上下文环境（DC）供其他应用程序使用
        /// </summary>
        /// <param name="hWnd">窗口的句柄</param>
        /// <param name="hDc">设备上下文环境（DC）的句柄</param>
        /// <returns>是否成功</returns>
        [DllImport("user32.dll")]
        public static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDc);

        /// <summary>
        /// 删除指定的设备上下文环境（DC）
        /// </summary>
        /// <param name="hDc">设备上下文环境（DC）的句柄</param>
        /// <returns>成功返回非零值，失败返回零</returns>
        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteDC(IntPtr hDc);

        /// <summary>
        /// 删除GDI对象
        /// </summary>
        /// <param name="hDc">设备上下文环境（DC）的句柄</param>
        /// <returns>返回已经删除的对象句柄。失败则返回NULL</returns>
        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteObject(IntPtr hDc);

        /// <summary>
        /// 创建与指定的设备环境相关的设备兼容的位图。
        /// </summary>
        /// <param name="hdc">设备环境句柄。</param>
        /// <param name="nWidth">以像素学单位指定位图的宽度</param>
        /// <param name="nHeight">以像素学单位指定位图的高度</param>
        /// <returns>返回创建的设备内存上下 文句柄若函数执行成功, 返回NULL表示函数执行失败, 进一步的信息可以通过GetLastError.获取</returns>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        /// <summary>
        /// 创建一个内存设备上下 文（DC)
        /// </summary>
        /// <param name="hdc">设备上下文环境的句柄</param>
        /// <returns>返回创建的设备内存上下 文句柄若函数执行成功, 返回NULL表示函数执行失败, 进一步的信息可以通过GetLastError.获取</returns>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        /// <summary>
        /// 选择对象到指定的设备上下文环境中，该新对象替换先前的相同类型的对象。
        /// </summary>
        /// <param name="hdc">设备上下文环境的句柄</param>
        /// <param name="hObject">被选择的对象的句柄</param>
        /// <returns>返回要替换对象的句柄 若函数执行成功, 返回NULL表示函数执行失败, 进一步的信息可以通过GetLastError.获取</returns>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr bmp);

        /// <summary>
        /// 获取桌面句柄
        /// </summary>
        /// <returns>返回桌面窗口的句柄</returns>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        ///使用整个窗口（客户区和非客户区）的设备内存
        /// </summary>
        /// <param name="ptr"></param>
        /// <returns>窗口DC的句柄。出错，则为NULL，</returns>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr ptr);

        /// <summary>
        /// 查找窗口
        /// 通过窗口的类名 或/和 窗口名 获取该窗口句柄
        /// </summary>
        /// <param name="lpClassName">指向一个指定了类名 的空结束字符串，如果该参数为 0 ，则返回所有窗口的句柄。</param>
        /// <param name="lpWindowName">指向一个指定了窗口名 的空结束字符串</param>
        /// <returns>如果函数成功，返回值为具有指定的类名和窗口名的窗口句柄。</returns>
        [DllImport("User32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// 这个函数取得一个窗口的句柄，该窗口的类名和窗口名与给定的字符串相匹配。这个函数查找子窗口，从排在给定的子窗口后面的下一个子窗口开始。
        /// </summary>
        /// <param name="hwndParent">父窗口句柄</param>
        /// <param name="hwndChildAfter">子窗口句柄</param>
        /// <param name="lpszClass">类名</param>
        /// <param name="lpszWindow">窗口名</param>
        /// <returns>如果函数成功，返回值为具有指定的类名和窗口名的窗口句柄 如果函数失败，返回值为NULL。</returns>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// 检取指定窗口的框架坐标。指定的窗口必须属于当前进程。
        /// 框架坐标与建立窗口时指定的坐标相同。它们是以屏幕坐标为基准的。对于全屏幕显示来说，坐标系的原点(0，0)位于显示缓冲区的左上角，并且平行的y轴向下延伸，水平的x轴向右延伸。
        /// </summary>
        /// <param name="hWnd">窗口的句柄</param>
        /// <param name="rect">指向接受坐标的RECT结构的指针</param>
        /// <returns>如果函数成功，返回非零值；如果函数失败，返回零。</returns>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowRect(IntPtr hWnd, ref RECT rect);

        /// <summary>
        /// 检取指定窗口的框架坐标。指定的窗口必须属于当前进程。
        /// 框架坐标与建立窗口时指定的坐标相同。它们是以屏幕坐标为基准的。对于全屏幕显示来说，坐标系的原点(0，0)位于显示缓冲区的左上角，并且平行的y轴向下延伸，水平的x轴向右延伸。
        /// Win32 writes the right and bottom edges, so they are read into a RECT and turned into
        /// the Rectangle's width and height.
        /// </summary>
        /// <param name="hwnd">窗口的句柄</param>
        /// <param name="lpRect">receives the window's location and size</param>
        /// <returns>如果函数成功，返回非零值；如果函数失败，返回零。</returns>
        public static IntPtr GetWindowRect(IntPtr hwnd, ref Rectangle lpRect)
        {
            RECT rect = new RECT();
            IntPtr result = GetWindowRect(hwnd, ref rect);
            lpRect = Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
            return result;
        }

        /// <summary>
        ///窗口复印到指定的设备上下文环境中 ，不支持PC机屏幕硬件拷贝
        /// </summary>
        /// <param name="hwnd">要被拷贝的窗口的句柄</param>
        /// <param name="hdcBlt">设备上下文环境的句柄</param>
        /// <param name="nFlags">绘图选项</param>
        /// <returns>如果函数成功，返回值为非零。 如果函数失败，返回值为零。</returns>
        [DllImport("user32.dll")]
        public static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, UInt32 nFlags);

        /// <summary>
        /// 返回指定窗口的图像
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        /// <returns>窗口图像</returns>
        public static Image GetWindowImage(IntPtr hWnd,int width, int height)
        {
            //根据句柄获取DC
            IntPtr hdcWindow = GetWindowDC(hWnd);
            // The bitmap is made compatible with the window DC, not the memory DC, so it has the
            // screen's colour format rather than the one-bit monochrome format a fresh memory DC
            // starts with.
            IntPtr hBitmap = CreateCompatibleBitmap(hdcWindow, width, height);
            IntPtr hdcMemory = CreateCompatibleDC(hdcWindow);
            // PrintWindow draws into whatever bitmap is selected in the memory DC, so this
            // selection must come before it; the bitmap that was there before is not kept or
            // restored.
            SelectObject(hdcMemory, hBitmap);
            // Flag 0 asks for the whole window, frame included, which matches the window DC taken
            // above; the width and height passed in decide how much of it is kept.
            PrintWindow(hWnd, hdcMemory, 0);
            // FromHbitmap copies the pixels into a managed bitmap, which is why the GDI bitmap can
            // be deleted right after while the returned image stays usable.
            Image img = Image.FromHbitmap(hBitmap);
            // A DC from GetWindowDC is given back with ReleaseDC, while the DC from
            // CreateCompatibleDC is destroyed with DeleteDC; mixing the two calls up leaks the
            // handle.
            ReleaseDC(hWnd, hdcWindow);
            DeleteDC(hdcMemory);
            // The bitmap is deleted last, after its DC has gone, because GDI does not delete a
            // bitmap that is still selected into a DC.
            DeleteObject(hBitmap);
            return img;
        }

        // 矩形
        public struct RECT
        {
            /// <summary>
            /// Same field order as the Win32 RECT, so it can be passed by ref to GetWindowRect;
            /// right and bottom are edges, not width and height.
            /// </summary>
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        #endregion
    }
}
