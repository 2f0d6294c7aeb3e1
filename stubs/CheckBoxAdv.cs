// Stand-in for Syncfusion's commercial CheckBoxAdv (Syncfusion.Windows.Forms.Tools), whose NuGet
// packages need a paid licence key: a plain CheckBox with the members the plug-in sets.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class CheckBoxAdv : CheckBox, ISupportInitialize
    {
        public Color BorderColor { get; set; }
        public Int32 CheckedInt { get; set; }
        public String CheckedString { get; set; }
        public Color GradientEnd { get; set; }
        public Color GradientStart { get; set; }
        public Color HotBorderColor { get; set; }
        public Size ImageCheckBoxSize { get; set; }
        public Int32 IndeterminateInt { get; set; }
        public String IndeterminateString { get; set; }
        public Color ShadowColor { get; set; }
        public Point ShadowOffset { get; set; }
        public Boolean StretchImage { get; set; }
        public Boolean ThemesEnabled { get; set; }
        public Int32 UncheckedInt { get; set; }
        public String UncheckedString { get; set; }

        /// <summary>
        /// Sets CheckState, as under Mono the Checked setter raises no CheckStateChanged.
        /// </summary>
        public Boolean BoolValue
        {
            get { return Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
