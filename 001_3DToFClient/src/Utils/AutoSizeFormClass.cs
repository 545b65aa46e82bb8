/*
 * Keeps a form's layout in proportion when it is resized. One snapshot of every control's bounds,
 * font size and splitter position is taken at load. Every later call scales from that snapshot,
 * not from the current sizes, so rounding does not build up over many resizes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace factoryTools
{
    /// <summary>
    /// 窗体自适应：controllInitializeSize 记下窗体客户区和各控件的初始位置、大小、字体；
    /// controlAutoSize 按窗体当前大小与初始大小之比缩放各控件。
    /// </summary>
    public class AutoSizeFormClass
    {
        /// <summary>
        /// Original layout of one control; splitterDistance is 0 for anything that is not a
        /// SplitContainer.
        /// </summary>
        private struct ControlRect
        {
            public Rectangle bounds;
            public float fontSize;
            public int splitterDistance;
        }

        private Size initSize;
        /// <summary>
        /// Null until controllInitializeSize runs; controls added after that are not in it and keep
        /// their size.
        /// </summary>
        private Dictionary<Control, ControlRect> oldCtrl = null;

        /// <summary>记录窗体及其全部控件（含嵌套）的初始大小，在窗体 Load 中调用</summary>
        public void controllInitializeSize(Control mForm)
        {
            initSize = mForm.ClientSize;
            oldCtrl = new Dictionary<Control, ControlRect>();
            AddControl(mForm);
        }

        private void AddControl(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                oldCtrl[c] = new ControlRect { bounds = c.Bounds, fontSize = c.Font.Size,
                    splitterDistance = (c is SplitContainer) ? ((SplitContainer)c).SplitterDistance : 0 };
                // The recursion means nested controls are scaled too, by the form's ratios, even
                // though their bounds are relative to their own parent.
                AddControl(c);
            }
        }

        /// <summary>按窗体当前大小缩放控件；初始化之前调用不做任何事</summary>
        public void controlAutoSize(Control mForm)
        {
            if (oldCtrl == null || initSize.Width == 0 || initSize.Height == 0)
                return;
            // Example: a form first 800×600 and now 1200×600 gives wScale 1.5 and hScale 1.0, so a
            // control at (100, 50) of size 200×30 moves to (150, 50) with size 300×30.
            float wScale = (float)mForm.ClientSize.Width / initSize.Width;
            float hScale = (float)mForm.ClientSize.Height / initSize.Height;
            if (wScale <= 0 || hScale <= 0)
                return;     //最小化
            foreach (KeyValuePair<Control, ControlRect> item in oldCtrl)
            {
                Control c = item.Key;
                Rectangle r = item.Value.bounds;
                // 停靠的控件由父控件布局
                if (c.Dock == DockStyle.None)
                    c.SetBounds((int)(r.X * wScale), (int)(r.Y * hScale), (int)(r.Width * wScale), (int)(r.Height * hScale));
                // 分隔条位置随窗体缩放，两侧面板与其中的控件一起变大
                SplitContainer sc = c as SplitContainer;
                if (sc != null)
                    sc.SplitterDistance = (int)(item.Value.splitterDistance * (sc.Orientation == Orientation.Vertical ? wScale : hScale));
                // Fonts follow the smaller of the two ratios, so in the example above a 9 pt font
                // stays at 9 pt.
                float size = item.Value.fontSize * Math.Min(wScale, hScale);
                // A new Font is created only when the size has really changed, which avoids
                // replacing fonts on every resize that keeps the same smaller ratio.
                if (Math.Abs(c.Font.Size - size) > 0.01f)
                    c.Font = new Font(c.Font.FontFamily, size, c.Font.Style, c.Font.Unit);
            }
        }
    }
}
