/*
 * Builds and drives a SharpGL point-cloud view, and moves configuration between the form's
 * g_params buffers, an ini profile and the HE201 device. The OpenGL-init and clear handlers reset
 * the camera, rebuild the scene tree and create two arc-ball effects from the camera pose. The
 * mouse handlers feed every press, drag and release to both arc-balls so they turn together. The
 * profile menu handlers require isStart, switch the device to MinOfRunModeType and put the start
 * item back in its green start state before asking for confirmation. Export reads every ROI group
 * from the device into g_params and writes a file, while the Send and Set helpers push the buffers
 * back, mostly returning false at the first failed device call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SharpGL;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Cameras;
using SharpGL.SceneGraph.Core;
using SharpGL.SceneGraph.Effects;
using SharpGL.SceneGraph.Primitives;
using System.Windows.Forms.DataVisualization.Charting;
using Utils;
using Microsoft.VisualBasic;

namespace _3D_ToF_Client
{
    /// <summary>
    /// The Main application form.
    /// </summary>
    public partial class MainForm : Form, InterfaceObserver
    {
        /// <summary>
        /// Initializes the elements.
        /// </summary>
        private void InitElements(Scene scene)
        {
            // The object arc-ball is attached to this folder and the point-cloud element is added
            // beneath it, so that element sits under the object arc-ball's effect.
            Folder rootFolder = new Folder() { Name = "Root" };
            scene.SceneContainer.AddChild(rootFolder);

            // Both arc-balls are built from the camera's current position, target and up vector,
            // so the camera must be set before this runs. GetCamera returns null when the current
            // camera is not a LookAtCamera, and these property reads would then throw.
            LookAtCamera camera = GetCamera();
            objectArcBallEffect = new ArcBallEffect(camera.Position.X, camera.Position.Y, camera.Position.Z,
                camera.Target.X, camera.Target.Y, camera.Target.Z,
                camera.UpVector.X, camera.UpVector.Y, camera.UpVector.Z);
            rootFolder.AddEffect(objectArcBallEffect);

            // The axis folder is a separate top-level child with its own arc-ball, so its scale
            // and translation are set apart from the object's while mouse input still reaches
            // both.
            Folder axisFolder = new Folder() { Name = "axis root" };
            scene.SceneContainer.AddChild(axisFolder);
            axisArcBallEffect = new ArcBallEffect(camera.Position.X, camera.Position.Y, camera.Position.Z,
                camera.Target.X, camera.Target.Y, camera.Target.Z,
                camera.UpVector.X, camera.UpVector.Y, camera.UpVector.Z);
            axisFolder.AddEffect(axisArcBallEffect);
            // Sizes the point-cloud element from the form's width and height members, not from
            // anything passed to this method.
            InitRendingPointCloudElem(width, height, rootFolder);
        }
        private LookAtCamera GetCamera()
        {
            // The as cast yields null instead of throwing when the scene's camera is of another
            // type.
            return this.sceneControl1.Scene.CurrentCamera as LookAtCamera;
        }
        private void InitRendingPointCloudElem(int width, int height, SceneElement parent)
        {
            // The "Frame" folder sits between the parent and the point-cloud element.
            Folder trackballFolder = new Folder() { Name = "Frame" };
            parent.AddChild(trackballFolder);
            // Each call replaces rendingPointCloudObj, so a reference kept from before a rebuild
            // points at an element no longer in the scene.
            rendingPointCloudObj = new RendingPointCloudElem(width,height);
            trackballFolder.AddChild(rendingPointCloudObj);
        }
        private void sceneControl1_OpenGLInitialized(object sender, EventArgs e)
        {
            Scene scene = this.sceneControl1.Scene;
            // Clearing first leaves only the elements that InitElements creates below.
            scene.SceneContainer.Children.Clear();
            scene.RenderBoundingVolumes = false;

            // The camera sits 5 units back on -Z, looks at the origin and has up along -Y; near
            // and far are form fields. These must be set before InitElements, which copies the
            // pose into the arc-balls.
            LookAtCamera camera = GetCamera();
            camera.Near = near;
            camera.Far = far;
            camera.Position = new Vertex(0, 0, -5f);
            camera.Target = new Vertex(0, 0, 0f);
            camera.UpVector = new Vertex(0, -1f, 0);

            InitElements(scene);

            // The scales can only be set after InitElements, because that call creates both
            // effects: 0.06 for the object arc-ball, 0 and the origin for the axis arc-ball.
            objectArcBallEffect.ArcBall.Scale = 0.06f;

            axisArcBallEffect.ArcBall.SetTranslate(0, 0, 0);
            axisArcBallEffect.ArcBall.Scale = 0.0f;
        }
        private void sceneControl1_MouseDown(object sender, MouseEventArgs e)
        {
            // mouseDownFlag gates the move handler so that motion without a pressed button does
            // not rotate the view.
            this.mouseDownFlag = true;

            // Bounds are refreshed on every press, so the arc-ball maps the press point against
            // the control's current size even after a resize. Both arc-balls get identical calls,
            // which keeps the axis rotation matched to the object rotation.
            objectArcBallEffect.ArcBall.SetBounds(sceneControl1.Width, sceneControl1.Height);
            objectArcBallEffect.ArcBall.MouseDown(e.X, e.Y);
            axisArcBallEffect.ArcBall.SetBounds(sceneControl1.Width, sceneControl1.Height);
            axisArcBallEffect.ArcBall.MouseDown(e.X, e.Y);
        }
        private void sceneControl1_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves are forwarded only between a press and a release.
            if (this.mouseDownFlag == true)
            {
                objectArcBallEffect.ArcBall.MouseMove(e.X,e.Y);
                axisArcBallEffect.ArcBall.MouseMove(e.X, e.Y);
            }
        }
        private void sceneControl1_MouseUp(object sender, MouseEventArgs e)
        {
            // The flag is cleared before the release is passed on, so no later move reaches the
            // arc-balls until the next press.
            this.mouseDownFlag = false;

            objectArcBallEffect.ArcBall.MouseUp(e.X, e.Y);
            axisArcBallEffect.ArcBall.MouseUp(e.X, e.Y);
        }
        #region 菜单响应事件（Menu Click Event）
        private void ClearPointCloud_Click(object sender, EventArgs e)
        {
            // Repeats the OpenGL initialization, so the scene tree, camera pose and arc-ball
            // scales all return to their start values, and any rotation the user applied is
            // dropped.
            Scene scene = this.sceneControl1.Scene;
            LookAtCamera camera = GetCamera();
            scene.SceneContainer.Children.Clear();
            scene.RenderBoundingVolumes = false;
            camera.Near = near;
            camera.Far = far;
            camera.Position = new Vertex(0, 0, -5f);
            camera.Target = new Vertex(0, 0, 0f);
            camera.UpVector = new Vertex(0, -1f, 0);
            InitElements(scene);

            objectArcBallEffect.ArcBall.Scale = 0.06f;

            axisArcBallEffect.ArcBall.SetTranslate(0, 0, 0);
            axisArcBallEffect.ArcBall.Scale = 0.0f;
            // InitElements created a new point-cloud element, so when the point-cloud view is
            // active the held pointClouds data is loaded into it again; otherwise the new element
            // gets no data here.
            if (isPointCloudView)
            {
                rendingPointCloudObj.updatePointClouds(pointClouds, width, height);
            }
        }
       #endregion
        #region 镜头档位菜单响应事件（File Menu Click Event）
        private void saveToUserProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a connection only a notice is shown, and the device and start button are
            // left as they are.
            if (isStart == false)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            // The device is put into MinOfRunModeType and the start item is reset before the
            // confirmation. Even choosing Cancel therefore leaves the device in that mode and
            // isStartFlag false.
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            isStartFlag = false;
            开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            开始ToolStripMenuItem.BackColor = Color.Lime;
            if (MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SAVE_USER_?"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // The result of ProfileSaveToCurrent only decides which message follows; in both
                // cases the device stays in MinOfRunModeType and is not restarted here.
                if (HE201.ProfileSaveToCurrent() == false)
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                    return;
                }
                else
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// 清除用户配置项（Clear User Menu）
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件对象</param>
        private void clearUserProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same guard and run-mode reset as the save handler, so cancelling the
            // confirmation still leaves the device in MinOfRunModeType.
            if (isStart == false)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            isStartFlag = false;
            开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            开始ToolStripMenuItem.BackColor = Color.Lime;
            if (MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_CLEAR_USER?"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Failure and success differ only in the message shown; the run mode is not
                // restored in either case.
                if (HE201.ProfileClearCurrent() == false)
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);                  
                }
                else
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                }
            }
        }
        private void retoreFactoryProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Follows the same sequence as the other profile handlers: connection check, run-mode
            // reset, confirmation, one device call, then a result message.
            if (isStart == false)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            isStartFlag = false;
            开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            开始ToolStripMenuItem.BackColor = Color.Lime;
            if (MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_RESTORE_FACTORY?"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                if (HE201.ProfileRestoreFactory() == false)
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);                  
                }
                else
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// 将字符串格式的GPIO类型转换为GMS-HE201模块的GPIO类型（Convert gpio string format to gpio type）
        /// </summary>
        /// <param name="gpio">字符串格式的GPIO（string format of gpio）</param>
        /// <param name="flag">标志位（true:output false:input）</param>
        /// <returns>返回转换后的GPIO类型（Return converted gpio type）</returns>
        private HE201DeviceClass.GPIOTypeDef StringToGPIOTypeDef(string gpio,bool flag)
        {
            HE201DeviceClass.GPIOTypeDef gpio_type;

            // Matching is exact and case-sensitive on underscore names. Any other string,
            // including null or a hyphenated form such as "GPOUT-2", falls to the default: GPOUT_1
            // when flag is true, GPIN_1 when it is false.
            switch (gpio)
            {
                case "GPOUT_1":
                    gpio_type = HE201DeviceClass.GPIOTypeDef.GPOUT_1;
                    break;
                case "GPOUT_2":
                    gpio_type = HE201DeviceClass.GPIOTypeDef.GPOUT_2;
                    break;
                case "GPOUT_3":
                    gpio_type = HE201DeviceClass.GPIOTypeDef.GPOUT_3;
                    break;
                case "GPIN_1":
                    gpio_type = HE201DeviceClass.GPIOTypeDef.GPIN_1;
                    break;
                case "GPIN_2":
                    gpio_type = HE201DeviceClass.GPIOTypeDef.GPIN_2;
                    break;
                case "GPIN_3":
                    gpio_type = HE201DeviceClass.GPIOTypeDef.GPIN_3;
                    break;
                default:
                    gpio_type = flag ? HE201DeviceClass.GPIOTypeDef.GPOUT_1 : HE201DeviceClass.GPIOTypeDef.GPIN_1;
                    break;
            }
            return gpio_type;
        }
        /// <summary>
        /// 下载全部配置（Load all configuration）
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="e">事件参数</param>
        private void saveClientConfigurationFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a connection only a notice is shown and nothing is exported.
            if (isStart == false)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            // The run mode changes before the file dialog opens, so cancelling the dialog still
            // leaves the device in MinOfRunModeType.
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            isStartFlag = false;
            开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            开始ToolStripMenuItem.BackColor = Color.Lime;
            //All Data Load
            //根据约定的Param.ini的FileFormat格式把参数保存成FileFormat格式的文件
            ProfilesOPClass profilesOPClass = new ProfilesOPClass();
            // One dictionary serves every section. It is cleared before the packet-type entry is
            // added, then the same instance is handed to both Save helpers.
            Dictionary<string, object> AppSetting = new Dictionary<string, object>();
            // A null path means no file was chosen, and the export stops before anything is
            // written.
            string profilesfilePath = profilesOPClass.SelectProfile(true,"ini files (*.ini)|*.ini|All files(*.*)|*.*","ini");
            if (profilesfilePath == null)
                return;
            AppSetting.Clear();
            // Records the SharedObjects.FullPacketType flag, the same flag SendAllROIParamCommand
            // reads to choose full or simple packets.
            AppSetting.Add("FullPacketType", SharedObjects.FullPacketType);
            profilesOPClass.saveConfigToFile("ReturnPacketType", AppSetting);
            SaveAdvanceParamConfigProfile(profilesOPClass,AppSetting);
            HE201DeviceClass.ROIConfTypeDef roiConf = new HE201DeviceClass.ROIConfTypeDef();
            // Each group has to be selected on the device before its ROIs can be read. A failed
            // read shows the failure and returns, after the earlier sections have already been
            // written.
            for (int i = 0; i < g_params.ROIGroupNumber; i++)
            {
                if (HE201.SelectROIGroup((byte)i) == false)
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                    return;
                }
                for (int j = 0; j < g_params.ROInumber; j++)
                {
                    if (HE201.GetROIConfById(j,out roiConf) == false)
                    {
                        MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                        return;
                    }
                    // Indices i and j address RoiBuffer directly, so the buffer must span at least
                    // ROIGroupNumber by ROInumber entries. The device's own id is stored
                    // separately in RoiId.
                    g_params.RoiBuffer[i,j].RoiId = roiConf.id;
                    g_params.RoiBuffer[i, j].RoiIDEnable = roiConf.enable;
                    g_params.RoiBuffer[i, j].startPosition_x = roiConf.left_top_x;
                    g_params.RoiBuffer[i, j].startPosition_y = roiConf.left_top_y;
                    g_params.RoiBuffer[i, j].endPosition_x = roiConf.right_bottom_x;
                    g_params.RoiBuffer[i, j].endPosition_y = roiConf.right_bottom_y;
                    // Copies each of the ThresholdNumber slots. The reference type passes through
                    // Setting.ROIReferenceTypeToString on the enum's name. The alarm type becomes
                    // the localized alarm label for ROI_ALARM_GPIO and "DISABLE" for any other
                    // value.
                    for (int k = 0; k < g_params.ThresholdNumber; k++)
                    {
                        g_params.RoiBuffer[i, j].threshold[k].Threshold = roiConf.hysteresis_conf[k].threshold;
                        g_params.RoiBuffer[i, j].threshold[k].hysteresis = roiConf.hysteresis_conf[k].hysteresis;
                        g_params.RoiBuffer[i, j].threshold[k].ThrsholdEnable = roiConf.hysteresis_conf[k].enable;
                        g_params.RoiBuffer[i, j].threshold[k].Positive = roiConf.hysteresis_conf[k].positive;
                        g_params.RoiBuffer[i, j].threshold[k].ReferenceType = Setting.ROIReferenceTypeToString(roiConf.ref_type[k].ToString());
                        g_params.RoiBuffer[i, j].threshold[k].AlarmType = roiConf.alarm_type[k] == HE201DeviceClass.ROIAlarmTypeDef.ROI_ALARM_GPIO ? g_params.getLocalizationString("KEY_ROI_ALARM") : "DISABLE";
                        g_params.RoiBuffer[i, j].threshold[k].pixel_number_threshold = roiConf.pixel_number_threshold[k];
                    }
                }
                HE201DeviceClass.GPIOOutConfTypeDef gpoutConf = new HE201DeviceClass.GPIOOutConfTypeDef();
                // Replacing hyphens turns a stored name such as "GPOUT-1" into "GPOUT_1", the form
                // StringToGPIOTypeDef matches. The out argument then replaces the whole struct
                // with the device's configuration for that pin.
                gpoutConf.gpio = StringToGPIOTypeDef(g_params.AlarmGpio[i].GpioOut.Replace("-", "_"),true);
                if (HE201.GetGPIOOutConf(gpoutConf.gpio, out gpoutConf) == false)
                {                
                        MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                        return;
                }
                // Only the disable function and the three threshold-alarm functions are mapped;
                // any other function leaves GpioEnable as it was.
                switch (gpoutConf.function)
                {
                    case HE201DeviceClass.GPOutFunctionTypeDef.GPOUT_FUNC_DISABLE:
                        g_params.AlarmGpio[i].GpioEnable = "DISABLE";
                        break;
                    case HE201DeviceClass.GPOutFunctionTypeDef.GPOUT_FUNC_ROI_THRESHOLD0_ALARM:
                        g_params.AlarmGpio[i].GpioEnable = g_params.getLocalizationString("KEY_ROI_THR0");
                        break;
                    case HE201DeviceClass.GPOutFunctionTypeDef.GPOUT_FUNC_ROI_THRESHOLD1_ALARM:
                        g_params.AlarmGpio[i].GpioEnable = g_params.getLocalizationString("KEY_ROI_THR1");
                        break;
                    case HE201DeviceClass.GPOutFunctionTypeDef.GPOUT_FUNC_ROI_THRESHOLD2_ALARM:
                        g_params.AlarmGpio[i].GpioEnable = g_params.getLocalizationString("KEY_ROI_THR2");
                        break;
                }
                // True stands for GPIO_POLARITY_HIGH; any other polarity reads back as false.
                g_params.AlarmGpio[i].Polarity = gpoutConf.polarity == HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_HIGH ? true : false;
            }
            // ROI data is written only after every group has been read, so a failure inside the
            // loop means this section is never written.
            SaveRoiConfigProfile(profilesOPClass, AppSetting);
            // The loop leaves the last group selected, so the group in use is selected again. If
            // that fails, the handler returns with no message and the device stays in
            // MinOfRunModeType.
            if (HE201.SelectROIGroup(g_params.CurrentROIGroupID) == false)
            {
                return;
            }
            // Only after full success is the device switched to RUN_SINGLE_SHOT and the success
            // message shown.
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_SINGLE_SHOT);
            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
        }
        #endregion
        /// <summary>
        /// 发送指定组ROI配置（Send all ROI Configuration with select GroupID）
        /// </summary>
        /// <param name="GroupRoiID">组ID</param>
        /// <returns>Ture: 成功; false: 失败</returns>
        private bool SendAllROIParamCommand(byte GroupRoiID)
        {
            // Sets the packet type once for the whole group, before any ROI is sent.
            if (SharedObjects.FullPacketType)
                HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_FULL);
            else
                HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_SIMPLE);
            // The loop index picks the buffer entry, but its stored RoiId is what gets sent and is
            // then used as the second RoiBuffer index downstream, so each RoiId must lie in
            // 0..ROInumber-1. The first ROI that fails stops the loop, and the remaining ROIs are
            // not sent.
            for (int i = 0; i < g_params.ROInumber; i++)
            {
                if (SendSingleSetRoiCommand(GroupRoiID, g_params.RoiBuffer[GroupRoiID, i].RoiId) == false)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 将字符串格式的ROIReferenceType类型转换为GMS-HE201模块的ROIReferenceType类型(Convert roi reference type string format to gms-he201 module roi reference type type)
        /// </summary>
        /// <param name="RefType">roi refenrence type string</param>
        /// <returns>converted roi reference type</returns>
        private HE201DeviceClass.ROIReferenceTypeDef StringToROIReferenceType(string RefType)
        {
            HE201DeviceClass.ROIReferenceTypeDef roiReferenceType = HE201DeviceClass.ROIReferenceTypeDef.ROI_REF_DIST_AVR;
            // Either the Chinese or the English label is accepted for each type. For example,
            // "SatCnt" gives ROI_REF_SAT_COUNT and "PixelNumber" gives ROI_REF_THRESHOLD_PIX_NUM,
            // while "DistAvg" and any unrecognized text give ROI_REF_DIST_AVR.
            switch (RefType)
            {
                case "像素点数":
                case "PixelNumber":
                    roiReferenceType = HE201DeviceClass.ROIReferenceTypeDef.ROI_REF_THRESHOLD_PIX_NUM;
                    break;
                case "饱和数量":
                case "SatCnt":
                    roiReferenceType = HE201DeviceClass.ROIReferenceTypeDef.ROI_REF_SAT_COUNT;
                    break;
                case "平均距离":
                case "DistAvg":
                default:
                    roiReferenceType = HE201DeviceClass.ROIReferenceTypeDef.ROI_REF_DIST_AVR;
                    break;
            }
            return roiReferenceType;
        }

        /// <summary>
        /// 设置阀值参数（Set Threshold param）
        /// </summary>
        /// <param name="GroupRoiID">组ID</param>
        /// <param name="RoiID">ROI的ID</param>
        /// <returns>Ture: 成功; false: 失败</returns>
        private bool SetThrsholdParam(byte GroupRoiID, byte RoiID)
        {
            // Selecting the group here means this method does not rely on a caller having selected
            // it.
            if (HE201.SelectROIGroup(GroupRoiID) == false)
                return false;
            for (int i = 0; i < g_params.ThresholdNumber; i++)
            {
                // Id, not the loop index, is the threshold number sent to the device.
                byte Id = g_params.RoiBuffer[GroupRoiID, RoiID].threshold[i].Id;
                bool thresholdEnable = g_params.RoiBuffer[GroupRoiID, RoiID].threshold[i].ThrsholdEnable;
                // Only enabled thresholds are sent. A disabled slot is skipped rather than written
                // as disabled, so no call reaches the device for it.
                if (thresholdEnable)
                {
                    uint threshold = g_params.RoiBuffer[GroupRoiID, RoiID].threshold[i].Threshold;
                    uint hysteresis = g_params.RoiBuffer[GroupRoiID, RoiID].threshold[i].hysteresis;
                    bool pos = g_params.RoiBuffer[GroupRoiID, RoiID].threshold[i].Positive;
                    ushort pixelnum = g_params.RoiBuffer[GroupRoiID, RoiID].threshold[i].pixel_number_threshold;
                    // Order is the enable flag, then threshold, hysteresis, direction and pixel
                    // count, then reference type, then alarm type. Any false return aborts the
                    // remaining thresholds of this ROI and leaves earlier ones applied.
                    if (HE201.SetROIThresholdEnable(RoiID, Id, thresholdEnable) == false)
                        return false;
                    if (HE201.SetROIThresholdConf(RoiID, Id, threshold, hysteresis, pos, pixelnum) == false)
                        return false;
                    HE201DeviceClass.ROIReferenceTypeDef refType = StringToROIReferenceType(g_params.RoiBuffer[GroupRoiID, RoiID].threshold[Id].ReferenceType);
                    if (HE201.SetROIReferenceType(RoiID, Id, refType) == false)
                        return false;
                    // The alarm type defaults to GPIO, and only the exact string "DISABLE" turns
                    // it off. The localized alarm label, or any other text, yields ROI_ALARM_GPIO.
                    HE201DeviceClass.ROIAlarmTypeDef alarmType = HE201DeviceClass.ROIAlarmTypeDef.ROI_ALARM_GPIO;
                    if (g_params.RoiBuffer[GroupRoiID, RoiID].threshold[Id].AlarmType == "DISABLE")
                        alarmType = HE201DeviceClass.ROIAlarmTypeDef.ROI_ALARM_DISABLE;
                    if (HE201.SetROIAlarmType(RoiID, Id, alarmType) == false)
                        return false;            
                }
            }
            return true;
        }
        /// <summary>
        /// 发送设置指令（Send setting command）
        /// </summary>
        /// <param name="GroupRoiID">groupID</param>
        /// <param name="RoiID">RoiId</param>
        /// <returns>Ture: 成功; false: 失败</returns>
        private bool SendSingleSetRoiCommand(byte GroupRoiID, byte RoiID)
        {
            //Default param
            bool result = true;
            // The run-mode result is kept in result and returned only at the end. A failed mode
            // switch therefore does not stop the ROI settings from being sent, but it still makes
            // the call return false.
            result = HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            //ROI config
            if (HE201.SelectROIGroup(GroupRoiID) == false)
                return false;
            // The enable state goes out before the region and thresholds; each step returns false
            // on failure and does not undo earlier settings.
            if (HE201.SetROIEnable(RoiID, g_params.RoiBuffer[GroupRoiID, RoiID].RoiIDEnable) == false)
                return false;
            ushort startX = g_params.RoiBuffer[GroupRoiID, RoiID].startPosition_x;
            ushort startY = g_params.RoiBuffer[GroupRoiID, RoiID].startPosition_y;
            ushort endX = g_params.RoiBuffer[GroupRoiID, RoiID].endPosition_x;
            ushort endY = g_params.RoiBuffer[GroupRoiID, RoiID].endPosition_y;
            // Sends the stored start corner (top-left) and end corner (bottom-right); no order or
            // range check happens here.
            if (HE201.SetROIRegion(RoiID, startX, startY, endX, endY) == false)
                return false;
            // threshold param
            if (SetThrsholdParam(GroupRoiID, RoiID) == false)
                return false;
            return result;
        }
        /// <summary>
        /// 应用到模块（Apply to device）
        /// </summary>
        /// <returns>Ture: 成功; false: 失败</returns>
        private bool SetAdvanceParam()
        {   
            // result turns false only when an exception is caught; the checked device calls return
            // false directly instead.
            bool result = true;
            try
            {
                if (HE201.SetDistanceOffset(g_params.AdvanceParamBuffer.DistanceOffset) == false)
                    return false;
                // set device address
                byte addr = 0;
                // The return value of GetDevAddr is not checked; the address it gives becomes the
                // first argument when setting the user device ID.
                HE201.GetDevAddr(out addr);
                if (HE201.SetDevAddr(addr, g_params.AdvanceParamBuffer.UserDevID) == false)
                    return false;
                // Only the exact string "Enable" turns distortion deletion on; any other value
                // turns it off.
                bool Enable = g_params.AdvanceParamBuffer.InterferenceDeleteEnable == "Enable" ? true : false;
                if (HE201.SetDistortionDeleteEnable(Enable) == false)
                    return false;
                // The factory parameters are read, changed in at most two fields and written back,
                // so the other fields keep the device's values.
                HE201DeviceClass.FactoryMISCParam f = new HE201DeviceClass.FactoryMISCParam();
                // set illumination modulation frequency
                if (HE201.GetFactoryMISCParam(out f) == false)
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return false;
                }
                if (SharedObjects.isMutilCamera)
                {
                    // Convert.ToInt32 throws on a non-numeric MultiCameraID, which lands in the
                    // catch below. The ID is added to the numeric value of
                    // ILLUM_MOD_FREQ_10000KHZ, so ID 0 keeps that value and ID 2 gives the value
                    // two above it.
                    int multiCameraID = Convert.ToInt32(g_params.AdvanceParamBuffer.MultiCameraID);
                    HE201DeviceClass.IllumModFreqTypeDef illumModFreq = HE201DeviceClass.IllumModFreqTypeDef.ILLUM_MOD_FREQ_10000KHZ;
                    illumModFreq = (HE201DeviceClass.IllumModFreqTypeDef)((int)illumModFreq + multiCameraID);
                    f.illumModFreq = illumModFreq;
                }
                // amplitude_min is updated whether or not multi-camera mode is on.
                f.amplitude_min = g_params.AdvanceParamBuffer.AmpMin;
                if (HE201.SetFactoryMISCParam(f) == false)
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return false;
                }               
                // set optical enable
                if (HE201.SetOpticalEnable(g_params.AdvanceParamBuffer.OpticalEnable) == false)
                    return false;
                // set mounting angle
                if (HE201.SetMountingAngleEnable(g_params.AdvanceParamBuffer.MountConf.enable) == false)
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return false;
                }
                // The mounting angle is sent twice: first the enable flag alone, then a struct
                // holding the same flag and the vertical angle.
                HE201DeviceClass.MountingAngleParamTypeDef MountAngle = new HE201DeviceClass.MountingAngleParamTypeDef();
                MountAngle.enable = g_params.AdvanceParamBuffer.MountConf.enable;
                MountAngle.angle_vertical = g_params.AdvanceParamBuffer.MountConf.angle_vertical;
                if (HE201.SetMountingAngleParamConf(MountAngle) == false)
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                    return false;
                }                
                // HDR settings start from the device's current configuration, so fields the chosen
                // mode does not touch keep the device's values.
                HE201DeviceClass.HDRConfTypeDef HdrConfing = new HE201DeviceClass.HDRConfTypeDef();
                if (HE201.GetHDRConfig(out HdrConfing) == false)
                    return false;
                // Mode strings must match exactly, and an unrecognized value sends no HDR setting
                // at all. Each known mode sends hdr_mode through SetHDRMode before its own
                // parameters.
                switch (g_params.AdvanceParamBuffer.HdrParam.Auto_HDR_Mode)
                {
                    case "HDR-DISABLE":
                        HdrConfing.hdr_mode = HE201DeviceClass.HDRModeTypeDef.HDR_DISABLE;
                        if (HE201.SetHDRMode(HdrConfing) == false)
                            return false;
                        // 关闭HDR时积分时间为手动设置值
                        if (HE201.setIntegrationTime((UInt32)g_params.AdvanceParamBuffer.IntegrationTime) == false)
                            return false;
                        break;
                    case "AUTO-HDR":                        
                        HdrConfing.hdr_mode = HE201DeviceClass.HDRModeTypeDef.AUTO_HDR;
                        HdrConfing.qualtity_overexposed = g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed;
                        HdrConfing.qualtity_overexposed_serious = g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed_serious;
                        HdrConfing.qualtity_weak = g_params.AdvanceParamBuffer.HdrParam.qualtity_weak;
                        HdrConfing.qualtity_weak_serious = g_params.AdvanceParamBuffer.HdrParam.qualtity_weak_serious;
                        if (HE201.SetHDRMode(HdrConfing) == false)
                            return false;
                        if (HE201.SetAutoHDRConfig(HdrConfing) == false)
                            return false;
                        break;
                    case "SUPER-HDR":
                        HdrConfing.super_hdr_max_integration = g_params.AdvanceParamBuffer.HdrParam.super_hdr_max_integration;
                        HdrConfing.super_hdr_frame_number = g_params.AdvanceParamBuffer.HdrParam.super_hdr_frame_number;
                        HdrConfing.hdr_mode = HE201DeviceClass.HDRModeTypeDef.SUPER_HDR;
                        if (HE201.SetHDRMode(HdrConfing) == false)
                            return false;
                        if (HE201.SetSuperHDRConfig(HdrConfing) == false)
                            return false;
                        break;
                    case "SIMPLE-HDR":
                        HdrConfing.hdr_mode = HE201DeviceClass.HDRModeTypeDef.SIMPLE_HDR;
                        HdrConfing.simple_hdr_max_integration = g_params.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration;
                        HdrConfing.simple_hdr_min_integration = g_params.AdvanceParamBuffer.HdrParam.simple_hdr_min_integration;
                        if (HE201.SetHDRMode(HdrConfing) == false)
                            return false;
                        if (HE201.SetSimpleHDRConfig(HdrConfing) == false)
                            return false;
                        break;
                }
                // smooth filter
                HE201DeviceClass.SmoothFilterConfTypeDef smoothFilterConf = new HE201DeviceClass.SmoothFilterConfTypeDef();
                // Any name other than AVERAGE or GAUSS disables smoothing.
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
                // FilterArg is converted even when smoothing is disabled; a value that cannot
                // become an unsigned integer throws and ends in the catch below.
                smoothFilterConf.arg1 = Convert.ToUInt32(g_params.AdvanceParamBuffer.FilterArg);
                if (HE201.SetSmoothFilter(smoothFilterConf) == false)
                    return false;
                // kalman filter: the type first, then its parameters
                HE201DeviceClass.DistanceFilterConfTypeDef distanceFilterConf = new HE201DeviceClass.DistanceFilterConfTypeDef();
                // Anything other than "SIMPLE-KALMAN" disables the filter, yet the Kalman
                // parameters are still sent. Because the || short-circuits, SetSimpleKalman runs
                // only after SetDistanceFilterType succeeds.
                distanceFilterConf.filter_type = g_params.AdvanceParamBuffer.KalmanParam.Filter_Mode == "SIMPLE-KALMAN" ? HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_SIMPLE_KALMAN : HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_DISABLE;
                distanceFilterConf.kalman_K = g_params.AdvanceParamBuffer.KalmanParam.kalman_K;
                distanceFilterConf.kalman_threshold = g_params.AdvanceParamBuffer.KalmanParam.kalman_threshold;
                distanceFilterConf.num_check = g_params.AdvanceParamBuffer.KalmanParam.num_check;
                if (HE201.SetDistanceFilterType(distanceFilterConf.filter_type) == false || HE201.SetSimpleKalman(distanceFilterConf) == false)
                    return false;
                int inputCount = 1;
                int outputCount = 1;
                // If the device cannot report its pin counts, one input and one output are
                // assumed.
                if (HE201.GetNumberOfGPIO(out inputCount, out outputCount) == false)
                {
                    inputCount = outputCount = 1;
                }                    
                // set gpio in context
                for (int i = 0; i < inputCount; i++)
                {
                    HE201DeviceClass.GPIOInConfTypeDef GPIOInConfig = new HE201DeviceClass.GPIOInConfTypeDef();
                    GPIOInConfig.gpio = StringToGPIOTypeDef(g_params.AdvanceParamBuffer.GpioIn[i].GPIN,false);
                    GPIOInConfig.function = g_params.AdvanceParamBuffer.GpioIn[i].GPFunc == "DISABLE" ? HE201DeviceClass.GPInFunctionTypeDef.GPIN_FUNC_DISABLE : HE201DeviceClass.GPInFunctionTypeDef.GPIN_FUNC_CAPTURE;
                    GPIOInConfig.polarity = g_params.AdvanceParamBuffer.GpioIn[i].GPPolarity == true ? HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_HIGH : HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_LOW;
                    if (HE201.SetGPIOIn(GPIOInConfig.gpio, GPIOInConfig.function, GPIOInConfig.polarity) == false)
                        return false;
                }

            }
            catch (Exception e)
            {                
                // An exception is shown in a message box and the call fails. Settings sent before
                // the exception remain on the device.
                MessageBox.Show(e.Message);
                result = false;
            }                      
            return result;
        }
    }
}
