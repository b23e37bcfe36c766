using System;
using System.Runtime.InteropServices;

namespace RALTATRA.SDK.UCBioBSP
{
    public partial class UCBioAPI
    {
        #region Type

        /// <summary>
        /// Type class
        /// </summary>
        public class Type
        {
            #region Definition

            public const int FALSE = 0;
            public const int TRUE = 1;
            /// <summary>
            /// Zero marks a handle that owns nothing. HFIR uses it both as its default and as the
            /// finalizer's skip condition.
            /// </summary>
            public const int INVALID_HANDLE = 0;
            /// <summary>
            /// Upper bound on device IDs; AUTO is 255, just above it.
            /// </summary>
            public const int MAX_DEVICE_NUM = 254;

            /// <summary>
            /// DEVICE_ID class
            /// </summary>
            public class DEVICE_ID
            {
                /// <summary>
                /// Device was not specified.
                /// </summary>
                public const Int16 NONE = 0;
                /// <summary>
                /// Specified to detect device name and open automatically in capture device.
                /// </summary>
                public const Int16 AUTO = 255;
            }

            /// <summary>
            /// DEVICE_NAME class
            /// </summary>
            public class DEVICE_NAME
            {
                public const byte FOH01 = 1;		// Optical
                public const byte FOM01 = 2;		// Optical
                public const byte FOH03 = 3;		// Optical
                public const byte HAM500 = 4;		// Hamster
                public const byte FOH01A = 5;		// Optical
                public const byte FOM01A = 6;		// Optical
                public const byte FPR02 = 7;		// Optical
                public const byte FSH01RF = 8;		// Optical
                public const byte FOH01RF = 9;		// Optical
                public const byte FR100 = 10;		// Futronic
                public const byte FPR02LFD = 11;	// Optical
                public const byte FOH01RFL = 12;	// Optical
                public const byte FSH01SC = 13;		// Optical
                /// <summary>
                /// Out of numeric order among the other names; the value is what matters, not the
                /// position.
                /// </summary>
                public const byte FPR02V30_W = 236;	// Sensor version 3.0 series
                public const byte FOH02SC = 18;		// Optical
                public const byte FOH02RF = 19;		// Optical
                public const byte FOH02SB = 20;		// Optical
                public const byte FPR02V30 = 21;	// Optical
                public const byte FOH02 = 22;		// Optical
                public const byte FOH02_W = 23;		// Optical
                public const byte FOH02SC_W = 24;	// Optical
                public const byte FOH02RF_W = 25;	// Optical
                public const byte FOH02SB_W = 26;	// Optical
                public const byte FOH02C = 27;		// Optical
                public const byte FOH02CSC = 30;		// Optical
                public const byte FOH02CRF = 31;		// Optical
                public const byte NUD_FDP02 = 241;	// USB 2.0
                public const byte NUD_FDU01 = 242;	// USB 2.0
                public const byte NUD_FDU11 = 243;	// USB 2.0
                public const byte NUD_FSC01 = 244;	// USB 2.0
                public const byte NUD_FDU03 = 245;	// USB 2.0
                public const byte NUD_FDU05 = 246;  // USB 2.0
                public const byte NUD_URU4KB = 161; // DigitalPersona U.are.U 4000B
                public const byte NUD_FPC6410 = 162; // FCtron FPC6410
            }

            /// <summary>
            /// TIMEOUT class
            /// <para>Use this if you want to set a capture timeout parameter.</para>
            /// </summary>
            public class TIMEOUT
            {
                /// <summary>
                /// Zero means wait without limit, not wait for no time.
                /// </summary>
                public const int INFINITE = 0;	// Unlimited waiting for time-out
                /// <summary>
                /// Negative values are sentinels, so a real timeout must be positive.
                /// </summary>
                public const int DEFAULT = -1;	// Work with default value
                public const int CONTINUOUS_CAPTURE = -2; // FOR continuous capture mode
            }

            /// <summary>
            /// WINDOW_STYLE class
            /// </summary>
            public class WINDOW_STYLE
            {
                /// <summary>
                /// POPUP is zero, so it is the style in effect when no other flag is OR-ed in.
                /// </summary>
                public const int POPUP = 0x00000000;			// Generates pop-up window and shows result when a capture is completed.
                public const int INVISIBLE = 0x00000001;		// Generates window, but does not show it on the screen when a capture is completed.
                public const int CONTINUOUS = 0x00000002;		// For continuous capture mode.
                /// <summary>
                /// The high flags can be OR-ed with POPUP, INVISIBLE or CONTINUOUS.
                /// </summary>
                public const int NO_FPIMG = 0x00010000;		// Does not show finger image at 320,240 area when capturing.
                public const int NO_WELCOME = 0x00020000;		// Does not show a caption of the main window at 240,67 area.
                public const int NO_TOPMOST = 0x00040000;		// Makes the main window be not TOP-MOST.
            }

