namespace _3D_ToF_Client
{
    /// <summary>ROI设置的文本转换（texts of the ROI settings）</summary>
    static class Setting
    {
        /// <summary>
        /// 将HE201的ROIReferenceTypeDef枚举名转换为当前语言的显示文本; MainForm.StringToROIReferenceType 读回这些文本
        /// (the display text of a ROIReferenceTypeDef name in the current language)
        /// </summary>
        public static string ROIReferenceTypeToString(string enumName)
        {
            bool zh = SharedObjects.Language == SharedObjects.language_enum_t.ZH_CN;
            switch (enumName)
            {
                case "ROI_REF_DIST_MIN": return zh ? "最小距离" : "DistMin";
                case "ROI_REF_DIST_MAX": return zh ? "最大距离" : "DistMax";
                case "ROI_REF_SAT_COUNT": return zh ? "饱和数量" : "SatCnt";
                case "ROI_REF_AMPLITUDE": return zh ? "平均幅值" : "AmpAvg";
                case "ROI_REF_VAILD_AMPLITUDE": return zh ? "有效幅值" : "ValidAmp";
                case "ROI_REF_THRESHOLD_PIX_NUM": return zh ? "像素点数" : "PixelNumber";
                case "ROI_REF_DIST_AVR":
                default: return zh ? "平均距离" : "DistAvg";
            }
        }
    }
}
