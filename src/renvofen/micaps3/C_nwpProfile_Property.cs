/*
 * Settings for a numerical-model profile chart, exposed as attributed properties for property-grid
 * editing. Construction sets the shared static IsInitialized flag. SetProperty applies key/value
 * settings, and the three display toggles keep at most one of them true.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace renvofen.micaps3
{
    public class C_nwpProfile_Property : C_ChartBase_Property
    {
        /// <summary>
        /// Static, so any instance that finishes construction sets it for all; nothing here clears
        /// it.
        /// </summary>
        public static Boolean IsInitialized = false;

        public C_nwpProfile_Property()
        {
           
           
            appVersion = "1.0";
            string btemp="error";
            GlobalRes.DeployModual.TryGetValue("RENVOFEN_MICAPS3_NUMPROFILE", out btemp);           
            // When the deployment lookup yields "error", the constructor returns before Initialize
            // and leaves IsInitialized unchanged.
            if (btemp == "error") return;    
            appVersion = "1.0";
            Initialize();
            IsInitialized = true;
        }

        public C_nwpProfile_Property(string inputIniFileName)
        {
            appVersion = "1.0";
            // font is static, so this replaces the font for every instance, not just this one.
            font = new Font("宋体",9,FontStyle.Regular);
            appVersion = "1.0";
            Initialize();
            IsInitialized = true;
        }

        private void Initialize()
        {
            IsInitialized = true;
        }

        //根据输入进行属性的设置
        public override string SetProperty(string key, string value)
        {
            // Returns "implemented" for the color and font keys even when nothing changes: only
            // the value black alters color, and font is ignored. Any other key gives "not
            // implemented".
            string idRlt = "implemented";//表示要求的属性是否实现         
            if (key == "color")
            {
                if (value == "black")
                    color = Color.Black;
            }
            else if (key == "font")
            {

            }
            else
            {
                idRlt = "not implemented";
            }

            return idRlt;

        }

#region Propety 定义属性

        /// <summary>
        /// DefaultValue, Category and ReadOnly only steer how the property grid shows and resets
        /// the value; they do not set the field.
        /// </summary>
        [DefaultValue(1)]
        [Category("设置")]
        public int Level
        {
            get { return level; }
            set { level = value; }
        }       
        [Category("字体设置")]
        public System.Drawing.Font Font
        {
            get { return font; }
            set { font = value; }
        }

        [Category("格点剖面 版本1.0")]
        [ReadOnly(true)]
        [DefaultValue("1.0")]
        public string AppVersion
        {
            get { return appVersion; }
            set { appVersion = value; }
        }       
        [Category("设置")]
        public bool 显示剖面窗口
        {
            get { return dispalProfilePanel; }
            set { dispalProfilePanel = value;
            // Setting one of the three display toggles true clears the other two. Setting it false
            // changes nothing else, so all three can end up false.
            if (value == true)
            {
                displayTprofilePanel = false;
                displayTOprofilePanel = false;
            }
            }
        }
        [Category("设置")]
        public bool 显示时间剖面
        {
            get { return displayTprofilePanel; }
            set { displayTprofilePanel = value;
            if (value == true)
            {
                dispalProfilePanel = false;
                displayTOprofilePanel = false;
            }
            }
        }
        [Category("设置")]
        public bool 时间水平剖面
        {
            get { return displayTOprofilePanel; }
            set
            {
                displayTOprofilePanel = value;
                if (value == true)
                {
                    dispalProfilePanel = false;
                    displayTprofilePanel = false;
                }
            }
        }



#endregion Propety

        //private fields------------------
        private static System.Drawing.Font font;
        private System.Drawing.Color     color;
        private string  appVersion;
        private int   level;
        private bool displayStaID;
        /// <summary>
        /// The profile panel is the toggle that starts out on.
        /// </summary>
        private bool dispalProfilePanel = true;
        private bool displayTprofilePanel = false;
        private bool displayTOprofilePanel = false;
    }
}
