/*
 * Provides a single shared settings window for a ToF device. It reads advanced parameters from the
 * device into its controls and writes edited values back. Each Set button pushes a group of values
 * through HE201DeviceClass calls in a fixed order and stops at the first failed call with a
 * localized message; on success it copies the values into g_params.AdvanceParamBuffer. Each Get
 * button reads the same group back into the controls. On load the controls are filled from
 * AdvanceParamBuffer rather than from the device, so the last saved values show until a Get is
 * pressed. A timer relabels the controls when the shared language changes, and closing the window
 * makes getInstance build a fresh form on its next call.
 */
using System;
using System.Windows.Forms;


namespace _3D_ToF_Client
{
    public partial  class AdvanceParamSettings : Form,Utils.InterfaceObserver
    {
        //山寨版单例模式
        private static AdvanceParamSettings instance = null;
        /// <summary>
        /// Guards only the first creation in getInstance; the rebuild after a close runs outside
        /// this lock.
        /// </summary>
        private static readonly object lock_obj = new object();

        /// <summary>
        /// Returns the shared form, creating it on first use with a second null check under
        /// lock_obj so two threads cannot both construct it. Once the previous window has closed,
        /// the next call builds a new form, because the closed one removed itself as a device
        /// observer in FormClosing.
        /// </summary>
        public static AdvanceParamSettings getInstance()
        {
            if (instance == null)
            {
                lock (lock_obj)//多线程保护
                {
                    if (instance == null)
                        instance = new AdvanceParamSettings();
                }
            }
            else if (isAdvanceSettingFromClose)
            {
                // The flag is cleared before rebuilding so later calls reuse the new form instead
                // of creating another one each time.
                isAdvanceSettingFromClose = false;
                instance = null;
                instance = new AdvanceParamSettings();
            }
            return instance;
        }
        /// <summary>
        /// Shared settings holder that supplies the device object, localized strings and
        /// AdvanceParamBuffer.
        /// </summary>
        private SharedObjects g_params;
        /// <summary>
        /// Language the labels were last built for; the timer compares it with
        /// SharedObjects.Language.
        /// </summary>
        private SharedObjects.language_enum_t AdvanceParamSettingsLangue = SharedObjects.language_enum_t.ZH_CN;
        private HE201DeviceClass HE201 = null;
        /// <summary>
        /// Records control sizes in Load and rescales them on SizeChanged.
        /// </summary>
        factoryTools.AutoSizeFormClass asc = new factoryTools.AutoSizeFormClass();
        /// <summary>
        /// Set by FormClosing and cleared by getInstance when it builds the replacement.
        /// </summary>
        public static bool isAdvanceSettingFromClose = false;
        /// <summary>
        /// Set to true after a successful HDR write; nothing in this class clears it.
        /// </summary>
        public static bool isAutoHDRset = false;
        /// <summary>
        /// Wires the device before any button can be pressed. The shared device object gets a
        /// command object whose packer is built with 409600 and a CRC helper, plus an unpacker with
        /// its own CRC helper, and the form subscribes to data-received events. g_params.deviceObj
        /// must already hold an HE201DeviceClass, or the cast and the calls after it fail.
        /// </summary>
        public AdvanceParamSettings()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            g_params = SharedObjects.getInstance();
            HE201 = ((HE201DeviceClass)(g_params.deviceObj));


            HE201CommandClass cmd = HE201CommandClass.getInstance();
            Utils.Pack pack = new Utils.Pack(409600);
            pack.setCRCObj(new Utils.CRCClass());
            cmd.setPackObject(pack);
            HE201.setCommandObject(cmd);

            Utils.Unpack unpack = new Utils.Unpack();
            unpack.setCRCObject(new Utils.CRCClass());


            HE201.setUnpackObj(unpack);
            // FormClosing undoes this registration; a form that is never closed stays subscribed.
            HE201.addObserver(this,Utils.ISubjectEvent.ISubject_Event_DataRecvd);
        }

