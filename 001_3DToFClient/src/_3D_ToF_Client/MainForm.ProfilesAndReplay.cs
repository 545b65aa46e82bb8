/*
 * Loads device settings and ROI/threshold/GPIO alarm settings from a profile into g_params, writes
 * the ROI settings back, and drives live-view options, point-cloud conversion, and recording and
 * replay of frames. Each profile section is read by pre-filling a shared dictionary with typed
 * defaults, letting profileOP.loadConfigFromFile overwrite them, and then unboxing each entry into
 * g_params. The save path writes the ROI, threshold and GPIO sections under the same section and
 * key names. Replay is driven by timer_replay: the first tick reads the header through
 * util.rHandle, and each tick reads one frame until the read fails. The flags isRecording,
 * isReplayFlag and ReplayZt decide what the stop and pause buttons do.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SharpGL;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Primitives;
using SharpGL.SceneGraph.Cameras;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using Utils;
/******************************************************/
using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Cryptography;


namespace _3D_ToF_Client
{
    public partial class MainForm : Form, InterfaceObserver
    {
        /*
         * Local function to import the "advance param" from the widgets profile
         */
        private void LoadAdvanceParamConfigProfile(ProfilesOPClass profileOP, Dictionary<string, Object> dic)
        {
            // for profile value initial
            dic.Add("Integration Time", 0);
            // Each default is boxed as the exact type that is unboxed after loading, here short
            // for the (Int16) cast. Unboxing throws InvalidCastException on any other boxed type,
            // so a loaded value must keep the type of its default.
            dic.Add("Distance Offset", (short)0);
            dic.Add("User Device Addr", (byte)0x00);
            dic.Add("Interference Enable", "Disable");
            dic.Add("Optical Enable", false);
            dic.Add("HDR Mode", "DISABLE");
            // The u suffix makes this a boxed uint, which matches the (uint) unboxing of the HDR
            // integration fields. A plain int literal would make that cast throw.
            dic.Add("SIMPLE-HDR Max Integration Time", 1000u);
            dic.Add("SIMPLE-HDR Min Integration Time", 200u);
            dic.Add("Super-HDR Frame Number", (byte)4);
            dic.Add("Super-HDR Max Integration Time", 500u);
            dic.Add("Qualtity overexposed", 600d);
            dic.Add("Qualtity overexposed serious", 1000d);
            dic.Add("Qualtity weak", 100d);
            dic.Add("Qualtity weak serious", 300d);
            dic.Add("Gpio number", 1);
            dic.Add("Filter Type", "DISABLE");
            dic.Add("Filter Arg", "3");
            dic.Add("Kalman Filter Mode", "DISABLE");
            // The key ends in a space. The read below uses the same spelling, and both must change
            // together.
            dic.Add("Kalman K ", 0.01f);
            dic.Add("Kalman Threshold", (uint)50);
            dic.Add("Kalman Number Check", (uint)2);
            dic.Add("Mounting Angle Enable", false);
            dic.Add("Mounting Angle Vertical", (byte)0);
            dic.Add("MultiCameraID", "0");
            // A stored or default AmpMin of 0 is replaced by 100 after loading, so 0 never reaches
            // g_params.
            dic.Add("AmpMin", (ushort)0);
            // for gpio in max and out config profile value initial
            int gpio_irq_test = 1, gpio_irq_max = 1;
            // The out parameters are assigned by the call even when it fails. Resetting both to 1
            // on failure keeps the GPIO loops at one pin.
            if (false == HE201.GetNumberOfGPIO(out gpio_irq_max, out gpio_irq_test))
            {
                gpio_irq_test = gpio_irq_max = 1;
            }
            // Defaults are added for every pin the device reports. The later read loop, bounded by
            // the smaller of this count and the profile's "Gpio number", then finds all its keys.
            for (int i = 0; i < gpio_irq_max; i++)
            {
                dic.Add("Gpio In" + i, "GPIN_1");
                dic.Add("Gpio Polarity" + i, false);
                dic.Add("Gpio Func" + i, "DISABLE");

            }

            // load config from profile
            profileOP.loadConfigFromFile("Advance Param", ref dic);

            g_params.AdvanceParamBuffer.IntegrationTime = (int)dic["Integration Time"];
            g_params.AdvanceParamBuffer.DistanceOffset = (Int16)dic["Distance Offset"];
            g_params.AdvanceParamBuffer.UserDevID = (byte)dic["User Device Addr"];
            g_params.AdvanceParamBuffer.InterferenceDeleteEnable = (string)dic["Interference Enable"];
            g_params.AdvanceParamBuffer.OpticalEnable = (bool)dic["Optical Enable"];
            g_params.AdvanceParamBuffer.HdrParam.Auto_HDR_Mode = (string)dic["HDR Mode"];
            g_params.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration = (uint)dic["SIMPLE-HDR Max Integration Time"];
            g_params.AdvanceParamBuffer.HdrParam.simple_hdr_min_integration = (uint)dic["SIMPLE-HDR Min Integration Time"];
            g_params.AdvanceParamBuffer.HdrParam.super_hdr_frame_number = (byte)dic["Super-HDR Frame Number"];
            g_params.AdvanceParamBuffer.HdrParam.super_hdr_max_integration = (uint)dic["Super-HDR Max Integration Time"];
            g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed = (double)dic["Qualtity overexposed"];
            g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed_serious = (double)dic["Qualtity overexposed serious"];
            g_params.AdvanceParamBuffer.HdrParam.qualtity_weak = (double)dic["Qualtity weak"];
            g_params.AdvanceParamBuffer.HdrParam.qualtity_weak_serious = (double)dic["Qualtity weak serious"];

            // The loop bound comes from the profile's "Gpio number", at most the device count
            // above, so every index below it has "Gpio In"/"Gpio Polarity"/"Gpio Func" entries
            // in dic.
            gpio_irq_max = Math.Min((int)dic["Gpio number"], gpio_irq_max);
            // The dictionary is not cleared at the start of this method. Dictionary.Add throws on
            // a duplicate key, so the caller must pass a dictionary holding none of these keys.
            for (int i = 0; i < gpio_irq_max; i++)
            {
                g_params.AdvanceParamBuffer.GpioIn[i].GPIN = (string)dic["Gpio In" + i];
                g_params.AdvanceParamBuffer.GpioIn[i].GPPolarity = (bool)dic["Gpio Polarity" + i];
                g_params.AdvanceParamBuffer.GpioIn[i].GPFunc = (string)dic["Gpio Func" + i];
            }

            g_params.AdvanceParamBuffer.FilterType = (string)dic["Filter Type"];
            g_params.AdvanceParamBuffer.FilterArg = (string)dic["Filter Arg"];
            g_params.AdvanceParamBuffer.KalmanParam.Filter_Mode = (string)dic["Kalman Filter Mode"];
            g_params.AdvanceParamBuffer.KalmanParam.kalman_K = (float)dic["Kalman K "];
            g_params.AdvanceParamBuffer.KalmanParam.kalman_threshold = (uint)dic["Kalman Threshold"];
            g_params.AdvanceParamBuffer.KalmanParam.num_check = (uint)dic["Kalman Number Check"];
            g_params.AdvanceParamBuffer.MountConf.enable = (bool)dic["Mounting Angle Enable"];
            g_params.AdvanceParamBuffer.MountConf.angle_vertical = (byte)dic["Mounting Angle Vertical"];
            g_params.AdvanceParamBuffer.MultiCameraID = (string)dic["MultiCameraID"];
            g_params.AdvanceParamBuffer.AmpMin = (ushort)dic["AmpMin"];
            // Worked example: a profile with AmpMin 0, or no AmpMin at all, gives 100; a profile
            // with 250 keeps 250.
            g_params.AdvanceParamBuffer.AmpMin = g_params.AdvanceParamBuffer.AmpMin == 0 ? (ushort)100 : g_params.AdvanceParamBuffer.AmpMin;
           
        }

