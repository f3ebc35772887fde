/*
 * Holds the constants of the PTZ keyboard message protocol: frame lengths and link text,
 * single-character switch and key codes, and joystick byte codes. Two helpers turn joystick bytes
 * into normalized speeds. Pan/tilt speed is read from two hexadecimal digit bytes scaled by 0x40,
 * and zoom speed comes from a fixed table of nine steps.
 */
using System;
namespace Ion.Services.Ports.PtzKeyboard
{
    /// <summary>
    /// Lengths of each message kind, each shown beside a sample frame.
    /// </summary>
    public class WVCU980Constants
    {
        //[Cu650<CR>]
        public const int LinkCodeLength = 6;
        //[c nnn<CR>]
        public const int PushSwitchLength = 3;
        //[j xxyyy<CR>]
        public const int JoystickLength = 7;
        //[zzs<CR>]
        public const int SpecialPlaybackSwitchLength = 4;
        //[l 0 Camera : A <CR>]
        public const int LcdInfoLength = 29;

        public const string LinkCodeData = "CU650";
        public const int LcdLineLength = 16;
    }

    /// <summary>
    /// KeyOn and KeyOff are the two switch-state characters, and the other constants give the
    /// single character that identifies each push switch. Codes are case-sensitive, so 'A'
    /// (MON_ESC) and 'a' (Reserved_a) are different keys.
    /// </summary>
    public class WVCU980Keys
    {
        //Switch code
        public const char KeyOn='+';
        public const char KeyOff='-';
        //Push switch codes
        public const char Num1='1';
        public const char Num2='2';
        public const char Num3='3';
        public const char Num4='4';
        public const char Num5='5';
        public const char Num6='6';
        public const char Num7='7';
        public const char Num8='8';
        public const char Num9='9';
        public const char Num0='0';
        public const char MON_ESC='A';
        public const char CAM_SET='B';
        public const char GROUP='C';
        public const char PRESET_PGM='D';
        public const char Reserved_E='E';
        public const char Reserved_F='F';
        public const char MINUS='G';
        public const char PLUS='H';
        public const char SEL='I';
        public const char STOP='J';
        public const char PLAY='K';
        public const char REC_START_STOP='L';
        public const char SHIFT='M';
        public const char CLEAR='N';
        public const char F7='O';
        public const char Reserved_P='P';
        public const char Reserved_Q='Q';
        public const char F5='R';
        public const char F6='S';
        public const char Reserved_T='T';
        public const char MULTI_SCRN='U';
        public const char Reserved_V='V';
        public const char Reserved_W='W';
        public const char Reserved_X='X';
        public const char SEQ_STOP='Y';
        public const char GO_TO_LAST='Z';
        public const char Reserved_a='a';
        public const char Reserved_b='b';
        public const char Reserved_c='c';
        public const char F9='d';
        public const char F10='e';
        public const char F8='f';
        public const char Reserved_g='g';
        public const char MENU='h';
        public const char F1='i';
        public const char F2='j';
        public const char F3='k';
        public const char F4='l';
        public const char EXIT='m';
        public const char ENTER_LOGOUT='n';
        public const char AUTO_FOCUS='o';
        public const char IRIS_CLOSE='p';
        public const char IRIS_OPEN='q';
        public const char FOCUS_NEAR='r';
        public const char FOCUS_FAR='s';
        public const char A='t';
        public const char B='u';
        public const char PAUSE='v';
        public const char REVSKIP_PREVRECORD='w';
        public const char SKIP_NEXTRECORD='x';
        public const char Reserved_y='y';
        public const char Reserved_z='z';
    }

    /// <summary>
    /// Pan/tilt directions use 0x61 through 0x68 with 0x40 as stop. Zoom uses 0x30 as stop, 0x31 to
    /// 0x34 for tele and 0x35 to 0x38 for wide.
    /// </summary>
    public class WVCU980Joystick
    {
        public const byte PanTilt_Stop = 0x40;
        public const byte PanTilt_Left = 0x61;
        public const byte PanTilt_UpLeft = 0x62;
        public const byte PanTilt_Up = 0x63;
        public const byte PanTilt_UpRight = 0x64;
        public const byte PanTilt_Right = 0x65;
        public const byte PanTilt_DownRight = 0x66;
        public const byte PanTilt_Down = 0x67;
        public const byte PanTilt_DownLeft = 0x68;

        public const byte Zoom_Stop = 0x30;
        public const byte Zoom_Tele1 = 0x31;
        public const byte Zoom_Tele2 = 0x32;
        public const byte Zoom_Tele3 = 0x33;
        public const byte Zoom_Tele4 = 0x34;
        public const byte Zoom_Wide1 = 0x35;
        public const byte Zoom_Wide2 = 0x36;
        public const byte Zoom_Wide3 = 0x37;
        public const byte Zoom_Wide4 = 0x38;

        /// <summary>
        /// Has the same value, 0x30, as Zoom_Stop.
        /// </summary>
        public static byte PanTilt_NOP = 0x30;
        /// <summary>
        /// Divisor for PanTiltStepToSpeed, so a two-digit hex step of 0x40 maps to 1.0. It is
        /// static but not const, so changing it rescales every later result.
        /// </summary>
        public static int PanTilt_MaxPSeed = 0x40;

        /// <summary>
        /// Treats the two bytes as characters, joins them into a two-digit hex string and divides
        /// its value by PanTilt_MaxPSeed. For example, '2' and '0' form "20", which is 32, giving
        /// 0.5. The result is never negative and can reach 255/64 for "FF". A byte that is not a
        /// hex digit character makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public static double PanTiltStepToSpeed(byte P1, byte P2)
        {
            return Convert.ToInt32(String.Format("{0}{1}", (char)P1, (char)P2),16) / (double)PanTilt_MaxPSeed;
        }

        /// <summary>
        /// Maps tele steps to +0.25 through +1.0 and wide steps to -0.25 through -1.0 in quarter
        /// steps; for example, Zoom_Wide2 (0x36) gives -0.5. A byte outside the table matches no
        /// case and returns 0.0, the same as Zoom_Stop.
        /// </summary>
        public static double ZoomStepToSpeed(byte step)
        {
            double speed = 0.0;
            switch (step)
            {
                case Zoom_Stop:
                    speed = 0.0;
                    break;
                case Zoom_Tele1:
                    speed = 0.25;
                    break;
                case Zoom_Tele2:
                    speed = .5;
                    break;
                case Zoom_Tele3:
                    speed = .75;
                    break;
                case Zoom_Tele4:
                    speed = 1.0;
                    break;
                case Zoom_Wide1:
                    speed = -.25;
                    break;
                case Zoom_Wide2:
                    speed = -.5;
                    break;
                case Zoom_Wide3:
                    speed = -.75;
                    break;
                case Zoom_Wide4:
                    speed = -1.0;
                    break;
            }
            return speed;
        }
    }
}