            /// <summary>
            /// FIR_SECURITY_LEVEL class
            /// </summary>
            public class FIR_SECURITY_LEVEL
            {
                /// <summary>
                /// Levels run 1 to 9; zero is not a level.
                /// </summary>
                public const int LOWEST = 1;
                public const int LOWER = 2;
                public const int LOW = 3;
                public const int BELOW_NORMAL = 4;
                public const int NORMAL = 5;
                public const int ABOVE_NORMAL = 6;
                public const int HIGH = 7;
                public const int HIGHER = 8;
                public const int HIGHEST = 9;
            }

            #endregion

            #region Enumeration 

            /// <summary>
            /// FINGER_ID Enumuration
            /// </summary>
            public enum FINGER_ID
            {
                /// <summary>
                /// Numbering matches the finger order in DisableFingerForEnroll and NoMatchFinger:
                /// index 0 is unknown and 1 to 10 are the fingers.
                /// </summary>
                UNKNOWN = 0,		// UNKNOWN FINGER
                RIGHT_THUMB = 1,	// RIGHT THUMB
                RIGHT_INDEX = 2,	// RIGHT INDEX FINGER
                RIGHT_MIDDLE = 3,	// RIGHT MIDDLE FINGER
                RIGHT_RING = 4,	// RIGHT RING FINGER
                RIGHT_LITTLE = 5,	// RIGHT LITTLE FINGER
                LEFT_THUMB = 6,	// LEFT THUMB
                LEFT_INDEX = 7,	// LEFT INDEX FINGER
                LEFT_MIDDLE = 8,	// LEFT MIDDLE FINGER
                LEFT_RING = 9,	// LEFT RING FINGER
                LEFT_LITTLE = 10,	// LEFT LITTLE FINGER
            }

            /// <summary>
            /// FIR_DATA_TYPE Enumuration
            /// </summary>
            public enum FIR_DATA_TYPE
            {
                RAW = 0,			// Raw FIR
                INTERMEDIATE = 1,	// Intermediate FIR
                PROCESSED = 2,		// Processed FIR
                /// <summary>
                /// ENCRYPTED is 16, a separate bit from the 0 to 2 range.
                /// </summary>
                ENCRYPTED = 16		// Encrypted FIR
            }

            /// <summary>
            /// FIR_FORMAT Enumuration
            /// </summary>
            public enum FIR_FORMAT
            {
                /// <summary>
                /// STANDARD is the only format, and every wrapper overload without a format passes
                /// it.
                /// </summary>
                STANDARD = 1
            }

            /// <summary>
            /// IMG_TYPE Enumuration
            /// </summary>
            public enum IMG_TYPE
            {
                RAW = 1,
                BMP = 2,
                JPG = 3
            }

            /// <summary>
            /// TEMPLATE_FORMAT Enumuration
            /// </summary>
            public enum TEMPLATE_FORMAT
            {
                TEMPLATE_FORMAT_UNION400 = 0,
                TEMPLATE_FORMAT_ISO500 = 1,
                TEMPLATE_FORMAT_ISO600 = 2,
            }

            /// <summary>
            /// TEMPLATE_TYPE Enumuration
            /// </summary>
            public enum TEMPLATE_TYPE
            {
                /// <summary>
                /// Each value is the number the native side receives as the template type, passed
                /// through by cast.
                /// </summary>
                SIZE256 = 256,
                SIZE320 = 320,
                SIZE400 = 400,
                SIZE500 = 500,
                SIZE600 = 600,
                SIZE800 = 800
            }

            /// <summary>
            /// LIVE_DETECT_LEVEL Enumuration
            /// </summary>
            public enum LIVE_DETECT_LEVEL
            {
                /// <summary>
                /// Zero turns live detection off; the values run 1 to 4 from touch-only to highest.
                /// </summary>
                LIVE_DETECT_LEVEL_NONE = 0,
                LIVE_DETECT_LEVEL_TOUTCH_ONLY = 1,		// touch만 감지
                LIVE_DETECT_LEVEL_LOW = 2,		// 낮은
                LIVE_DETECT_LEVEL_HIGH = 3,		// 높은
                LIVE_DETECT_LEVEL_HIGHEST = 4		// 가장 높은
            }