        /*
         * Local function to import all the roi and threshold config setting from the widgets profile
         */
        private void LoadRoiConfigProfile(ProfilesOPClass profileOP, Dictionary<string, Object> dic)
        {
            // for current roi gp id config profile value initial
            dic.Clear();
            // The group ID is its own section. When that section is absent, the default 0 selects
            // the first group.
            dic.Add("CurrentGroupID", (byte)0);
            // load config from profile
            profileOP.loadConfigFromFile("CurrentGroupID", ref dic);
            g_params.CurrentROIGroupID = (byte)dic["CurrentGroupID"];

            // for roi config profile value initial
            for (int j = 0; j < g_params.ROIGroupNumber; j++)
            {

                // The dictionary is cleared for every ROI and every threshold. Each section holds
                // only its own keys, and all keys carry the ROI and threshold indices i and k.
                dic.Clear();
                for (int i = 0; i < g_params.ROInumber; i++)
                {
                    dic.Clear();
                    // The keys are suffixed with the ROI index i. The save side writes the same
                    // suffix, because it uses the loop index rather than RoiId.
                    dic.Add("RoiID" + i, (byte)0);
                    dic.Add("RoiEnable" + i, false);
                    dic.Add("LeftTopX" + i, (ushort)0);
                    dic.Add("LeftTopY" + i, (ushort)0);
                    dic.Add("RightBottomX" + i, (ushort)0);
                    dic.Add("RightBottomY" + i, (ushort)0);
                    // load config from profile
                    if (false == profileOP.loadConfigFromFile("GroupID-" + j + "  ROI-" + i, ref dic))
                    {
                    }
                    else
                    {
                        // for threshold config profile value initial
                        g_params.RoiBuffer[j, i].RoiId = (byte)dic["RoiID" + i];
                        // Reached only when the ROI section loaded. A missing section leaves
                        // RoiBuffer[j, i] and all its thresholds as they were, and that ROI's
                        // thresholds are then not read at all.
                        g_params.RoiBuffer[j, i].RoiIDEnable = (bool)dic["RoiEnable" + i];
                        g_params.RoiBuffer[j, i].startPosition_x = (ushort)dic["LeftTopX" + i];
                        g_params.RoiBuffer[j, i].startPosition_y = (ushort)dic["LeftTopY" + i];
                        g_params.RoiBuffer[j, i].endPosition_x = (ushort)dic["RightBottomX" + i];
                        g_params.RoiBuffer[j, i].endPosition_y = (ushort)dic["RightBottomY" + i];
                        for (int k = 0; k < g_params.ThresholdNumber; k++)
                        {
                            // Clearing here discards the ROI keys, which were already copied into
                            // RoiBuffer above.
                            dic.Clear();
                            dic.Add("ROI" + i + "ThresholdID" + k, (byte)0);
                            dic.Add("ROI" + i + "Threshold" + k + "Enable", false);
                            dic.Add("ROI" + i + "Threshold" + k , (uint)0);
                            dic.Add("ROI" + i + "Hysteresis" + k, (uint)0);
                            dic.Add("ROI" + i + "Positive" + k, false);
                            dic.Add("ROI" + i + "Reference" + k, "DistAvg");
                            dic.Add("ROI" + i + "AlarmType" + k, "DISABLE");
                            dic.Add("ROI" + i + "ThresholdPixelNumber" + k, (ushort)0);
                            // load config from profile
                            if (false == profileOP.loadConfigFromFile("GroupID-" + j + "  ROI-" + i + "  Threshold-" + k, ref dic))
                            {
                            }
                            else
                            {
                                // A missing threshold section leaves threshold[k] unchanged. The
                                // save method writes no section for disabled thresholds, so they
                                // keep whatever value they held before loading.
                                g_params.RoiBuffer[j, i].threshold[k].Id = (byte)dic["ROI" + i + "ThresholdID" + k];
                                g_params.RoiBuffer[j, i].threshold[k].ThrsholdEnable = (bool)dic["ROI" + i + "Threshold" + k + "Enable"];
                                g_params.RoiBuffer[j, i].threshold[k].Threshold = (uint)dic["ROI" + i + "Threshold" + k];
                                g_params.RoiBuffer[j, i].threshold[k].hysteresis = (uint)dic["ROI" + i + "Hysteresis" + k];
                                g_params.RoiBuffer[j, i].threshold[k].Positive = (bool)dic["ROI" + i + "Positive" + k];
                                g_params.RoiBuffer[j, i].threshold[k].ReferenceType = (string)dic["ROI" + i + "Reference" + k];
                                g_params.RoiBuffer[j, i].threshold[k].AlarmType = (string)dic["ROI" + i + "AlarmType" + k];
                                g_params.RoiBuffer[j, i].threshold[k].pixel_number_threshold = (ushort)dic["ROI" + i + "ThresholdPixelNumber" + k];
                            }
                        }
                    } 
                }

                // The dictionary is not cleared first, so it still holds the last ROI or threshold
                // entries of this group. The GPIO OUT keys differ from all of those, so these Adds
                // do not collide with them.
                dic.Add("Gpio Out PIN", "GPIO-OUT1");
                dic.Add("Gpio Out Polarity", true);
                dic.Add("Gpio Out Func", "DISABLE");
                // AlarmGpio[j] is overwritten only when the group's GPIO OUT section exists.
                // Groups saved with "DISABLE" have no such section and keep their current values.
                if (profileOP.loadConfigFromFile("GroupID-" + j + "  GPIO OUT", ref dic))
                {
                    g_params.AlarmGpio[j].GpioOut = (string)dic["Gpio Out PIN"];
                    g_params.AlarmGpio[j].Polarity = (bool)dic["Gpio Out Polarity"];
                    g_params.AlarmGpio[j].GpioEnable = (string)dic["Gpio Out Func"];
                }  
            }
        }

