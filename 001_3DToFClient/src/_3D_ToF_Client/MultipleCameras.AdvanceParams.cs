/*
 * Menu handlers on the multi-camera form that move a set of advanced camera settings between the
 * connected HE201 cameras, the shared buffer g_params.AdvanceParamBuffer and an ini profile.
 * LoadAdvanceParam reads one camera into that buffer, and SetAdvanceParam writes the buffer back
 * to one camera. The profile-load handler seeds typed defaults, overlays the file's values, copies
 * them into the buffer and can then push them to every camera in devList and save each camera's
 * current profile. Each handler refuses to act unless isStart is set, and then clears isStartFlag
 * and resets button9 before touching any camera.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Utils;

namespace _3D_ToF_Client
{
    public partial class MultipleCameras : Form, InterfaceObserver
    {
        /// <summary>
        /// Clears the current profile on every camera after the user confirms. Cameras are cleared
        /// one at a time, and the first failure stops the loop, so cameras before it stay cleared.
        /// </summary>
        private void clearUserProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isStart == false)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            // Only the OK button continues; Cancel or closing the box leaves every camera
            // unchanged.
            DialogResult res = MessageBox.Show("是否清除当前用户配置?", "提示", MessageBoxButtons.OKCancel);

            if (res == DialogResult.Cancel)
            {
                return;
            }
            // Start state and the button are reset before any camera is touched, even if a clear
            // later fails.
            isStartFlag = false;
            button9.Text = g_params.getLocalizationString("KEY_MAIN_START");
            button9.BackColor = Color.Orange;
            HE201DeviceClass HE201;
            int i = 0;
            // i walks deviceInfo in step with devList, so a failure names the serial stored at the
            // same index as the failing device.
            foreach (var dev in devList)
            {
                HE201 = (HE201DeviceClass)dev;

                // Each camera is put into MinOfRunModeType before its profile is cleared, as the
                // other handlers here also do before talking to a camera.
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                if (HE201.ProfileClearCurrent() == false)
                {
                    MessageBox.Show(deviceInfo[i].SerialNO + "  清除失败", "提示", MessageBoxButtons.OK);
                    return;
                }
                i++;
            }
            // Success is reported only after every camera has cleared; the box is shown with no
            // owner window and 1000 as its last argument.
            MessageBoxTimeoutA(IntPtr.Zero, "已清除当前用户配置，1秒后自动关闭", "消息框", 0, 0, 1000);
        }
        /// <summary>
        /// Matching is exact and case-sensitive; any other text, null included, falls to the
        /// default case, so "gpin_2" with flag false gives GPIN_1.
        /// </summary>
        private HE201DeviceClass.GPIOTypeDef StringToGPIOTypeDef(string gpio, bool flag)//flag==true 普通   flag==false报警输入
        {
            HE201DeviceClass.GPIOTypeDef res;
            switch (gpio)
            {
                case "GPOUT_1":
                    res = HE201DeviceClass.GPIOTypeDef.GPOUT_1;
                    break;
                case "GPOUT_2":
                    res = HE201DeviceClass.GPIOTypeDef.GPOUT_2;
                    break;
                case "GPOUT_3":
                    res = HE201DeviceClass.GPIOTypeDef.GPOUT_3;
                    break;
                case "GPIN_1":
                    res = HE201DeviceClass.GPIOTypeDef.GPIN_1;
                    break;
                case "GPIN_2":
                    res = HE201DeviceClass.GPIOTypeDef.GPIN_2;
                    break;
                case "GPIN_3":
                    res = HE201DeviceClass.GPIOTypeDef.GPIN_3;
                    break;
                default:
                    res = (flag == true ? HE201DeviceClass.GPIOTypeDef.GPOUT_1 : HE201DeviceClass.GPIOTypeDef.GPIN_1);//报警输入默认为GPIN_1，普通则为GPOUT_1
                    break;
            }
            return res;
        }

        /// <summary>
        /// Fills the shared buffer (and the view angles in SharedObjects) from one camera, read by
        /// read. The first checked read that fails returns false and leaves the buffer partly
        /// updated; only the factory MISC and mounting-angle failures also show a message.
        /// </summary>
        private bool LoadAdvanceParam(HE201DeviceClass HE201)
        {
            // res is never changed below, so the method returns true once every checked read
            // succeeds.
            bool res = true;

            //set run mode first
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            //integration time
            if (!HE201.getIntegTime(out g_params.AdvanceParamBuffer.IntegrationTime))
            {
                return false;
            }
            //distance offset
            if (!HE201.GetDistanceOffset(out g_params.AdvanceParamBuffer.DistanceOffset))
            {
                return false;
            }
            //user device id
            if (!HE201.GetDevAddr(out g_params.AdvanceParamBuffer.UserDevID))
            {
                return false;
            }
            //distortion delete enbale
            HE201DeviceClass.DistortionConfTypeDef distortionConf = new HE201DeviceClass.DistortionConfTypeDef();
            if (!HE201.GetDistortionConf(out distortionConf))
            {
                return false;
            }
            // The flag becomes the text "Enable" or "Disable"; SetAdvanceParam enables the feature
            // only on the exact text "Enable".
            g_params.AdvanceParamBuffer.InterferenceDeleteEnable = (distortionConf.enable == true ? "Enable" : "Disable");

            //factory misc
            HE201DeviceClass.FactoryMISCParam factoryMISCMapData = new HE201DeviceClass.FactoryMISCParam();
            if (!HE201.GetFactoryMISCParam(out factoryMISCMapData))
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                return false;
            }
            // MultiCameraID is the text of illumModFreq cast to int; SetAdvanceParam never writes
            // this buffer value back.
            int multiCameraID = (int)factoryMISCMapData.illumModFreq;
            g_params.AdvanceParamBuffer.MultiCameraID = multiCameraID.ToString();
            g_params.AdvanceParamBuffer.AmpMin = factoryMISCMapData.amplitude_min;
            //next is optical 
            HE201DeviceClass.OpticalParamConfTypeDef opticalConf = new HE201DeviceClass.OpticalParamConfTypeDef();
            if (!HE201.GetOpticalParamConf(out opticalConf))
            {
                return false;
            }
            g_params.AdvanceParamBuffer.OpticalEnable = opticalConf.enable;
            // The view angles go to SharedObjects rather than the buffer, so SetAdvanceParam does
            // not write them.
            SharedObjects.ViewAngleHorizontal = opticalConf.viewing_angle_horiz;
            SharedObjects.ViewAngleVertical = opticalConf.viewing_angle_vertical;

            //next is HDR config
            HE201DeviceClass.HDRConfTypeDef hdrConf = new HE201DeviceClass.HDRConfTypeDef();
            if (!HE201.GetHDRConfig(out hdrConf))
            {
                return false;
            }
            // The enum name has underscores turned into hyphens, e.g. AUTO_HDR becomes "AUTO-HDR"
            // and HDR_DISABLE becomes "HDR-DISABLE", which are the texts SetAdvanceParam switches
            // on.
            g_params.AdvanceParamBuffer.HdrParam.Auto_HDR_Mode = hdrConf.hdr_mode.ToString().Replace("_", "-");
            g_params.AdvanceParamBuffer.HdrParam.super_hdr_max_integration = hdrConf.super_hdr_max_integration;
            g_params.AdvanceParamBuffer.HdrParam.super_hdr_frame_number = hdrConf.super_hdr_frame_number;
            g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed = hdrConf.qualtity_overexposed;
            g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed_serious = hdrConf.qualtity_overexposed_serious;
            g_params.AdvanceParamBuffer.HdrParam.qualtity_weak = hdrConf.qualtity_weak;
            g_params.AdvanceParamBuffer.HdrParam.qualtity_weak_serious = hdrConf.qualtity_weak_serious;
            g_params.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration = hdrConf.simple_hdr_max_integration;
            g_params.AdvanceParamBuffer.HdrParam.simple_hdr_min_integration = hdrConf.simple_hdr_min_integration;
            //next is gpio
            int GPInNums = 1, GPOutNums = 1;
            // If the count cannot be read, one input and one output are assumed; only the input
            // count is used here.
            if (!HE201.GetNumberOfGPIO(out GPInNums, out GPOutNums))
            {
                GPInNums = GPOutNums = 1;
            }
            // A new array replaces the old one on every load, so its length always equals this
            // camera's input count; the profile-load handler later relies on that length.
            g_params.AdvanceParamBuffer.GpioIn = new AdvanceParamSettings.GpioInParam[GPInNums];

            // One struct is reused: its gpio is set before each call and the out argument then
            // overwrites it with the camera's reply.
            HE201DeviceClass.GPIOInConfTypeDef gpioinconf = new HE201DeviceClass.GPIOInConfTypeDef();
            for (int i = 0; i < GPInNums; i++)
            {
                // Slot i is filled from input pin i + 1 (GPIN_1, GPIN_2, ...).
                gpioinconf.gpio = HE201DeviceClass.GPIOTypeDef.GPIN_1 + i;
                if (!HE201.GetGPIOInConf(gpioinconf.gpio, out gpioinconf))
                {
                    return false;
                }
                // Any function other than GPIN_FUNC_DISABLE is shown as "CAPTURE START";
                // SetAdvanceParam maps "DISABLE" back to 0 and any other text to 1.
                g_params.AdvanceParamBuffer.GpioIn[i].GPFunc = (gpioinconf.function == HE201DeviceClass.GPInFunctionTypeDef.GPIN_FUNC_DISABLE ? "DISABLE" : "CAPTURE START");
                // true means GPIO_POLARITY_HIGH; every other polarity reads as false.
                g_params.AdvanceParamBuffer.GpioIn[i].GPPolarity = (gpioinconf.polarity == HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_HIGH ? true : false);
                // Stored as the enum name, e.g. "GPIN_2", which StringToGPIOTypeDef parses back
                // when writing.
                g_params.AdvanceParamBuffer.GpioIn[i].GPIN = gpioinconf.gpio.ToString();
            }

            //smooth filter
            HE201DeviceClass.SmoothFilterConfTypeDef smoothFilterConf = new HE201DeviceClass.SmoothFilterConfTypeDef();
            if (!HE201.GetSmoothFilterConf(out smoothFilterConf))
            {
                return false;
            }
            // A filter type outside these three cases leaves FilterType holding whatever it had
            // before.
            switch (smoothFilterConf.type)
            {
                case HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_DISABLE:
                    g_params.AdvanceParamBuffer.FilterType = "DISABLE";
                    break;
                case HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_AVERAGE:
                    g_params.AdvanceParamBuffer.FilterType = "AVERAGE";
                    break;
                case HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_GAUSS:
                    g_params.AdvanceParamBuffer.FilterType = "GAUSS";
                    break;
            }
            // The argument is kept as text; SetAdvanceParam converts it back with
            // Convert.ToUInt32.
            g_params.AdvanceParamBuffer.FilterArg = smoothFilterConf.arg1.ToString();

            //DistanceFilterConfTypeDef
            HE201DeviceClass.DistanceFilterConfTypeDef distanceFilterConf = new HE201DeviceClass.DistanceFilterConfTypeDef();
            if (!HE201.GetDistanceFilterConf(out distanceFilterConf))
            {
                return false;
            }
            //convet to simple_kalman
            if (distanceFilterConf.kalman_K < 0.5)
            {
                distanceFilterConf.kalman_K = 0.5f;
                HE201.SetSimpleKalman(distanceFilterConf);
            }

            // Any distance filter other than DISTANCE_FILTER_DISABLE is shown as "SIMPLE-KALMAN".
            g_params.AdvanceParamBuffer.KalmanParam.Filter_Mode = (distanceFilterConf.filter_type == HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_DISABLE ? "DISABLE" : "SIMPLE-KALMAN");
            g_params.AdvanceParamBuffer.KalmanParam.kalman_threshold = distanceFilterConf.kalman_threshold;
            g_params.AdvanceParamBuffer.KalmanParam.kalman_K = distanceFilterConf.kalman_K;
            g_params.AdvanceParamBuffer.KalmanParam.num_check = distanceFilterConf.num_check;

            // MountingAngleParamTypeDef
            HE201DeviceClass.MountingAngleParamTypeDef mountingAngleParamConf = new HE201DeviceClass.MountingAngleParamTypeDef();
            if (!HE201.GetMountingParamConf(out mountingAngleParamConf))
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                return false;
            }
            g_params.AdvanceParamBuffer.MountConf.enable = mountingAngleParamConf.enable;
            g_params.AdvanceParamBuffer.MountConf.angle_vertical = mountingAngleParamConf.angle_vertical;

            //AMR使能状态，AMR阈值
            HE201.GetAMRDetectEn(out bool AmrEnable);
            // Neither AMR read has its result checked, so the AMR values cannot make this method
            // return false.
            g_params.AdvanceParamBuffer.AmrEnable = AmrEnable;
            HE201.GetAMRThreshold(out byte AmrThreshold);
            g_params.AdvanceParamBuffer.AmrThreshold = AmrThreshold;

            return res;
        }

        /// <summary>
        /// Writes the shared buffer to one camera. It returns false at the first failed write, so
        /// earlier writes stay applied. If an exception is thrown, it is shown and the method also
        /// returns false.
        /// </summary>
        private bool SetAdvanceParam(HE201DeviceClass HE201)
        {
            bool res = true;
            try
            {
                // Writes run in a fixed order and stop at the first failure, so settings before it
                // stay applied on the camera.
                if (!HE201.SetDistanceOffset(g_params.AdvanceParamBuffer.DistanceOffset))
                {
                    return false;
                }
                // The current address is read back from the camera and passed to SetDevAddr
                // together with the buffer's UserDevID; the read's result is not checked.
                byte addr = 0;
                HE201.GetDevAddr(out addr);
                if (!HE201.SetDevAddr(addr, g_params.AdvanceParamBuffer.UserDevID))
                {
                    return false;
                }
                // Only the exact text "Enable" turns the feature on; "enable", "Disable" or null
                // all turn it off.
                bool enableDistortion = (g_params.AdvanceParamBuffer.InterferenceDeleteEnable == "Enable" ? true : false);
                if (!HE201.SetDistortionDeleteEnable(enableDistortion))
                {
                    return false;
                }
                // Read-modify-write: only amplitude_min is replaced, and every other factory
                // field, illumModFreq included, goes back as the camera reported it.
                HE201DeviceClass.FactoryMISCParam factoryMisc = new HE201DeviceClass.FactoryMISCParam();

                if (!HE201.GetFactoryMISCParam(out factoryMisc))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return false;
                }
                factoryMisc.amplitude_min = g_params.AdvanceParamBuffer.AmpMin;
                if (!HE201.SetFactoryMISCParam(factoryMisc))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return false;
                }
                if (!HE201.SetOpticalEnable(g_params.AdvanceParamBuffer.OpticalEnable))
                {
                    return false;
                }
                // The enable flag is written on its own first and then again inside the full
                // mounting-angle configuration.
                if (!HE201.SetMountingAngleEnable(g_params.AdvanceParamBuffer.MountConf.enable))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return false;
                }
                HE201DeviceClass.MountingAngleParamTypeDef mountConf = new HE201DeviceClass.MountingAngleParamTypeDef();
                mountConf.enable = g_params.AdvanceParamBuffer.MountConf.enable;
                mountConf.angle_vertical = g_params.AdvanceParamBuffer.MountConf.angle_vertical;
                if (!HE201.SetMountingAngleParamConf(mountConf))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return false;
                }
                //HDRConfTypeDef
                HE201DeviceClass.HDRConfTypeDef hdrconf = new HE201DeviceClass.HDRConfTypeDef();
                // The current HDR block is read first, so fields the chosen mode does not set keep
                // the camera's values when the whole struct is sent.
                if (!HE201.GetHDRConfig(out hdrconf))
                {
                    return false;
                }
                // The text must match exactly; any other value, e.g. the profile default
                // "DISABLE", takes the default branch, where no HDR setting or integration time is
                // written.
                switch (g_params.AdvanceParamBuffer.HdrParam.Auto_HDR_Mode)
                {
                    case "HDR-DISABLE":
                        hdrconf.hdr_mode = HE201DeviceClass.HDRModeTypeDef.HDR_DISABLE;
                        if (!HE201.SetHDRMode(hdrconf))
                        {
                            return false;
                        }
                        // 关闭HDR时积分时间为手动设置值
                        if (!HE201.setIntegrationTime((UInt32)g_params.AdvanceParamBuffer.IntegrationTime))
                        {
                            return false;
                        }
                        break;
                    case "AUTO-HDR":
                        // Only the four quality thresholds come from the buffer; the mode is set
                        // before the auto-HDR configuration is written.
                        hdrconf.hdr_mode = HE201DeviceClass.HDRModeTypeDef.AUTO_HDR;
                        hdrconf.qualtity_overexposed = g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed;
                        hdrconf.qualtity_overexposed_serious = g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed_serious;
                        hdrconf.qualtity_weak = g_params.AdvanceParamBuffer.HdrParam.qualtity_weak;
                        hdrconf.qualtity_weak_serious = g_params.AdvanceParamBuffer.HdrParam.qualtity_weak_serious;
                        if (!HE201.SetHDRMode(hdrconf))
                        {
                            return false;
                        }
                        if (!HE201.SetAutoHDRConfig(hdrconf))
                        {
                            return false;
                        }
                        break;
                    case "SUPER-HDR":
                        // The super-HDR fields are filled before SetHDRMode, because both calls
                        // send the whole struct.
                        hdrconf.super_hdr_max_integration = g_params.AdvanceParamBuffer.HdrParam.super_hdr_max_integration;
                        hdrconf.super_hdr_frame_number = g_params.AdvanceParamBuffer.HdrParam.super_hdr_frame_number;
                        hdrconf.hdr_mode = HE201DeviceClass.HDRModeTypeDef.SUPER_HDR;
                        if (!HE201.SetHDRMode(hdrconf))
                        {
                            return false;
                        }
                        if (!HE201.SetSuperHDRConfig(hdrconf))
                        {
                            return false;
                        }
                        break;
                    case "SIMPLE-HDR":
                        hdrconf.hdr_mode = HE201DeviceClass.HDRModeTypeDef.SIMPLE_HDR;
                        hdrconf.simple_hdr_max_integration = g_params.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration;
                        hdrconf.simple_hdr_min_integration = g_params.AdvanceParamBuffer.HdrParam.simple_hdr_min_integration;
                        if (!HE201.SetHDRMode(hdrconf))
                        {
                            return false;
                        }
                        if (!HE201.SetSimpleHDRConfig(hdrconf))
                        {
                            return false;
                        }
                        break;
                    default:
                        break;
                }

                //smooth filter
                HE201DeviceClass.SmoothFilterConfTypeDef smoothFilterConf = new HE201DeviceClass.SmoothFilterConfTypeDef();
                // Unknown text, including "DISABLE", selects SMOOTH_FILTER_DISABLE.
                switch (g_params.AdvanceParamBuffer.FilterType)
                {
                    case "AVERAGE":
                        smoothFilterConf.type = HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_AVERAGE;
                        break;
                    case "GAUSS":
                        smoothFilterConf.type = HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_GAUSS;
                        break;
                    default:
                        smoothFilterConf.type = HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_DISABLE;
                        break;
                }
                // Convert.ToUInt32 gives 0 for null and throws for text such as "abc" or "-1"; the
                // catch below then shows the message and the method returns false.
                smoothFilterConf.arg1 = Convert.ToUInt32(g_params.AdvanceParamBuffer.FilterArg);
                if (!HE201.SetSmoothFilter(smoothFilterConf))
                {
                    return false;
                }

                //kalman filter: the type first, then its parameters
                HE201DeviceClass.DistanceFilterConfTypeDef distanceFilterConf = new HE201DeviceClass.DistanceFilterConfTypeDef();
                // Only the exact text "SIMPLE-KALMAN" enables the filter; every other value
                // disables it.
                distanceFilterConf.filter_type = (g_params.AdvanceParamBuffer.KalmanParam.Filter_Mode == "SIMPLE-KALMAN" ? HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_SIMPLE_KALMAN : HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_DISABLE);
                distanceFilterConf.kalman_K = g_params.AdvanceParamBuffer.KalmanParam.kalman_K;
                distanceFilterConf.kalman_threshold = g_params.AdvanceParamBuffer.KalmanParam.kalman_threshold;
                distanceFilterConf.num_check = g_params.AdvanceParamBuffer.KalmanParam.num_check;
                // The type is written first; because || short-circuits, the Kalman parameters are
                // sent only when that write succeeds.
                if (!HE201.SetDistanceFilterType(distanceFilterConf.filter_type) || !HE201.SetSimpleKalman(distanceFilterConf))
                {
                    return false;
                }

                //next is gpio
                int GPInNums = 1, GPOutNums = 1;
                // The input count is read from the camera again rather than taken from the
                // buffer's array length.
                if (!HE201.GetNumberOfGPIO(out GPInNums, out GPOutNums))
                {
                    GPInNums = GPOutNums = 1;
                }
                //gpio in
                for (int i = 0; i < GPInNums; i++)
                {
                    // The loop indexes GpioIn by the camera's count, so a shorter buffer array
                    // throws IndexOutOfRangeException, which the catch below turns into false.
                    HE201DeviceClass.GPIOInConfTypeDef gpioInConf = new HE201DeviceClass.GPIOInConfTypeDef();
                    // flag false makes an unrecognised name fall back to GPIN_1.
                    gpioInConf.gpio = StringToGPIOTypeDef(g_params.AdvanceParamBuffer.GpioIn[i].GPIN, false);
                    // "DISABLE" becomes 0 and any other text 1; polarity true becomes 1, mirroring
                    // how LoadAdvanceParam maps HIGH to true.
                    gpioInConf.function = (HE201DeviceClass.GPInFunctionTypeDef)(g_params.AdvanceParamBuffer.GpioIn[i].GPFunc == "DISABLE" ? 0 : 1);
                    gpioInConf.polarity = (HE201DeviceClass.GPIOPolarityTypeDef)(g_params.AdvanceParamBuffer.GpioIn[i].GPPolarity ? 1 : 0);

                    if (!HE201.SetGPIOIn(gpioInConf.gpio, gpioInConf.function, gpioInConf.polarity))
                    {
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                res = false;
            }

            return res;
        }


        /// <summary>
        /// Loads the "Advance Param" section of a chosen ini file into the shared buffer and, if
        /// the user agrees, writes it to every camera and saves it as each camera's current
        /// profile.
        /// </summary>
        private void 加载配置文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isStart == false)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            var profileOP = new ProfilesOPClass();
            var profileConf = new Dictionary<string, Object>();
            // The ROI buffers are reset only when RoiBuffer is non-null, and this happens before
            // the file is chosen, so cancelling the file dialog keeps the reset.
            if (g_params.RoiBuffer != null) MainForm.InitRoiStructBuff(out g_params.RoiBuffer, out g_params.AlarmGpio);

            string loadFilename = profileOP.SelectProfile(false, "ini files (*.ini)|*.ini|All files(*.*)|*.*", "ini");
            // null means no file was chosen; the start state and the buffer are then left as they
            // were.
            if (loadFilename == null)
            {
                return;
            }
            // The start state is cleared only once a file has been chosen.
            isStartFlag = false;
            button9.Text = g_params.getLocalizationString("KEY_MAIN_START");
            button9.BackColor = Color.Orange;
            //integra time;
            profileConf.Add("Integration Time", 0);
            // Each default's boxed type fixes what the unboxing casts below expect, e.g. a short
            // for "Distance Offset" and an int for "Integration Time"; a different type left in
            // the dictionary throws InvalidCastException.
            profileConf.Add("Distance Offset", (short)0);
            profileConf.Add("User Device Addr", (byte)0);
            profileConf.Add("Interference Enable", "Disable");
            profileConf.Add("Optical Enable", false);
            // This default matches no case in SetAdvanceParam's HDR switch, so a file without "HDR
            // Mode" leaves the cameras' HDR mode and integration time untouched.
            profileConf.Add("HDR Mode", "DISABLE");

            profileConf.Add("SIMPLE-HDR Max Integration Time", (uint)1000);
            profileConf.Add("SIMPLE-HDR Min Integration Time", (uint)200);
            profileConf.Add("Super-HDR Frame Number", (byte)4);
            profileConf.Add("Super-HDR Max Integration Time", (uint)500);
            profileConf.Add("Qualtity overexposed", (double)600);
            profileConf.Add("Qualtity overexposed serious", (double)1000);
            profileConf.Add("Qualtity weak", (double)100);
            profileConf.Add("Qualtity weak serious", (double)300);

            profileConf.Add("Gpio number", 1);
            profileConf.Add("Filter Type", "DISABLE");
            profileConf.Add("Filter Arg", "3");

            profileConf.Add("Kalman Filter Mode", "DISABLE");
            // The key has a trailing space and must be spelled the same way when read back; the
            // 0.01 default is below 0.5, which LoadAdvanceParam raises to 0.5 on its next read.
            profileConf.Add("Kalman K ", (float)0.01);
            profileConf.Add("Kalman Threshold", (uint)50);
            profileConf.Add("Kalman Number Check", (uint)2);
            profileConf.Add("Mounting Angle Enable", false);
            profileConf.Add("Mounting Angle Vertical", (byte)0);

            profileConf.Add("MultiCameraID", "0");
            profileConf.Add("AmpMin", (ushort)0);

            // One set of GPIO-in defaults is seeded for each input the buffer holds (the camera's
            // GPIO-in count, as LoadAdvanceParam sized it); the file's "Gpio number" reads no more.
            int loopLEN = g_params.AdvanceParamBuffer.GpioIn.Length, GPInNums = 1;
            for (int i = 0; i < loopLEN; i++)
            {

                // Keys carry the index, e.g. "Gpio In0", "Gpio Polarity0" and "Gpio Func0" for the
                // first input.
                profileConf.Add("Gpio In" + i, "GPIN_1");
                profileConf.Add("Gpio Polarity" + i, false);
                profileConf.Add("Gpio Func" + i, "DISABLE");
            }
            // The loader is passed the dictionary by ref and fills values by key; keys the file
            // lacks keep their seeded defaults.
            profileOP.loadConfigFromFile("Advance Param", ref profileConf);
            g_params.AdvanceParamBuffer.IntegrationTime = (int)profileConf["Integration Time"];
            g_params.AdvanceParamBuffer.DistanceOffset = (short)profileConf["Distance Offset"];
            g_params.AdvanceParamBuffer.UserDevID = (byte)profileConf["User Device Addr"];
            g_params.AdvanceParamBuffer.InterferenceDeleteEnable = (string)profileConf["Interference Enable"];
            g_params.AdvanceParamBuffer.OpticalEnable = (bool)profileConf["Optical Enable"];
            g_params.AdvanceParamBuffer.HdrParam.Auto_HDR_Mode = (string)profileConf["HDR Mode"];
            g_params.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration = (uint)profileConf["SIMPLE-HDR Max Integration Time"];
            g_params.AdvanceParamBuffer.HdrParam.simple_hdr_min_integration = (uint)profileConf["SIMPLE-HDR Min Integration Time"];
            g_params.AdvanceParamBuffer.HdrParam.super_hdr_frame_number = (byte)profileConf["Super-HDR Frame Number"];
            g_params.AdvanceParamBuffer.HdrParam.super_hdr_max_integration = (uint)profileConf["Super-HDR Max Integration Time"];
            g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed = (double)profileConf["Qualtity overexposed"];
            g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed_serious = (double)profileConf["Qualtity overexposed serious"];
            g_params.AdvanceParamBuffer.HdrParam.qualtity_weak = (double)profileConf["Qualtity weak"];
            g_params.AdvanceParamBuffer.HdrParam.qualtity_weak_serious = (double)profileConf["Qualtity weak serious"];
            // The file's input count only limits the copy loop below; it does not resize GpioIn.
            GPInNums = (int)profileConf["Gpio number"];

            // GpioIn is indexed up to the file's "Gpio number", but never past the entries seeded
            // above; LoadAdvanceParam sizes it from the camera's GPIO-in count.
            for (int i = 0; i < GPInNums && i < loopLEN; i++)
            {
                // Example: a file saying 3 with a buffer of 2 entries copies i = 0 and 1 only; a
                // file saying 0 copies none.
                g_params.AdvanceParamBuffer.GpioIn[i].GPIN = (string)profileConf["Gpio In" + i];
                g_params.AdvanceParamBuffer.GpioIn[i].GPPolarity = (bool)profileConf["Gpio Polarity" + i];
                g_params.AdvanceParamBuffer.GpioIn[i].GPFunc = (string)profileConf["Gpio Func" + i];
            }
            g_params.AdvanceParamBuffer.FilterType = (string)profileConf["Filter Type"];
            g_params.AdvanceParamBuffer.FilterArg = (string)profileConf["Filter Arg"];
            g_params.AdvanceParamBuffer.KalmanParam.Filter_Mode = (string)profileConf["Kalman Filter Mode"];
            g_params.AdvanceParamBuffer.KalmanParam.kalman_K = (float)profileConf["Kalman K "];
            g_params.AdvanceParamBuffer.KalmanParam.kalman_threshold = (uint)profileConf["Kalman Threshold"];
            g_params.AdvanceParamBuffer.KalmanParam.num_check = (uint)profileConf["Kalman Number Check"];
            g_params.AdvanceParamBuffer.MountConf.enable = (bool)profileConf["Mounting Angle Enable"];
            g_params.AdvanceParamBuffer.MountConf.angle_vertical = (byte)profileConf["Mounting Angle Vertical"];
            g_params.AdvanceParamBuffer.AmpMin = (ushort)profileConf["AmpMin"];

            // Declining keeps the file's values in the buffer but writes nothing to any camera.
            DialogResult Res1 = MessageBox.Show("配置文件加载成功，是否立即生效?", "提示", MessageBoxButtons.OKCancel);
            if (Res1 != DialogResult.OK)
            {
                return;
            }

            // index walks deviceInfo in step with devList so a failure names the right serial;
            // cameras before the failing one keep the new settings.
            int index = 0;
            foreach (var dev in devList)
            {
                HE201DeviceClass HE201 = (HE201DeviceClass)dev;
                if (!SetAdvanceParam(HE201))
                {
                    MessageBox.Show(deviceInfo[index].SerialNO + "设置失败,请重试", "提示", MessageBoxButtons.OKCancel);
                    return;
                }
                // The current profile is saved only after SetAdvanceParam succeeds on that camera.
                if (HE201.ProfileSaveToCurrent() == false)
                {
                    MessageBox.Show(deviceInfo[index].SerialNO + "设置失败,请重试", "提示", MessageBoxButtons.OKCancel);
                    return;
                }
                index++;
            }
            // Shown only after every camera has been written and saved.
            MessageBoxTimeoutA(IntPtr.Zero, "配置文件已生效，1秒后自动关闭", "消息框", 0, 0, 1000);
        }

        /// <summary>
        /// Puts every connected camera into the normal run mode, picks the camera whose serial is
        /// selected in the combo box and opens the advanced settings form for it.
        /// </summary>
        private void 高级ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isStart == false)
            {

                MessageBox.Show("请先连接设备", "提示", MessageBoxButtons.OKCancel);
                return;
            }
            isStartFlag = false;
            button9.Text = g_params.getLocalizationString("KEY_MAIN_START");
            button9.BackColor = Color.Orange;
            int devid=0;
            HE201DeviceClass HE201;
            // Only the first ConnectNumber entries of devList are visited; each gets the run-mode
            // call whether or not it is the selected one.
            for (int i = 0; i < ConnectNumber; i++)
            {
                HE201 = (HE201DeviceClass)devList[i];
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);//设置为正常工作模式
                // The list holds the serials in connect order, as devList does. If none matches
                // the combo box text, devid stays 0 and the first camera is used.
                if (comboBox_DeviceID.Items.IndexOf(comboBox_DeviceID.Text) == i)
                {
                    devid = i;
                }
            }
            // The chosen camera is stored in g_params.deviceObj before the form is obtained and
            // shown.
            g_params.deviceObj = devList[devid];
            AdvanceParamSettings advanceForm = AdvanceParamSettings.getInstance();
            // Show opens the form without blocking, so this handler returns while the form stays
            // open.
            advanceForm.Show();

        }

        private void 连接ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
    }
}