            #endregion

            #region ETC (Estruct, union, delegate)

            /// <summary>
            /// FIR_PURPOSE Enumuration
            /// </summary>
            public enum FIR_PURPOSE
            {
                VERIFY = 1,		// Verify is specified.
                /// <summary>
                /// The native side receives these numbers as UInt16 purposes.
                /// </summary>
                DENTIFY = 2,	// Identify is specified.
                ENROLL = 3,		// Enroll is specified.
                ENROLL_FOR_VERIFICATION_ONLY = 4,// Enroll for Verification(1:1) is considered to perform the task.
                ENROLL_FOR_IDENTIFICATION_ONLY = 5,	// Enroll for Verification(1:N) is considered to perform the task.
                AUDIT = 6,		// Audit is specified.
                UPDATE = 16		// Result data(Encrypted) of the UpdateTemplate is specified.
            }

            /// <summary>
            /// DEVICE_INFO_0 구조체
            /// </summary>
            public struct DEVICE_INFO_0
            {
                /// <summary>
                /// StructureType must be 0 when passed to native calls; the wrappers force that.
                /// </summary>
                public uint StructureType;	// Structure type(관련구조체 : DEVICE_INFO_0)
                public uint ImageWidth;		// 이미지 넓이
                public uint ImageHeight;	// 이미지 높이
                /// <summary>
                /// Brightness, contrast and gain share the 0 to 32 range with 16 as the default.
                /// </summary>
                public uint Brightness;		// 장치 밝기 정보 0~32(기본값 : 16)
                public uint Contrast;		// 장치 대비 정보 0~32(기본값 : 16)
                public uint Gain;			// 장치 Gain 정보 0~32(기본값 : 16)
            }

            /// <summary>
            /// DEVICE_INFO_EX 구조체
            /// </summary>
            public struct DEVICE_INFO_EX
            {
                public Int16 NameID;		// 장치 타입에 대한 코드 (DEVICE_NAME 참조)
                public UInt16 Instance;		// Device Instance
                /// <summary>
                /// Managed string fields replace the fixed native character arrays, so this struct
                /// is not a native layout.
                /// </summary>
                public string Name;			// 장치 Name
                public string Description;	// 장치 Description
                public string Dll;			// Device가 필요한 관련 Drivers (있는 경우 BSP가 필요한 Dll 및 함수)
                public string Sys;			// Device가 필요한 관련 Drivers (있는 경우 BSP가 필요한 Sys)
                public uint Brightness;		// 밝기 정보 0~32(기본값 : 16)
                public uint Contrast;		// 대비 정보 0~32(기본값 : 16)
                public uint Gain;			// Gain 정보 0~32(기본값 : 16)
                public uint Reserved1;		// 확장 명령을 위해 Reserved
                public uint Reserved2;		// 확장 명령을 위해 Reserved
                public uint Reserved3;		// 확장 명령을 위해 Reserved
                public uint Reserved4;		// 확장 명령을 위해 Reserved
                public uint Reserved5;		// 확장 명령을 위해 Reserved
                public uint Reserved6;		// 확장 명령을 위해 Reserved
                public uint Reserved7;		// 확장 명령을 위해 Reserved
                public uint Reserved8;		// 확장 명령을 위해 Reserved
            }

            /// <summary>
            /// FIR_DATE 구조체
            /// </summary>
            public struct FIR_DATE
            {
                public ushort Year;		// Year Information
                public byte Month;		// Month Information
                public byte Day;		// Day Information
            }

            /// <summary>
            /// FIR_UUID_INFO 구조체
            /// </summary>
            public struct FIR_UUID_INFO
            {
                public uint Index;
                public byte UUID1;
                public byte UUID2;
                public byte UUID3;
                public byte UUID4;
                public byte UUID5;
                public byte UUID6;
                public byte UUID7;
                public byte UUID8;
                public byte UUID9;
                public byte UUID10;
                public byte UUID11;
                public byte UUID12;
                public byte UUID13;
                public byte UUID14;
                public byte UUID15;
                public byte UUID16;
            }