        /*
         * Local function to Export all the roi and threshold config setting From the widgets profile
         */
        private void SaveRoiConfigProfile(ProfilesOPClass profileOP, Dictionary<string, Object> dic)
        {
            // The save path mirrors the load path, and the section names must match exactly,
            // including the two spaces between parts such as "GroupID-0  ROI-3".
            dic.Clear();
            dic.Add("CurrentGroupID", g_params.CurrentROIGroupID);
            profileOP.saveConfigToFile("CurrentGroupID", dic);
            for (int j = 0; j < g_params.ROIGroupNumber; j++)
            {
                for (int i = 0; i < g_params.ROInumber; i++)
                {
                    // Disabled ROIs produce no section. On the next load, their sections are
                    // missing and their buffer slots stay as they were.
                    if (g_params.RoiBuffer[j, i].RoiIDEnable == false)
                    {
                        continue;
                    }
                    // The section and keys use the array index i, not RoiId, so they line up with
                    // the "ROI-" + i names the loader builds.
                    byte roi_id = (byte)i ;
                    dic.Clear();
                    dic.Add("RoiID" + roi_id, g_params.RoiBuffer[j, i].RoiId);
                    dic.Add("RoiEnable" + roi_id, g_params.RoiBuffer[j, i].RoiIDEnable);
                    dic.Add("LeftTopX" + roi_id, g_params.RoiBuffer[j, i].startPosition_x);
                    dic.Add("LeftTopY" + roi_id, g_params.RoiBuffer[j, i].startPosition_y);
                    dic.Add("RightBottomX" + roi_id, g_params.RoiBuffer[j, i].endPosition_x);
                    dic.Add("RightBottomY" + roi_id, g_params.RoiBuffer[j, i].endPosition_y);
                    profileOP.saveConfigToFile("GroupID-" + j + "  ROI-" + roi_id, dic);
                    for (int k = 0; k < g_params.ThresholdNumber; k++)
                    {
                        if (g_params.RoiBuffer[j, i].threshold[k].ThrsholdEnable == false)
                        {
                            continue;
                        }
                        dic.Clear();
                        byte thresh_id = (byte)k;
                        // The stored ThresholdID is the index k rather than threshold[k].Id. After
                        // a save and load, Id therefore equals the slot index.
                        dic.Add("ROI" + roi_id + "ThresholdID" + thresh_id, thresh_id);
                        dic.Add("ROI" + roi_id + "Threshold" + thresh_id + "Enable", g_params.RoiBuffer[j, i].threshold[k].ThrsholdEnable);
                        dic.Add("ROI" + roi_id + "Threshold" + thresh_id, g_params.RoiBuffer[j, i].threshold[k].Threshold);
                        dic.Add("ROI" + roi_id + "Hysteresis" + thresh_id, g_params.RoiBuffer[j, i].threshold[k].hysteresis);
                        dic.Add("ROI" + roi_id + "Positive" + thresh_id, g_params.RoiBuffer[j, i].threshold[k].Positive);
                        dic.Add("ROI" + roi_id + "Reference" + thresh_id, g_params.RoiBuffer[j, i].threshold[k].ReferenceType);
                        dic.Add("ROI" + roi_id + "AlarmType" + thresh_id, g_params.RoiBuffer[j, i].threshold[k].AlarmType);
                        dic.Add("ROI" + roi_id + "ThresholdPixelNumber" + thresh_id, g_params.RoiBuffer[j, i].threshold[k].pixel_number_threshold);
                        // write config to profile
                        profileOP.saveConfigToFile("GroupID-" + j + "  ROI-" + roi_id + "  Threshold-" + thresh_id, dic);
                    }
                }
                // A GPIO output section is written only for a group whose function is not
                // "DISABLE".
                if (g_params.AlarmGpio[j].GpioEnable != "DISABLE")
                {
                    dic.Clear();
                    dic.Add("Gpio Out PIN", g_params.AlarmGpio[j].GpioOut);
                    dic.Add("Gpio Out Polarity", g_params.AlarmGpio[j].Polarity);
                    dic.Add("Gpio Out Func", g_params.AlarmGpio[j].GpioEnable);
                    profileOP.saveConfigToFile("GroupID-" + j + "  GPIO OUT", dic);
                }
            }
        }

