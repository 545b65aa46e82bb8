/*
 * Filters depth frames and handles the main form's device and tool controls. The static filters
 * work on flat row-major arrays indexed i * SharedObjects.width + j and take their bounds from
 * SharedObjects.width and height rather than the array length. They treat values below
 * SharedObjects.LOW_AMPLITUDE as valid distances, and LOW_AMPLITUDE, SATURATION and ADC_OVERFLOW
 * as invalid-pixel markers. The event handlers turn menu, radio and button actions into HE201
 * calls and keep isStartFlag and the start menu item's text and colour in step with the run mode
 * they send. A keep-alive timer and a loopback TCP server run alongside, and the server thread
 * answers each client request with the ROI alarm state.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Utils;
using static _3D_ToF_Client.SharedObjects;

namespace _3D_ToF_Client
{
    public partial class MainForm : Form, InterfaceObserver
    {
        #region 图像处理

        /// <summary>
        /// Grows bright regions by count passes and returns a new array; img itself is left
        /// untouched. With count 0 the result is a plain copy of img. img must hold at least
        /// SharedObjects.width * SharedObjects.height bytes, because the loops use those bounds and
        /// not img.Length.
        /// </summary>
        static public byte[] dilatationBitImage(byte[] img, int count)
        {
            // d_dst starts as a copy of img so that the one-pixel border, which the loop never
            // writes, keeps its input values in the result.
            byte[] d_dst = new byte[img.Length];
            byte[] d_src = new byte[img.Length];

            Array.Copy(img, d_dst, img.Length);
            Array.Copy(img, d_src, img.Length);

            // Every element is 255, so ANDing a byte with it leaves the byte unchanged. Each
            // output is therefore the bitwise OR of its 3x3 neighbourhood. On 0/255 masks this
            // means any 255 neighbour makes the pixel 255. On other values it is a bit union, not
            // a maximum: 0x0F and 0xF0 give 0xFF.
            byte[,] structuting_element = {
                    { 255, 255, 255 },
                    { 255, 255, 255 },
                    { 255, 255, 255 }};

            // Each pass reads only d_src, the previous pass, and writes d_dst. Values written
            // earlier in the same pass therefore do not spread further within that pass.
            for (int k = 0; k < count; k++)
            {
                for (int i = 0; i < SharedObjects.height; i++)
                {
                    for (int j = 0; j < SharedObjects.width; j++)
                    {
                        // Pixels in the outer row and column have no full 3x3 neighbourhood, so
                        // they are skipped and keep their copied value.
                        if (
                            (j - 1) < 0 ||
                            (j + 1) >= SharedObjects.width ||
                            (i - 1) < 0 ||
                            (i + 1) >= SharedObjects.height)
                            continue;

                        d_dst[i * SharedObjects.width + j] =
                                        (byte)(
                                          (d_src[(i - 1) * SharedObjects.width + (j - 1)] & structuting_element[0, 0]) |
                                          (d_src[(i - 1) * SharedObjects.width + j] & structuting_element[0, 1]) |
                                          (d_src[(i - 1) * SharedObjects.width + (j + 1)] & structuting_element[0, 2]) |
                                          (d_src[i * SharedObjects.width + (j - 1)] & structuting_element[1, 0]) |
                                          (d_src[i * SharedObjects.width + j] & structuting_element[1, 1]) |
                                          (d_src[i * SharedObjects.width + (j + 1)] & structuting_element[1, 2]) |
                                          (d_src[(i + 1) * SharedObjects.width + (j - 1)] & structuting_element[2, 0]) |
                                          (d_src[(i + 1) * SharedObjects.width + j] & structuting_element[2, 1]) |
                                          (d_src[(i + 1) * SharedObjects.width + (j + 1)] & structuting_element[2, 2])
                                         );
                    }
                }
                // Copies the pass result into d_src so the next pass grows the region by one more
                // pixel in each direction.
                Array.Copy(d_dst, d_src, d_dst.Length);
            }
            return d_dst;
        }

        /// <summary>
        /// Smooths depth edges and returns a new array. Pixels within two of the image border are
        /// copied unchanged, because the test below also reads pixels two steps away. A pixel
        /// counts as an edge when the sum of the absolute gradients reaches edge_thre. It is then
        /// either marked LOW_AMPLITUDE or snapped to one side of the edge.
        /// </summary>
        static public ushort[] edgeNoiseCorrect(ushort[] img, int edge_thre)
        {
            ushort[] ref_image = new ushort[img.Length];
            ushort[] in_image = new ushort[img.Length];

            Array.Copy(img, in_image, img.Length);
            Array.Copy(img, ref_image, img.Length);

            // Despite its name, this kernel subtracts the left column from the right column, so
            // sub_x below measures change along a row. Gx subtracts the bottom row from the top
            // row, so sub_y measures change down a column.
            int[,] Gy =
                {
                 {-1, 0, 1 },
                 {-2, 0, 2 },
                 {-1, 0, 1 } };
            int[,] Gx =
               {
                 {1, 2, 1 },
                 {0, 0, 0 },
                 {-1, -2, -1 } };

            for (int i = 0; i < SharedObjects.height; i++)
            {
                for (int j = 0; j < SharedObjects.width; j++)
                {
                    if (
                        (j - 2) < 0 ||
                        (j + 2) >= SharedObjects.width ||
                        (i - 2) < 0 ||
                        (i + 2) >= SharedObjects.height)
                        continue;

                    // Worked case: left column all 1000 and right column all 1200 give (1200 -
                    // 1000) * (1 + 2 + 1) = 800. If the rows match, sub_y is 0 and edge is 800.
                    int sub_x = in_image[(i - 1) * SharedObjects.width + (j - 1)] * Gy[0, 0] +
                                in_image[(i - 1) * SharedObjects.width + j] * Gy[0, 1] +
                                in_image[(i - 1) * SharedObjects.width + (j + 1)] * Gy[0, 2] +
                                in_image[i * SharedObjects.width + (j - 1)] * Gy[1, 0] +
                                in_image[i * SharedObjects.width + j] * Gy[1, 1] +
                                in_image[i * SharedObjects.width + (j + 1)] * Gy[1, 2] +
                                in_image[(i + 1) * SharedObjects.width + (j - 1)] * Gy[2, 0] +
                                in_image[(i + 1) * SharedObjects.width + j] * Gy[2, 1] +
                                in_image[(i + 1) * SharedObjects.width + (j + 1)] * Gy[2, 2];

                    int sub_y = in_image[(i - 1) * SharedObjects.width + (j - 1)] * Gx[0, 0] +
                               in_image[(i - 1) * SharedObjects.width + j] * Gx[0, 1] +
                               in_image[(i - 1) * SharedObjects.width + (j + 1)] * Gx[0, 2] +
                               in_image[i * SharedObjects.width + (j - 1)] * Gx[1, 0] +
                               in_image[i * SharedObjects.width + j] * Gx[1, 1] +
                               in_image[i * SharedObjects.width + (j + 1)] * Gx[1, 2] +
                               in_image[(i + 1) * SharedObjects.width + (j - 1)] * Gx[2, 0] +
                               in_image[(i + 1) * SharedObjects.width + j] * Gx[2, 1] +
                               in_image[(i + 1) * SharedObjects.width + (j + 1)] * Gx[2, 2];

                    double edge = Math.Abs(sub_x) + Math.Abs(sub_y);
                    // An edge pixel is set to LOW_AMPLITUDE if any of its 3x3 neighbours, or the
                    // pixels two steps left, right, up or down, is at or above LOW_AMPLITUDE. This
                    // keeps edges next to invalid pixels from being snapped to a mixed value.
                    if (edge >= edge_thre && !(
                        in_image[(i - 1) * SharedObjects.width + (j - 1)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i - 1) * SharedObjects.width + j] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i - 1) * SharedObjects.width + (j + 1)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i) * SharedObjects.width + (j - 1)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i) * SharedObjects.width + j] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i) * SharedObjects.width + (j + 1)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i + 1) * SharedObjects.width + (j - 1)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i + 1) * SharedObjects.width + (j)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i + 1) * SharedObjects.width + (j + 1)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i) * SharedObjects.width + (j - 2)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i) * SharedObjects.width + (j + 2)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i - 2) * SharedObjects.width + (j)] < SharedObjects.LOW_AMPLITUDE &&
                        in_image[(i + 2) * SharedObjects.width + (j)] < SharedObjects.LOW_AMPLITUDE
                        ))
                    {
                        ref_image[i * SharedObjects.width + j] = SharedObjects.LOW_AMPLITUDE;
                        continue;
                    }
                    // Reached only when all 13 sampled pixels are valid. The pixel is replaced by
                    // the mean of the pair on one side of it, taken along whichever gradient is
                    // stronger.
                    if (edge >= edge_thre)
                    {
                        double[] depth_data_x = new double[2];
                        // Both values are ushort, so the sum is an int and /2 truncates before the
                        // result is stored as a double. For example, 1000 and 1003 give 1001.
                        depth_data_x[0] = ((in_image[(i) * SharedObjects.width + (j - 1)] + in_image[(i) * SharedObjects.width + (j - 2)]) / 2);

                        depth_data_x[1] = ((in_image[(i) * SharedObjects.width + (j + 1)] + in_image[(i) * SharedObjects.width + (j + 2)]) / 2);

                        double[] depth_data_y = new double[2];
                        depth_data_y[0] = ((in_image[(i - 1) * SharedObjects.width + (j)] + in_image[(i - 2) * SharedObjects.width + (j)]) / 2);

                        depth_data_y[1] = (in_image[(i + 1) * SharedObjects.width + (j)] + in_image[(i + 2) * SharedObjects.width + (j)]) / 2;


                        // A tie between the two gradients falls to the vertical branch.
                        if ((Math.Abs(sub_x) > Math.Abs(sub_y)))
                        {
                            double mean_x = ((depth_data_x[0] + depth_data_x[1]) / 2);
                            // Compares against img, which holds the same values as in_image. A
                            // pixel below the midpoint takes the nearer, smaller side, and
                            // otherwise it takes the larger side. With side means 1000 and 1200
                            // and a pixel of 1100: 1100 is not below 1100, so the pixel becomes
                            // 1200.
                            if (img[i * SharedObjects.width + j] < mean_x)
                            {
                                ref_image[i * SharedObjects.width + j] = (ushort)depth_data_x.Min();
                            }
                            else
                            {
                                ref_image[i * SharedObjects.width + j] = (ushort)depth_data_x.Max();
                            }
                        }
                        else
                        {
                            double mean_y = ((depth_data_y[0] + depth_data_y[1]) / 2);
                            if (img[i * SharedObjects.width + j] < mean_y)
                            {
                                ref_image[i * SharedObjects.width + j] = (ushort)depth_data_y.Min();
                            }
                            else
                            {
                                ref_image[i * SharedObjects.width + j] = (ushort)depth_data_y.Max();
                            }
                        }
                    }
                }
            }
            return ref_image;
        }
        #endregion

        #region 距离图像分割
        /// <summary>
        /// Turns a distance frame into a byte mask, using one threshold for the whole frame. Only
        /// the size of the output comes from width and height; both loops run to
        /// SharedObjects.FRAMESIZE.
        /// </summary>
        static public byte[] DistanceImageBackgroundSplitByGlobalThreshold(int[] data, int width, int height, int thre_offset)
        {
            double dist_sum = 0;
            int valid_pix_count = 0;
            byte[] dst_array = new byte[width * height];

            // The mean is taken only over valid pixels, so invalid markers do not pull the
            // threshold up.
            for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
            {
                if (data[i] < SharedObjects.LOW_AMPLITUDE)
                {
                    dist_sum += data[i];
                    valid_pix_count++;
                }
            }
            // The mean is truncated to a whole ushort before it is used.
            ushort mean_value = (ushort)(dist_sum / valid_pix_count);


            for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
            {
                if (data[i] < SharedObjects.LOW_AMPLITUDE)
                {
                    // Scales distance against mean + thre_offset. With a mean of 1000 and an
                    // offset of 200, a pixel at 600 gives 127 and is stored as 128. A pixel at
                    // 1300 gives 276, is beyond the threshold, and is stored as 0. Nearer objects
                    // come out brighter.
                    int color = (int)((float)data[i] / (float)(mean_value + thre_offset) * 255);
                    dst_array[i] = (byte)(color > 255 ? 0 : 255 - color);
                }
                else if (data[i] == SharedObjects.LOW_AMPLITUDE)
                {
                    dst_array[i] = (byte)0;
                }
                else if(data[i] == SharedObjects.SATURATION)
                {
                    dst_array[i] = (byte)255;
                }
                else if (data[i] == SharedObjects.ADC_OVERFLOW)
                {
                    dst_array[i] = (byte)255;
                }
            }
            return dst_array;
        }


        /// <summary>
        /// Works like the global version, but computes a separate mean for each band of split_line
        /// rows, so the threshold follows changes in distance down the image. Each pixel is scaled
        /// against its band's mean plus the threshold_offset field.
        /// </summary>
        static public byte[] DistanceImageBackgroundSplitByLocalThresholdSplitLine(int[] data, int width, int height, int thre_offset)
        {
            byte[] dst_array = new byte[width * height];

            // If split_line does not divide height, the last band is shorter. For example, with
            // height 60 and split_line 8 the last band starts at row 56, and its loops stop at the
            // break once the index passes the end of the frame.
            for (int row = 0; row < SharedObjects.height; row = row + split_line)
            {
                double dist_sum = 0;
                int valid_pix_count = 0;

                for (int i = row * SharedObjects.width; i < row * SharedObjects.width + split_line * width; i++)
                {
                    // Stops the band at the last pixel of the frame instead of indexing past data.
                    if (i < (SharedObjects.width * SharedObjects.height))
                    {
                        if (data[i] < SharedObjects.LOW_AMPLITUDE)
                        {
                            dist_sum += data[i];
                            valid_pix_count++;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // As in the global version, the band mean comes only from valid pixels in that
                // band and is truncated to ushort.
                ushort mean_value = (ushort)(dist_sum / valid_pix_count);

                for (int i = row * SharedObjects.width; i < row * SharedObjects.width + split_line * width; i++)
                {
                    if (i < (SharedObjects.width * SharedObjects.height))
                    {
                        if (data[i] < SharedObjects.LOW_AMPLITUDE)
                        {
                            int color = (int)((float)data[i] / (float)(mean_value + threshold_offset) * 255);
                            dst_array[i] = (byte)(color > 255 ? 0 : 255 - color);
                        }
                        else if (data[i] == SharedObjects.LOW_AMPLITUDE)
                        {
                            dst_array[i] = (byte)0;
                        }
                        else if (data[i] == SharedObjects.SATURATION)
                        {
                            dst_array[i] = (byte)255;
                        }
                        else if(data[i] == SharedObjects.ADC_OVERFLOW)
                        {
                            dst_array[i] = (byte)255;
                        }

                    }
                    else
                    {
                        break;
                    }
                }
            }
            return dst_array;
        }

        /// <summary>
        /// Splits each band of split_line rows into column_split_ratio tiles and thresholds each
        /// tile against its own mean. This adapts the threshold both across and down the image.
        /// </summary>
        static public byte[] DistanceImageBackgroundSplitByLocalThresholdSplitLineRow(int[] data, int width, int height, int thre_offset)
        {
            byte[] dst_array = new byte[width * height];

            for (int row = 0; row < SharedObjects.height; row = row + split_line)
            {
                // Tile width is width / column_split_ratio rounded to the nearest pixel. With
                // width 320 and a ratio of 4 it is 80, so the tiles cover columns 0-79, 80-159,
                // 160-239 and 240-319.
                int row_width = (int )(SharedObjects.width / column_split_ratio + 0.5);
                for (int col = 0; col < column_split_ratio; col++)
                {
                    double dist_sum = 0;
                    int valid_count = 0;
                    // Walks the tile row by row: r selects a row in the band and i runs across the
                    // tile's columns in that row.
                    for (int r = row; r < row + split_line; r++)
                    for (int i = r * SharedObjects.width + row_width * col; i < r * SharedObjects.width + row_width * (col + 1); i++)
                    {
                        if (i < (SharedObjects.width * SharedObjects.height))
                        {
                            if (data[i] < SharedObjects.LOW_AMPLITUDE)
                            {
                                dist_sum += data[i];
                                valid_count++;
                            }
                        }
                        else
                        {
                            // This break leaves only the current row's loop. Later rows of a short
                            // final band also start past the end of the frame and stop at once.
                            break;
                        }
                    }
                    // Each tile's mean uses only its own valid pixels.
                    ushort mean_value = (ushort)(dist_sum / valid_count);

                    for (int r = row; r < row + split_line; r++)
                    for (int i = r * SharedObjects.width + row_width * col; i < r * SharedObjects.width + row_width * (col + 1); i++)
                    {
                        if (i < (SharedObjects.width * SharedObjects.height))
                        {
                            if (data[i] < SharedObjects.LOW_AMPLITUDE)
                            {
                                // Maps the pixel the same way as the other splitters, with 255 -
                                // scaled distance, and 0 for pixels beyond the tile threshold.
                                int color = (int)((float)data[i] / (float)(mean_value + threshold_offset) * 255);
                                dst_array[i] = (byte)(color > 255 ? 0 : 255 - color);
                            }
                            else if (data[i] == SharedObjects.LOW_AMPLITUDE)
                            {
                                dst_array[i] = (byte)0;
                            }
                            else if (data[i] == SharedObjects.SATURATION)
                            {
                                dst_array[i] = (byte)255;
                            }
                            else if(data[i] == SharedObjects.ADC_OVERFLOW)
                            {
                                dst_array[i] = (byte)255;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            return dst_array;
        }
        #endregion

        #region 选择模式
        
        /// <summary>
        /// Selecting the simple packet type first sends MinOfRunModeType, the run mode the start
        /// item uses for Stop. It then resets the start item to its Start state and switches the
        /// device packet type. CheckedChanged also fires when the button is unchecked, so the
        /// Checked test keeps the handler to the newly selected button.
        /// </summary>
        private void radioButton_SimplePacket_CheckedChanged_1(object sender, EventArgs e)
        {
            if (radioButton_SimplePacket.Checked == true)
            {
                SharedObjects.FullPacketType = false;
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                isStartFlag = false;
                开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                开始ToolStripMenuItem.BackColor = System.Drawing.Color.Lime;
                HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_SIMPLE);
            }
        }

        /// <summary>
        /// Full packets also send RUN_SINGLE_SHOT before the packet type is changed. The start item
        /// is reset so the next Start click sends RUN_CONTINUOUS again.
        /// </summary>
        private void radioButton_FullPacket_CheckedChanged_1(object sender, EventArgs e)
        {
            if (radioButton_FullPacket.Checked == true)
            {
                SharedObjects.FullPacketType = true;
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_SINGLE_SHOT);
                isStartFlag = false;
                开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                开始ToolStripMenuItem.BackColor = System.Drawing.Color.Lime;
                HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_FULL);
            }
        }
        #endregion

        #region START
        /// <summary>
        /// Toggles continuous acquisition. isStart must be set, or only the KEY_MAIN_DONOT_CONNECT
        /// message is shown. isStartFlag records which state the item is in; other handlers clear
        /// it whenever they change the run mode.
        /// </summary>
        private void 开始ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isStart == false)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            bool result = true;
            if (isStartFlag == false)
            {
                开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_STOP");
                开始ToolStripMenuItem.BackColor = System.Drawing.Color.Red;
                // Sends a keep-alive right before switching to continuous mode.
                HE201.KeepAlive();
                result = HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_CONTINUOUS);
                isStartFlag = true;
            }
            else
            {
                // The flag is cleared before the device call, so the form treats acquisition as
                // stopped whatever the call returns.
                isStartFlag = false;               
                result = HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                开始ToolStripMenuItem.BackColor = System.Drawing.Color.Lime;
            }
        }


        /// <summary>
        /// Takes one measurement. It reapplies the packet type from SharedObjects.FullPacketType
        /// and the operating and output modes from the 2D/3D radio buttons, so the single shot uses
        /// the settings shown on the form.
        /// </summary>
        private void 单步测量ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isStart == false)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            if (SharedObjects.FullPacketType == true)
            {
                HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_FULL);
            }
            else
            {
                HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_SIMPLE);
            }
            if(radioButton_2D.Checked == true)
            {
                HE201.setOpMode(HE201DeviceClass.OpModeTypeDef.GRAYSCALE_LED);
                HE201.setOutputDataType(HE201DeviceClass.OutputDataTypeDef.OUTPUT_GRAYSCALE);

            }
            else
            {
                HE201.setOpMode(HE201DeviceClass.OpModeTypeDef.MinOfOpMode);
                HE201.setOutputDataType(HE201DeviceClass.OutputDataTypeDef.OUTPUT_DISTANCE);
            }
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_SINGLE_SHOT);
            // The start item goes back to Start because the device is now in single-shot mode
            // rather than continuous.
            isStartFlag = false;

            开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            开始ToolStripMenuItem.BackColor = System.Drawing.Color.Lime;

        }

        /// <summary>
        /// Before changing the operating and output modes, it sends MinOfRunModeType and resets the
        /// start item. The new mode only takes effect on a later Start or single shot.
        /// </summary>
        private void radioButton_2D_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_2D.Checked == true)
            {
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                isStartFlag = false;
                开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                开始ToolStripMenuItem.BackColor = System.Drawing.Color.Lime;
                HE201.setOpMode(HE201DeviceClass.OpModeTypeDef.GRAYSCALE_LED);
                HE201.setOutputDataType(HE201DeviceClass.OutputDataTypeDef.OUTPUT_GRAYSCALE);

            }
        }

        /// <summary>
        /// Same sequence as the 2D handler, but selects MinOfOpMode and distance output.
        /// </summary>
        private void radioButton_3D_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_3D.Checked == true)
            {
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                isStartFlag = false;
                开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                开始ToolStripMenuItem.BackColor = System.Drawing.Color.Lime;
                HE201.setOpMode(HE201DeviceClass.OpModeTypeDef.MinOfOpMode);
                HE201.setOutputDataType(HE201DeviceClass.OutputDataTypeDef.OUTPUT_DISTANCE);
            }
        }
        #endregion

        #region 系统错误

        private void 系统错误ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 边缘滤波

        /// <summary>
        /// Flips the menu check and g_params.EdgeDetectionEnable together so the two always match.
        /// The item's check state is toggled here rather than by the menu.
        /// </summary>
        private void 边缘滤波使能ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (边缘滤波使能ToolStripMenuItem.Checked == true)
            {
                边缘滤波使能ToolStripMenuItem.Checked = false;
                g_params.EdgeDetectionEnable = false;
            }
            else
            {
                边缘滤波使能ToolStripMenuItem.Checked = true;
                g_params.EdgeDetectionEnable = true;
            }
        }
        #endregion

        #region 窗口关闭
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        #endregion
        #region 坐标转换
        /// <summary>
        /// Corrects each valid distance for the pixel's angle from the image centre. dst_Data
        /// refers to the same array as depth_data, so the input is changed in place and also
        /// returned. Pixels at or above LOW_AMPLITUDE are skipped.
        /// </summary>
        static private ushort[] OpticalConvert(ushort[] depth_data)     // 光学校准
        {
            ushort[] dst_Data = depth_data;

            // The centre pixel is width / 2 and height / 2, taken with a right shift.
            ushort ptr_x = (ushort)(SharedObjects.width >> 1);
            ushort ptr_y = (ushort)(SharedObjects.height >> 1);

            // Radians per pixel is the field of view in degrees, converted with 3.1415926, divided
            // by the pixel count along that axis.
            double horizontal_radian_per_pixel = (double)SharedObjects.ViewAngleHorizontal / 180.0 * 3.1415926 / SharedObjects.width;
            double vertical_radian_per_pixel = (double)SharedObjects.ViewAngleVertical / 180.0 * 3.1415926 / SharedObjects.height;
            double hor_angle = 0; //水平方向偏换度
            double ver_angle = 0; //垂直方向偏换度

            for (int i = 0; i < SharedObjects.height; ++i)
            {
                // i - ptr_y is computed as an int, so rows above the centre give negative angles.
                // Only the absolute value is used below.
                ver_angle = (i - ptr_y) * vertical_radian_per_pixel;

                for (int j = 0; j < SharedObjects.width; ++j)
                {
                    if (dst_Data[j + i * SharedObjects.width] >= SharedObjects.LOW_AMPLITUDE)
                    {
                        continue;
                    }

                    hor_angle = (j - ptr_x) * horizontal_radian_per_pixel;

                    if (hor_angle < 0 ) hor_angle = -hor_angle;
                    if (ver_angle < 0 ) ver_angle = -ver_angle;


                    // The new value is the mean of the distance scaled by each axis cosine. For a
                    // distance of 1000 with cos(hor) = 1 and cos(ver) = 0.9, the result is (1000 +
                    // 900) >> 1 = 950.
                    dst_Data[j + i * SharedObjects.width] = (ushort)((ushort)(dst_Data[j + i * SharedObjects.width] * Math.Cos(hor_angle) + dst_Data[j + i * SharedObjects.width] * Math.Cos(ver_angle)) >> 1);
                }
            }
            return dst_Data;
        }
        #endregion

        #region 安放角度，高度
        /// <summary>
        /// Reads the mounting angle and height from the text boxes. The stored angle is 90 minus
        /// the entry, so an entry of 30 stores 60. If either parse throws, the exception is
        /// swallowed; the angle may already have changed while the height keeps its old value.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                MountingAngle = 90 - Convert.ToInt32(textBox_Angle.Text);
                MountingHeight = Convert.ToInt32(textBox_hight.Text);
            }
            catch(Exception)
            {

            }
         }

        /// <summary>
        /// Rotates one point about the x axis by MountingAngle degrees and then subtracts
        /// MountingHeight from y. Row 0 of the matrix is the identity, so the x value passes
        /// through unchanged.
        /// </summary>
        static private PerPointCloudDataTypeDef OnePointCloudRotateAndMove(PerPointCloudDataTypeDef point_cloud_data)
        {
            PerPointCloudDataTypeDef dstData = point_cloud_data;
            double pi = 3.1415926;

            double pi_angle = MountingAngle / 180.0 * pi;

            // This is a standard rotation about the x axis. At 90 degrees, cos is about 0 and sin
            // about 1, so row 1 gives roughly -z and row 2 roughly y.
            double[,] rotaionMatrix = {
                                        { 1, 0, 0 },
                                        { 0, Math.Cos(pi_angle), -Math.Sin(pi_angle)},
                                        { 0, Math.Sin(pi_angle),  Math.Cos(pi_angle)}
                                       };

            dstData.x = (point_cloud_data.x * rotaionMatrix[0, 0] + point_cloud_data.y * rotaionMatrix[0, 1] +
                                 point_cloud_data.z * rotaionMatrix[0, 2]);
            dstData.y = (point_cloud_data.x * rotaionMatrix[1, 0] + point_cloud_data.y * rotaionMatrix[1, 1] +
                                 point_cloud_data.z * rotaionMatrix[1, 2] - MountingHeight);    //将相机安放高度作为权重
            dstData.z = (point_cloud_data.x * rotaionMatrix[2, 0] + point_cloud_data.y * rotaionMatrix[2, 1] +
                               point_cloud_data.z * rotaionMatrix[2, 2]);

            return dstData;
        }

        /// <summary>
        /// Applies the single-point transform to the first PointCloudData.points entries. Each
        /// result is written back into point_data. points must not exceed the length of point_data.
        /// </summary>
        static public PointCloudDataTypeDef PointCloudRotateAndMove(PointCloudDataTypeDef PointCloudData)
        {
            for (int i = 0; i < PointCloudData.points; i++)
            {
                PointCloudData.point_data[i] = OnePointCloudRotateAndMove(PointCloudData.point_data[i]);
            }
            return PointCloudData;
        }

        /// <summary>
        /// Only stores the check state in isMovePointCloudXYZ; the point-cloud conversion is
        /// switched through that flag.
        /// </summary>
        private void checkBox_ConvertPointCloud_CheckedChanged(object sender, EventArgs e)
        {
            isMovePointCloudXYZ = checkBox_ConvertPointCloud.Checked;

        }
        #endregion


        #region 形态学处理
        /// <summary>
        /// One check box drives both the dilation and erosion flags, so they are always enabled
        /// together.
        /// </summary>
        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            g_params.DilatationEnable = checkBox6.Checked;
            g_params.ErosionEnable = checkBox6.Checked;
        }



        /// <summary>
        /// Starts recording after the user confirms. If the file selection leaves util.wHandle
        /// null, the method returns before any recording flag is set. Otherwise it sets both
        /// recording flags and clears util.HeaderProcessed for the new file.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult result;
            result = MessageBox.Show(g_params.getLocalizationString("KEY_RECORDING_START"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                RecordingName.Text = util.SelectFileRecordingFile(true);
                if (util.wHandle == null)
                    return;
                isRecording = true;
                isRecordingPlyData = true;
                util.HeaderProcessed = false;
            }
            else
            {
            }
        }

        #endregion

        /// <summary>
        /// Mirrors the numeric value into trackBar1. TrackBar.Value throws
        /// ArgumentOutOfRangeException outside the bar's Minimum..Maximum, so the numeric control's
        /// range must fit inside it.
        /// </summary>
        private void numericUpDown4_ValueChanged(object sender, EventArgs e)
        {
            this.trackBar1.Value = (int)this.numericUpDown4.Value;
        }

        private void numericUpDown5_ValueChanged(object sender, EventArgs e)
        {
            // trackBar2 runs the opposite way to its numeric box. With a Maximum of 100, a numeric
            // value of 30 puts the bar at 70.
            this.trackBar2.Value = (int)(this.trackBar2.Maximum - this.numericUpDown5.Value);
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {

        }

        private void trackBar2_Scroll(object sender, EventArgs e)
        {

        }

        private void advanceToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs only while continuous acquisition is on. Each tick sends a keep-alive and flips
        /// label_heart. With the one-second interval set by the heartbeat menu, the label shows on
        /// even counts (0, 2, ...) and hides on odd ones, so it blinks once every two seconds.
        /// isKeepAlive is cleared only on even ticks.
        /// </summary>
        private void timer_keepAlive_Tick(object sender, EventArgs e)
        {
            if(isStartFlag == true)
            {
                HE201.KeepAlive();

                if (keep_count % 2 == 0)
                {
                    this.label_heart.Visible = true;
                    isKeepAlive = false;
                }
                else
                {
                    this.label_heart.Visible = false;
                }
                keep_count++;
            }
        }

        /// <summary>
        /// Saves the device's transport settings. It reads the transport type first, and a failure
        /// there ends the handler before the confirmation prompt. For Ethernet, a successful save
        /// also lists the ip, port, mask and gateway from g_params.ethernet_conf, because the
        /// device will be reached at those settings.
        /// </summary>
        private void 保存通信配置ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            HE201DeviceClass.TransportTypeDef transport;
            if (!HE201.GetTransportType(out transport))
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                return;
            }

            DialogResult result;
            result = MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SAVE_BAURATE"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                if (!HE201.SaveTransportConf())
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                }
                else
                {
                    if (transport == HE201DeviceClass.TransportTypeDef.TRANSPORT_ETHERNET)
                    {
                        string tips = "请牢记该配置! 否则将无法连接！\n";
                        tips += "ip:" + g_params.ethernet_conf.ip + "\n";
                        tips += "port:" + g_params.ethernet_conf.port + "\n";
                        tips += "Mask:" + g_params.ethernet_conf.netmask + "\n";
                        tips += "Geteway:" + g_params.ethernet_conf.gateway + "\n";
                        MessageBox.Show(tips);
                    }
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Switches the heartbeat off or on. Turning it off disables keep-alive on the device,
        /// stops the timer and hides the indicator. Turning it on first stops acquisition and
        /// resets the start item, then asks for the interval starting from the device's current
        /// value.
        /// </summary>
        private void 心跳检测toolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(心跳检测toolStripMenuItem.Checked == true)
            {
                心跳检测toolStripMenuItem.Checked = false;
                HE201.SetKeepAliveEn(false);
                timer_keepAlive.Enabled = false;
                timer_keepAlive.Stop();
                label_heart.Visible = false;
            }
            else
            {
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                isStartFlag = false;

                开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                开始ToolStripMenuItem.BackColor = System.Drawing.Color.Lime;

                bool en;
                uint Timerinterval, seconds;
                HE201.GetKeepAliveConf(out en, out Timerinterval);
                // Shown in seconds and stored in milliseconds. Interaction.InputBox returns "" on
                // Cancel; Cancel or a non-numeric entry changes nothing.
                string str = Interaction.InputBox("心跳检测时间(s)", "心跳检测",(Timerinterval/1000).ToString(),-1,-1);
                if(str != null)
                {
                    if(uint.TryParse(str, out seconds))
                    {
                        心跳检测toolStripMenuItem.Checked = true;
                        HE201.SetKeepAliveEn(true);
                        // The unchecked multiply wraps above 4294967 seconds.
                        HE201.SetKeepAliveTime(seconds * 1000);
                        // The tick runs every second regardless of the entered heartbeat time;
                        // that time is sent only to the device.
                        timer_keepAlive.Enabled = true;
                        timer_keepAlive.Interval = 1000;
                        timer_keepAlive.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Converts an enum name to its value by comparing modFreq with the names of the 16
        /// consecutive values that start at ILLUM_MOD_FREQ_10000KHZ. A string that matches none of
        /// them yields ILLUM_MOD_FREQ_10000KHZ.
        /// </summary>
        private HE201DeviceClass.IllumModFreqTypeDef StringToIllumModFreqTypeDef(string modFreq)
        {
            var result = HE201DeviceClass.IllumModFreqTypeDef.ILLUM_MOD_FREQ_10000KHZ;
            for (int i = 0; i < 16; i++)
            {
                if(modFreq == ((HE201DeviceClass.IllumModFreqTypeDef)((int)result + i)).ToString())
                {
                    result = (HE201DeviceClass.IllumModFreqTypeDef)((int)result + i);
                }
            }
            return result;
        }

        /// <summary>
        /// isRecDepthData is written only by the radio button that becomes checked. The one being
        /// unchecked leaves it alone, so the two handlers never undo each other.
        /// </summary>
        private void radioButton_RecDepthData_CheckedChanged(object sender, EventArgs e)
        {
            if(radioButton_RecDepthData.Checked == true)
            {
                isRecDepthData = true;
            }
        }

        private void radioButton_RecPointData_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_RecPointData.Checked == true)
            {
                isRecDepthData = false;
            }
        }

        /// <summary>
        /// Flips the menu check and SharedObjects.DistanceFilterEnbale together, so the menu always
        /// shows the filter state.
        /// </summary>
        private void 距离滤波ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(距离滤波ToolStripMenuItem.Checked == true)
            {
                距离滤波ToolStripMenuItem.Checked = false;
                SharedObjects.DistanceFilterEnbale = false;
            }
            else
            {
                距离滤波ToolStripMenuItem.Checked = true;
                SharedObjects.DistanceFilterEnbale = true;
            }
        }

        /// <summary>
        /// Toggles MultipleCameras.isConverFlag. The button shows KEY_DEPTH_DATA while the flag is
        /// true and KEY_POINT_DATA while it is false.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if(MultipleCameras.isConverFlag == false)
            {
                MultipleCameras.isConverFlag = true;
                button3.Text = g_params.getLocalizationString("KEY_DEPTH_DATA");
            }
            else
            {
                MultipleCameras.isConverFlag = false;
                button3.Text = g_params.getLocalizationString("KEY_POINT_DATA");
            }
        }

        /// <summary>
        /// Starts or stops a TCP server on the loopback address, port 6666, with a backlog of 10.
        /// Only local processes can connect. Each start creates a new listening socket, so stopping
        /// and starting again binds a fresh one.
        /// </summary>
        private void button_CreatServer_Click(object sender, EventArgs e)
        {
            if (serverStartFlag == false)
            {
                tcpServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);//创建一个套接字

                IPAddress ip_address = IPAddress.Parse("127.0.0.1".Trim());//解析IP地址
                IPEndPoint ip_point = new IPEndPoint(ip_address, Convert.ToInt32("6666".Trim()));//将ip地址和端口进行绑定

                tcpServer.Bind(ip_point);//绑定IP地之
                tcpServer.Listen(10);//设置
                // The thread is a background thread, so it does not keep the process alive after
                // the form closes. serverStartFlag is set before Start because the thread's loop
                // ends as soon as it reads false.
                serverThread = new Thread(serverCallBack) { IsBackground = true };
                serverStartFlag = true;
                serverThread.Start();
                button_CreatServer.Text = g_params.getLocalizationString("KEY_MAIN_CLOSE_SERVER");

                isExitThreadFlag = false;
            }
            else
            {
                // Closing the sockets ends the thread, whether it waits in Accept or in Receive.
                if (clientSocket != null)
                {
                    clientSocket.Close();
                }
                tcpServer.Close();
                serverStartFlag = false;
                button_CreatServer.Text = g_params.getLocalizationString("KEY_MAIN_CREATE_SERVER");
            }
        }

        /// <summary>
        /// Serves a single client. After Accept returns, the thread never accepts again, so a
        /// second client is served only after the server is stopped and started again. Each Receive
        /// that gets any bytes is answered with "1" if ROI.ROIAlarmStatus is set and "0" if not.
        /// </summary>
        private void serverCallBack()
        {
            // A request longer than 1024 bytes is read over several Receive calls, and each call
            // sends its own reply.
            byte[] recvBytes = new byte[1024];
            try
            {
                clientSocket = tcpServer.Accept();
            }
            catch (Exception)
            {
                // 停止服务时关闭监听套接字，Accept 随之抛出
                isExitThreadFlag = true;
                return;
            }

            while (true)
            {
                // The loop ends when the server is stopped or the socket no longer reports a
                // connection; that path leaves isExitThreadFlag unchanged.
                if((serverStartFlag == true) && (clientSocket.Connected == true))
                {
                    try
                    {
                        int receive_length = clientSocket.Receive(recvBytes);
                        if (receive_length > 0)
                        {
                            if (ROI.ROIAlarmStatus == true)
                            {
                                clientSocket.Send(System.Text.Encoding.UTF8.GetBytes("1"));
                            }
                            else
                            {
                                clientSocket.Send(System.Text.Encoding.UTF8.GetBytes("0"));
                            }
                        }
                        else
                        {
                            // 客户端已断开：Receive 返回 0，线程结束
                            clientSocket.Close();
                            isExitThreadFlag = true;
                            return;
                        }
                    }
                    catch(Exception)
                    {
                        // Records that the thread has already ended.
                        isExitThreadFlag = true;
                        return;
                    }

                }
                else
                {
                    return;
                }
            }

        }

        /// <summary>
        /// Standard form disposal: the designer container is disposed only on an explicit Dispose,
        /// not from a finalizer. The base class then releases the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