            /// <summary>
            /// FIR_OPTIONAL_DATA 구조체
            /// </summary>
            public struct FIR_OPTIONAL_DATA
            {
                public uint Length;			// Total Length of Optional data
                /// <summary>
                /// The UUID block is a 4-byte index plus 16 UUID bytes, 20 bytes in all.
                /// </summary>
                public FIR_UUID_INFO UUIDInfo;// UUID 16byte(Index 4byte + Data 16byte)
                public uint PIN1;            // Personal Identification Number 1
                public uint PIN2;            // Personal Identification Number 2
                public uint Privilege;       // Authority of operator who create FIR
                public uint SiteID;          // CSN(공장고유 시리얼 번호) 또는 회사고유번호로 
                public FIR_DATE IssueDate;    // Issue date of certificate
                public FIR_DATE ExpireDate;   // Expire date of certificate
                public UInt32 Reserved;		// Reserved for extended command
            }

            /// <summary>
            /// FIR_HEADER 구조체
            /// </summary>
            public struct FIR_HEADER
            {
                /// <summary>
                /// Header layout is passed to native code by pointer, so field order and widths
                /// must not change.
                /// </summary>
                public uint Length;			// Total length of FIR header
                public uint DataLength;		// Total length of FIR data block
                /// <summary>
                /// The high byte is the major version and the low byte the minor, so 0x0100 is
                /// version 1.0.
                /// </summary>
                public ushort Version;		// Major version and Minor version of FIR data (0x0100 – version 1.0)
                public ushort DataType;		// FIR_DATA_TYPE enumeration
                public ushort Purpose;		// FIR_PURPOSE enumeration
                /// <summary>
                /// Quality ranges from 0 to 9.
                /// </summary>
                public ushort Quality;		// FIR quality (0 – 9)
                public FIR_OPTIONAL_DATA OptionalData;// Optional Data
                public uint Reserved;		// Reserved for extended command
            }

            /// <summary>
            /// HFIR(FIR_ID) 구조체
            /// </summary>
            public class HFIR
            {
                /// <summary>
                /// Raw native handle; zero means no handle is owned.
                /// </summary>
                public uint hFIR;   // FIR Handle

                /// <summary>
                /// A private import lets the finalizer free the handle without reaching the outer
                /// class.
                /// </summary>
                [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_FreeFIRHandle")]
                private static extern uint UCBioAPI_FreeFIRHandle(uint hFIR);

                public HFIR()
                {
                    hFIR = INVALID_HANDLE;
                }
                public HFIR(uint hNewFIR)
                {
                    hFIR = hNewFIR;
                }
                /// <summary>
                /// Each HFIR frees its handle once, on finalization. Two HFIRs built from the same
                /// raw value would free it twice.
                /// </summary>
                ~HFIR()
                {
                    if (hFIR != INVALID_HANDLE)
                    {
                        UCBioAPI_FreeFIRHandle(hFIR);
                    }
                }
            }

            /// <summary>
            /// Structure pointer of FIR
            /// </summary>
            public class FIR
            {
                public uint Format; // Format of FIR Structure
                public FIR_HEADER Header; // Header structure of FIR
                /// <summary>
                /// Managed copy of the native data block; its length should equal
                /// Header.DataLength.
                /// </summary>
                public byte[] Data; // Pointer of a FIR Data
            }

            /// <summary>
            /// FIR_PAYLOAD 구조체
            /// </summary>
            public class FIR_PAYLOAD
            {
                public string Data; // Pointer of payload data
            }

            /// <summary>
            /// FIR_TEXTENCODE 구조체
            /// </summary>
            public class FIR_TEXTENCODE
            {
                public bool IsWideChar; // Whether wide char or not


                public string TextFIR; // Pointer to a TextFIR data
            }

            /// <summary>
            /// INPUT_FIR_FORM Enumuration
            /// </summary>
            public enum INPUT_FIR_FORM
            {
                /// <summary>
                /// The numbers continue from the values the native union expects; 0 and 1 are not
                /// used here.
                /// </summary>
                HANDLE = 2,		// InputFIR is a HFIR.
                FULLFIR = 3,    // InputFIR is a FIR.
                TEXTENCODE = 4	// InputFIR is a FIR_TEXTENCODE.
            }

            /// <summary>
            /// UnionFIR 구조체
            /// </summary>
            public struct UnionFIR
            {
                /// <summary>
                /// Only the member named by INPUT_FIR.Form is read; the others may stay null.
                /// </summary>
                public HFIR FIRinBSP;
                public FIR FIR;
                public FIR_TEXTENCODE TextFIR;
            }

            /// <summary>
            /// INPUT_FIR 구조체
            /// </summary>
            public class INPUT_FIR
            {
                public INPUT_FIR_FORM Form; // InputFIR Form(INPUT_FIR_FORM Type)
                public UnionFIR InputFIR; // Structure of input FIR
            }