        // menu for click event response
        private void 敏感区域设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opening the ROI editor needs a connected device. The device is first put into
            // MinOfRunModeType, the start item is reset to its "start" look, and smoothing is
            // turned off before the ROI parameters are read.
            if (isStart)
            {
                ROI roiForm = ROI.getInstance();
                HE201DeviceClass.SmoothFilterConfTypeDef off;
                off = default(HE201DeviceClass.SmoothFilterConfTypeDef);
                // An all-default filter config with type SMOOTH_FILTER_DISABLE and arg1 0 turns
                // smoothing off.
                off.type = HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_DISABLE;
                off.arg1 = 0;
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                isStartFlag = false;
                开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                开始ToolStripMenuItem.BackColor = Color.Lime;
                HE201.SetSmoothFilter(off);

                // The ROI window is filled and shown only when LoadRoiParam succeeds. Otherwise a
                // localized failure message is shown and the window stays hidden.
                if (false == LoadRoiParam())
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                }
                else
                {
                    roiForm.ShowRoiParam();
                    roiForm.Show();
                }
            } else
            {
                
                // Without a connection only a message appears, and its OK and Cancel results are
                // ignored.
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel); 
            }
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox3.Checked)
            {
                // Checking only sets the flag. Unchecking rebuilds the scene to its default view.
                isPointCloudView = true;
                
            }
            else
            {
                // The scene is emptied, and the camera is placed at z = -5 looking at the origin
                // with -Y as up. InitElements then repopulates it.
                Scene scene = sceneControl1.Scene;
                LookAtCamera camera = GetCamera();

                scene.SceneContainer.Children.Clear();
                scene.RenderBoundingVolumes = false;

                camera.Near = 0.1f;
                camera.Far = 10000;
                camera.Position = new Vertex(0.0f, 0.0f, -5.0f);
                camera.Target = new Vertex(0, 0, 0);
                camera.UpVector = new Vertex(0.0f, -1.0f, 0.0f);

                InitElements(scene);

                // This resets the object arcball to scale 0.06 and the axis arcball to translation
                // (0, 0, 0) with scale 0. Replay uses 0.014 for the object arcball.
                objectArcBallEffect.ArcBall.Scale = 0.06f;
                axisArcBallEffect.ArcBall.SetTranslate(0, 0, 0);
                axisArcBallEffect.ArcBall.Scale = 0.0f;

                isPointCloudView = false;
            }
        }

        // MainForm close event response
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When no device object exists, closing skips all device and recording cleanup.
            if (HE201 == null)
            {
                return;
            }
            // Shutdown order: the device is put into MinOfRunModeType, the start item is reset,
            // the device is disconnected, the ROI buffers are re-initialised if they exist, the
            // group ID is reset to 0, and the form stops observing HE201.
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            isStartFlag = false;
            开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            开始ToolStripMenuItem.BackColor = Color.Lime;
            g_params.deviceObj.disconnect();
            if (g_params.RoiBuffer != null)
            {
                // Buffers are re-initialised only if they were ever allocated. A null RoiBuffer is
                // left null.
                InitRoiStructBuff(out g_params.RoiBuffer, out g_params.AlarmGpio);
            }
            g_params.CurrentROIGroupID = 0;
            HE201.removeObserver(this);
            // A recording still open is closed, so the frames buffered for it reach the file.
            if (util.wHandle != null)
            {
                util.wHandle.Close();
                util.wHandle = null;
            }
        }

        /*
         *    distance view dialog
         */
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // After the user closed the view, unchecking must not build (and register) a new one.
            DistanceView dis = checkBox2.Checked || !DistanceView.isDistanceViewClose ? DistanceView.getInstance() : null;
            // When the view was already closed and the box is unchecked, dis is null here, and the
            // null-conditional Close below skips it.
            if (checkBox2.Checked)
            {
                isDistanceView = true;
                dis.Show();
            }
            else
            {
                // The closed flag is set before Close, so a later uncheck does not fetch the
                // instance again.
                DistanceView.isDistanceViewClose = true;
                isDistanceView = false;
                dis?.Close();
            }
        }

        /***********************************************************/
        // 将 sdk 读到的 距离 转为 3D 点云  

        /*****       极坐标转直角坐标 (欧式坐标)                         *****/
        /***
         *              up
         *              |
         *              |
         *              ^
         *             x|      z  
         *              |   / 
         *           y  |  /
         *      left                  right 
         *               O --------- >
         *                     x 
         *             
         *****/
        // camera save file  : covert the distance channel image from left hand coordinate to right hand coordinate
        public static void DistanceToPointCloud(out PointCloudDataTypeDef point_cloud_data, int[] distance)
        {
            // The output frame uses the size held in SharedObjects. points is narrowed to ushort,
            // which fits 240 × 180 = 43200 but would wrap for frames over 65535 pixels.
            point_cloud_data = new PointCloudDataTypeDef();
            point_cloud_data.point_data = new PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
            point_cloud_data.width = (ushort)SharedObjects.width;
            point_cloud_data.height = (ushort)SharedObjects.height;
            point_cloud_data.points = (ushort)SharedObjects.FRAMESIZE;
            //计算光路等效焦距  width 240  height 180
            double w_radian = (PIXEL_WIDTH_SIZE * (SharedObjects.width / 2));
            double h_radian = (PIXEL_HEIGHT_SIZE * (SharedObjects.height / 2));
            // The mirror copy reverses the whole frame. Index i takes element FRAMESIZE - 1 - i,
            // which flips both rows and columns. With 240 × 180, output pixel (0, 0) comes from
            // input row 179, column 239. distance must hold at least FRAMESIZE values.
            int[] mirrror_distance = new int[distance.Length];

            for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
            {
                mirrror_distance[i] = distance[SharedObjects.FRAMESIZE - i - 1];
            }

            for (int y = 0; y < SharedObjects.height; y++)
            {
                for (int x = 0; x < SharedObjects.width; x++)
                {
                    // Pixels with distance 0 or below are skipped and keep the all-zero default
                    // point.
                    if (mirrror_distance[x + y * SharedObjects.width] > 0)
                    {  
                        // In range, a pinhole projection is applied: x = d × (centre - pixelSize ×
                        // col) / focal length. Column 120 of a 240-wide frame gives x = 0, and
                        // columns left of it give positive x; y works the same way with rows.
                        if (mirrror_distance[x + y * SharedObjects.width] <= g_over_range) 
                        {
                            point_cloud_data.point_data[x + y * SharedObjects.width].z = (mirrror_distance[x + y * SharedObjects.width]);
                            point_cloud_data.point_data[x + y * SharedObjects.width].x = mirrror_distance[x + y * SharedObjects.width] * (w_radian - (PIXEL_WIDTH_SIZE * x)) / CAMERA_FOCAL_LENGTH;
                            point_cloud_data.point_data[x + y * SharedObjects.width].y = mirrror_distance[x + y * SharedObjects.width] * (h_radian - (PIXEL_HEIGHT_SIZE * y)) / CAMERA_FOCAL_LENGTH;
                        }
                        else
                        {
                            // Distances above g_over_range are not projected. The point gets the
                            // raw distance as z and the pixel column and row as x and y.
                            point_cloud_data.point_data[x + y * SharedObjects.width].z = mirrror_distance[x + y * SharedObjects.width];
                            point_cloud_data.point_data[x + y * SharedObjects.width].x = x;
                            point_cloud_data.point_data[x + y * SharedObjects.width].y = y;
                        }

                    }
                }
            }
        }
        /***********************************************************/


        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        /* ******************************************************************************/
        // recording click event response 
        private void StartRecording_Click(object sender, EventArgs e)
        {
            // Recording starts only while the device is running. Otherwise the click does nothing.
            if (isStart)
            {
                DialogResult result = MessageBox.Show(g_params.getLocalizationString("KEY_RECORDING_START"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                if (result == DialogResult.OK)
                {
                    // The file is chosen in write mode (true). Success is judged afterwards by
                    // whether util.wHandle exists, not by the returned name.
                    RecordingName.Text = util.SelectFileRecordingFile(true);
                    util.HeaderProcessed = false;
                }
                else
                {
                    return;
                }


                // With an open writer, the recording, replay and pause buttons are locked and the
                // stop button enabled. Without one, the name box is cleared.
                if (util.wHandle != null)
                {
                    StartRecording.Enabled = false;
                    StartReplay.Enabled = false;
                    StopRecRep.Enabled = true;
                    button_zt.Enabled = false;
                    isRecording = true;
                    
                }
                else
                    RecordingName.Text = "";
            }
            
        }

        // recording stop button click
        private void StopRecRep_Click(object sender, EventArgs e)
        {
            // The button serves both modes. isRecording selects closing the writer; otherwise it
            // ends replay.
            if (isRecording)
            {
                // Closing the writer and nulling it together let the other handlers that test
                // util.wHandle see that recording ended.
                if (util.wHandle != null)
                {
                    // stream close
                    util.wHandle.Close();
                    util.wHandle = null;

                }
                StartRecording.Enabled = true;
                StartReplay.Enabled = true;
                StopRecRep.Enabled = false;
                isRecording = false;

                RecordingName.BackColor = Color.White;
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_STOP"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
            }
            else
            {
                // Ending replay stops the timer before the reader is closed, so no tick reads from
                // a closed stream.
                trackBar_fps_set.Enabled = false;
                timer_replay.Stop();
                if (util.rHandle != null)
                {
                    // stream close
                    util.rHandle.Close();
                    util.rHandle = null;
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_REPLEY_END"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                    // ROI buffers are re-initialised only when a reader was actually open, so
                    // replayed ROI state does not survive into live use.
                    InitRoiStructBuff(out g_params.RoiBuffer, out g_params.AlarmGpio);
                } 
                StartRecording.Enabled = true;
                StartReplay.Enabled = true;
                StopRecRep.Enabled = false;
                button_zt.Enabled = false;
                RecordingName.BackColor = Color.White;

                // The pause button is reset to its "stop" label with ReplayZt false, so the next
                // replay starts unpaused.
                button_zt.Text = g_params.getLocalizationString("KEY_MAIN_STOP_T");
                button_zt.BackColor = Color.Red;
                ReplayZt = false;
            }
        }

        // replay click event response
        private void StartReplay_Click(object sender, EventArgs e)
        {
            ReplayZt = false;
            button_zt.Text = g_params.getLocalizationString("KEY_MAIN_STOP_T");
            button_zt.BackColor = Color.Red;
            // Each tick reads one frame, so replay starts at one frame per second (1000 ms).
            timer_replay.Interval = 1000;
            // Replay may run before any ROI buffers exist, so pens and buffers are created on
            // first use.
            if (g_params.RoiBuffer == null)
            {
                InitPens();
                InitRoiStructBuff(out g_params.RoiBuffer, out g_params.AlarmGpio);
            }
            // The device is put into MinOfRunModeType both before and after the confirmation
            // dialog. The start item is reset even when the user cancels.
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            DialogResult result = MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_REPLAY_?"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            isStartFlag = false;
            开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            开始ToolStripMenuItem.BackColor = Color.Lime;
            if (result == DialogResult.OK)
            {
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                // false opens the file for reading. HeaderProcessed is cleared so the first tick
                // reads the header before any frame.
                RecordingName.Text = util.SelectFileRecordingFile(false);
                util.HeaderProcessed = false;
            }
            else
            {
                return;
            }


            // Nothing further happens unless the reader opened. Then the scene is reset like the
            // point-cloud view, but with object arcball scale 0.014, and the timer starts.
            if (util.rHandle != null)
            {
                isReplayFlag = true;
                trackBar_fps_set.Enabled = true;
                button_zt.Enabled = true;
                StartRecording.Enabled = false;
                StopRecRep.Enabled = true;
                Scene scene = sceneControl1.Scene;
                scene.SceneContainer.Children.Clear();
                scene.RenderBoundingVolumes = false;
                LookAtCamera camera = GetCamera();
                camera.Near = 0.1f;
                camera.Far = 10000;
                camera.Position = new Vertex(0.0f, 0.0f, -5.0f);
                camera.Target = new Vertex(0, 0, 0);
                camera.UpVector = new Vertex(0.0f, -1.0f, 0.0f);

                InitElements(scene);
                objectArcBallEffect.ArcBall.Scale = 0.014f;
                axisArcBallEffect.ArcBall.SetTranslate(0, 0, 0);
                axisArcBallEffect.ArcBall.Scale = 0.0f;
                isRecording = false;
                timer_replay.Start();
            }
        }




        /***********************************************************************/
        // 播放暂停按钮响应
        private void button_zt_Click(object sender, EventArgs e)
        {
            // ReplayZt true means paused. Each click toggles the timer, isReplayFlag, and the
            // button's label and colour together.
            if (ReplayZt == false)
            {
                timer_replay.Stop();
                isReplayFlag = false;
                button_zt.Text = g_params.getLocalizationString("KEY_MAIN_START_T");
                button_zt.BackColor = Color.SpringGreen;
                ReplayZt = true;
            }
            else
            {
                timer_replay.Start();
                isReplayFlag = true;
                button_zt.Text = g_params.getLocalizationString("KEY_MAIN_STOP_T");
                button_zt.BackColor = Color.Red;
                ReplayZt = false;
            }
        }


        // visualization for recording  data
        private void timer_replay_Tick(object sender, EventArgs e)
        {
            // Ticks do work only while isStart is true. Otherwise replay is halted, with the
            // reader left open.
            if (isStart == true)
            {
                FrameRateCnt++;
                int read_frame_result = 0;
                // The header, which is the file-type line and one comma-separated line, is read
                // once per file. FileType then selects how every later frame is parsed and shown.
                if (!util.HeaderProcessed)
                {
                    util.HeaderProcessed = true;
                    ReadHeadFromFile(out FileType, out string[] Head);
                }

                // A result of 1 means a frame was read into ReplayDataArgs. Any other value ends
                // replay in the else branch.
                read_frame_result = ReadDataFromFile(FileType, out ReplayDataArgs);
                
                if (read_frame_result == 1)
                {
                    switch (FileType)
                    {
                        // Full depth frames update all statistics and rebuild the point cloud from
                        // the distance array.
                        case "DepthData Recording Data":
                            {
                                HE201DeviceClass.DepthDataTypeDef depthdata = (HE201DeviceClass.DepthDataTypeDef)ReplayDataArgs[0];
                                DistAvg = depthdata.distance_average;
                                DistMax = depthdata.distance_max;
                                DistMin = depthdata.distance_min;
                                AmpAvg = depthdata.amplitude_average;
                                AmpWhole = depthdata.amplitude_average_whole;
                                SatCount = depthdata.saturation_count;
                                pointClouds = util.toXYZ(depthdata.distance, width, height);
                            }
                            break;
                        // Simple depth frames carry statistics only. pointClouds keeps the cloud
                        // from an earlier frame.
                        case "Simple DepthData Recording Data":
                            {
                                HE201DeviceClass.DepthDataTypeDef depthdata = (HE201DeviceClass.DepthDataTypeDef)MainForm.ReplayDataArgs[0];
                                DistAvg = depthdata.distance_average;
                                DistMax = depthdata.distance_max;
                                DistMin = depthdata.distance_min;
                                AmpAvg = depthdata.amplitude_average;
                                AmpWhole = depthdata.amplitude_average_whole;
                                SatCount = depthdata.saturation_count;
                            }
                            break;
                        case "FullRoiData Recording Data":
                            {
                                // ROI frames store the group ID at index 0, the ROI array at index
                                // 1 and the distance array at index 2.
                                g_params.CurrentROIGroupID = (byte)MainForm.ReplayDataArgs[0];
                                HE201DeviceClass.ROIDataTypeDef[] roiDataArray = (HE201DeviceClass.ROIDataTypeDef[])MainForm.ReplayDataArgs[1];

                                pointClouds = util.toXYZ((int[])ReplayDataArgs[2], width, height);
                            }
                            break;
                        case "SimpleRoiData Recording Data":
                            {
                                HE201DeviceClass.SimpleROIDataTypeDef[] roiDataArray = (HE201DeviceClass.SimpleROIDataTypeDef[])MainForm.ReplayDataArgs[1];
                            }
                            break;
                    }
                    // Rendering follows SharedObjects.FullPacketType, not FileType. For the simple
                    // record types it re-renders whatever pointClouds already holds.
                    if (SharedObjects.FullPacketType)
                    {
                        rendingPointCloudObj.updatePointClouds(pointClouds, width, height);
                    }
                }
                else
                {
                    // At end of data, the reader is closed and nulled, the pause button is
                    // disabled, the ROI buffers are re-initialised and the speed slider returns to
                    // 1 and is locked.
                    util.rHandle.Close();
                    util.rHandle = null;
                    timer_replay.Stop();
                    timer_replay.Enabled = false;
                    button_zt.Enabled = false;
                    ReplayZt = true;
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_REPLEY_END"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                    StartRecording.Enabled = true;
                    isReplayFlag = false;
                    StopRecRep.Enabled = false;
                    RecordingName.Text = null;
                    RecordingName.BackColor = Color.White;
                    InitRoiStructBuff(out g_params.RoiBuffer, out g_params.AlarmGpio);
                    trackBar_fps_set.Value = 1;
                    trackBar_fps_set.Enabled = false;
                }
            }
            else
            {
                // Without a running device, replay is halted without closing util.rHandle.
                isReplayFlag = false;
                timer_replay.Stop();
            }
        }

        /* **************************************/
        // read distance image from file 
        public static int ReadDistDataFromFile(out UInt16[] ReadData, int width, int height)
        {
            // A frame is height text lines, each holding at least width comma-separated numbers.
            // The first width fields become one row, and extra fields are ignored. For example,
            // with width 3 the line "5,6,7,8" gives 5, 6, 7.
            int Read_Frame_Result = 1;
            string line_string = "";
            string Spilt_Symbol = ",";
            string[] number = new string[width * height];
            ReadData = new UInt16[(width * height)];
            for (int j = 0; j < height; j++)
            {
                // A missing line means end of data: ReadData is set to null and 0 is returned.
                if ((line_string = Util.getInstance().rHandle.ReadLine()) == null)
                {
                    ReadData = null;
                    return 0;
                }
                number = line_string.Split(Spilt_Symbol.ToCharArray());
                // Returning 0 at EndOfStream also rejects a frame whose last row is the final
                // line. A complete frame must be followed by the separator line read after the
                // loop.
                if (number.Length < width || Util.getInstance().rHandle.EndOfStream)
                {
                    ReadData = null;
                    return 0;
                }
                for (int i = 0; i < width; i++)
                {
                    // Convert.ToUInt16 throws FormatException on non-numeric text and
                    // OverflowException outside 0 to 65535. Neither is caught here.
                    ReadData[j * width + i] = Convert.ToUInt16(number[i]);
                }
            }

            // This consumes the separator line after each frame, so the next call starts on the
            // next frame's first row.
            line_string = Util.getInstance().rHandle.ReadLine();   //  01 CD   read "\n" ,   will skip the "\n" 
            line_string = "";
            return Read_Frame_Result;
        }

        // read header information in the file 
        public static int ReadHeadFromFile(out string FileType, out string[] Head)
        {
            // The result is always 1. At end of stream FileType is null, and the null second line
            // concatenates to an empty string, so Head becomes a single empty element.
            int Read_Frame_Result = 1;
            string line_string = "";
            string Spilt_Symbol = ",";

            /* read file type */
            FileType = Util.getInstance().rHandle.ReadLine();

            /* read head */
            line_string += Util.getInstance().rHandle.ReadLine();
            // Only commas separate header fields, and surrounding spaces are kept in each field.
            Head = line_string.Split(Spilt_Symbol.ToCharArray());
            return Read_Frame_Result;
        }
        /* ***************************************/

    }
}
