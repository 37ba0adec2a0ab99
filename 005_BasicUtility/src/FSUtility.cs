/*
 * Supplies DPI-aware helpers for drawing and loading images. Screen DPI is read once and cached,
 * and pixel sizes are scaled against a 96 DPI baseline. Image loading picks a folder named after
 * one of five DPI steps under a base path. When the file is missing there, it falls back to
 * lower-DPI folders. The returned bitmap is a copy, so no file stays locked. The DPI cache, folder
 * list, base path and debug switch are shared static state, built lazily on the first load. A
 * nine-grid routine draws a bitmap stretched to a rectangle while keeping its borders at their
 * original size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using Microsoft.Win32;

namespace BasicUtility
{
    public static class FSUtility
    {
        /// <summary>
        /// Sets the root that LoadImageByDpi puts in front of each DPI folder name, and it is read
        /// again on every load. Calling it before the first load also skips the registry lookup,
        /// since that lookup only runs while the path is still empty.
        /// </summary>
        public static void SetImageBasePath(string strPath)
        {
            FSUtility.ImageBasePath = strPath;
        }

        /// <summary>
        /// Zero marks the DPI as not yet read; UpdateDpiValue only tests fDpiX, so both fields are
        /// always assigned together.
        /// </summary>
        private static float fDpiX = 0;
        private static float fDpiY = 0;
        /// <summary>
        /// Reads the screen DPI once, through a Graphics created for the desktop window handle
        /// (IntPtr.Zero), and caches it; later calls return at once.
        /// </summary>
        private static void UpdateDpiValue()
        {
            if (FSUtility.fDpiX == 0)
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    FSUtility.fDpiX = g.DpiX;
                    FSUtility.fDpiY = g.DpiY;
                    // A reported DPI of zero would leave the cache looking unread and make the
                    // scale helpers return zero, so both axes fall back to the 96 DPI baseline.
                    if (FSUtility.fDpiX == 0)
                    {
                        FSUtility.fDpiX = 96;
                        FSUtility.fDpiY = 96;
                    }
                }
            }
        }

        /// <summary>
        /// The body runs once, on the first image load, with the empty folder list serving as the
        /// not-yet-initialised flag. It fills the DPI steps, resolves the base path, picks the
        /// starting folder index and reads the debug switch.
        /// </summary>
        private static void UpdateDpiImageSetting()
        {
            FSUtility.UpdateDpiValue();
            if (FSUtility.listDpiFolder.Count == 0)
            {
                FSUtility.listDpiFolder.Add(96);
                FSUtility.listDpiFolder.Add(120);
                FSUtility.listDpiFolder.Add(144);
                FSUtility.listDpiFolder.Add(168);
                FSUtility.listDpiFolder.Add(192);
                // With no caller-supplied path, the install directory comes from the 32-bit view
                // of a local-machine key, with res\image\ appended. If the key is absent the path
                // stays empty, so folder names resolve against the working directory.
                if (String.IsNullOrEmpty(FSUtility.ImageBasePath))
                {
                    using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                    using (RegistryKey sk = key.OpenSubKey(@"SOFTWARE\SymeRex\DalvoTro", false))
                    {
                        FSUtility.ImageBasePath = sk == null ? "" : (string)sk.GetValue("Install_Dir") + @"\res\image\";
                    }
                }
                FSUtility.nDpiLoadIndex = 0;
                // Picks the smallest step at or above the horizontal DPI, scanning down from the
                // top. For example, 130 DPI matches 120 < 130 <= 144 and gives index 2, and 120
                // DPI gives index 1. A DPI of 96 or less, or anything above 192, matches nothing
                // and keeps index 0.
                for (int i = FSUtility.listDpiFolder.Count - 1; i > 0; i--)
                {
                    if (listDpiFolder[i - 1] < FSUtility.fDpiX && FSUtility.fDpiX <= listDpiFolder[i])
                    {
                        FSUtility.nDpiLoadIndex = i;
                        break;
                    }
                }
                try
                {
                    // An optional per-user value turns on the DPI label overlay. Any failure here,
                    // including a missing key, ends in the empty catch and leaves bDebugDpi false.
                    using (RegistryKey sk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VB and VBA Program Settings\SydeTo5\configure", false))
                    {
                        string strDebugDpi = (string)sk.GetValue("debugdpi");
                        if (String.IsNullOrEmpty(strDebugDpi) || strDebugDpi == "0")
                        {
                            FSUtility.bDebugDpi = false;
                        }
                        else
                        {
                            FSUtility.bDebugDpi = true;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Scales a 96 DPI length to the screen's horizontal DPI, rounding up. At 120 DPI, 10
        /// becomes 10 * 120 / 96 = 12.5, which rounds up to 13.
        /// </summary>
        public static int ScaleX_ByDpi(int nX)
        {
            FSUtility.UpdateDpiValue();
            return (int)Math.Ceiling((nX * FSUtility.fDpiX / 96f));
        }

        public static int ScaleY_ByDpi(int nY)
        {
            FSUtility.UpdateDpiValue();
            return (int)Math.Ceiling((nY * FSUtility.fDpiY / 96f));
        }

        /// <summary>
        /// Draws bmp into rc as a nine-grid: corners keep their source size, top and bottom edges
        /// stretch horizontally, side edges stretch vertically and the centre stretches both ways.
        /// For a 30x30 bitmap with all margins 10 drawn into 100x50, each corner is 10x10, the top
        /// edge's 10-pixel source strip fills 80 pixels, and the centre fills 80x30.
        /// </summary>
        public static void DrawNineGrid(Graphics g, Rectangle rc, Bitmap bmp, int nLeftGrid, int nTopGrid, int nRightGrid, int nBottomGrid)
        {
            int nOriImgWidth = bmp.Width;
            int nOriImgHeight = bmp.Height;
            // All-zero margins or an exact size match need no slicing, so the whole bitmap is
            // drawn in one call.
            if ((nLeftGrid == 0 && nTopGrid == 0 && nRightGrid == 0 && nBottomGrid == 0) || (rc.Width == nOriImgWidth && rc.Height == nOriImgHeight))
            {
                g.DrawImage(bmp, rc, new Rectangle(0, 0, nOriImgWidth, nOriImgHeight), GraphicsUnit.Pixel);
                return;

            }
            g.DrawImage(bmp, new Rectangle(rc.Left, rc.Top, nLeftGrid, nTopGrid), 0, 0, nLeftGrid, nTopGrid, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(rc.Left + nLeftGrid, rc.Top, rc.Width - nLeftGrid - nRightGrid, nTopGrid), nLeftGrid, 0, nOriImgWidth - nLeftGrid - nRightGrid, nTopGrid, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(rc.Right - nRightGrid, rc.Top, nRightGrid, nTopGrid), nOriImgWidth - nRightGrid, 0, nRightGrid, nTopGrid, GraphicsUnit.Pixel);

            g.DrawImage(bmp, new Rectangle(rc.Left, rc.Top + nTopGrid, nLeftGrid, rc.Height - nTopGrid - nBottomGrid), 0, nTopGrid, nLeftGrid, nOriImgHeight - nTopGrid - nBottomGrid, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(rc.Left + nLeftGrid, rc.Top + nTopGrid, rc.Width - nLeftGrid - nRightGrid, rc.Height - nTopGrid - nBottomGrid), nLeftGrid, nTopGrid, nOriImgWidth - nLeftGrid - nRightGrid-1 , nOriImgHeight - nTopGrid - nBottomGrid-1, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(rc.Right - nRightGrid, rc.Top + nTopGrid, nRightGrid, rc.Height - nTopGrid - nBottomGrid), nOriImgWidth - nRightGrid, nTopGrid, nRightGrid, nOriImgHeight - nTopGrid - nBottomGrid, GraphicsUnit.Pixel);

            g.DrawImage(bmp, new Rectangle(rc.Left, rc.Bottom - nBottomGrid, nLeftGrid, nBottomGrid), 0, nOriImgHeight - nBottomGrid, nLeftGrid, nBottomGrid, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(rc.Left + nLeftGrid, rc.Bottom - nBottomGrid, rc.Width - nLeftGrid - nRightGrid, nBottomGrid), nLeftGrid, nOriImgHeight - nBottomGrid, nOriImgWidth - nLeftGrid - nRightGrid, nBottomGrid, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(rc.Right - nRightGrid, rc.Bottom - nBottomGrid, nRightGrid, nBottomGrid), nOriImgWidth - nRightGrid, nOriImgHeight - nBottomGrid, nRightGrid, nBottomGrid, GraphicsUnit.Pixel);

        }

        public static Bitmap LoadUnlockedBitmap(string strPath)
        {
            // A path that does not exist yields null rather than an exception, which is what lets
            // LoadImageByDpi fall back.
            if (!File.Exists(strPath))
            {
                return null;
            }
            // Backslashes become the platform separator, so the backslash-joined paths built by
            // LoadImageByDpi still resolve where the separator differs.
            Bitmap original = new Bitmap(strPath.Replace('\\', Path.DirectorySeparatorChar));
            // GDI+ keeps a file locked for as long as a bitmap loaded from it lives. Copying into
            // a new bitmap and disposing the original keeps the pixels and releases the file.
            Bitmap loaded = new Bitmap(original);
            original.Dispose();
            return loaded;
        }

        private static int nDpiLoadIndex;
        private static List<int> listDpiFolder = new List<int>();
        private static string ImageBasePath = "";
        private static bool bDebugDpi = false;
        /// <summary>
        /// Loads strPath from the folder for the chosen DPI step, for example ImageBasePath +
        /// 144dpi\ + strPath. On a missing file it retries each lower step down to 96dpi, and it
        /// returns null when no folder has the file.
        /// </summary>
        public static Bitmap LoadImageByDpi(string strPath)
        {
            FSUtility.UpdateDpiImageSetting();
            Bitmap bmpLoaded = null;
            int i = FSUtility.nDpiLoadIndex;
            for (; bmpLoaded == null && i >= 0; i--)
            {
                // The break leaves i at the folder that supplied the image, which the debug label
                // below prints.
                bmpLoaded = FSUtility.LoadUnlockedBitmap(FSUtility.ImageBasePath + FSUtility.listDpiFolder[i].ToString() + "dpi\\" + strPath);
                if (bmpLoaded != null)
                {
                    break;
                }
            }

            // With the debug switch on, the DPI step that supplied the image is written in black
            // over its top-left corner, at half the image's height, so fallbacks show on screen.
            if (FSUtility.bDebugDpi && bmpLoaded != null)
            {
                using (Graphics g = Graphics.FromImage(bmpLoaded))
                {
                    if (i < 0)
                    {
                        i = 0;
                    }
                    Font f = new Font("Arial", bmpLoaded.Height / 2, GraphicsUnit.Pixel);
                    g.DrawString(FSUtility.listDpiFolder[i].ToString(), f, Brushes.Black, 0, 0);
                }
            }
            return bmpLoaded;
        }
    }
}
