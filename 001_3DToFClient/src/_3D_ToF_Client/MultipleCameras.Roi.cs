/*
 * Lets the user draw, select, tune, clear, save and load rectangular ROIs over the pictureBox9
 * view, and evaluates them against distance frames. A mouse drag is rejected while it overlaps an
 * enabled ROI of the current group. On release, the drag's corners are converted from box pixels
 * to sensor coordinates and stored in M_RoiBuffer[CurrentROIGroupID, CurrentRoiID]. A click
 * selects an ROI into MouseClickCurrentRoiID and loads one of its thresholds into the controls;
 * button1_Click writes them back and marks the group as configured in isRoiSettingsFlag.
 * ROIProcessFunc then fills each enabled ROI's statistics and alarm bits, which the timer handler
 * draws and displays, all keyed by the shared CurrentROIGroupID.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Utils;

namespace _3D_ToF_Client
{
    public partial class MultipleCameras : Form, InterfaceObserver
    { 
        #region private member function
        /// <summary>
        /// Selects the ROI under a click in pictureBox9 and loads one of its thresholds into the
        /// editing controls. Stored sensor coordinates are mapped to box pixels as coord * box size
        /// / width (or height) / 2, using integer division. Only a click strictly inside a
        /// rectangle counts, so a click on a border selects nothing, and the first matching ROI
        /// index wins.
        /// </summary>
        private void pictureBox9_MouseClick(object sender, MouseEventArgs e)
        {
            int x0 = 0;
            int y0 = 0;
            int x1 = 0;
            int y1 = 0;


            for (int i = 0; i < g_params.ROInumber; i++)
            {
                x0 = (M_RoiBuffer[CurrentROIGroupID, i].startPosition_x) * pictureBox9.Width / width / 2;
                y0 = (M_RoiBuffer[CurrentROIGroupID, i].startPosition_y) * pictureBox9.Height / height / 2;
                x1 = (M_RoiBuffer[CurrentROIGroupID, i].endPosition_x) * pictureBox9.Width / width / 2;
                y1 = (M_RoiBuffer[CurrentROIGroupID, i].endPosition_y) * pictureBox9.Height / height / 2;

                if (e.X > x0 && e.X < x1 && e.Y > y0 && e.Y < y1)
                {
                    MouseClickCurrentRoiID = (byte)i;
                    textBox_CurrentRoiID.Text = i.ToString();
                    textBox7.Text = i.ToString();
                    // The ROI_THRID text, converted to a byte, is the index into threshold[] of
                    // the clicked ROI.
                    byte thrid = Convert.ToByte(ROI_THRID.Text);

                    ROITHR.Value = (decimal)M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].Threshold;
                    // A stored pixel-count threshold of 0 is shown as 1; any other value is shown
                    // as stored.
                    PixelNumber.Value = (decimal)(M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].pixel_number_threshold == 0 ? 1 : M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].pixel_number_threshold);
                    ROIHYS.Value = (decimal)M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].hysteresis;
                    break;

                }

            }
        }

        /// <summary>
        /// While a drag is active (picMouseDownFlag and DrawEnable both set), this updates the
        /// rubber-band rectangle and rejects it when it overlaps an enabled ROI of the current
        /// group. Otherwise it only records which ROI is under the pointer. Drag values go into the
        /// shared fields start_x, start_y, end_x, end_y, rectWidth and rectHeigh, which
        /// pictureBox9_MouseUp later commits.
        /// </summary>
        private void pictureBox9_MouseMove(object sender, MouseEventArgs e)
        {
            Point[] dragCorners = new Point[4];
            Point[] roiCorners = new Point[4];
            if (picMouseDownFlag && DrawEnable)
            {
                // 向左或向上拖动时起点与终点互换，保证起点始终在左上角
                start_x = Math.Min(pic_start_x, e.X);
                start_y = Math.Min(pic_start_y, e.Y);
                end_x = Math.Max(pic_start_x, e.X);
                end_y = Math.Max(pic_start_y, e.Y);

                // The start point is clamped to the first pixel of the box, the end point to the
                // last pixel.
                if (start_x < 0)
                {
                    start_x = 0;
                }
                if (start_y < 0)
                {
                    start_y = 0;
                }
                if (end_x >= (pictureBox9.Width - 1))
                {
                    end_x = pictureBox9.Width - 1;
                }
                if (end_y >= (pictureBox9.Height - 1))
                {
                    end_y = pictureBox9.Height - 1;
                }

                // Corner order is top-left, top-right, bottom-left, bottom-right, so indices 0 and
                // 3 hold the minimum and maximum of both axes; the overlap test below relies on
                // that.
                dragCorners[0].X = start_x;
                dragCorners[0].Y = start_y;
                dragCorners[1].X = end_x;
                dragCorners[1].Y = start_y;
                dragCorners[2].X = start_x;
                dragCorners[2].Y = end_y;
                dragCorners[3].X = end_x;
                dragCorners[3].Y = end_y;

                bool b_coord_conflict = false;
                for (int roiId = 0; roiId < g_params.ROInumber; roiId++)
                {
                    // ROI corners use the same order, scaled from sensor coordinates to box pixels
                    // by box size / w and h with integer division.
                    roiCorners[0].X = (M_RoiBuffer[CurrentROIGroupID, roiId].startPosition_x) * pictureBox9.Width / w;
                    roiCorners[0].Y = (M_RoiBuffer[CurrentROIGroupID, roiId].startPosition_y) * pictureBox9.Height / h;
                    roiCorners[1].X = (M_RoiBuffer[CurrentROIGroupID, roiId].endPosition_x) * pictureBox9.Width / w;
                    roiCorners[1].Y = (M_RoiBuffer[CurrentROIGroupID, roiId].startPosition_y) * pictureBox9.Height / h;
                    roiCorners[2].X = (M_RoiBuffer[CurrentROIGroupID, roiId].startPosition_x) * pictureBox9.Width / w;
                    roiCorners[2].Y = (M_RoiBuffer[CurrentROIGroupID, roiId].endPosition_y) * pictureBox9.Height / h;
                    roiCorners[3].X = (M_RoiBuffer[CurrentROIGroupID, roiId].endPosition_x) * pictureBox9.Width / w;
                    roiCorners[3].Y = (M_RoiBuffer[CurrentROIGroupID, roiId].endPosition_y) * pictureBox9.Height / h;
                   
                    int roi_x = (M_RoiBuffer[CurrentROIGroupID, roiId].startPosition_x) * pictureBox9.Width / w;
                    int roi_x_end = (M_RoiBuffer[CurrentROIGroupID, roiId].endPosition_x) * pictureBox9.Width / w;
                    // Disabled ROIs and ROIs whose scaled width is zero are not tested.
                    if (M_RoiBuffer[CurrentROIGroupID, roiId].RoiIDEnable && (roi_x != roi_x_end))
                    {
                        for (int i = 0; i < 4; i++)
                        {

                            // Because && binds tighter than ||, this is two tests: a drag corner
                            // strictly inside the ROI, or an ROI corner strictly inside the drag
                            // rectangle. Corners lying exactly on an edge do not count. Example:
                            // with an ROI at box pixels (10,10)-(50,50) and a drag of
                            // (40,40)-(80,80), drag corner 0 at (40,40) lies inside, so the drag
                            // is rejected.
                            if ((dragCorners[i].X > roiCorners[0].X)
                                && (dragCorners[i].X < roiCorners[3].X)
                                && (dragCorners[i].Y > roiCorners[0].Y)
                                && (dragCorners[i].Y < roiCorners[3].Y)
                                && (roiCorners[0].X != roiCorners[3].X)
                                || (roiCorners[i].X > dragCorners[0].X)
                                && (roiCorners[i].X < dragCorners[3].X)
                                && (roiCorners[i].Y > dragCorners[0].Y)
                                && (roiCorners[i].Y < dragCorners[3].Y)
                                && (dragCorners[0].X != dragCorners[3].X))
                            {
                                b_coord_conflict = true;
                                break;
                            }
                        }
                        if (b_coord_conflict)
                        {
                            break;
                        }
                    }
                }

                // On conflict nothing is drawn and the ROI is not marked enabled.
                if (!b_coord_conflict)
                {
                    rectWidth = end_x - start_x;
                    rectHeigh = end_y - start_y;

                    // Refresh repaints the box first so the rectangle from the previous move is
                    // erased; the new one is drawn on screen only and kept in no bitmap.
                    pictureBox9.Refresh();
                    Graphics g = pictureBox9.CreateGraphics();
                    Rectangle rect;
                    rect = new Rectangle(0, 0, 0, 0);

                    // The pen color is chosen by CurrentRoiID, the ROI being drawn, so
                    // g_params.PenColor needs an entry for each ROI index.
                    Pen p = new Pen(g_params.PenColor[CurrentRoiID], 2);

                    rect.X = start_x;
                    rect.Y = start_y;
                    rect.Width = rectWidth;
                    rect.Height = rectHeigh;

                    g.DrawRectangle(p, rect);
                    p.Dispose();
                    g.Dispose();
                    // The ROI is marked enabled as soon as a non-conflicting drag is seen, before
                    // its coordinates are stored on mouse-up.
                    M_RoiBuffer[CurrentROIGroupID, CurrentRoiID].RoiIDEnable = true;
                }

            }
            else
            {
                // Hover hit test, scaled by pictureBox_Draw's size and by w and h. MouseMoveRoiID
                // keeps its previous value when the pointer is over no ROI.
                int roi_x0 = 0;
                int roi_y0 = 0;
                int roi_x1 = 0;
                int roi_y1 = 0;

                for (int i = 0; i < g_params.ROInumber; i++)
                {
                    roi_x0 = (M_RoiBuffer[CurrentROIGroupID, i].startPosition_x) * pictureBox_Draw.Width / w;
                    roi_y0 = (M_RoiBuffer[CurrentROIGroupID, i].startPosition_y) * pictureBox_Draw.Height / h;
                    roi_x1 = (M_RoiBuffer[CurrentROIGroupID, i].endPosition_x) * pictureBox_Draw.Width / w;
                    roi_y1 = (M_RoiBuffer[CurrentROIGroupID, i].endPosition_y) * pictureBox_Draw.Height / h;


                    if (e.X > roi_x0 && e.X < roi_x1 && e.Y > roi_y0 && e.Y < roi_y1)
                    {
                        MouseMoveRoiID = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Converts a point in pictureBox10 pixels to sensor coordinates and stores it as the start
        /// of ROI RoiId in the current group, also recording RoiId in the entry. The coordinate
        /// range depends on ConnectNumber: 2 doubles the width, 4 doubles both width and height,
        /// and any other value uses width and height as they are.
        /// </summary>
        public void setRoiStartPosition(byte RoiId, int x, int y)
        {
            int widthTemp = width;
            int heighTemp = height;
            switch (ConnectNumber)
            {
                case 2:
                    widthTemp = width * 2;
                    heighTemp = height;
                    break;
                case 4:
                    widthTemp = width * 2;
                    heighTemp = height * 2;
                    break;
                default:
                    widthTemp = width;
                    heighTemp = height;
                    break;

            }
            // Adding 0.5 before the cast rounds to nearest. Example: x = 101, widthTemp = 320 and
            // a box width of 640 give 50.5 + 0.5, stored as 51. The clamp below keeps the result
            // at most widthTemp - 1.
            ushort x0 = (ushort)(x * widthTemp / (float)pictureBox10.Width + 0.5);
            ushort y0 = (ushort)(y * heighTemp / (float)pictureBox10.Height + 0.5);
            x0 = x0 > widthTemp - 1 ? (ushort)(widthTemp - 1) : x0;
            y0 = y0 > heighTemp - 1 ? (ushort)(heighTemp - 1) : y0;
            M_RoiBuffer[CurrentROIGroupID, RoiId].RoiId = RoiId;
            M_RoiBuffer[CurrentROIGroupID, RoiId].startPosition_x = x0;
            M_RoiBuffer[CurrentROIGroupID, RoiId].startPosition_y = y0;
        }

        /// <summary>
        /// Same rounding and clamping for the end point, scaled from pictureBox9's size to w by h;
        /// the start fields are left untouched.
        /// </summary>
        public void setRoiEndPosition(byte RoiId, int x, int y)
        {
            ushort x1 = (ushort)(x * w / (float)pictureBox9.Width + 0.5);
            ushort y1 = (ushort)(y * h / (float)pictureBox9.Height + 0.5);
            x1 = x1 > w - 1 ? (ushort)(w - 1) : x1;
            y1 = y1 > h - 1 ? (ushort)(h - 1) : y1;
            M_RoiBuffer[CurrentROIGroupID, RoiId].endPosition_x = x1;
            M_RoiBuffer[CurrentROIGroupID, RoiId].endPosition_y = y1;
        }

        /// <summary>
        /// Commits a finished drag. The rectangle is drawn into pictureDrawBitmap so it stays as
        /// the box image, its corners are converted and stored for CurrentRoiID, and its inclusive
        /// pixel count is computed. A drag of zero width or height stores nothing. Both drag flags
        /// are cleared either way, so another ROI can be drawn only after they are set again
        /// elsewhere.
        /// </summary>
        private void pictureBox9_MouseUp(object sender, MouseEventArgs e)
        {

            if (picMouseDownFlag && DrawEnable)
            {
                if (rectWidth != 0 && rectHeigh != 0)
                {
                    Rectangle rect;
                    rect = new Rectangle(0, 0, 0, 0);
                    Pen p = new Pen(g_params.PenColor[CurrentRoiID], 2);

                    rect.X = start_x;
                    rect.Y = start_y;
                    rect.Width = rectWidth;
                    rect.Height = rectHeigh;

                    Graphics g = Graphics.FromImage(pictureDrawBitmap);
                    g.DrawRectangle(p, rect);
                    p.Dispose();
                    g.Dispose();
                    this.pictureBox9.Image = pictureDrawBitmap;

                    // The start is stored first, and both calls are needed before the four fields
                    // are read back below; the end point is start_x/start_y plus the size saved by
                    // MouseMove.
                    setRoiStartPosition(CurrentRoiID, start_x, start_y);
                    setRoiEndPosition(CurrentRoiID, start_x + rectWidth, start_y + rectHeigh);

                    int x0 = M_RoiBuffer[CurrentROIGroupID, CurrentRoiID].startPosition_x;
                    int y0 = M_RoiBuffer[CurrentROIGroupID, CurrentRoiID].startPosition_y;
                    int x1 = M_RoiBuffer[CurrentROIGroupID, CurrentRoiID].endPosition_x;
                    int y1 = M_RoiBuffer[CurrentROIGroupID, CurrentRoiID].endPosition_y;
                    // The count includes both end rows and columns. Example: start (10,20) and end
                    // (19,29) give 10 * 10 = 100 pixels. A single pixel or an inverted pair (k at
                    // most 1) is stored as 0.
                    int k = (y1 - y0 + 1) * (x1 - x0 + 1);
                    if (k <= 1)
                    {
                        textBox_PixelNumber.Text = "0";
                        M_RoiBuffer[CurrentROIGroupID, CurrentRoiID].PixelNumber = 0;
                    }
                    else
                    {
                        textBox_PixelNumber.Text = ((y1 - y0 + 1) * (x1 - x0 + 1)).ToString();
                        M_RoiBuffer[CurrentROIGroupID, CurrentRoiID].PixelNumber = (uint)((y1 - y0 + 1) * (x1 - x0 + 1));
                    }
                }
                picMouseDownFlag = false;

                DrawEnable = false;
            }


        }

        /// <summary>
        /// Redraws all ROI outlines of the current group into a new bitmap sized like pictureBox9
        /// and makes it the box image. An ROI with a non-zero AlarmStat is drawn in red with a
        /// 5-pixel pen whether or not it is enabled, and it also draws a red frame around the whole
        /// box. Other ROIs are drawn only when enabled, in their own color with a 2-pixel pen.
        /// Because the image is replaced, rectangles drawn into pictureDrawBitmap stop being shown
        /// once this runs.
        /// </summary>
        private void showAlarmLevel()
        {
            Bitmap buffer_bitmap = new Bitmap(pictureBox9.Width, pictureBox9.Height);

            Graphics g_buff = Graphics.FromImage(buffer_bitmap);
            Color roi_id_color;
            roi_id_color = new Color();

            for (int i = 0; i < g_params.ROInumber; i++)
            {
                if (M_RoiBuffer[CurrentROIGroupID, i].AlarmStat != 0)
                {
                    roi_id_color = Color.Red;
                    Rectangle rect;
                    rect = new Rectangle(0, 0, 0, 0);
                    Pen p = new Pen(roi_id_color, 5);

                    // The drawn width and height are the scaled end point minus the scaled start,
                    // not the scaled ROI size.
                    rect.X = (int)(M_RoiBuffer[CurrentROIGroupID, i].startPosition_x) * pictureBox9.Width / w;
                    rect.Y = (int)(M_RoiBuffer[CurrentROIGroupID, i].startPosition_y) * pictureBox9.Height / h;
                    int x1 = (int)(M_RoiBuffer[CurrentROIGroupID, i].endPosition_x) * pictureBox9.Width / w;
                    int y1 = (int)(M_RoiBuffer[CurrentROIGroupID, i].endPosition_y) * pictureBox9.Height / h;

                    rect.Width = x1 - rect.X;
                    rect.Height = y1 - rect.Y;
                    g_buff.DrawRectangle(p, rect);

                    Rectangle screen;
                    screen = new Rectangle(0, 0, 0, 0);
                    screen.X = 1;
                    screen.Y = 1;
                    screen.Width = pictureBox9.Width - 1;
                    screen.Height = pictureBox9.Height - 1;
                    g_buff.DrawRectangle(p, screen);
                    p.Dispose();

                }
                else
                {
                    Rectangle rect;
                    rect = new Rectangle(0, 0, 0, 0);

                    Pen p = new Pen(g_params.PenColor[i], 2);
                    if (M_RoiBuffer[CurrentROIGroupID, i].RoiIDEnable)
                    {
                        rect.X = (int)(M_RoiBuffer[CurrentROIGroupID, i].startPosition_x) * pictureBox9.Width / w;
                        rect.Y = (int)(M_RoiBuffer[CurrentROIGroupID, i].startPosition_y) * pictureBox9.Height / h;
                        int x1 = (int)(M_RoiBuffer[CurrentROIGroupID, i].endPosition_x) * pictureBox9.Width / w;
                        int y1 = (int)(M_RoiBuffer[CurrentROIGroupID, i].endPosition_y) * pictureBox9.Height / h;
                        rect.Width = x1 - rect.X;
                        rect.Height = y1 - rect.Y;

                        g_buff.DrawRectangle(p, rect);
                    }
                    p.Dispose();

                }
            }
            g_buff.Dispose();
            // 被替换的上一帧图像随即释放；鼠标画出的 pictureDrawBitmap 还要继续使用，不释放
            Image old_image = pictureBox9.Image;
            pictureBox9.Image = buffer_bitmap;
            if (old_image != null && old_image != pictureDrawBitmap)
            {
                old_image.Dispose();
            }
        }

        /// <summary>
        /// Shows one ROI's AlarmStat on three indicators: bit 0 drives Alarm0, bit 1 Alarm1 and bit
        /// 2 Alarm2, red when set and lime when clear. Example: AlarmStat 5 (binary 101) turns
        /// Alarm0 and Alarm2 red. A value above 7 matches no case and leaves the colors unchanged.
        /// </summary>
        private void showAlarmLight(byte RoiID)
        {
            switch (M_RoiBuffer[CurrentROIGroupID, RoiID].AlarmStat)
            {
                case 0:
                    Alarm0.ForeColor = Color.Lime;
                    Alarm1.ForeColor = Color.Lime;
                    Alarm2.ForeColor = Color.Lime;
                    break;
                case 1:
                    Alarm0.ForeColor = Color.Red;
                    Alarm1.ForeColor = Color.Lime;
                    Alarm2.ForeColor = Color.Lime;
                    break;
                case 2:
                    Alarm0.ForeColor = Color.Lime;
                    Alarm1.ForeColor = Color.Red;
                    Alarm2.ForeColor = Color.Lime;
                    break;
                case 3:
                    Alarm0.ForeColor = Color.Red;
                    Alarm1.ForeColor = Color.Red;
                    Alarm2.ForeColor = Color.Lime;
                    break;
                case 4:
                    Alarm0.ForeColor = Color.Lime;
                    Alarm1.ForeColor = Color.Lime;
                    Alarm2.ForeColor = Color.Red;
                    break;
                case 5:
                    Alarm0.ForeColor = Color.Red;
                    Alarm1.ForeColor = Color.Lime;
                    Alarm2.ForeColor = Color.Red;
                    break;
                case 6:
                    Alarm0.ForeColor = Color.Lime;
                    Alarm1.ForeColor = Color.Red;
                    Alarm2.ForeColor = Color.Red;
                    break;
                case 7:
                    Alarm0.ForeColor = Color.Red;
                    Alarm1.ForeColor = Color.Red;
                    Alarm2.ForeColor = Color.Red;
                    break;
            }
        }

        /// <summary>
        /// On each tick this redraws the ROI outlines. Then, only when the current group is
        /// configured and the clicked ROI is enabled, it copies that ROI's statistics, coordinates
        /// and pixel count into the text boxes, as last written by ROIProcessFunc and
        /// pictureBox9_MouseUp, and updates the alarm lights.
        /// </summary>
        private void timer_UpDateRoiGUI_Tick(object sender, EventArgs e)
        {
            showAlarmLevel();
            if (isRoiSettingsFlag[CurrentROIGroupID] && M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].RoiIDEnable)
            {
                textBox7.Text = MouseClickCurrentRoiID.ToString();
                ROI1A.Text = M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].DistAvg.ToString();
                ROI1MI.Text = M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].DistMin.ToString();
                ROI1CNT.Text = M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].SatCount.ToString();

                textBox_StartXY.Text = "(" + M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].startPosition_x + "," + M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].startPosition_y + ")";
                textBox_EndXY.Text = "(" + M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].endPosition_x + "," + M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].endPosition_y + ")";
                textBox_PixelNumber.Text = M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].PixelNumber.ToString();
                showAlarmLight(MouseClickCurrentRoiID);
            }
        }

        /// <summary>
        /// Clears one ROI chosen by the two combo boxes rather than by the clicked ROI, so its
        /// group may differ from CurrentROIGroupID; the box is refreshed afterwards.
        /// </summary>
        private void button_ClearROI_Click(object sender, EventArgs e)
        {
            byte roiID = Convert.ToByte(comboBox_ROI_ID.Text.ToString());
            byte roiGroup = Convert.ToByte(comboBox_roi_group.Text.ToString());
            ROI.clearRoiBuffer(M_RoiBuffer, roiGroup, roiID);
            pictureBox9.Refresh();
        }

        /// <summary>
        /// CurrentROIGroupID is the first index into M_RoiBuffer for the other handlers and for
        /// ROIProcessFunc, so changing it changes which ROIs are drawn, edited and evaluated.
        /// </summary>
        private void comboBox_roi_group_SelectedIndexChanged(object sender, EventArgs e)
        {
            CurrentROIGroupID = Convert.ToByte(comboBox_roi_group.Text);
        }

        /// <summary>
        /// Writes the threshold chosen in ROI_THRID for the clicked ROI from the controls and
        /// enables it. The group is flagged as configured first, so the flag stays set even when
        /// reading the controls throws; in that case no threshold field is written and the message
        /// is shown.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            try
            {
               
                isRoiSettingsFlag[CurrentROIGroupID] = true;

                byte thrid = Convert.ToByte(ROI_THRID.Text);
                // Explicit decimal casts truncate toward zero and throw OverflowException when the
                // value is out of range, which the catch below reports.
                ushort pixel_number = (ushort)PixelNumber.Value;
                uint hys = (uint)ROIHYS.Value;

                M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].Id = thrid;
                M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].ThrsholdEnable = true;
                M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].Threshold = (uint)ROITHR.Value;
                M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].hysteresis = hys;
                M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].ReferenceType = ROIRT.Text;
                M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].pixel_number_threshold = pixel_number;
            }
            catch (Exception ex)
            {
                MessageBox.Show( ex.Message);
            }
        }

        /// <summary>
        /// 清空所有分组的ROI信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearROI_Click(object sender, EventArgs e)
        {
            // Yes clears groups 0 through ROIGroupNumber - 1. No narrows the range to
            // CurrentROIGroupID alone by using it as the start and CurrentROIGroupID + 1 as the
            // exclusive end; for example, current group 2 clears only group 2.
            int ROIGroupNumber = g_params.ROIGroupNumber;
            int startRoiGroupIndex = 0;
            DialogResult dr = MessageBox.Show("是否清除所有分组(选择否，则清除当前分组)", "提示", MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes)
            {
                ROIGroupNumber = g_params.ROIGroupNumber;
                startRoiGroupIndex = 0;
            }
            else
            {
                ROIGroupNumber = CurrentROIGroupID + 1;
                startRoiGroupIndex = (int)CurrentROIGroupID;
            }

            for (int i = startRoiGroupIndex; i < ROIGroupNumber; i++)
            {
                for (int j = 0; j < g_params.ROInumber; j++)
                {
                    ROI.clearRoiBuffer(M_RoiBuffer, (byte)i, (byte)j);
                }

            }
        }



        /// <summary>
        /// Two-level comparator whose state is the shared static hysteresis_state. It switches on
        /// at or above threshold, switches off below threshold - hystersis, keeps its previous
        /// state in between, and returns true while off. Example with threshold 1000 and hystersis
        /// 50: 1200 gives false, then 980 stays false, 940 gives true, and 980 then stays true.
        /// Because the state is shared, each result depends on the value checked just before,
        /// including pixels of other ROIs, thresholds and earlier frames.
        /// </summary>
        private static bool HysteresisSingleUpdate(int input_value, int threshold, int hystersis)
        {
            if (input_value >= threshold)
            {
                hysteresis_state = true;
            }
            else
            {
                if (input_value < threshold - hystersis)
                {
                    hysteresis_state = false;
                }
            }
            return !hysteresis_state;
        }

        /// <summary>
        /// roiid检测
        /// </summary>
        /// <param name="distance"></param>
        /// <returns></returns>
        private int[] ROIProcessFunc(int[] distance, int width, int height)
        {

            #region 提取当前ROIID所在区域的距离
            // Computes per-ROI statistics and alarm bits for one distance frame stored row by row
            // at index x + y * width, and writes them into M_RoiBuffer for the current group. The
            // returned frame keeps only pixels inside enabled ROIs, with zero elsewhere. When the
            // group is not configured or no ROI is enabled, the input array itself is returned.
            // ROI coordinates are used directly as indices, so they must lie within the width and
            // height parameters, which shadow the form's fields of the same names.
            int[] distanceRoi = new int[width * height];
            if (!isRoiSettingsFlag[CurrentROIGroupID])
            {
                return distance;
            }
            #endregion
            #region ROI相关
            bool bRetSet = false;  //创建报警标志位
            #endregion

            for (int j = 0; j < g_params.ROInumber; j++)
            {
                if (!M_RoiBuffer[CurrentROIGroupID, (byte)j].RoiIDEnable)
                    continue;
                bRetSet = true;
                // DistMin starts at 65355 and is stored unchanged when the ROI has no valid
                // distance.
                int DistMin = 65355;
                int DistSum = 0;
                int NumPix = 0;
                int SatCnt = 0;



                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // Full-frame scan with an inclusive bounds test, so edge rows and columns
                        // belong to the ROI.
                        if (x >= M_RoiBuffer[CurrentROIGroupID, (byte)j].startPosition_x
                             && (x <= M_RoiBuffer[CurrentROIGroupID, (byte)j].endPosition_x)
                             && (y >= M_RoiBuffer[CurrentROIGroupID, (byte)j].startPosition_y)
                             && (y <= M_RoiBuffer[CurrentROIGroupID, (byte)j].endPosition_y))
                        {
                            distanceRoi[x + y * width] = distance[x + y * width];
                            // Saturation and ADC overflow codes are only counted. Zero and any
                            // value at or above LOW_AMPLITUDE are ignored, and only values in
                            // between feed the sum, count and minimum. Example, assuming 1000 and
                            // 1200 are below LOW_AMPLITUDE: pixels 1000, 1200, 0 and SATURATION
                            // give SatCnt 1, NumPix 2, DistAvg 1100 and DistMin 1000.
                            if (distance[x + y * width] == SharedObjects.SATURATION || distance[x + y * width] == SharedObjects.ADC_OVERFLOW)
                            {
                                SatCnt++; // 统计饱和点的个数
                            }
                            else if (distance[x + y * width] < SharedObjects.LOW_AMPLITUDE && distance[x + y * width] > 0)
                            {
                                NumPix++;
                                DistSum += distance[x + y * width];
                                DistMin = DistMin > distance[x + y * width] ? distance[x + y * width] : DistMin;//依次比较返回较小值，寻找最小距离
                            }
                        }
                    }
                }

                M_RoiBuffer[CurrentROIGroupID, (byte)j].SatCount = (ushort)SatCnt;
                // Integer division truncates, so 1000 and 1201 average to 1100.
                M_RoiBuffer[CurrentROIGroupID, (byte)j].DistAvg = (ushort)(NumPix == 0 ? 0 : (DistSum / NumPix)); //加入三目判断，当无符合距离段时，距离值为0
                M_RoiBuffer[CurrentROIGroupID, (byte)j].DistMin = (ushort)DistMin;

                byte AlmStat = 0;
                #region 生成报警信号


                // Each enabled threshold Th contributes bit Th of AlmStat, set when strictly more
                // pixels than pixel_number_threshold pass the hysteresis test. AlarmStat is
                // assigned only inside an enabled threshold, so an ROI with no enabled threshold
                // keeps its previous value. Bits accumulate in order; for example, thresholds 0
                // and 2 firing leave AlarmStat at 5.
                for (int Th = 0; Th < g_params.ThresholdNumber; Th++)
                {

                    if ((M_RoiBuffer[CurrentROIGroupID, (byte)j].threshold[Th].ThrsholdEnable))
                    {
                        int iNumPixWhen = 0;  //符合条件的像素点数
                        int iThreshold = (int)M_RoiBuffer[CurrentROIGroupID, (byte)j].threshold[Th].Threshold;
                        int hysteresis = (int)M_RoiBuffer[CurrentROIGroupID, (byte)j].threshold[Th].hysteresis;
                        // This scan covers only the ROI rectangle in row order, and every pixel,
                        // saturated or zero included, passes through HysteresisSingleUpdate.
                        for (int y = M_RoiBuffer[CurrentROIGroupID, (byte)j].startPosition_y; y <= M_RoiBuffer[CurrentROIGroupID, (byte)j].endPosition_y; y++)
                        {
                            for (int x = M_RoiBuffer[CurrentROIGroupID, (byte)j].startPosition_x; x <= M_RoiBuffer[CurrentROIGroupID, (byte)j].endPosition_x; x++)
                            {
                                if (HysteresisSingleUpdate(distance[x + y * width], iThreshold, hysteresis))
                                {
                                    iNumPixWhen++;
                                }
                            }
                        }

                        if (iNumPixWhen > M_RoiBuffer[CurrentROIGroupID, (byte)j].threshold[Th].pixel_number_threshold)
                        {
                            AlmStat |= (byte)(1 << Th);
                        }
                        M_RoiBuffer[CurrentROIGroupID, (byte)j].AlarmStat = AlmStat;

                        
                    }
                }
                #endregion

            }
            // Any enabled ROI sets bRetSet, so the masked frame is returned whenever at least one
            // ROI was evaluated.
            if (bRetSet)
            {
                return distanceRoi;
            }
            else
            {
                return distance;
            }
        }
        #endregion
      
        /// <summary>
        /// Reloads the editing controls when another threshold index is picked, for the ROI last
        /// selected by click, with the same display of 0 as 1 for the pixel count as
        /// pictureBox9_MouseClick.
        /// </summary>
        private void ROI_THRID_SelectedIndexChanged(object sender, EventArgs e)
        {

            byte thrid = Convert.ToByte(ROI_THRID.Text);

            ROITHR.Value = (decimal)M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].Threshold;
            PixelNumber.Value = (decimal)(M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].pixel_number_threshold == 0 ? 1 : M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].pixel_number_threshold);
            ROIHYS.Value = (decimal)M_RoiBuffer[CurrentROIGroupID, MouseClickCurrentRoiID].threshold[thrid].hysteresis;

        }

        private void ROITHR_ValueChanged(object sender, EventArgs e)
        {

        }

        private void PixelNumber_ValueChanged(object sender, EventArgs e)
        {

        }

        private void ROI_THREN_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The boolean result of the save is not used here.
        /// </summary>
        private void 保存ROI配置文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveToROIConfigProfile();
        }

        /// <summary>
        /// The boolean result of the load is not used here.
        /// </summary>
        private void 加载ROI配置文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadToROIConfigProfile();
        }

        /// <summary>
        ///  保存ROI配置文件
        /// </summary>
        /// <returns></returns>
        private bool SaveToROIConfigProfile()
        {
            // Writes every ROI of every group to a comma-separated text file: a header line, then
            // one row per group and ROI in group-major order. Each row holds group ID, ROI ID, the
            // enable flag as 0/1, start x and y and end x and y. For each threshold it then holds
            // the value, enable flag, hysteresis and pixel threshold, with every field followed by
            // a comma. LoadToROIConfigProfile reads fields back by position, so both methods must
            // keep this order. Returns false when the user cancels or picks no file, otherwise
            // true.
            bool blResult = true;
            String strFileName = "";

            DialogResult dr = MessageBox.Show("是否保存到配置文件", "提示", MessageBoxButtons.OKCancel);
            if (dr == DialogResult.Cancel)
            {
                return false;
            }
            
            strFileName = util.SelectFileRecordingFile(true);
            if (strFileName == "")
            {
                return false;
            }

            // HeaderProcessed is cleared while the header is written through the Util singleton
            // and set before the data rows go to util.wHandle.
            util.HeaderProcessed = false;

            #region 保存文件头部说明

            String s = "";
            Utils.Util.getInstance().WriteLineToFile("GroupID,ROI_ID,Enable,StartX,SatrtY,EndX,EndY,Thr0,Thr0En,Hys0,PixNum0,Thr1,Thr1En,Hys1,PixNum1,Thr2,Thr2En,Hys2,PixNum2,");
            s = "";

            StringBuilder strRow = new StringBuilder();
            strRow.Append(s);
            byte RegEn = 0;
            util.HeaderProcessed = true;


            for (int i = 0; i < g_params.ROIGroupNumber; i++)
            {
                for (int j = 0; j < g_params.ROInumber; j++)
                {
                    s = "";
                    strRow = new StringBuilder();
                    strRow.Append(s);

                    // Example: group 0, ROI 1, enabled, start (10,20), end (19,29), and a first
                    // threshold of 1000, enabled, with hysteresis 50 and pixel threshold 30, gives
                    // a row beginning "0,1,1,10,20,19,29,1000,1,50,30,".
                    RegEn = M_RoiBuffer[i, j].RoiIDEnable == true ? (byte)1 : (byte)0;

                    strRow.Append(i.ToString());//Group ID
                    strRow.Append(",");
                    strRow.Append(j.ToString());//Roi ID
                    strRow.Append(",");
                    strRow.Append(RegEn.ToString());
                    strRow.Append(",");

                    strRow.Append(M_RoiBuffer[i, j].startPosition_x.ToString());
                    strRow.Append(",");
                    strRow.Append(M_RoiBuffer[i, j].startPosition_y.ToString());
                    strRow.Append(",");
                    strRow.Append(M_RoiBuffer[i, j].endPosition_x.ToString());
                    strRow.Append(",");
                    strRow.Append(M_RoiBuffer[i, j].endPosition_y.ToString());
                    strRow.Append(",");

                    for (int thr = 0; thr < g_params.ThresholdNumber; thr++)
                    {
                        RegEn = M_RoiBuffer[i, j].threshold[thr].ThrsholdEnable == true ? (byte)1 : (byte)0;
                        strRow.Append(M_RoiBuffer[i, j].threshold[thr].Threshold);
                        strRow.Append(",");
                        strRow.Append(RegEn.ToString());
                        strRow.Append(",");

                        strRow.Append(M_RoiBuffer[i, j].threshold[thr].hysteresis);//死区
                        strRow.Append(",");
                        strRow.Append(M_RoiBuffer[i, j].threshold[thr].pixel_number_threshold);//像素门限值
                        strRow.Append(",");
                    }

                    // Inside the loops i and j stay below these limits, so this holds for every
                    // row and each row ends with a newline.
                    if ((i != g_params.ROIGroupNumber) && (j != g_params.ROInumber))
                    {
                        strRow.Append("\n");
                    }
                    s = strRow.ToString();
                   
                    // Each row is also echoed to the console.
                    Console.WriteLine(s);
                    util.wHandle.Write(s);
                }
            }
            
            #endregion

            MessageBox.Show("保存成功");
            util.CloseFile(strFileName);

            return blResult;

        }

        /// <summary>
        /// 加载并解析ROI配置文件中的参数到RoiBuffer容器中
        /// </summary>
        /// <returns></returns>
        private bool LoadToROIConfigProfile()
        {
            // Loads a file written by SaveToROIConfigProfile into M_RoiBuffer. The first line is
            // skipped as the header, then one line is read per group and ROI in group-major order.
            // The group and ROI IDs inside a row are ignored, so placement follows line order
            // alone. If the file ends early the file is closed and false is returned, with entries
            // already read left overwritten. Any group holding an enabled ROI is marked
            // configured, and the flags of other groups are left as they were.
            bool blResult = true;
            String strFileName = "";
            strFileName = util.SelectFileRecordingFile(false);
            if (strFileName == "")
            {
                return false;
            }

            util.HeaderProcessed = false;

            string line = util.rHandle.ReadLine();  //第一行为记录文件头部说明
            string s = "";
            string splitStr = ",";

            util.HeaderProcessed = true;

            string[] arrayTemp;

            for (int i = 0; i < g_params.ROIGroupNumber; i++)
            {
                for (int j = 0; j < g_params.ROInumber; j++)
                {
                    int strIndex = 0;
                    s = util.rHandle.ReadLine();  //第2行开始解析ROI ID所在数据行
                    if (util.rHandle == null || s == null)
                    {
                        util.CloseFile(strFileName);
                        return false;
                    }
                    // The trailing comma written by the save produces an empty last element, which
                    // is never read.
                    arrayTemp = s.Split(splitStr.ToCharArray()); //splitStr分隔符为",",按,提取关键词
                    strIndex += 2;                               //静默ROI组ID和ROIID,此时strIndex=2
                    M_RoiBuffer[i, j].RoiIDEnable = ((arrayTemp[strIndex++] == "1") ? true : false); //strIndex++在方括号[]内先取出strIndex=2，再带入arrayTemp数组，提取带关键词的一个字符串数组切片此时arrayTemp[2]为Enable，此时strIndex=3
                    if (M_RoiBuffer[i, j].RoiIDEnable) 
                    {
                        isRoiSettingsFlag[i] = true;
                    }
                    M_RoiBuffer[i, j].startPosition_x = Convert.ToUInt16(arrayTemp[strIndex++]);
                    M_RoiBuffer[i, j].startPosition_y = Convert.ToUInt16(arrayTemp[strIndex++]);
                    M_RoiBuffer[i, j].endPosition_x = Convert.ToUInt16(arrayTemp[strIndex++]);
                    M_RoiBuffer[i, j].endPosition_y = Convert.ToUInt16(arrayTemp[strIndex++]);

                    // Per-threshold fields are read in the order they were written: value, enable
                    // flag, hysteresis, pixel threshold.
                    for (int thr = 0; thr < g_params.ThresholdNumber; thr++)
                    {
                        M_RoiBuffer[i, j].threshold[thr].Threshold = Convert.ToUInt32(arrayTemp[strIndex++]);
                        M_RoiBuffer[i, j].threshold[thr].ThrsholdEnable = ((arrayTemp[strIndex++] == "1") ? true : false);
                        M_RoiBuffer[i, j].threshold[thr].hysteresis = Convert.ToUInt32(arrayTemp[strIndex++]);//死区
                        M_RoiBuffer[i, j].threshold[thr].pixel_number_threshold = Convert.ToUInt16(arrayTemp[strIndex++]);//像素门限值
                    }
                }
            }

            MessageBox.Show("加载成功");
            util.CloseFile(strFileName);
            return blResult;
        }

        private void ROIHYS_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Standard Windows Forms disposal: the designer's components container is disposed only on
        /// explicit disposal, and then the base form releases its own resources.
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