            /// <summary>
            /// WINDOW_OPTION_2 클래스
            /// </summary>
            public class WINDOW_OPTION_2
            {
                /// <summary>
                /// Fingerprint silhouette's foreground color
                /// </summary>
                public byte[] FPForeColor = new byte[3];

                /// <summary>
                /// Fingerprint silhouette's background color
                /// </summary>
                public byte[] FPBackColor = new byte[3];

                /// <summary>
                /// Finger enable/disable when enrolling(Left Hand : six to ten, Right Hand : one to five). If disabled, you don't need to enroll a disabled finger.
                /// </summary>
                public byte[] DisableFingerForEnroll = new byte[10];

                /// <summary>
                /// Reserved for extended command
                /// </summary>
                public uint Reserved1;

                /// <summary>
                /// Reserved for extended command
                /// </summary>
                public IntPtr Reserved2;
            }

            /// <summary>
            /// CALLBACK_INFO_0 구조체
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public class CALLBACK_INFO_0
            {
                /// <summary>
                /// Sequential layout because this class is marshalled with StructureToPtr into the
                /// native callback record (24 bytes on a 64-bit machine).
                /// </summary>
                internal UInt32 CallBackType;
                /// <summary>
                /// The delegate is turned into a native function pointer; it must stay referenced
                /// while native code can call it, or the garbage collector may collect it.
                /// </summary>
                [MarshalAs(UnmanagedType.FunctionPtr)]
                public WINDOW_CALLBACK_0 CallBackFunction;
                public IntPtr UserCallBackParam;

                public CALLBACK_INFO_0()
                {
                    // Type 0 identifies the capture-progress callback record.
                    CallBackType = 0x00000000;
                    CallBackFunction = null;
                    UserCallBackParam = IntPtr.Zero;
                }
            }


            // 상기 CALLBACK_INFO_0 구조체의 필드인 CallBackFunction 이 가리키는 콜백 함수 WINDOW_CALLBACK_0 에 전달되는 Param
            public struct WINDOW_CALLBACK_PARAM_0
            {
                public UInt32 Quality;
                public IntPtr ImageBuf;
                public UInt32 DeviceError;
                public UInt32 Reserved1;
                public UInt32 Reserved2;
                public UInt32 Reserved3;
                public UInt32 Reserved4;
                public UInt32 Reserved5;
                public UInt32 Reserved6;
                public UInt32 Reserved7;
                public UInt32 Reserved8;
                public IntPtr ReservedPtr;
            }

            // CALLBACK_INFO_0 구조체의 필드인 CallBackFunction 이 가리키는 콜백 함수의 Prototype
            public delegate UInt32 WINDOW_CALLBACK_0(ref WINDOW_CALLBACK_PARAM_0 pParam0, IntPtr pUserParam);

            /// <summary>
            /// CALLBACK_INFO_1 구조체
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public class CALLBACK_INFO_1
            {
                internal UInt32 CallBackType;
                [MarshalAs(UnmanagedType.FunctionPtr)]
                public WINDOW_CALLBACK_1 CallBackFunction;
                public IntPtr UserCallBackParam;

                public CALLBACK_INFO_1()
                {
                    // Type 1 identifies the capture-finished callback record.
                    CallBackType = 0x00000001;
                    CallBackFunction = null;
                    UserCallBackParam = IntPtr.Zero;
                }
            }


            // 상기 CALLBACK_INFO_1 구조체의 필드인 CallBackFunction 이 가리키는 콜백 함수 WINDOW_CALLBACK_1 에 전달되는 Param
            public struct WINDOW_CALLBACK_PARAM_1
            {
                public UInt32 Result;
                public UInt32 StartTime;
                public UInt32 CapTime;
                public UInt32 EndTime;
                public UInt32 Reserved1;
                public UInt32 Reserved2;
                public UInt32 Reserved3;
                public UInt32 Reserved4;
                public UInt32 Reserved5;
                public UInt32 Reserved6;
                public UInt32 Reserved7;
                public UInt32 Reserved8;
                public IntPtr ReservedPtr;
            }

            // CALLBACK_INFO_1 구조체의 필드인 CallBackFunction 이 가리키는 콜백 함수의 Prototype
            public delegate UInt32 WINDOW_CALLBACK_1(ref WINDOW_CALLBACK_PARAM_1 pParam1, IntPtr pUserParam);

