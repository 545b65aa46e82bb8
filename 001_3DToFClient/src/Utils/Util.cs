/*
 * Helpers the client shares through one lazily created instance. The file part keeps the recording
 * and playback streams chosen through a dialog. The image part colors distances through a
 * 256-entry red-to-blue table built on first use, scaled by the range values in SharedObjects. It
 * then packs the result row by row into 24-bit bitmaps. Other helpers turn a distance image into a
 * grid of points and give a standard deviation that skips NaN. The last pair makes a binary image
 * with an Otsu threshold and splits its foreground into numbered connected regions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using _3D_ToF_Client;

namespace Utils
{
    /// <summary>
    /// 工具类（单例）：录制/回放文件句柄、距离图像着色、点云坐标、统计、障碍物二值图的阈值与连通域标记。
    /// </summary>
    public class Util
    {
        private static Util instance = null;

        /// <summary>
        /// Created on the first call and returned on every later one.
        /// </summary>
        public static Util getInstance()
        {
            if (instance == null)
                instance = new Util();
            return instance;
        }

        #region 文件
        public StreamWriter wHandle = null;     //录制文件
        public StreamReader rHandle = null;     //回放文件
        public bool HeaderProcessed = false;    //文件头已写入/读出
        public string FileNamePath = "";        //最近选择的录制文件路径

        /// <summary>
        /// ASCII字节转字符串，遇到0结束
        /// </summary>
        public static string ascii2String(byte[] data, int start, int length)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Stops after length bytes or at the first zero byte, whichever comes first, and maps
            // each byte directly to a char.
            for (int i = start; i < start + length && data[i] != 0; i++)
                sb.Append((char)data[i]);
            return sb.ToString();
        }

        /// <summary>当前目录，以路径分隔符结尾</summary>
        public string GetCurDir()
        {
            return Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// 选择录制（write=true）或回放文件，打开 wHandle 或 rHandle 并记下 FileNamePath；返回文件路径，取消时返回 ""
        /// </summary>
        public string SelectFileRecordingFile(bool write)
        {
            // The cast is needed because the two branches of the conditional have different dialog
            // types.
            FileDialog dialog = write ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
            dialog.Filter = "txt files (*.txt)|*.txt|csv files (*.csv)|*.csv|ply files (*.ply)|*.ply|All files (*.*)|*.*";
            dialog.DefaultExt = "txt";
            dialog.InitialDirectory = GetCurDir();
            // Cancelling leaves FileNamePath and both handles as they were.
            if (dialog.ShowDialog() != DialogResult.OK)
                return "";
            FileNamePath = dialog.FileName;
            if (write)
                wHandle = new StreamWriter(FileNamePath);
            else
                rHandle = new StreamReader(FileNamePath);
            return FileNamePath;
        }

        public void WriteLineToFile(string line)
        {
            // wHandle must already be open through SelectFileRecordingFile(true); otherwise this
            // throws NullReferenceException.
            wHandle.WriteLine(line);
        }

        /// <summary>关闭录制/回放文件</summary>
        public void CloseFile(string fileName)
        {
            // Each handle that is open is closed and set to null, so a new file can be selected
            // afterwards.
            if (wHandle != null)
            {
                wHandle.Close();
                wHandle = null;
            }
            if (rHandle != null)
            {
                rHandle.Close();
                rHandle = null;
            }
        }
        #endregion

        #region 图像
        const int MIN_DIST_MARK = 65531;        //低于最小距离阈值的点（MainForm 标记）
        private Color[] colorTable;

        /// <summary>
        /// 生成 number 个颜色的色表，由近到远：红、黄、绿、青、蓝（mode 目前只有 1 一种）
        /// </summary>
        public void CreatColorTable(Color[] colors, int number, int mode)
        {
            for (int i = 0; i < number; i++)
            {
                // Hue runs from 0 to 240 degrees across the table, in 60-degree sectors. For 256
                // colors, entry 0 is red (255,0,0), and entry 128 has hue 2.008, which gives
                // (0,255,2), nearly pure green. A table of one color is red.
                double hue = (number > 1 ? 240.0 * i / (number - 1) : 0) / 60.0;
                // Capping the sector at 3 lets the last entry, whose hue is exactly 4.0, come out
                // with rise 255 in sector 3, which is pure blue (0,0,255).
                int sector = Math.Min((int)hue, 3);
                int rise = (int)((hue - sector) * 255);
                switch (sector)
                {
                    case 0: colors[i] = Color.FromArgb(255, rise, 0); break;
                    case 1: colors[i] = Color.FromArgb(255 - rise, 255, 0); break;
                    case 2: colors[i] = Color.FromArgb(0, 255, rise); break;
                    default: colors[i] = Color.FromArgb(0, 255 - rise, 255); break;
                }
            }
        }

        /// <summary>
        /// 距离着色：DistMinRange..DistMaxRange 按色表由红到蓝，无效距离（0 或 ≥LOW_AMPLITUDE）为黑，低于最小距离阈值的标记点为白
        /// </summary>
        private Color DistColor(int distance)
        {
            if (colorTable == null)
            {
                colorTable = new Color[256];
                CreatColorTable(colorTable, colorTable.Length, 1);
            }
            // The mark is tested before the invalid range, so it stays white even if it is at or
            // above LOW_AMPLITUDE.
            if (distance == MIN_DIST_MARK)
                return Color.White;
            if (distance <= 0 || distance >= SharedObjects.LOW_AMPLITUDE)
                return Color.Black;
            // Floored at 1 so that equal minimum and maximum do not divide by zero.
            int range = Math.Max(SharedObjects.DistMaxRange - SharedObjects.DistMinRange, 1);
            // Integer math: with a range of 500 to 1500, a distance of 1000 gives 500*255/1000 =
            // 127, the middle of the table. Distances outside the range are clamped to the first
            // or last color.
            int index = (distance - SharedObjects.DistMinRange) * (colorTable.Length - 1) / range;
            return colorTable[Math.Max(0, Math.Min(colorTable.Length - 1, index))];
        }

        /// <summary>距离转颜色，每像素 R,G,B 三个字节，按行排列</summary>
        public void DistanceToColor(int[] distance, byte[] rgb, int mode)
        {
            for (int i = 0; i < distance.Length; i++)
            {
                Color c = DistColor(distance[i]);
                rgb[i * 3] = c.R;
                rgb[i * 3 + 1] = c.G;
                rgb[i * 3 + 2] = c.B;
            }
        }

        /// <summary>距离数据（按行，width*height）生成伪彩色图</summary>
        public Bitmap ToBMPmap(int[] distance, int width, int height)
        {
            byte[] rgb = new byte[width * height * 3];
            int[] frame = new int[width * height];
            // The frame is exactly width*height long: shorter input leaves the trailing pixels at
            // 0, which are colored black, and extra input is ignored.
            Array.Copy(distance, frame, Math.Min(distance.Length, frame.Length));
            DistanceToColor(frame, rgb, 1);
            // DistanceToColor writes R,G,B, so R and B are swapped in place before the bytes are
            // copied into the bitmap.
            for (int i = 0; i < frame.Length; i++)
            {
                byte r = rgb[i * 3];
                rgb[i * 3] = rgb[i * 3 + 2];    //位图内存顺序为 B,G,R
                rgb[i * 3 + 2] = r;
            }
            return ToBitmap24(rgb, width, height);
        }

        /// <summary>灰度数据（按行，width*height）生成灰度图</summary>
        public Bitmap ToGrayBitmap(byte[] gray, int width, int height)
        {
            byte[] bgr = new byte[width * height * 3];
            for (int i = 0; i < width * height; i++)
                bgr[i * 3] = bgr[i * 3 + 1] = bgr[i * 3 + 2] = gray[i];
            return ToBitmap24(bgr, width, height);
        }

        private Bitmap ToBitmap24(byte[] bgr, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(bgr, y * width * 3, data.Scan0 + y * data.Stride, width * 3);
            bmp.UnlockBits(data);
            return bmp;
        }
        #endregion

        #region 点云
        /// <summary>
        /// 距离图转点云坐标 [x, y, 0..2]：x、y 为像素列、行，z 为该像素的距离（无效码原样保留，由渲染处理）
        /// </summary>
        public float[,,] toXYZ(int[] distance, int width, int height)
        {
            // Indexed [column, row, axis], the transpose of the row-major input; with width 4,
            // input index 6 becomes the point (2, 1, distance[6]).
            float[,,] xyz = new float[width, height, 3];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    xyz[x, y, 0] = x;
                    xyz[x, y, 1] = y;
                    xyz[x, y, 2] = distance[y * width + x];
                }
            }
            return xyz;
        }

        public float[,,] toXYZ(ushort[] distance, int width, int height)
        {
            return toXYZ(Array.ConvertAll(distance, d => (int)d), width, height);
        }
        #endregion

        #region 统计
        /// <summary>标准差（总体），NaN 不计</summary>
        public double GetStandardDeviation(double[] data)
        {
            double sum = 0, sum2 = 0;
            int count = 0;
            foreach (double d in data)
            {
                if (double.IsNaN(d))
                    continue;
                sum += d;
                sum2 += d * d;
                count++;
            }
            if (count == 0)
                return 0;
            double mean = sum / count;
            // One pass: the mean of the squares minus the squared mean, with Max(…,0) keeping
            // rounding from giving a tiny negative value. For {1, 2, 3, NaN}: the sum is 6, the
            // sum of squares 14, the count 3 and the mean 2, so the variance is 14/3 − 4 ≈ 0.667
            // and the result ≈ 0.816.
            return Math.Sqrt(Math.Max(sum2 / count - mean * mean, 0));
        }
        #endregion

        #region 二值化与连通域
        /// <summary>
        /// 快速自适应阈值：由灰度直方图求最大类间方差（Otsu）阈值，高于阈值为 255，其余为 0；全图同一灰度时全为 0
        /// </summary>
        public byte[] QuickAdaptiveThreshold(byte[] img, int width, int height)
        {
            int total = width * height;
            int[] hist = new int[256];
            double sumAll = 0;
            for (int i = 0; i < total; i++)
            {
                hist[img[i]]++;
                sumAll += img[i];
            }
            double bestVar = 0, sumLow = 0;
            // The threshold starts at 255, so when no split exists no pixel is greater than it and
            // the whole image becomes 0.
            int countLow = 0, threshold = 255;
            // t stops at 254 because at 255 every pixel would be in the low class.
            for (int t = 0; t < 255; t++)
            {
                countLow += hist[t];
                sumLow += t * (double)hist[t];
                int countHigh = total - countLow;
                if (countLow == 0 || countHigh == 0)
                    continue;
                double diff = sumLow / countLow - (sumAll - sumLow) / countHigh;
                // Between-class variance without the constant 1/total² factor, which does not
                // change which t wins.
                double var = (double)countLow * countHigh * diff * diff;
                // A strict comparison keeps the first best t. For an image that is half 10 and
                // half 200, every t from 10 to 199 scores the same, so the threshold is 10 and the
                // 200-valued pixels become 255.
                if (var > bestVar)
                {
                    bestVar = var;
                    threshold = t;
                }
            }
            byte[] bin = new byte[total];
            for (int i = 0; i < total; i++)
                bin[i] = (byte)(img[i] > threshold ? 255 : 0);
            return bin;
        }

        public enum ConnectedDomainModeTypeDef
        {
            FOUR_CONNECTED_DOMAIN,      //四连通
            EIGHT_CONNECTED_DOMAIN,     //八连通
        }

        public struct CoordinateTypeDef
        {
            public int x;
            public int y;
        }

        public struct ConnectedDomainInfoTypeDef
        {
            public CoordinateTypeDef[] pos;     //连通域内各像素的坐标
        }

        /// <summary>
        /// 二值图（非0为前景）连通域标记；像素数少于 min_pix_num 的连通域舍去。
        /// mask 为每个像素所属连通域的序号（从1起，0为背景或已舍去）。
        /// </summary>
        public ConnectedDomainInfoTypeDef[] BinImageConnectedDomainMark(byte[] img, int width, int height,
            ConnectedDomainModeTypeDef mode, out byte[] mask, int min_pix_num)
        {
            mask = new byte[width * height];
            bool[] visited = new bool[width * height];
            List<ConnectedDomainInfoTypeDef> domains = new List<ConnectedDomainInfoTypeDef>();
            // Neighbour offsets as (dx, dy) pairs: either all eight surrounding pixels, or only
            // the pixels above, left, right and below.
            int[,] steps = (mode == ConnectedDomainModeTypeDef.EIGHT_CONNECTED_DOMAIN)
                ? new int[,] { { -1, -1 }, { 0, -1 }, { 1, -1 }, { -1, 0 }, { 1, 0 }, { -1, 1 }, { 0, 1 }, { 1, 1 } }
                : new int[,] { { 0, -1 }, { -1, 0 }, { 1, 0 }, { 0, 1 } };

            // The scan runs in row-major order, so domains are found and numbered by their first
            // pixel in reading order.
            for (int start = 0; start < width * height; start++)
            {
                if (img[start] == 0 || visited[start])
                    continue;
                List<CoordinateTypeDef> pixels = new List<CoordinateTypeDef>();
                Queue<int> queue = new Queue<int>();
                // Pixels are marked when they are queued rather than when they are taken out, so
                // none is queued twice.
                visited[start] = true;
                queue.Enqueue(start);
                while (queue.Count > 0)
                {
                    int p = queue.Dequeue();
                    CoordinateTypeDef pos = new CoordinateTypeDef { x = p % width, y = p / width };
                    pixels.Add(pos);
                    for (int s = 0; s < steps.GetLength(0); s++)
                    {
                        int nx = pos.x + steps[s, 0], ny = pos.y + steps[s, 1];
                        // The x check keeps a step off the left or right edge from wrapping into
                        // the neighbouring row.
                        if (nx < 0 || nx >= width || ny < 0 || ny >= height)
                            continue;
                        int n = ny * width + nx;
                        if (img[n] != 0 && !visited[n])
                        {
                            visited[n] = true;
                            queue.Enqueue(n);
                        }
                    }
                }
                // Dropped domains keep their pixels marked as visited, so they are not scanned
                // again, and their mask entries stay 0.
                if (pixels.Count < min_pix_num)
                    continue;
                domains.Add(new ConnectedDomainInfoTypeDef { pos = pixels.ToArray() });
                foreach (CoordinateTypeDef pos in pixels)
                    mask[pos.y * width + pos.x] = (byte)domains.Count;
            }
            return domains.ToArray();
        }
        #endregion
    }
}
