/*
 * Declares the native-layout structs that the wrappers pass by pointer to UCBioBSP.dll: callback
 * records, device info, FIR, payload, text-encoded FIR, the input FIR with its pointer union,
 * match options and window options. The structs hold raw pointers and fixed runs of inline bytes,
 * so the wrapper methods fill them from the public Type classes, allocate any memory they point
 * to, and free it after the native call. Field order and sizes must match the native declarations,
 * because the code uses these structs through pointers, sizeof and stackalloc.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTATRA.SDK.UCBioBSP
{
    public partial class UCBioAPI
    {
        #region PInvoke Structures

        /// <summary>
        /// A 32-bit type tag followed by two pointers; on a 64-bit process the tag is padded to 8
        /// bytes, which gives 24 bytes in all. Wrappers stackalloc this size and copy a
        /// Type.CALLBACK_INFO_0 or CALLBACK_INFO_1 into it with StructureToPtr, so its layout must
        /// match those sequential classes.
        /// </summary>
        internal struct _UCBioAPI_CALLBACK_INFO
        {
            internal UInt32 CallBackType;
            /// <summary>
            /// A raw function pointer built by the marshaller from the delegate. It does not keep
            /// the delegate alive, so the callers use GC.KeepAlive around the native call.
            /// </summary>
            internal unsafe void* CallBackFunction;
            internal unsafe void* UserCallBackParam;
        }

        /// <summary>
        /// One element of the array that EnumerateDeviceEx reads by index, so its size sets the
        /// stride between devices.
        /// </summary>
        internal struct _UCBioAPI_DEVICE_INFO_EX
        {
            internal Int16 NameID;
            internal UInt16 Instance;

            /// <summary>
            /// Sixty-four one-byte fields in a row stand for a 64-byte character array.
            /// ConvertDeviceString takes &amp;Name01 with size 64 and reads on until a zero or the
            /// 64th byte, so these fields must stay contiguous and in order.
            /// </summary>
            internal sbyte Name01, Name02, Name03, Name04, Name05, Name06, Name07, Name08;
            internal sbyte Name09, Name10, Name11, Name12, Name13, Name14, Name15, Name16;
            internal sbyte Name17, Name18, Name19, Name20, Name21, Name22, Name23, Name24;
            internal sbyte Name25, Name26, Name27, Name28, Name29, Name30, Name31, Name32;
            internal sbyte Name33, Name34, Name35, Name36, Name37, Name38, Name39, Name40;
            internal sbyte Name41, Name42, Name43, Name44, Name45, Name46, Name47, Name48;
            internal sbyte Name49, Name50, Name51, Name52, Name53, Name54, Name55, Name56;
            internal sbyte Name57, Name58, Name59, Name60, Name61, Name62, Name63, Name64;

            /// <summary>
            /// The description is 256 bytes, read from &amp;Description001 with size 256.
            /// </summary>
            internal sbyte Description001, Description002, Description003, Description004, Description005, Description006, Description007, Description008;
            internal sbyte Description009, Description010, Description011, Description012, Description013, Description014, Description015, Description016;
            internal sbyte Description017, Description018, Description019, Description020, Description021, Description022, Description023, Description024;
            internal sbyte Description025, Description026, Description027, Description028, Description029, Description030, Description031, Description032;
            internal sbyte Description033, Description034, Description035, Description036, Description037, Description038, Description039, Description040;
            internal sbyte Description041, Description042, Description043, Description044, Description045, Description046, Description047, Description048;
            internal sbyte Description049, Description050, Description051, Description052, Description053, Description054, Description055, Description056;
            internal sbyte Description057, Description058, Description059, Description060, Description061, Description062, Description063, Description064;
            internal sbyte Description065, Description066, Description067, Description068, Description069, Description070, Description071, Description072;
            internal sbyte Description073, Description074, Description075, Description076, Description077, Description078, Description079, Description080;
            internal sbyte Description081, Description082, Description083, Description084, Description085, Description086, Description087, Description088;
            internal sbyte Description089, Description090, Description091, Description092, Description093, Description094, Description095, Description096;
            internal sbyte Description097, Description098, Description099, Description100, Description101, Description102, Description103, Description104;
            internal sbyte Description105, Description106, Description107, Description108, Description109, Description110, Description111, Description112;
            internal sbyte Description113, Description114, Description115, Description116, Description117, Description118, Description119, Description120;
            internal sbyte Description121, Description122, Description123, Description124, Description125, Description126, Description127, Description128;
            internal sbyte Description129, Description130, Description131, Description132, Description133, Description134, Description135, Description136;
            internal sbyte Description137, Description138, Description139, Description140, Description141, Description142, Description143, Description144;
            internal sbyte Description145, Description146, Description147, Description148, Description149, Description150, Description151, Description152;
            internal sbyte Description153, Description154, Description155, Description156, Description157, Description158, Description159, Description160;
            internal sbyte Description161, Description162, Description163, Description164, Description165, Description166, Description167, Description168;
            internal sbyte Description169, Description170, Description171, Description172, Description173, Description174, Description175, Description176;
            internal sbyte Description177, Description178, Description179, Description180, Description181, Description182, Description183, Description184;
            internal sbyte Description185, Description186, Description187, Description188, Description189, Description190, Description191, Description192;
            internal sbyte Description193, Description194, Description195, Description196, Description197, Description198, Description199, Description200;
            internal sbyte Description201, Description202, Description203, Description204, Description205, Description206, Description207, Description208;
            internal sbyte Description209, Description210, Description211, Description212, Description213, Description214, Description215, Description216;
            internal sbyte Description217, Description218, Description219, Description220, Description221, Description222, Description223, Description224;
            internal sbyte Description225, Description226, Description227, Description228, Description229, Description230, Description231, Description232;
            internal sbyte Description233, Description234, Description235, Description236, Description237, Description238, Description239, Description240;
            internal sbyte Description241, Description242, Description243, Description244, Description245, Description246, Description247, Description248;
            internal sbyte Description249, Description250, Description251, Description252, Description253, Description254, Description255, Description256;

            /// <summary>
            /// The Dll field is 64 bytes, read from &amp;Dll01 with size 64.
            /// </summary>
            internal sbyte Dll01, Dll02, Dll03, Dll04, Dll05, Dll06, Dll07, Dll08;
            internal sbyte Dll09, Dll10, Dll11, Dll12, Dll13, Dll14, Dll15, Dll16;
            internal sbyte Dll17, Dll18, Dll19, Dll20, Dll21, Dll22, Dll23, Dll24;
            internal sbyte Dll25, Dll26, Dll27, Dll28, Dll29, Dll30, Dll31, Dll32;
            internal sbyte Dll33, Dll34, Dll35, Dll36, Dll37, Dll38, Dll39, Dll40;
            internal sbyte Dll41, Dll42, Dll43, Dll44, Dll45, Dll46, Dll47, Dll48;
            internal sbyte Dll49, Dll50, Dll51, Dll52, Dll53, Dll54, Dll55, Dll56;
            internal sbyte Dll57, Dll58, Dll59, Dll60, Dll61, Dll62, Dll63, Dll64;

            /// <summary>
            /// The Sys field is 64 bytes, read from &amp;Sys01 with size 64.
            /// </summary>
            internal sbyte Sys01, Sys02, Sys03, Sys04, Sys05, Sys06, Sys07, Sys08;
            internal sbyte Sys09, Sys10, Sys11, Sys12, Sys13, Sys14, Sys15, Sys16;
            internal sbyte Sys17, Sys18, Sys19, Sys20, Sys21, Sys22, Sys23, Sys24;
            internal sbyte Sys25, Sys26, Sys27, Sys28, Sys29, Sys30, Sys31, Sys32;
            internal sbyte Sys33, Sys34, Sys35, Sys36, Sys37, Sys38, Sys39, Sys40;
            internal sbyte Sys41, Sys42, Sys43, Sys44, Sys45, Sys46, Sys47, Sys48;
            internal sbyte Sys49, Sys50, Sys51, Sys52, Sys53, Sys54, Sys55, Sys56;
            internal sbyte Sys57, Sys58, Sys59, Sys60, Sys61, Sys62, Sys63, Sys64;

            /// <summary>
            /// The numeric fields come after 4 bytes of NameID and Instance plus 64 + 256 + 64 + 64
            /// = 448 character bytes, so Brightness sits at offset 452, which is already 4-aligned.
            /// </summary>
            internal UInt32 Brightness;
            internal UInt32 Contrast;
            internal UInt32 Gain;
            /// <summary>
            /// Copied field by field into DEVICE_INFO_EX.Reserved1 through Reserved8.
            /// </summary>
            internal UInt32 Reserved01;
            internal UInt32 Reserved02;
            internal UInt32 Reserved03;
            internal UInt32 Reserved04;
            internal UInt32 Reserved05;
            internal UInt32 Reserved06;
            internal UInt32 Reserved07;
            internal UInt32 Reserved08;
        }

        /// <summary>
        /// Data points to Header.DataLength bytes. When the native side fills this struct, as in
        /// GetFIRFromHandle, UCBioAPI_FreeFIR releases it. When ConvertInputFIR builds one, the
        /// struct and Data come from AllocHGlobal and ClearInputFIR frees both.
        /// </summary>
        internal struct _UCBioAPI_FIR
        {
            internal UInt32 Format;
            /// <summary>
            /// The public FIR_HEADER struct is embedded by value, so that struct's field layout is
            /// part of this one.
            /// </summary>
            internal Type.FIR_HEADER Header;
            internal unsafe byte* Data;
        }

        /// <summary>
        /// Length counts the bytes at Data. ConvertPayload sets it without the terminator, and
        /// ReadPayload reads exactly Length bytes before it calls UCBioAPI_FreePayload.
        /// </summary>
        internal struct _UCBioAPI_FIR_PAYLOAD
        {
            internal UInt32 Length;
            internal unsafe byte* Data;
        }

        /// <summary>
        /// A nonzero IsWideChar means TextFIR points to UTF-16 text even though it is typed sbyte*;
        /// zero means ANSI text.
        /// </summary>
        internal struct _UCBioAPI_FIR_TEXTENCODE
        {
            internal Int32 IsWideChar;
            internal unsafe sbyte* TextFIR;
        }

        /// <summary>
        /// Form holds the INPUT_FIR_FORM value (2 handle, 3 full FIR, 4 text), which tells which
        /// member of the union below is valid.
        /// </summary>
        internal struct _UCBioAPI_INPUT_FIR
        {
            internal byte Form;
            internal _UnionFIR InputFIR;
        }

        /// <summary>
        /// StructureType is followed by 11 per-finger bytes in FINGER_ID order, 0 (unknown) to 10
        /// (left little). That makes 12 bytes, so Reserved1 starts at offset 12 with no padding.
        /// </summary>
        internal struct _UCBioAPI_MATCH_OPTION_0
        {
            internal byte StructureType;
            internal byte NoMatchFinger_Unknown;
            internal byte NoMatchFinger_RT;
            internal byte NoMatchFinger_RI;
            internal byte NoMatchFinger_RM;
            internal byte NoMatchFinger_RR;
            internal byte NoMatchFinger_RL;
            internal byte NoMatchFinger_LT;
            internal byte NoMatchFinger_LI;
            internal byte NoMatchFinger_LM;
            internal byte NoMatchFinger_LR;
            internal byte NoMatchFinger_LL;
            internal UInt32 Reserved1;
            internal UInt32 Reserved2;
            internal UInt32 Reserved3;
            internal UInt32 Reserved4;
            internal UInt32 Reserved5;
            internal UInt32 Reserved6;
            internal UInt32 Reserved7;
            internal UInt32 Reserved8;
        }

        /// <summary>
        /// ConvertWindowOption sets Length to sizeof this struct. Window handles travel as UInt32.
        /// </summary>
        internal struct _UCBioAPI_WINDOW_OPTION
        {
            internal UInt32 Length;
            internal UInt32 WindowStyle;
            internal UInt32 ParentWnd;
            internal UInt32 FingerWnd;
            /// <summary>
            /// Both callback records are embedded by value, each in the layout that StructureToPtr
            /// produced.
            /// </summary>
            internal _UCBioAPI_CALLBACK_INFO CaptureCallBackInfo;
            internal _UCBioAPI_CALLBACK_INFO FinishCallBackInfo;
            /// <summary>
            /// These are ANSI copies from StringToHGlobalAnsi, and ClearWindowOption frees them.
            /// Each stays null when the caller gives no text.
            /// </summary>
            internal unsafe sbyte* CaptionMsg;
            internal unsafe sbyte* CancelMsg;
            /// <summary>
            /// This is null unless the caller supplied WINDOW_OPTION_2; when set, it is one
            /// AllocHGlobal block that ClearWindowOption frees.
            /// </summary>
            internal unsafe _UCBioAPI_WINDOW_OPTION_2* Option2;
        }

        /// <summary>
        /// Three foreground RGB bytes, three background RGB bytes, then ten enroll flags from right
        /// thumb to left little, with no unknown-finger slot as MATCH_OPTION_0 has. That is 16
        /// bytes, so Reserved1 starts at offset 16.
        /// </summary>
        internal struct _UCBioAPI_WINDOW_OPTION_2
        {
            internal byte FPForeColorR;
            internal byte FPForeColorG;
            internal byte FPForeColorB;
            internal byte FPBackColorR;
            internal byte FPBackColorG;
            internal byte FPBackColorB;
            internal byte DisableFingerForEnrollRT;
            internal byte DisableFingerForEnrollRI;
            internal byte DisableFingerForEnrollRM;
            internal byte DisableFingerForEnrollRR;
            internal byte DisableFingerForEnrollRL;
            internal byte DisableFingerForEnrollLT;
            internal byte DisableFingerForEnrollLI;
            internal byte DisableFingerForEnrollLM;
            internal byte DisableFingerForEnrollLR;
            internal byte DisableFingerForEnrollLL;
            internal UInt32 Reserved1;
            internal unsafe void* Reserved2;
        }

        /// <summary>
        /// Explicit layout places all three pointers at offset 0, like a C union. ConvertInputFIR
        /// stores any member through FIR, and ClearInputFIR reads TextFIR for the text form; this
        /// works only because all three share the same slot.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal struct _UnionFIR
        {
            [FieldOffset(0)]
            internal unsafe UInt32* FIRinBSP;
            [FieldOffset(0)]
            internal unsafe void* FIR;
            [FieldOffset(0)]
            internal unsafe _UCBioAPI_FIR_TEXTENCODE* TextFIR;
        }

        #endregion
    }
}