            /// <summary>
            /// WINDOW_OPTION 구조체
            /// </summary>
            public class WINDOW_OPTION
            {
                /// <summary>
                /// Window option.
                /// <para>Constant variable name defined in the library for the demonstration.</para>
                /// </summary>
                public uint WindowStyle;

                /// <summary>
                /// Parent window to invoke window.(Default : 0).
                /// </summary>
                public uint ParentWnd;

                /// <summary>
                /// Specifies a finger window. 
                /// <para>If you want to use as margin instead of a window handle, type in a window handle of window to display the fingerprint image shaped like finger and left wider than 320pixel width.</para>
                /// </summary>
                public uint FingerWnd;

                /// <summary>
                /// Callback function or window message information during a capture process
                /// </summary>
                public CALLBACK_INFO_0 CaptureCallBackInfo;

                /// <summary>
                /// Callback function or window message information after a capture process is completed.
                /// </summary>
                public CALLBACK_INFO_1 FinishCallBackInfo;

                /// <summary>
                /// Guide message under fingerprint image. sizeof(64 bytes)
                /// </summary>
                public string CaptionMsg;

                /// <summary>
                /// Cancel message for Spoof condition. sizeof(64 bytes)
                /// </summary>
                public string CancelMsg;

                /// <summary>
                /// Additional window options (WINDOW_OPTION_2).
                /// </summary>
                public WINDOW_OPTION_2 Option2;

                /// <summary>
                /// Reserved for extended command.
                /// </summary>
                public IntPtr Reserved1;

                /// <summary>
                /// Reserved for extended command.
                /// </summary>
                public IntPtr Reserved2;

                public unsafe WINDOW_OPTION()
                {
                    // The defaults give a popup window with no parent, callbacks, captions or
                    // extra options, which ConvertWindowOption turns into an almost all-zero
                    // native struct.
                    WindowStyle = WINDOW_STYLE.POPUP;
                    ParentWnd = 0;
                    FingerWnd = 0;
                    CaptureCallBackInfo = null;
                    FinishCallBackInfo = null;
                    CaptionMsg = null;
                    CancelMsg = null;
                    Option2 = null;
                    Reserved1 = new IntPtr(0);
                    Reserved2 = new IntPtr(0);
                }
            }


            /// <summary>
            /// MATCH_OPTION_0 구조체
            /// </summary>
            public class MATCH_OPTION_0
            {
                /// <summary>
                /// Structure type(related structure : MATCH_OPTION_0)
                /// </summary>
                public byte StructureType;
                /// <summary>
                /// Unknown(0)
                /// </summary>
                public uint Reserved1;
                public uint Reserved2;
                public uint Reserved3;
                public uint Reserved4;
                public uint Reserved5;
                public uint Reserved6;
                public uint Reserved7;
                public uint Reserved8;
                /// <summary>
                /// Eleven flags ordered like FINGER_ID: 0 is unknown, 1 to 10 are the fingers.
                /// </summary>
                public byte[] NoMatchFinger = new byte[11];
            }

            #endregion

            #region Type Structures
            public struct INIT_INFO_0
            {
                public uint StructureType;			// Structure type(관련구조체 : INIT_INFO_0)
                public uint MaxFingersForEnroll;	// Maximum number of enroll fingers
                public uint NecessaryEnrollNum;		// Necessary number of enroll samples
                public uint SamplesPerFinger;		// Number of samples per finger
                public uint DefaultTimeout;
                public uint SecurityLevelForEnroll;
                /// <summary>
                /// Security level 1 to 9; the default is 7.
                /// </summary>
                public uint SecurityLevelForVerify;	// Security level of verification 1 ~ 9 (Default = 7) / (MaximumNumber × 100 ÷ 128) <= [FAR Value] <= (MaximumNumber × 1000 ÷ 128). When existing is an ID and new is a sample: e.g. considering ID001_1, ID002_2 and ID003_1, TryCountMax = 9 (number of sample count × security level), TryCount min = 1 (number of sample count × security level /1000) THRESHOLD_LEVEL_VERIFY_7
                public uint SecurityLevelForIdentify;
                public uint TemplateFormat;			// FIR format 
                public uint LiveDetectLevel;		// Live detect level
                public uint Reserved1;				// Reserved for extended command
                public uint Reserved2;				// Reserved for extended command
            }

            /// <summary>
            /// VERSION 구조체
            /// </summary>
            public struct VERSION
            {
                public ushort Major1;
                public ushort Major2;
                public ushort Minor1;
                public ushort Minor2;
            }

            #endregion
        }

        #endregion
    }
}