        //语言切换
        private void AdvanceInitLanguage()
        {
            // Reloads the string table for the current language, then relabels each localized
            // control from its key; the window title is set through the static instance.
            g_params.changeLanguage(SharedObjects.Language);
            instance.Text = g_params.getLocalizationString("KEY_ADVANCE_NAME");
            this.帮助ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_HELP");
            this.关于ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_ABOUT");
            this.groupBox2.Text = g_params.getLocalizationString("KEY_MAIN_INTG_MODE");
            this.label19.Text = g_params.getLocalizationString("KEY_MAIN_HDR_MODE");
            this.label24.Text = g_params.getLocalizationString("KEY_ADVANCE_EXPOSURE_AMP");
            this.label21.Text = g_params.getLocalizationString("KEY_ADVANCE_OVER_EXPOSURE_AMP");
            this.label44.Text = g_params.getLocalizationString("KEY_ADVANCE_WEEK_AMP");
            this.label22.Text = g_params.getLocalizationString("KEY_ADVANCE_WEEK_SERIOUS_AMP");
            this.label39.Text = g_params.getLocalizationString("KEY_ADVANCE_SIMPLE_MAX");
            this.label40.Text = g_params.getLocalizationString("KEY_ADVANCE_SIMPLE_MIN");
            this.label23.Text = g_params.getLocalizationString("KEY_ADVANCE_SUPER_FRAMECNT");
            this.label3.Text = g_params.getLocalizationString("KEY_ADVANCE_SUPER_MAX");
            this.label5.Text = g_params.getLocalizationString("KEY_ADVANCE_DISABLE_INTG_TIME");
            this.button_SetAutoHDR.Text = g_params.getLocalizationString("KEY_MAIN_SET");
            this.button_GetAutoHDR.Text = g_params.getLocalizationString("KEY_MAIN_GET");
            this.groupBox7.Text = g_params.getLocalizationString("KEY_ADVANCE_OTHER_SETTINGS");
            this.label7.Text = g_params.getLocalizationString("KEY_ADVANCE_USER_ID");
            this.label6.Text = g_params.getLocalizationString("KEY_ADVANCE_DIST_OFFSET");
            this.label13.Text = g_params.getLocalizationString("KEY_ADVANCE_MUTLTI_CAMERA");
            this.label1.Text = g_params.getLocalizationString("KEY_ADVANCE_DISTORTION");
            this.label2.Text = g_params.getLocalizationString("KEY_ADVANCE_OPTICAL");
            this.label8.Text = g_params.getLocalizationString("KEY_ADVANCE_FILTER_TYPE");
            this.label17.Text = g_params.getLocalizationString("KEY_ADVANCE_FILTER_ARG");
            this.SetDistOffset.Text = g_params.getLocalizationString("KEY_MAIN_SET");
            this.GetDistOffset.Text = g_params.getLocalizationString("KEY_MAIN_GET");
            this.groupBox8.Text = g_params.getLocalizationString("KEY_ADVANCE_DIST_FILTER");
            this.label46.Text = g_params.getLocalizationString("KEY_ADVANCE_DIST_MODE");
            this.label47.Text = g_params.getLocalizationString("KEY_ADVANCE_THRESHOLD");
            this.label45.Text = g_params.getLocalizationString("KEY_ADVANCE_KALMAN_K");
            this.label55.Text = g_params.getLocalizationString("KEY_ADVANCE_CHECK_NUM");
            this.button_setKalman.Text = g_params.getLocalizationString("KEY_MAIN_SET");
            this.button_getKalman.Text = g_params.getLocalizationString("KEY_MAIN_GET");
            this.GpioSetting.Text = g_params.getLocalizationString("KEY_ADVANCE_GPIN_SETTING");
            this.label20.Text = g_params.getLocalizationString("KEY_ADVANCE_GPIN_SELECT");
            this.label18.Text = g_params.getLocalizationString("KEY_ADVANCE_GPIN_PARITY");
            this.label4.Text = g_params.getLocalizationString("KEY_ADVANCE_GPIN_FUNC");
            this.button4.Text = g_params.getLocalizationString("KEY_MAIN_SET");
            this.button3.Text = g_params.getLocalizationString("KEY_MAIN_GET");
            this.label9.Text = g_params.getLocalizationString("KEY_AMPMIN");
            this.label12.Text = g_params.getLocalizationString("KEY_AMR_EN");
            this.label11.Text = g_params.getLocalizationString("KEY_AMR_THR");
            // The Help menu is hidden when the language is English and shown for any other
            // language.
            if(SharedObjects.Language == SharedObjects.language_enum_t.EN_US)
            {
                this.帮助ToolStripMenuItem.Visible = false;
            }
            else
            {
                this.帮助ToolStripMenuItem.Visible = true;
            }
        }
        //
        private void AdvanceParamSettings_Load(object sender, EventArgs e)
        {
            g_params = SharedObjects.getInstance();
            AdvanceParamSettingsLangue = SharedObjects.Language;
            // Sizes must be recorded before any resize so that controlAutoSize has a baseline to
            // scale from.
            asc.controllInitializeSize(this);
            // Controls are filled from saved values first, and labels are localized afterwards.
            InitAdvanceFormUI();
            AdvanceInitLanguage();
            // GPIO input settings are locked when the factory info string contains an L in either
            // case or the link is Ethernet. The controls stay visible but cannot be edited or
            // sent.
            if (SharedObjects.factoryInfo.Contains("L") || SharedObjects.factoryInfo.Contains("l") || SharedObjects.transport == HE201DeviceClass.TransportTypeDef.TRANSPORT_ETHERNET)
            {
                OutputType.Enabled = false;
                Polarity.Enabled = false;
                Enable.Enabled = false;
                button3.Enabled = false;
                button4.Enabled = false;
            }
        }

        #region "Observer pattern"
        //观察者模式
        public void newEventHandler(Utils.ISubjectEventArgs e)
        {
            // Only data-received events are filtered by RID, and neither branch touches a control.
            if (e.e_type == Utils.ISubjectEvent.ISubject_Event_DataRecvd)
            {

                HE201DeviceClass.SpecialRIDTypeDef rid = (HE201DeviceClass.SpecialRIDTypeDef)e.RID;//获取RID标识

                switch (rid)
                {
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET:

                        break;
                    default:
                        return;//子线程防止更新错误RID的界面，会造成维度不匹配问题，出现异常信息
                }

            }
        }
        #endregion
        #region "Functions"
        /// <summary>
        /// Writes the whole other-settings group in order: distance offset, user ID, distortion
        /// flag, factory MISC parameters, optical enable, smooth filter, then the AMR flag and
        /// threshold. A failed call shows the failure text and stops, and writes made before it
        /// stay applied on the device. A conversion error lands in the catch, which shows the
        /// exception text.
        /// </summary>
        private void SetDistOffset_Click(object sender, EventArgs e)
        {
            try
            {
                //设置距离偏置
                short dist_offset = Convert.ToInt16(DistanceOffset.Value);
                // DistanceOffset allows values from -65535 to 65535, but Convert.ToInt16 accepts
                // only -32768 to 32767. Entering 40000, for example, throws OverflowException, and
                // nothing is sent.
                if(!HE201.SetDistanceOffset(dist_offset))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }

                // The device's current address is read first and passed as the first argument of
                // SetDevAddr, together with the new ID. The return value of this read is not
                // checked.
                byte userID = 0;
                HE201.GetDevAddr(out userID);
                //设置用户自定义ID
                byte user_id = Convert.ToByte(UserDevID.Value);
                if(!HE201.SetDevAddr(userID, user_id))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }

                //设置畸变检测
                bool distorsion_enable = (InterEnable.Text == "Enable") ? true : false;
                // Only the exact text Enable turns detection on; any other text, including an
                // empty one, turns it off.
                if(!HE201.SetDistortionDeleteEnable(distorsion_enable))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }

                //获取工厂参数
                HE201DeviceClass.FactoryMISCParam factoryMISCParam = new HE201DeviceClass.FactoryMISCParam();
                // The MISC block is read back whole, so only the fields changed below differ from
                // what the device already holds.
                if (!HE201.GetFactoryMISCParam(out factoryMISCParam))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }

                // The multi-camera number is applied only when SharedObjects.isMutilCamera is set;
                // otherwise illumModFreq keeps the value just read.
                if (SharedObjects.isMutilCamera)
                {
                    //多机编号
                    int multi_id = Convert.ToInt32(multi.Text);
                    // The chosen number is added to the numeric value of ILLUM_MOD_FREQ_10000KHZ,
                    // so text 3 gives that value plus 3. Non-numeric text throws FormatException.
                    factoryMISCParam.illumModFreq = HE201DeviceClass.IllumModFreqTypeDef.ILLUM_MOD_FREQ_10000KHZ + multi_id;
                    g_params.AdvanceParamBuffer.MultiCameraID = multi.Text;
                }

                //设置最小幅值
                factoryMISCParam.amplitude_min = Convert.ToUInt16(textBox_AmpMin.Text);
                // amplitude_min is parsed above as a UInt16 and accepts 0 to 65535; text outside
                // that range throws before this write.
                if (!HE201.SetFactoryMISCParam(factoryMISCParam))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                g_params.AdvanceParamBuffer.AmpMin = factoryMISCParam.amplitude_min;

                //设置光学参数
                HE201DeviceClass.OpticalParamConfTypeDef optical_param_conf = new HE201DeviceClass.OpticalParamConfTypeDef();
                // Same rule as the distortion flag: only Enable turns the optical parameters on.
                optical_param_conf.enable = (OptEnable.Text == "Enable") ? true : false;
                if (!HE201.SetOpticalEnable(optical_param_conf.enable))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }

                //设置平滑滤波器
                HE201DeviceClass.SmoothFilterConfTypeDef smooth_filter_conf = new HE201DeviceClass.SmoothFilterConfTypeDef();
                // Text that matches none of the three names leaves the type at the struct's
                // default value.
                switch (FilterType.Text)
                {
                    case "DISABLE":
                        smooth_filter_conf.type = HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_DISABLE;
                        break;
                    case "AVERAGE":
                        smooth_filter_conf.type = HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_AVERAGE;
                        break;
                    case "GAUSS":
                        smooth_filter_conf.type = HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_GAUSS;
                        break;
                }
                // arg1 is parsed even when the filter is DISABLE; negative or non-numeric text
                // throws.
                smooth_filter_conf.arg1 = Convert.ToUInt32(FilterArg.Text);
                if (!HE201.SetSmoothFilter(smooth_filter_conf))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }


                // The buffer is updated only after every write above has succeeded. Each save also
                // resets the mounting configuration to disabled with angle 0.
                g_params.AdvanceParamBuffer.InterferenceDeleteEnable = InterEnable.Text;
                g_params.AdvanceParamBuffer.OpticalEnable = optical_param_conf.enable;
                g_params.AdvanceParamBuffer.UserDevID = user_id;
                g_params.AdvanceParamBuffer.DistanceOffset = dist_offset;
                g_params.AdvanceParamBuffer.FilterType = FilterType.Text;
                g_params.AdvanceParamBuffer.FilterArg = FilterArg.Text;
                g_params.AdvanceParamBuffer.MountConf.angle_vertical = 0;
                g_params.AdvanceParamBuffer.MountConf.enable = false;



                // The AMR values are written after the buffer update above, so a failure here
                // leaves those buffered fields updated while the AMR fields keep their old values.
                bool AMREn = (comboBox_AMREN.Text == "Enable") ? true : false;

                //set ampliude noise rate enable
                if (!HE201.SetAMRDetectEn(AMREn))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                //set ampliude noise rate threshold
                byte AMRThreshold = Convert.ToByte(textBox_AMRThreshold.Text);
                // The threshold must lie in 0 to 255 because it is converted to a byte; 300 throws
                // OverflowException, and no AMR threshold is sent.
                if (!HE201.SetAMRThreshold(AMRThreshold))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                g_params.AdvanceParamBuffer.AmrEnable = AMREn;
                g_params.AdvanceParamBuffer.AmrThreshold = AMRThreshold;
                
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"));
            }
            catch(Exception err )
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Reads the same group back in the same order and fills the controls, stopping at the
        /// first failed read. Controls filled before that read keep their new values.
        /// </summary>
        private void GetDistOffset_Click(object sender, EventArgs e)
        {
            try
            {
                //获取距离偏置
                short dist_offset = 0;
                if (!HE201.GetDistanceOffset(out dist_offset))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                // Any short fits DistanceOffset's range of -65535 to 65535, and any byte fits
                // UserDevID's range of 0 to 255, so these assignments stay in range.
                DistanceOffset.Value = dist_offset;


                //获取用户自定义ID
                byte user_id = 0;
                if (!HE201.GetDevAddr(out user_id))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                UserDevID.Value = user_id;

                //获取畸变检测
                HE201DeviceClass.DistortionConfTypeDef distortion_conf = new HE201DeviceClass.DistortionConfTypeDef();
                if (!HE201.GetDistortionConf(out distortion_conf))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                InterEnable.Text = (distortion_conf.enable) ? "Enable" : "Disable";



                HE201DeviceClass.FactoryMISCParam factoryMISCParam = new HE201DeviceClass.FactoryMISCParam();
                if (!HE201.GetFactoryMISCParam(out factoryMISCParam))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                // With several cameras, the multi box shows the raw numeric value of illumModFreq,
                // the same kind of number InitAdvanceFormUI puts in its list.
                if (SharedObjects.isMutilCamera)
                {
                    //获取多机编号
                    multi.Text = ((int)factoryMISCParam.illumModFreq).ToString();
                }

                //get amplitud min
                textBox_AmpMin.Text = factoryMISCParam.amplitude_min.ToString();


                //获取光学参数
                HE201DeviceClass.OpticalParamConfTypeDef optical_param_conf = new HE201DeviceClass.OpticalParamConfTypeDef();
                if (!HE201.GetOpticalParamConf(out optical_param_conf))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                OptEnable.Text = (optical_param_conf.enable) ? "Enable" : "Disable";

                //获取平滑滤波器
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                // The run mode is set to MinOfRunModeType before the filter read, the same call
                // the HDR buttons make before their reads.
                HE201DeviceClass.SmoothFilterConfTypeDef smooth_filter_conf = new HE201DeviceClass.SmoothFilterConfTypeDef();
                if (!HE201.GetSmoothFilterConf(out smooth_filter_conf))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                // An unrecognized filter type leaves FilterType showing its previous text.
                switch (smooth_filter_conf.type)
                {
                    case HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_DISABLE:
                        FilterType.Text = "DISABLE";
                        break;
                    case HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_AVERAGE:
                        FilterType.Text = "AVERAGE";
                        break;
                    case HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_GAUSS:
                        FilterType.Text = "GAUSS";
                        break;
                }
                FilterArg.Text = smooth_filter_conf.arg1.ToString();


                bool AMREn;
                // The return values of both AMR reads are not checked; whatever the out parameters
                // hold is displayed.
                HE201.GetAMRDetectEn(out AMREn);
                comboBox_AMREN.Text = AMREn ? "Enable" : "Disable";

                byte AMRThreshold;
                HE201.GetAMRThreshold(out AMRThreshold);
                textBox_AMRThreshold.Text = AMRThreshold.ToString();

            }
            catch (Exception err )
            {
                MessageBox.Show(err.Message);
            }
            
        }

       

        //设置自动HDR
        private void button_SetAutoHDR_Click(object sender, EventArgs e)
        {
            // Reads the device's full HDR configuration first, overwrites only the mode and the
            // fields belonging to the chosen mode, then writes the mode and that mode's
            // configuration. The run mode call sits outside the try, so an exception from it is
            // not caught here.
            HE201DeviceClass.HDRConfTypeDef HdrConfParams = new HE201DeviceClass.HDRConfTypeDef();
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            try
            {
                //先拿到其余参数，让其他参数保持不变
                if (!HE201.GetHDRConfig(out HdrConfParams))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }


                uint integration_TimeH = 0;

                

                // The combo text must match a case exactly. Text that matches no case writes
                // nothing to the device but still reaches the saving step and the success message.
                switch (comboBox_AutoHDRMode.Text.ToString())
                {
                    case "HDR-DISABLE":
                        HdrConfParams.hdr_mode = HE201DeviceClass.HDRModeTypeDef.HDR_DISABLE;

                        // numericUpDown1 holds 0 to 40000 in steps of 50. For HDR-DISABLE the mode
                        // is written before the integration time, and the time is buffered only
                        // after its own write succeeds.
                        integration_TimeH = Convert.ToUInt32(this.numericUpDown1.Value);
                        if (!HE201.SetHDRMode(HdrConfParams))
                        {
                            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                            return;
                        }
                        if (HE201.setIntegrationTime(integration_TimeH))
                        {
                            //保存积分时间
                            g_params.AdvanceParamBuffer.IntegrationTime = (int)integration_TimeH;
                        }
                        else
                        {
                            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                            return;
                        }
                        break;
                    case "AUTO-HDR":
                        HdrConfParams.hdr_mode = HE201DeviceClass.HDRModeTypeDef.AUTO_HDR;
                        // The four quality thresholds are parsed as doubles in the current
                        // culture; a non-number throws before anything is written.
                        HdrConfParams.qualtity_overexposed = Convert.ToDouble(this.textBox_qualtity_overexposed.Text);
                        HdrConfParams.qualtity_overexposed_serious = Convert.ToDouble(this.textBox_qualtity_overexposed_serious.Text);
                        HdrConfParams.qualtity_weak = Convert.ToDouble(this.textBox_qualtity_weak.Text);
                        HdrConfParams.qualtity_weak_serious = Convert.ToDouble(this.textBox_qualtity_weak_serious.Text);

                        if (!HE201.SetHDRMode(HdrConfParams))
                        {
                            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                            return;
                        }
                        if (!HE201.SetAutoHDRConfig(HdrConfParams))
                        {
                            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                            return;
                        }
                        break;
                    case "SUPER-HDR":
                        HdrConfParams.hdr_mode = HE201DeviceClass.HDRModeTypeDef.SUPER_HDR;
                        HdrConfParams.super_hdr_max_integration = Convert.ToUInt32(this.super_hdr_max_integration.Text.ToString());
                        // The frame count is converted to a byte, so it must lie in 0 to 255.
                        HdrConfParams.super_hdr_frame_number = Convert.ToByte(this.textBox_super_hdr_frame_number.Text);

                        if (!HE201.SetHDRMode(HdrConfParams))
                        {
                            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                            return;
                        }
                        if (!HE201.SetSuperHDRConfig(HdrConfParams))
                        {
                            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                            return;
                        }
                        break;
                    case "SIMPLE-HDR":
                        HdrConfParams.hdr_mode = HE201DeviceClass.HDRModeTypeDef.SIMPLE_HDR;
                        // Both SIMPLE-HDR times are parsed as UInt32; the medium box feeds
                        // simple_hdr_medium_integration.
                        HdrConfParams.simple_hdr_max_integration = Convert.ToUInt32(this.simple_hdr_max_integration.Text);
                        HdrConfParams.simple_hdr_medium_integration = Convert.ToUInt32(this.simple_hdr_medium_integration.Text);
                        if (!HE201.SetHDRMode(HdrConfParams))
                        {
                            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                            return;
                        }
                        if (!HE201.SetSimpleHDRConfig(HdrConfParams))
                        {
                            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                            return;
                        }
                        break;
                }

                //保存参数
                g_params.AdvanceParamBuffer.HdrParam.Auto_HDR_Mode = comboBox_AutoHDRMode.Text.Replace("_", "-"); ;
                g_params.AdvanceParamBuffer.HdrParam.super_hdr_frame_number = HdrConfParams.super_hdr_frame_number;
                g_params.AdvanceParamBuffer.HdrParam.super_hdr_max_integration = HdrConfParams.super_hdr_max_integration;
                g_params.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration = HdrConfParams.simple_hdr_max_integration;
                g_params.AdvanceParamBuffer.HdrParam.simple_hdr_min_integration = HdrConfParams.simple_hdr_min_integration;
                g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed = HdrConfParams.qualtity_overexposed;
                g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed_serious = HdrConfParams.qualtity_overexposed_serious;
                g_params.AdvanceParamBuffer.HdrParam.qualtity_weak = HdrConfParams.qualtity_weak;
                g_params.AdvanceParamBuffer.HdrParam.qualtity_weak_serious = HdrConfParams.qualtity_weak_serious;



                // Reached only after the mode-specific writes have succeeded.
                isAutoHDRset = true;
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"));
            }
            catch (Exception err1)
            {
                MessageBox.Show(err1.Message);
            }
            
        }


        /// <summary>
        /// Reads the HDR configuration and fills every mode's fields at once, whichever mode is
        /// active.
        /// </summary>
        private void button_GetAutoHDR_Click(object sender, EventArgs e)
        {
            try
            {
                HE201DeviceClass.HDRConfTypeDef HdrConfParams = new HE201DeviceClass.HDRConfTypeDef();
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                if (!HE201.GetHDRConfig(out HdrConfParams))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return;
                }
                // Enum names use underscores, so AUTO_HDR becomes AUTO-HDR and HDR_DISABLE becomes
                // HDR-DISABLE, matching the combo items.
                comboBox_AutoHDRMode.Text = HdrConfParams.hdr_mode.ToString().Replace("_", "-");


                super_hdr_max_integration.Text = HdrConfParams.super_hdr_max_integration.ToString();


                textBox_super_hdr_frame_number.Text = HdrConfParams.super_hdr_frame_number.ToString();

                // Thresholds are shown with three decimals; 0.5 displays as 0.500.
                textBox_qualtity_overexposed.Text = String.Format("{0:F3}", HdrConfParams.qualtity_overexposed);

                textBox_qualtity_overexposed_serious.Text = String.Format("{0:F3}", HdrConfParams.qualtity_overexposed_serious);

                textBox_qualtity_weak.Text = String.Format("{0:F3}", HdrConfParams.qualtity_weak);

                textBox_qualtity_weak_serious.Text = String.Format("{0:F3}", HdrConfParams.qualtity_weak_serious);

                simple_hdr_max_integration.Text = HdrConfParams.simple_hdr_max_integration.ToString();

                simple_hdr_medium_integration.Text = HdrConfParams.simple_hdr_medium_integration.ToString();


                //获取积分时间
                int integration_time = 0;
                // A failed integration-time read returns silently and leaves the other fields
                // filled. A value outside 0 to 40000 throws on assignment, and the catch reports
                // it.
                if (!HE201.getIntegTime(out integration_time))
                {
                    return;
                }
                this.numericUpDown1.Value = integration_time;

            }
            catch (Exception err1)
            {
                MessageBox.Show(err1.Message);
            }
        }

        //当此窗口关闭时
        private void AdvanceParamSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Marks the window as closed and stops its device events. getInstance builds the
            // replacement, which registers anew, on its next call.
            isAdvanceSettingFromClose = true;
            HE201.removeObserver(this);
        }
        //当窗体大小变化时控制控件的大小
        private void AdvanceParamSettings_SizeChanged(object sender, EventArgs e)
        {
            // Rescales the controls against the sizes recorded in Load.
            asc.controlAutoSize(this);
        }



        /// <summary>
        /// Maps a GPIO name to its enum value. An unknown name, including an empty one, gives
        /// GPOUT_1 whatever the flag. Both callers pass
        /// false.
        /// </summary>
        private HE201DeviceClass.GPIOTypeDef StringToGPIOTypeDef(string gpio, bool flag)
        {
            HE201DeviceClass.GPIOTypeDef gpioType;
            switch (gpio)
            {
                case "GPOUT_1":
                    gpioType = HE201DeviceClass.GPIOTypeDef.GPOUT_1;
                    break;
                case "GPOUT_2":
                    gpioType = HE201DeviceClass.GPIOTypeDef.GPOUT_2;
                    break;
                case "GPOUT_3":
                    gpioType = HE201DeviceClass.GPIOTypeDef.GPOUT_3;
                    break;
                case "GPIN_1":
                    gpioType = HE201DeviceClass.GPIOTypeDef.GPIN_1;
                    break;
                case "GPIN_2":
                    gpioType = HE201DeviceClass.GPIOTypeDef.GPIN_2;
                    break;
                case "GPIN_3":
                    gpioType = HE201DeviceClass.GPIOTypeDef.GPIN_3;
                    break;
                default:
                    if (flag)
                    {
                        gpioType = HE201DeviceClass.GPIOTypeDef.GPOUT_1;
                    }
                    else
                    {
                        gpioType = HE201DeviceClass.GPIOTypeDef.GPOUT_1;
                    }
                    break;
            }
            return gpioType;
        }
        /// <summary>
        /// Writes one GPIO input. The function is 0 for DISABLE and 1 for any other text, and the
        /// polarity is 1 only for HIGH. On success the choice is buffered in the GpioIn slot at the
        /// enum's numeric value minus one, so a GPIO with value 1 uses slot 0. An index outside the
        /// array throws into the catch.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                HE201DeviceClass.GPIOInConfTypeDef gpioInConf = new HE201DeviceClass.GPIOInConfTypeDef();
                //set
                gpioInConf.gpio = StringToGPIOTypeDef(this.OutputType.Text, false);
                gpioInConf.function = (HE201DeviceClass.GPInFunctionTypeDef)((Enable.Text == "DISABLE") ? 0 : 1);
                gpioInConf.polarity = (HE201DeviceClass.GPIOPolarityTypeDef)((Polarity.Text == "HIGH") ? 1 : 0);
                if(!HE201.SetGPIOIn(gpioInConf.gpio, gpioInConf.function, gpioInConf.polarity))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                }
                else
                {
                    //保存参数
                    g_params.AdvanceParamBuffer.GpioIn[(int)gpioInConf.gpio - 1].GPIN = OutputType.Text;
                    g_params.AdvanceParamBuffer.GpioIn[(int)gpioInConf.gpio - 1].GPPolarity = (Polarity.Text == "HIGH") ? true : false;
                    g_params.AdvanceParamBuffer.GpioIn[(int)gpioInConf.gpio - 1].GPFunc = Enable.Text;

                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"));
                }
                
            }
            catch (Exception err )
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Reads the configuration of the selected input and shows it. A function value of 0
        /// displays DISABLE, and any other value displays CAPTURE START.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            HE201DeviceClass.GPIOInConfTypeDef gpioInConf = new HE201DeviceClass.GPIOInConfTypeDef();
            try
            {
                //Initialize
                gpioInConf.function = HE201DeviceClass.GPInFunctionTypeDef.GPIN_FUNC_DISABLE;
                gpioInConf.polarity = HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_LOW;

                //get
                gpioInConf.gpio = StringToGPIOTypeDef(OutputType.Text, false);
                // gpioInConf is passed as an out argument, so every field shown below comes from
                // this read.
                if (!HE201.GetGPIOInConf(gpioInConf.gpio, out gpioInConf))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                }
                else
                {
                    Enable.Text = ((int)gpioInConf.function == 0) ? "DISABLE" : "CAPTURE START";
                    // Only the HIGH polarity member displays HIGH; every other value shows LOW.
                    Polarity.Text = (gpioInConf.polarity == HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_HIGH) ? "HIGH" : "LOW";
                }
            }
            catch (Exception err )
            {
                MessageBox.Show(err.Message);
            }
        }

        //模式切换自动使能积分时间设置
        private void comboBox_AutoHDRMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enables only the inputs the chosen mode uses. Any text other than the three named
            // modes, including HDR-DISABLE, leaves just the manual integration time editable.
            if (this.comboBox_AutoHDRMode.Text.ToString() == "SUPER-HDR")
            {
                this.textBox_super_hdr_frame_number.Enabled = true;
                this.super_hdr_max_integration.Enabled = true;
                this.textBox_qualtity_overexposed.Enabled = false;
                this.textBox_qualtity_weak.Enabled = false;
                this.textBox_qualtity_overexposed_serious.Enabled = false;
                this.textBox_qualtity_weak_serious.Enabled = false;
                this.simple_hdr_max_integration.Enabled = false;
                this.simple_hdr_medium_integration.Enabled = false;
                this.numericUpDown1.Enabled = false;
            }
            else if (this.comboBox_AutoHDRMode.Text.ToString() == "AUTO-HDR")
            {
                this.textBox_super_hdr_frame_number.Enabled = false;
                this.super_hdr_max_integration.Enabled = false;
                this.textBox_qualtity_overexposed.Enabled = true;
                this.textBox_qualtity_weak.Enabled = true;
                this.textBox_qualtity_overexposed_serious.Enabled = true;
                this.textBox_qualtity_weak_serious.Enabled = true;
                this.simple_hdr_max_integration.Enabled = false;
                this.simple_hdr_medium_integration.Enabled = false;
                this.numericUpDown1.Enabled = false;
            }
            else if (this.comboBox_AutoHDRMode.Text.ToString() == "SIMPLE-HDR")
            {
                this.textBox_super_hdr_frame_number.Enabled = false;
                this.super_hdr_max_integration.Enabled = false;
                this.textBox_qualtity_overexposed.Enabled = false;
                this.textBox_qualtity_weak.Enabled = false;
                this.textBox_qualtity_overexposed_serious.Enabled = false;
                this.textBox_qualtity_weak_serious.Enabled = false;
                this.simple_hdr_max_integration.Enabled = true;
                this.simple_hdr_medium_integration.Enabled = true;
                this.numericUpDown1.Enabled = false;
            }
            else//HDR_DISABLE
            {
                this.textBox_super_hdr_frame_number.Enabled = false;
                this.super_hdr_max_integration.Enabled = false;
                this.textBox_qualtity_overexposed.Enabled = false;
                this.textBox_qualtity_weak.Enabled = false;
                this.textBox_qualtity_overexposed_serious.Enabled = false;
                this.textBox_qualtity_weak_serious.Enabled = false;
                this.simple_hdr_max_integration.Enabled = false;
                this.simple_hdr_medium_integration.Enabled = false;
                this.numericUpDown1.Enabled = false;
                this.numericUpDown1.Enabled = true;
            }
        }

       

        private void button_buad_Click(object sender, EventArgs e)
        {

        }
        private void button5_Click(object sender, EventArgs e)
        {

        }

       

        //program entry function set UI
        private void InitAdvanceFormUI()
        {
            //Initialize hdr QT from saved param 
            comboBox_AutoHDRMode.Text = g_params.AdvanceParamBuffer.HdrParam.Auto_HDR_Mode;
            // Fills every control from AdvanceParamBuffer without contacting the device, except
            // for the GPIO count. Values assigned to NumericUpDown controls must lie within their
            // ranges, IntegrationTime within 0 to 40000, or the assignment throws, and Load has no
            // catch.
            super_hdr_max_integration.Text = g_params.AdvanceParamBuffer.HdrParam.super_hdr_max_integration.ToString();
            textBox_super_hdr_frame_number.Text = g_params.AdvanceParamBuffer.HdrParam.super_hdr_frame_number.ToString();
            textBox_qualtity_overexposed.Text = String.Format("{0:F3}", g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed);
            textBox_qualtity_overexposed_serious.Text = String.Format("{0:F3}", g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed_serious);
            textBox_qualtity_weak.Text = String.Format("{0:F3}", g_params.AdvanceParamBuffer.HdrParam.qualtity_weak);
            textBox_qualtity_weak_serious.Text = String.Format("{0:F3}", g_params.AdvanceParamBuffer.HdrParam.qualtity_weak_serious);

            simple_hdr_max_integration.Text = g_params.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration.ToString();
            // The medium integration box is filled from the buffered simple_hdr_min_integration
            // field, the field the HDR Set button saves.
            simple_hdr_medium_integration.Text = g_params.AdvanceParamBuffer.HdrParam.simple_hdr_min_integration.ToString();
            numericUpDown1.Value = g_params.AdvanceParamBuffer.IntegrationTime;

            DistanceOffset.Value = g_params.AdvanceParamBuffer.DistanceOffset;
            UserDevID.Value = g_params.AdvanceParamBuffer.UserDevID;
            InterEnable.Text = g_params.AdvanceParamBuffer.InterferenceDeleteEnable;
            // The multi list is rebuilt on each fill. With several cameras it holds sixteen
            // entries, each the numeric value of ILLUM_MOD_FREQ_10000KHZ plus 0 to 15; otherwise
            // it is left empty and disabled.
            multi.Items.Clear();
            if (SharedObjects.isMutilCamera)
            {
                multi.Enabled = true;
                HE201DeviceClass.IllumModFreqTypeDef freq = HE201DeviceClass.IllumModFreqTypeDef.ILLUM_MOD_FREQ_10000KHZ;
                for (int i = 0; i < 16; i++)
                {
                    multi.Items.Add(((int)freq + i).ToString());
                }
                multi.Text = "0";
            }
            else
            {
                multi.Enabled = false;
            }
            OptEnable.Text = g_params.AdvanceParamBuffer.OpticalEnable ? "Enable" : "Disable";
            FilterType.Text = g_params.AdvanceParamBuffer.FilterType;
            FilterArg.Text = g_params.AdvanceParamBuffer.FilterArg;

            comboBox_Kalman.Text = g_params.AdvanceParamBuffer.KalmanParam.Filter_Mode;
            // A buffered K below 0.5 is shown as 0.5 instead.
            textBox_KalmanK.Text = g_params.AdvanceParamBuffer.KalmanParam.kalman_K < 0.5 ? "0.5" : g_params.AdvanceParamBuffer.KalmanParam.kalman_K.ToString();
            textBox_KalmanThr.Text = g_params.AdvanceParamBuffer.KalmanParam.kalman_threshold.ToString();
            textBox_gNumCheck.Text = g_params.AdvanceParamBuffer.KalmanParam.num_check.ToString();


            //add GPIO GUI
            int gpioout = 1, gpioin = 1;
            // If the device cannot report its GPIO counts, one input and one output are assumed,
            // which gives a single GPIN_1 entry. With 3 inputs the list is GPIN_1 to GPIN_3.
            if (!HE201.GetNumberOfGPIO(out gpioin, out gpioout))
            {
                gpioout = gpioin = 1;
            }
            this.OutputType.Items.Clear();
            for (int i = 0; i < gpioin; i++)
            {
                this.OutputType.Items.Add("GPIN_" + (i + 1).ToString());
            }
            // GpioIn must hold at least one element; only slot 0 is shown.
            this.OutputType.Text = g_params.AdvanceParamBuffer.GpioIn[0].GPIN;
            this.Enable.Text = g_params.AdvanceParamBuffer.GpioIn[0].GPFunc;
            this.Polarity.Text = g_params.AdvanceParamBuffer.GpioIn[0].GPPolarity ? "HIGH" : "LOW";


            comboBox_AMREN.Text = g_params.AdvanceParamBuffer.AmrEnable ? "Enable" : "Disable";
            textBox_AMRThreshold.Text = g_params.AdvanceParamBuffer.AmrThreshold.ToString(); 
            textBox_AmpMin.Text = g_params.AdvanceParamBuffer.AmpMin.ToString();
        }
        private void FilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The filter argument is editable only when a filter type other than DISABLE is
            // selected.
            if (FilterType.Text == "DISABLE")
            {
                FilterArg.Enabled = false;
            }
            else
            {
                FilterArg.Enabled = true;
            }
        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void DistanceOffset_ValueChanged(object sender, EventArgs e)
        {

         }



        /// <summary>
        /// Writes the filter type first, then parses and writes the Kalman parameters. A parse
        /// error after the type write leaves the new type on the device with the old parameters.
        /// Only the text SIMPLE-KALMAN selects the filter; any other text disables it.
        /// </summary>
        private void button_setKalman_Click(object sender, EventArgs e)
        {
            HE201DeviceClass.DistanceFilterTypeDef filter_type = HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_DISABLE;
            filter_type = (comboBox_Kalman.Text == "SIMPLE-KALMAN") ? HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_SIMPLE_KALMAN : HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_DISABLE;
            if (!HE201.SetDistanceFilterType(filter_type))
            {
                System.Windows.Forms.MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            HE201DeviceClass.DistanceFilterConfTypeDef simple_kalman = new HE201DeviceClass.DistanceFilterConfTypeDef();
            try
            {
                simple_kalman.kalman_K = (float)Convert.ToDouble(textBox_KalmanK.Text);
                // A K above 1 is clamped to 1: entering 1.7 sends 1.0 and rewrites the box as 1.
                if (simple_kalman.kalman_K > 1.0f)
                {
                    simple_kalman.kalman_K = 1.0f;
                    textBox_KalmanK.Text = "1";
                }
                // The threshold must fit a uint and the check count a ushort (0..65535). A non-number
                // or a value out of range shows the error and nothing more is sent.
                simple_kalman.kalman_threshold = Convert.ToUInt32(textBox_KalmanThr.Text);
                simple_kalman.num_check = Convert.ToUInt16(textBox_gNumCheck.Text);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                return;
            }
            if (!HE201.SetSimpleKalman(simple_kalman))
            {
                System.Windows.Forms.MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            else
            {
                // The buffer is updated only after both the type write and the parameter write
                // have succeeded.
                g_params.AdvanceParamBuffer.KalmanParam.Filter_Mode = comboBox_Kalman.Text;
                g_params.AdvanceParamBuffer.KalmanParam.kalman_threshold = simple_kalman.kalman_threshold;
                g_params.AdvanceParamBuffer.KalmanParam.kalman_K = simple_kalman.kalman_K;
                g_params.AdvanceParamBuffer.KalmanParam.num_check = simple_kalman.num_check;

                System.Windows.Forms.MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"));
            }
        }

        /// <summary>
        /// Reads the distance filter configuration. A filter type value of 0 shows DISABLE, and any
        /// other value shows SIMPLE-KALMAN.
        /// </summary>
        private void button_getKalman_Click(object sender, EventArgs e)
        {

            HE201DeviceClass.DistanceFilterConfTypeDef simple_kalman = new HE201DeviceClass.DistanceFilterConfTypeDef();
            if (!HE201.GetDistanceFilterConf(out simple_kalman))
            {
                System.Windows.Forms.MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            comboBox_Kalman.Text = ((int)simple_kalman.filter_type) == 0 ? "DISABLE" : "SIMPLE-KALMAN";
            textBox_KalmanK.Text = simple_kalman.kalman_K.ToString();
            textBox_KalmanThr.Text = simple_kalman.kalman_threshold.ToString();
            textBox_gNumCheck.Text = simple_kalman.num_check.ToString();
        }

        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the shared About window obtained through its own getInstance.
            AdvanceAbout about = AdvanceAbout.getInstance();
            about.Show();
        }

        /// <summary>
        /// Polls the shared language on each tick of the timer, which the designer enables with the
        /// default 100 ms interval. It relabels only when the language differs from the one last
        /// applied.
        /// </summary>
        private void timer_UpDateGUI_Tick(object sender, EventArgs e)
        {
            //语言改变界面做出变化
            if (!AdvanceParamSettingsLangue.Equals(SharedObjects.Language))
            {

                AdvanceInitLanguage();
                AdvanceParamSettingsLangue = SharedObjects.Language;

            }
        }

        private void comboBox_mounting_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        //参数结构体
        public struct HDRParamStruct
        {
            /// <summary>
            /// Holds the hyphenated combo names, such as AUTO-HDR, as saved by the HDR Set button.
            /// </summary>
            public string Auto_HDR_Mode;
            public byte super_hdr_frame_number;
            public uint super_hdr_max_integration;
            public double qualtity_overexposed;
            public double qualtity_overexposed_serious;
            public double qualtity_weak;
            public double qualtity_weak_serious;
            public uint simple_hdr_max_integration;
            /// <summary>
            /// Filled from the device's simple_hdr_min_integration and shown in the medium
            /// integration box.
            /// </summary>
            public uint simple_hdr_min_integration;

        }
        //滑动滤波器
        public struct KalmanFilterParam
        {
            /// <summary>
            /// Holds DISABLE or SIMPLE-KALMAN, as shown in comboBox_Kalman.
            /// </summary>
            public string Filter_Mode;
            public float kalman_K;
            /// <summary>
            /// Stored as a uint, but the Set button parses it as a UInt16, so values it saves stay
            /// within 0 to 65535.
            /// </summary>
            public uint num_check;
            public uint kalman_threshold;
        }
        //角度安装
        public struct MountingAngleParam
        {
            /// <summary>
            /// SetDistOffset_Click resets both fields to false and 0 on every save.
            /// </summary>
            public bool enable;
            public byte angle_vertical;
        }
        //保存高级参数GPIO
        public struct GpioInParam
        {
            /// <summary>
            /// Holds the input name, such as GPIN_1; GPPolarity true means HIGH, and GPFunc holds
            /// the function combo text.
            /// </summary>
            public string GPIN;
            public bool GPPolarity;
            public string GPFunc;
        }
        public struct AdvanceParamStruct
        {
            //积分时间设置
            public int IntegrationTime;
            //距离偏置
            public short DistanceOffset;
            //用户自定义ID
            public byte UserDevID;
            //畸变检测
            public string InterferenceDeleteEnable;
            //多机编号
            public string MultiCameraID;
            //光学参数
            public bool OpticalEnable;
            //hdr
            public HDRParamStruct HdrParam;
            //输入输出IO
            public GpioInParam[] GpioIn;
            //平滑滤波
            public string FilterType;
            /// <summary>
            /// Kept as the text typed by the user and parsed again only when sent to the device.
            /// </summary>
            public string FilterArg;
            //滤波器选择
            public KalmanFilterParam KalmanParam;
            //角度安装
            public MountingAngleParam MountConf;

            /// <summary>
            /// The AMR flag and threshold (0 to 255) are saved by SetDistOffset_Click; AmpMin holds
            /// the MISC amplitude minimum.
            /// </summary>
            public bool AmrEnable;
            public byte AmrThreshold;
            public ushort AmpMin;
        }
        #endregion

        private void comboBox_AMREN_SelectedIndexChanged(object sender, EventArgs e)
        {
           // The threshold box is editable unless AMR is set to Disable.
           if (comboBox_AMREN.Text == "Disable")
            {
                textBox_AMRThreshold.Enabled = false;
            }
            else
            {
                textBox_AMRThreshold.Enabled = true;
            }
        }

        private void InterEnable_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
