using System;
using System.Runtime.InteropServices;

namespace RALTATRA.SDK.UCBioBSP
{
    /// <summary>    
    /// UCBioBSP(UCBioBSP.dll) API Class 선언
    /// </summary>
    public partial class UCBioAPI
    {

        /// <summary>
        /// Native toolkit handle from UCBioAPI_Init. Export, FastSearch and SmartCard copy this
        /// value in their constructors, so they depend on this instance having been initialised
        /// first.
        /// </summary>
        internal UInt32 m_hUCBioBSP;
        /// <summary>
        /// Result code of UCBioAPI_Init, kept because a constructor cannot return it. Check it
        /// against Error.NONE before using the handle.
        /// </summary>
        internal UInt32 m_dwResult;
        #region DllImport
        /// <summary>
        /// Every import names UCBioBSP.dll with StdCall. Each signature's width and pointer layout
        /// must match the native export exactly, or the stack and out-pointers are corrupted.
        /// </summary>
        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_Init")]
        static extern UInt32 UCBioAPI_Init(out UInt32 hUCBioBSP);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_InitEx")]
        static extern UInt32 UCBioAPI_InitEx(out UInt32 hUCBioBSP);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_Terminate")]
        static extern UInt32 UCBioAPI_Terminate(UInt32 hHandle);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetVersion")]
        static extern unsafe UInt32 UCBioAPI_GetVersion(UInt32 hHandle, UCBioAPI.Type.VERSION* pVersion);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetInitInfo")]
        static extern unsafe UInt32 UCBioAPI_GetInitInfo(UInt32 hHandle, byte nStructureType, void* pInitInfo);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SetInitInfo")]
        static extern unsafe UInt32 UCBioAPI_SetInitInfo(UInt32 hHandle, byte nStructureType, void* pInitInfo);

        /// <summary>
        /// The native side fills ppDeviceID and ppDeviceInfoEx with arrays it owns; pNumDevice
        /// gives their length.
        /// </summary>
        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_EnumerateDevice")]
        static extern unsafe UInt32 UCBioAPI_EnumerateDevice(UInt32 hHandle, UInt32* pNumDevice, Int16** ppDeviceID, UCBioAPI._UCBioAPI_DEVICE_INFO_EX** ppDeviceInfoEx);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_EnumerateDeviceEx")]
        static extern unsafe UInt32 UCBioAPI_EnumerateDeviceEx(UInt32 hHandle, UInt32* pNumDevice, Int16** ppDeviceID, UCBioAPI._UCBioAPI_DEVICE_INFO_EX** ppDeviceInfoEx, UInt32 nReserved, void* pReserved);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_OpenDevice")]
        static extern UInt32 UCBioAPI_OpenDevice(UInt32 hHandle, Int16 nDeviceID);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_OpenDeviceEx")]
        static extern unsafe UInt32 UCBioAPI_OpenDeviceEx(UInt32 hHandle, Int16 nDeviceID, UInt32 nReserved, void* pReserved);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_CloseDevice")]
        static extern UInt32 UCBioAPI_CloseDevice(UInt32 hHandle, Int16 nDeviceID);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SetAutoDetect")]
        static extern UInt32 UCBioAPI_SetAutoDetect(UInt32 hHandle, Int32 bFlag);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetDeviceInfo")]
        static extern unsafe UInt32 UCBioAPI_GetDeviceInfo(UInt32 hHandle, Int16 nDeviceID, byte nStructureType, void* pDeviceInfo);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SetDeviceInfo")]
        static extern unsafe UInt32 UCBioAPI_SetDeviceInfo(UInt32 hHandle, Int16 nDeviceID, byte nStructureType, void* pDeviceInfo);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_AdjustDevice")]
        static extern unsafe UInt32 UCBioAPI_AdjustDevice(UInt32 hHandle, UCBioAPI._UCBioAPI_WINDOW_OPTION* pWindowOption);

        /// <summary>
        /// Returns the device ID directly instead of an error code.
        /// </summary>
        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetOpenedDeviceID")]
        static extern Int16 UCBioAPI_GetOpenedDeviceID(UInt32 hHandle);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_CheckFinger")]
        static extern unsafe UInt32 UCBioAPI_CheckFinger(UInt32 hHandle, Int32* bExistFinger);

        /// <summary>
        /// Releases a native FIR handle. Type.HFIR imports the same entry point for its finalizer.
        /// </summary>
        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_FreeFIRHandle")]
        static extern unsafe UInt32 UCBioAPI_FreeFIRHandle(UInt32 hFIR);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetFIRFromHandle")]
        static extern unsafe UInt32 UCBioAPI_GetFIRFromHandle(UInt32 hFIR, UCBioAPI._UCBioAPI_FIR* pFIR);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetHeaderFromHandle")]
        static extern unsafe UInt32 UCBioAPI_GetHeaderFromHandle(UInt32 hFIR, UCBioAPI.Type.FIR_HEADER* pHeader);

        /// <summary>
        /// Format selects which layout the native side writes into pFIR; the managed wrapper always
        /// passes a _UCBioAPI_FIR.
        /// </summary>
        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetExtendedFIRFromHandle")]
        static extern unsafe UInt32 UCBioAPI_GetExtendedFIRFromHandle(UInt32 hFIR, void* pFIR, UInt32 Format);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetExtendedHeaderFromHandle")]
        static extern unsafe UInt32 UCBioAPI_GetExtendedHeaderFromHandle(UInt32 hFIR, void* pHeader, UInt32 Format);

        /// <summary>
        /// Frees the Data buffer the native side attached to a _UCBioAPI_FIR, not the struct
        /// itself, which may live on the managed stack.
        /// </summary>
        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_FreeFIR")]
        static extern unsafe UInt32 UCBioAPI_FreeFIR(void* pFIR);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_FreePayload")]
        static extern unsafe UInt32 UCBioAPI_FreePayload(UCBioAPI._UCBioAPI_FIR_PAYLOAD* pPayload);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetTextFIRFromHandle")]
        static extern unsafe UInt32 UCBioAPI_GetTextFIRFromHandle(UInt32 hFIR, UCBioAPI._UCBioAPI_FIR_TEXTENCODE* pTextFIR, Int32 bIsWide);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetExtendedTextFIRFromHandle")]
        static extern unsafe UInt32 UCBioAPI_GetExtendedTextFIRFromHandle(UInt32 hFIR, UCBioAPI._UCBioAPI_FIR_TEXTENCODE* pTextFIR, Int32 bIsWide, UInt32 Format);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_FreeTextFIR")]
        static extern unsafe UInt32 UCBioAPI_FreeTextFIR(UCBioAPI._UCBioAPI_FIR_TEXTENCODE* pTextFIR);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SetCaptureQuality")]
        static extern UInt32 UCBioAPI_SetCaptureQuality(UInt32 hHandle, UInt32 nScanQ, UInt32 nEnrollQ, UInt32 nVerifyQ, UInt32 nIdentifyQ);

        /// <summary>
        /// phAuditData and pWindowOption may be null; the managed Capture passes null for both.
        /// </summary>
        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_Capture")]
        static extern unsafe UInt32 UCBioAPI_Capture(UInt32 hHandle, UInt16 nPurpose, UInt32* phCapturedFIR, Int32 nTimeout, UInt32* phAuditData, UCBioAPI._UCBioAPI_WINDOW_OPTION* pWindowOption);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_Process")]
        static extern unsafe UInt32 UCBioAPI_Process(UInt32 hHandle, UCBioAPI._UCBioAPI_INPUT_FIR* piCapturedFIR, UInt32* phProcessedFIR);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_CreateTemplate")]
        static extern unsafe UInt32 UCBioAPI_CreateTemplate(UInt32 hHandle, UCBioAPI._UCBioAPI_INPUT_FIR* piCapturedFIR, UCBioAPI._UCBioAPI_INPUT_FIR* piStoredTemplate, UInt32* phNewTemplate, UCBioAPI._UCBioAPI_FIR_PAYLOAD* pPayload);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_VerifyMatch")]
        static extern unsafe UInt32 UCBioAPI_VerifyMatch(UInt32 hHandle, UCBioAPI._UCBioAPI_INPUT_FIR* piProcessedFIR, UCBioAPI._UCBioAPI_INPUT_FIR* piStoredTemplate, Int32* pbResult, UCBioAPI._UCBioAPI_FIR_PAYLOAD* pPayload);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_VerifyMatchEx")]
        static extern unsafe UInt32 UCBioAPI_VerifyMatchEx(UInt32 hHandle, UCBioAPI._UCBioAPI_INPUT_FIR* piProcessedFIR, UCBioAPI._UCBioAPI_INPUT_FIR* piStoredTemplate, Int32* pbResult, UCBioAPI._UCBioAPI_FIR_PAYLOAD* pPayload, void* pMatchOption);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_Enroll")]
        static extern unsafe UInt32 UCBioAPI_Enroll(UInt32 hHandle, UCBioAPI._UCBioAPI_INPUT_FIR* piStoredTemplate, UInt32* phNewTemplate, UCBioAPI._UCBioAPI_FIR_PAYLOAD* pPayload, Int32 nTimeout, UInt32* phAuditData, UCBioAPI._UCBioAPI_WINDOW_OPTION* pWindowOption);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_Verify")]
        static extern unsafe UInt32 UCBioAPI_Verify(UInt32 hHandle, UCBioAPI._UCBioAPI_INPUT_FIR* piStoredTemplate, Int32* pbResult, UCBioAPI._UCBioAPI_FIR_PAYLOAD* pPayload, Int32 nTimeout, UInt32* phAuditData, UCBioAPI._UCBioAPI_WINDOW_OPTION* pWindowOption);

        /// <summary>
        /// Takes a narrow, zero-terminated path. The managed caller passes an ANSI buffer cast to
        /// char*, so the bytes are read as ANSI despite the char* type.
        /// </summary>
        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SetSkinResource")]
        static extern unsafe int UCBioAPI_SetSkinResource(char *szResPath);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SetTemplateFormat")]
        static extern int UCBioAPI_SetTemplateFormat(UInt32 hHandle, UInt32 TemplateFormat);

        [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SetLiveDetectLevel")]
        static extern int UCBioAPI_SetLiveDetectLevel(UInt32 hHandle, UInt32 LiveDetectLevel);

        #endregion
        #region Library Function
        /// <summary>
        /// UCBioBSP Class의 생성자
        /// </summary>
        public UCBioAPI()
        {
            // Runs in the constructor, so every later call reuses m_hUCBioBSP. A failed init
            // leaves the handle at whatever the native side wrote, and m_dwResult is the only
            // signal.
            m_dwResult = UCBioAPI_Init(out m_hUCBioBSP);
        }
        /// <summary>
        /// Finalizer: the native session is released only when the garbage collector runs this,
        /// since there is no Dispose.
        /// </summary>
        ~UCBioAPI()
        {
            // A zero handle means init never produced a session, so terminating it is skipped.
            if (m_hUCBioBSP != 0)
            {
                UCBioAPI_Terminate(m_hUCBioBSP);
            }
        }

        /// <summary>
        /// UI DLL(UCBioBSP_UI.dll)이 UI를 표시하기 위해 필요한 리소스 파일(프로그램의 배경 그림 등이 저장되어 있음) 위치를 설정함
        /// <para>UCBioAPI_Init() 함수 이전에 Skin 리소스에 대한 초기화 작업을 위해서 호출</para>
        /// </summary>
        /// <param name="szResPath">UI DLL이 지원하는 UI Style(Skin) 리소스 경로. SDK 폴더의 Skin 폴더</param>
        /// <returns>성공 : true, 실패 : false</returns>
        public unsafe bool SetSkinResource(string szResPath)
        {
            // Returns bool rather than the error code: the native call reports only zero for
            // failure and non-zero for success.
            int ret = 0;
            // The string is copied to unmanaged ANSI memory because the native side reads a
            // zero-terminated narrow string.
            IntPtr p = Marshal.StringToHGlobalAnsi(szResPath);
            ret = UCBioAPI_SetSkinResource((char*)p.ToPointer());
            // Freed right after the call, so the native side must not keep the pointer once it
            // returns.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
            if (ret == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// UCBioBSP 버전 정보 가져오기
        /// </summary>
        /// <param name="Version">VERSION구조체(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 GetVersion(out Type.VERSION Version)
        {
            UInt32 ret = 0;
            // The struct lives on this stack frame; its address goes to native code, which writes
            // the version fields in place.
            Type.VERSION ver;
            ver = new Type.VERSION();

            ret = UCBioAPI_GetVersion(m_hUCBioBSP, &ver);
            Version = ver;
            return ret;
        }

        /// <summary>
        /// UCBioBSP시스템의 초기화 정보를 가져옴
        /// </summary>
        /// <param name="InitInfo">UCBioBSP의 초기화 구조체(Live Detect Level 사용가능)(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 GetInitInfo(out Type.INIT_INFO_0 InitInfo)
        {
            UInt32 ret = 0;
            Type.INIT_INFO_0 info;
            info = new Type.INIT_INFO_0();
            // StructureType 0 selects the INIT_INFO_0 layout. It must match the nStructureType
            // argument below, or the native side reads a different size.
            info.StructureType = 0;

            ret = UCBioAPI_GetInitInfo(m_hUCBioBSP, 0, &info);
            InitInfo = info;
            return ret;
        }

        /// <summary>
        /// UCBioBSP시스템의 초기화 정보를 설정함
        /// </summary>
        /// <param name="InitInfo">UCBioBSP의 초기화 구조체(Live Detect Level 사용가능)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 SetInitInfo(Type.INIT_INFO_0 InitInfo)
        {
            UInt32 ret = 0;
            Type.INIT_INFO_0 info;
            // Copies the caller's struct by value, so forcing StructureType to 0 does not change
            // the caller's copy.
            info = InitInfo;
            // Any StructureType the caller set is overwritten; only layout 0 is supported by this
            // wrapper.
            info.StructureType = 0;

            ret = UCBioAPI_SetInitInfo(m_hUCBioBSP, 0, &info);
            return ret;
        }

        /// <summary>
        /// 장치 열거 함수(UCBioBSP_ex Interface API중 하나)
        /// </summary>
        /// <param name="NumDevice">장치 개수(외부참조)</param>
        /// <param name="DeviceID">장치 ID 리스트(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 EnumerateDevice(out UInt32 NumDevice, out Int16[] DeviceID)
        {
            UInt32 ret = 0;
            Type.DEVICE_INFO_EX[] local_DeviceInfoEx;

            ret = EnumerateDevice(out NumDevice, out DeviceID, out local_DeviceInfoEx);
            return ret;
        }

        /// <summary>
        /// 장치 열거 함수(UCBioBSP_ex Interface API중 하나)
        /// </summary>
        /// <param name="NumDevice">장치 개수(외부참조)</param>
        /// <param name="DeviceID">장치 ID 리스트(외부참조)</param>
        /// <param name="DeviceInfoEx">장치 정보 구조체 포인터 리스트(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 EnumerateDevice(out UInt32 NumDevice, out Int16[] DeviceID, out Type.DEVICE_INFO_EX[] DeviceInfoEx)
        {
            UInt32 ret = 0;
            // Reserved argument 0 selects the current behaviour of the Ex call.
            ret = EnumerateDeviceEx(out NumDevice, out DeviceID, out DeviceInfoEx, 0);
            return ret;
        }

        /// <summary>
        /// 장치 열거 함수(UCBioBSP_ex Interface API중 하나)
        /// </summary>
        /// <param name="NumDevice">장치 개수(외부참조)</param>
        /// <param name="DeviceID">장치 ID 리스트(외부참조)</param>
        /// <param name="DeviceInfoEx">장치 정보 구조체 리스트(외부참조)</param>
        /// <param name="nReserved">Reserved(Last version : 0)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 EnumerateDeviceEx(out UInt32 NumDevice, out Int16[] DeviceID, out Type.DEVICE_INFO_EX[] DeviceInfoEx, UInt32 nReserved)
        {
            UInt32 ret = 0;
            UInt32 Num = 0;
            Int16* ptrDeviceID = null;
            UCBioAPI._UCBioAPI_DEVICE_INFO_EX* ptrDeviceInfoEx = null;

            // The native side owns both arrays; only their contents are copied here.
            ret = UCBioAPI_EnumerateDeviceEx(m_hUCBioBSP, &Num, &ptrDeviceID, &ptrDeviceInfoEx, nReserved, null);
            if (ret != Error.NONE)
                Num = 0;

            NumDevice = Num;
            DeviceID = new Int16[Num];
            DeviceInfoEx = new Type.DEVICE_INFO_EX[Num];
            for (int i = 0; i < Num; i++)
            {
                UCBioAPI._UCBioAPI_DEVICE_INFO_EX* info = &ptrDeviceInfoEx[i];
                DeviceID[i] = ptrDeviceID[i];
                DeviceInfoEx[i].NameID = info->NameID;
                DeviceInfoEx[i].Instance = info->Instance;
                // The character fields are fixed-size and zero-terminated when shorter.
                DeviceInfoEx[i].Name = ConvertDeviceString(&info->Name01, 64);
                DeviceInfoEx[i].Description = ConvertDeviceString(&info->Description001, 256);
                DeviceInfoEx[i].Dll = ConvertDeviceString(&info->Dll01, 64);
                DeviceInfoEx[i].Sys = ConvertDeviceString(&info->Sys01, 64);
                DeviceInfoEx[i].Brightness = info->Brightness;
                DeviceInfoEx[i].Contrast = info->Contrast;
                DeviceInfoEx[i].Gain = info->Gain;
                DeviceInfoEx[i].Reserved1 = info->Reserved01;
                DeviceInfoEx[i].Reserved2 = info->Reserved02;
                DeviceInfoEx[i].Reserved3 = info->Reserved03;
                DeviceInfoEx[i].Reserved4 = info->Reserved04;
                DeviceInfoEx[i].Reserved5 = info->Reserved05;
                DeviceInfoEx[i].Reserved6 = info->Reserved06;
                DeviceInfoEx[i].Reserved7 = info->Reserved07;
                DeviceInfoEx[i].Reserved8 = info->Reserved08;
            }
            return ret;
        }

        /// <summary>
        /// _UCBioAPI_DEVICE_INFO_EX의 고정 길이 문자 필드를 string으로 변환해준다.
        /// </summary>
        private static unsafe string ConvertDeviceString(sbyte* str, int size)
        {
            int len = 0;
            while (len < size && str[len] != 0)
                len++;
            return new string(str, 0, len);
        }

        /// <summary>
        /// 장치 접속 함수(UCBioBSP_ex Interface API중 하나)
        /// </summary>
        /// <param name="DeviceID">장치 ID</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 OpenDevice(Int16 DeviceID)
        {
            return UCBioAPI_OpenDevice(m_hUCBioBSP, DeviceID);
        }

        /// <summary>
        /// 장치 접속 함수(UCBioBSP_ex Interface API중 하나)
        /// </summary>
        /// <param name="DeviceID">장치 ID</param>
        /// <param name="nReserved">Reserved(Last version : 0)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 OpenDeviceEx(Int16 DeviceID, UInt32 nReserved)
        {
            // The reserved pointer is always null here; only nReserved is exposed to callers.
            return UCBioAPI_OpenDeviceEx(m_hUCBioBSP, DeviceID, nReserved, null);
        }

        /// <summary>
        /// 장치 종료 함수
        /// </summary>
        /// <param name="DeviceID">장치 ID</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CloseDevice(Int16 DeviceID)
        {
            return UCBioAPI_CloseDevice(m_hUCBioBSP, DeviceID);
        }

        /// <summary>
        /// 장치의 Auto Detect 기능 설정 함수
        /// </summary>
        /// <param name="bFlag">Auto Detect 설정(BFlag : 1(設定), 0(解除))</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 SetAutoDetect(Int32 bFlag)
        {
            return UCBioAPI_SetAutoDetect(m_hUCBioBSP, bFlag);
        }

        /// <summary>
        /// 장치 정보 가져오기
        /// </summary>
        /// <param name="DeviceID">장치 ID</param>
        /// <param name="DeviceInfo">DEVICE_INFO_0 구조체(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 GetDeviceInfo(Int16 DeviceID, out Type.DEVICE_INFO_0 DeviceInfo)
        {
            UInt32 ret = 0;
            Type.DEVICE_INFO_0 info;
            info = new Type.DEVICE_INFO_0();
            // StructureType 0 tells the native side the buffer is a DEVICE_INFO_0. This must stay
            // in step with the literal 0 passed as nStructureType.
            info.StructureType = 0;

            ret = UCBioAPI_GetDeviceInfo(m_hUCBioBSP, DeviceID, 0, &info);
            DeviceInfo = info;
            return ret;
        }

        /// <summary>
        /// 장치 정보 설정함수
        /// </summary>
        /// <param name="DeviceID">장치 ID</param>
        /// <param name="DeviceInfo">DEVICE_INFO_0 구조체</param>
        /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
        public unsafe UInt32 SetDeviceInfo(Int16 DeviceID, Type.DEVICE_INFO_0 DeviceInfo)
        {
            UInt32 ret = 0;
            Type.DEVICE_INFO_0 info;
            info = DeviceInfo;
            // Overwritten on the local copy so a caller-set type cannot make the native side write
            // a different layout.
            info.StructureType = 0;

            ret = UCBioAPI_SetDeviceInfo(m_hUCBioBSP, DeviceID, 0, &info);
            return ret;
        }

        /// <summary>
        /// Open 되어 있는 장치 ID 가져오기
        /// </summary>        
        /// <returns>Open장치 ID(에러코드 : -1)</returns>
        public Int16 GetOpenedDeviceID()
        {
            return UCBioAPI_GetOpenedDeviceID(m_hUCBioBSP);
        }

        /// <summary>
        /// 손가락이 놓여져 있는지를 확인
        /// </summary>
        /// <param name="bExistFinger">손가락 놓여짐 체크 결과 1(손가락이 놓여짐), 0(손가락이 놓여지지 않음)(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 CheckFinger(out bool bExistFinger)
        {
            UInt32 ret = 0;
            Int32 Finger = 0;

            ret = UCBioAPI_CheckFinger(m_hUCBioBSP, &Finger);
            // Only the value 1 counts as a finger present; any other non-zero value maps to false.
            bExistFinger = (Finger == 1) ? true : false;
            return ret;
        }

        /// <summary>
        /// FIR Handle을 이용하여 FIR Data를 가져옴
        /// </summary>
        /// <param name="hFIR">Capture()이나 Process()로 얻어낸 Handle</param>
        /// <param name="FIR">FIR 구조체(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 GetFIRFromHandle(Type.HFIR hFIR, out Type.FIR FIR)
        {
            // Defaults to the STANDARD format, the only value FIR_FORMAT defines.
            return GetFIRFromHandle(hFIR, out FIR, Type.FIR_FORMAT.STANDARD);
        }

        /// <summary>
        /// FIR Handle을 이용하여 FIR Data를 가져옴
        /// </summary>
        /// <param name="hFIR">Capture()이나 Process()로 얻어낸 Handle</param>
        /// <param name="FIR">FIR 구조체(외부참조)</param>
        /// <param name="Format">FIR 포맷</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 GetFIRFromHandle(Type.HFIR hFIR, out Type.FIR FIR, Type.FIR_FORMAT Format)
        {
            UInt32 ret = 0;
            FIR = new Type.FIR();
            UCBioAPI._UCBioAPI_FIR info;
            // The native call writes Format, Header and a Data pointer into this stack struct.
            // Data points to native memory until FreeFIR releases it.
            UCBioAPI._UCBioAPI_FIR* ptrFIR = &info;

            ret = UCBioAPI_GetExtendedFIRFromHandle(hFIR.hFIR, ptrFIR, (UInt32)Format);
            // On failure no native buffer was handed out, so nothing is copied or freed and FIR
            // keeps its empty fields.
            if (ret == Error.NONE)
            {
                FIR.Format = ptrFIR->Format;
                FIR.Header = ptrFIR->Header;
                // Header.DataLength is the byte count of the native Data block, for example 1024
                // bytes gives a 1024-byte managed array.
                FIR.Data = new byte[ptrFIR->Header.DataLength];
                // The copy must finish before FreeFIR below, because the native buffer is invalid
                // after that.
                Marshal.Copy((IntPtr)ptrFIR->Data, FIR.Data, 0, (int)ptrFIR->Header.DataLength);
                UCBioAPI_FreeFIR(ptrFIR);
            }
            return ret;
        }

        /// <summary>
        /// FIR Handle을 이용하여 Header 정보를 가져옴
        /// </summary>
        /// <param name="hFIR">Capture()이나 Process()로 얻어낸 Handle</param>
        /// <param name="Header">Header 정보 구조체(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 GetHeaderFromHandle(Type.HFIR hFIR, out Type.FIR_HEADER Header)
        {
            return GetHeaderFromHandle(hFIR, out Header, Type.FIR_FORMAT.STANDARD);
        }

        /// <summary>
        /// FIR Handle을 이용하여 Header 정보를 가져옴
        /// </summary>
        /// <param name="hFIR">Capture()이나 Process()로 얻어낸 Handle</param>
        /// <param name="Header">Header 정보 구조체(외부참조)</param>
        /// <param name="Format">FIR 포맷</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 GetHeaderFromHandle(Type.HFIR hFIR, out Type.FIR_HEADER Header, Type.FIR_FORMAT Format)
        {
            UInt32 ret = 0;
            Type.FIR_HEADER info;
            info = new Type.FIR_HEADER();
            Type.FIR_HEADER* ptrHeader = &info;

            // The header is plain data with no native pointers, so nothing needs freeing
            // afterward.
            ret = UCBioAPI_GetExtendedHeaderFromHandle(hFIR.hFIR, ptrHeader, (UInt32)Format);
            // Assigned even on failure, so Header then holds whatever the native side left in the
            // zeroed struct.
            Header = info;
            return ret;
        }

        /// <summary>
        /// FIR Handle을 이용하여 TextFIR Data를 가져옴
        /// </summary>
        /// <param name="hFIR">Capture()이나 Process()로 얻어낸 Handle</param>
        /// <param name="TextFIR">FIR_TEXTENCODE 구조체(외부참조)</param>
        /// <param name="bIsWide">Multi-byte 또는 Wide문자열로 가져오기(bIsWide-true : Wide문자열, bIsWide-false : Multi-byte문자열)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 GetTextFIRFromHandle(Type.HFIR hFIR, out Type.FIR_TEXTENCODE TextFIR, bool bIsWide)
        {
            return GetTextFIRFromHandle(hFIR, out TextFIR, bIsWide, Type.FIR_FORMAT.STANDARD);
        }

        /// <summary>
        /// FIR Handle을 이용하여 TextFIR Data를 가져옴
        /// </summary>
        /// <param name="hFIR">Capture()이나 Process()로 얻어낸 Handle</param>
        /// <param name="TextFIR">FIR_TEXTENCODE 구조체(외부참조)</param>
        /// <param name="bIsWide">Multi-byte 또는 Wide문자열로 가져오기(bIsWide-true : Wide문자열, bIsWide-false : Multi-byte문자열)</param>
        /// <param name="Format">FIR 포맷</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 GetTextFIRFromHandle(Type.HFIR hFIR, out Type.FIR_TEXTENCODE TextFIR, bool bIsWide, Type.FIR_FORMAT Format)
        {
            UInt32 ret = 0;
            UCBioAPI._UCBioAPI_FIR_TEXTENCODE info;
            info = new UCBioAPI._UCBioAPI_FIR_TEXTENCODE();
            UCBioAPI._UCBioAPI_FIR_TEXTENCODE* ptrTextFIR = &info;
            TextFIR = new Type.FIR_TEXTENCODE();

            // The managed bool becomes the native 0/1 flag that picks narrow or wide text.
            ret = UCBioAPI_GetExtendedTextFIRFromHandle(hFIR.hFIR, ptrTextFIR, (bIsWide == true ? 1 : 0), (UInt32)Format);
            if (ret == Error.NONE)
            {
                // IsWideChar is read back from the native result rather than from the request, so
                // decoding follows what the native side actually produced.
                TextFIR.IsWideChar = ptrTextFIR->IsWideChar == 0 ? false : true;
                // Wide text is decoded as UTF-16 and narrow text as ANSI; picking the wrong one
                // garbles the string.
                if (ptrTextFIR->IsWideChar != 0)
                {
                    TextFIR.TextFIR = Marshal.PtrToStringUni((IntPtr)ptrTextFIR->TextFIR);
                }
                else
                {
                    TextFIR.TextFIR = Marshal.PtrToStringAnsi((IntPtr)ptrTextFIR->TextFIR);
                }
                // The native text buffer is freed only after the managed string copy exists.
                UCBioAPI_FreeTextFIR(ptrTextFIR);
            }
            return ret;
        }

        /// <summary>
        /// Capture에 필요한 품질치 설정
        /// </summary>
        /// <param name="nScanQ">Scan 품질치</param>
        /// <param name="nEnrollQ">Enroll 품질치</param>
        /// <param name="nVerifyQ">Verify 품질치</param>
        /// <param name="nIdentifyQ">Identify 품질치</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 SetCaptureQuality(UInt32 nScanQ, UInt32 nEnrollQ, UInt32 nVerifyQ, UInt32 nIdentifyQ)
        {
            // The four thresholds are passed through unchanged. Each applies to one capture
            // purpose: scan, enroll, verify and identify.
            return UCBioAPI_SetCaptureQuality(m_hUCBioBSP, nScanQ, nEnrollQ, nVerifyQ, nIdentifyQ);
        }

        /// <summary>
        /// 라이브 디텍트 레벨 설정하기
        /// </summary>
        /// <param name="nLevel">LIVE_DETECT_LEVEL_TOUCH_ONLY			(touch만 감지) LIVE_DETECT_LEVEL_LOW				(낮은) LIVE_DETECT_LEVEL_HIGH (높은) LIVE_DETECT_LEVEL_HIGHEST			(가장 높은)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public int SetLiveDetectLevel(UInt32 nLevel)
        {
            return UCBioAPI_SetLiveDetectLevel(m_hUCBioBSP, nLevel);
        }

        /// <summary>
        /// Capture Function of capturing a fingerprint image
        /// </summary>
        /// <param name="CapturedFIR">Capture된 FIR handle 얻어옴(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 Capture(out Type.HFIR CapturedFIR)
        {
            UInt32 ret = 0;
            CapturedFIR = null;
            UInt32 ResultFIR;
            // Capture always uses the VERIFY purpose and the DEFAULT timeout (-1), with no audit
            // data or window option.
            ret = UCBioAPI_Capture(m_hUCBioBSP, Convert.ToUInt16(Type.FIR_PURPOSE.VERIFY), &ResultFIR, Type.TIMEOUT.DEFAULT, null, null);
            // A handle object is created only on success, so callers get null when the capture
            // failed.
            if (ret == Error.NONE)
            {
                // The HFIR now owns the native handle and frees it in its finalizer.
                CapturedFIR = new Type.HFIR(ResultFIR);
            }
            return ret;
        }

        /// <summary>
        /// Function of processing the FIR extracted from fingerprint capture device
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="ProcessedFIR">프로세싱 된 FIR핸들(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Process(Type.HFIR CapturedFIR, out Type.HFIR ProcessedFIR)
        {
            // Wraps the handle as an INPUT_FIR of form HANDLE, so one core Process overload serves
            // all three input types.
            Type.INPUT_FIR newFIR = new Type.INPUT_FIR();
            newFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newFIR.InputFIR.FIRinBSP = CapturedFIR;

            // A null input is passed on as a null INPUT_FIR rather than as a wrapper around null.
            return Process((CapturedFIR != null) ? newFIR : null, out ProcessedFIR);
        }

        /// <summary>
        /// Function of processing the FIR extracted from fingerprint capture device
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="ProcessedFIR">프로세싱 된 FIR핸들(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Process(Type.FIR CapturedFIR, out Type.HFIR ProcessedFIR)
        {
            Type.INPUT_FIR newFIR = new Type.INPUT_FIR();
            // FULLFIR form tells the native side the union holds a full FIR structure.
            newFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newFIR.InputFIR.FIR = CapturedFIR;

            return Process((CapturedFIR != null) ? newFIR : null, out ProcessedFIR);
        }

        /// <summary>
        /// Function of processing the FIR extracted from fingerprint capture device
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="ProcessedFIR">프로세싱 된 FIR핸들(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Process(Type.FIR_TEXTENCODE CapturedFIR, out Type.HFIR ProcessedFIR)
        {
            Type.INPUT_FIR newFIR = new Type.INPUT_FIR();
            // TEXTENCODE form tells the native side the union holds a text-encoded FIR.
            newFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newFIR.InputFIR.TextFIR = CapturedFIR;

            return Process((CapturedFIR != null) ? newFIR : null, out ProcessedFIR);
        }

        /// <summary>
        /// Function of processing the FIR extracted from fingerprint capture device
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR(INPUT_FIR 형태)</param>
        /// <param name="ProcessedFIR">프로세싱 된 FIR핸들(외부참조)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 Process(Type.INPUT_FIR CapturedFIR, out Type.HFIR ProcessedFIR)
        {
            UInt32 ret = 0;
            ProcessedFIR = null;
            UInt32 ResultFIR = 0;
            UCBioAPI._UCBioAPI_INPUT_FIR* ptrCapturedFIR;

            ConvertInputFIR(CapturedFIR, out ptrCapturedFIR);
            ret = UCBioAPI_Process(m_hUCBioBSP, ptrCapturedFIR, &ResultFIR);
            ClearInputFIR(ref ptrCapturedFIR);
            if (ret == Error.NONE)
            {
                ProcessedFIR = new Type.HFIR(ResultFIR);
            }
            return ret;
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CreateTemplate(
            Type.HFIR CapturedFIR,
            Type.HFIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            // Each CreateTemplate overload only tags its two inputs with their form; the nine type
            // combinations differ only in the Form values.
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newCapturedFIR.InputFIR.FIRinBSP = CapturedFIR;

            // The stored template is wrapped even when null, unlike Process and Verify, so the
            // core overload receives a non-null INPUT_FIR holding a null value.
            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.HANDLE;
            newStoredTemplate.InputFIR.FIRinBSP = StoredTemplate;

            return CreateTemplate(newCapturedFIR, newStoredTemplate, out NewTemplate, Payload);
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CreateTemplate(
            Type.HFIR CapturedFIR,
            Type.FIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newCapturedFIR.InputFIR.FIRinBSP = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newStoredTemplate.InputFIR.FIR = StoredTemplate;

            return CreateTemplate(newCapturedFIR, newStoredTemplate, out NewTemplate, Payload);
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CreateTemplate(
            Type.HFIR CapturedFIR,
            Type.FIR_TEXTENCODE StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newCapturedFIR.InputFIR.FIRinBSP = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newStoredTemplate.InputFIR.TextFIR = StoredTemplate;

            return CreateTemplate(newCapturedFIR, newStoredTemplate, out NewTemplate, Payload);
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CreateTemplate(
            Type.FIR CapturedFIR,
            Type.HFIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newCapturedFIR.InputFIR.FIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.HANDLE;
            newStoredTemplate.InputFIR.FIRinBSP = StoredTemplate;

            return CreateTemplate(newCapturedFIR, newStoredTemplate, out NewTemplate, Payload);
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CreateTemplate(
            Type.FIR CapturedFIR,
            Type.FIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newCapturedFIR.InputFIR.FIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newStoredTemplate.InputFIR.FIR = StoredTemplate;

            return CreateTemplate(newCapturedFIR, newStoredTemplate, out NewTemplate, Payload);
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CreateTemplate(
            Type.FIR CapturedFIR,
            Type.FIR_TEXTENCODE StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newCapturedFIR.InputFIR.FIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newStoredTemplate.InputFIR.TextFIR = StoredTemplate;

            return CreateTemplate(newCapturedFIR, newStoredTemplate, out NewTemplate, Payload);
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CreateTemplate(
            Type.FIR_TEXTENCODE CapturedFIR,
            Type.HFIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newCapturedFIR.InputFIR.TextFIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.HANDLE;
            newStoredTemplate.InputFIR.FIRinBSP = StoredTemplate;

            return CreateTemplate(newCapturedFIR, newStoredTemplate, out NewTemplate, Payload);
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CreateTemplate(
            Type.FIR_TEXTENCODE CapturedFIR,
            Type.FIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newCapturedFIR.InputFIR.TextFIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newStoredTemplate.InputFIR.FIR = StoredTemplate;

            return CreateTemplate(newCapturedFIR, newStoredTemplate, out NewTemplate, Payload);
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 CreateTemplate(
            Type.FIR_TEXTENCODE CapturedFIR,
            Type.FIR_TEXTENCODE StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newCapturedFIR.InputFIR.TextFIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newStoredTemplate.InputFIR.TextFIR = StoredTemplate;

            return CreateTemplate(newCapturedFIR, newStoredTemplate, out NewTemplate, Payload);
        }

        /// <summary>
        /// Function of creating a new template.
        /// <para>If StoredTemplate is not empty, this function combines CapturedFIR and StoredTemplate to update the existing template.</para>
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR(INPUT_FIR 형태)</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿(INPUT_FIR 형태, 참조 템플릿)</param>
        /// <param name="NewTemplate">간신된 템플릿 핸들(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 CreateTemplate(
            Type.INPUT_FIR CapturedFIR,
            Type.INPUT_FIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            UInt32 ret = 0;
            NewTemplate = null;
            UInt32 ResultFIR = 0;
            UCBioAPI._UCBioAPI_INPUT_FIR* ptrCapturedFIR;
            UCBioAPI._UCBioAPI_INPUT_FIR* ptrStoredTemplate;
            UCBioAPI._UCBioAPI_FIR_PAYLOAD payload;

            ConvertInputFIR(CapturedFIR, out ptrCapturedFIR);
            ConvertInputFIR(StoredTemplate, out ptrStoredTemplate);
            ConvertPayload(Payload, out payload);
            // The payload goes in with the template; a null Payload is a null pointer.
            ret = UCBioAPI_CreateTemplate(m_hUCBioBSP, ptrCapturedFIR, ptrStoredTemplate, &ResultFIR, (Payload != null) ? &payload : null);
            ClearPayload(ref payload);
            ClearInputFIR(ref ptrStoredTemplate);
            ClearInputFIR(ref ptrCapturedFIR);
            if (ret == Error.NONE)
            {
                NewTemplate = new Type.HFIR(ResultFIR);
            }
            return ret;
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatch(
            Type.HFIR CapturedFIR,
            Type.HFIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            // VerifyMatch overloads follow the same pattern: tag both inputs with their form and
            // forward to the INPUT_FIR core.
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newCapturedFIR.InputFIR.FIRinBSP = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.HANDLE;
            newStoredTemplate.InputFIR.FIRinBSP = StoredTemplate;

            return VerifyMatch(newCapturedFIR, newStoredTemplate, out Result, Payload);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatch(
            Type.HFIR CapturedFIR,
            Type.FIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newCapturedFIR.InputFIR.FIRinBSP = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newStoredTemplate.InputFIR.FIR = StoredTemplate;

            return VerifyMatch(newCapturedFIR, newStoredTemplate, out Result, Payload);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatch(
            Type.HFIR CapturedFIR,
            Type.FIR_TEXTENCODE StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newCapturedFIR.InputFIR.FIRinBSP = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newStoredTemplate.InputFIR.TextFIR = StoredTemplate;

            return VerifyMatch(newCapturedFIR, newStoredTemplate, out Result, Payload);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatch(
            Type.FIR CapturedFIR,
            Type.HFIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newCapturedFIR.InputFIR.FIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.HANDLE;
            newStoredTemplate.InputFIR.FIRinBSP = StoredTemplate;

            return VerifyMatch(newCapturedFIR, newStoredTemplate, out Result, Payload);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatch(
            Type.FIR CapturedFIR,
            Type.FIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newCapturedFIR.InputFIR.FIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newStoredTemplate.InputFIR.FIR = StoredTemplate;

            return VerifyMatch(newCapturedFIR, newStoredTemplate, out Result, Payload);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatch(
            Type.FIR CapturedFIR,
            Type.FIR_TEXTENCODE StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newCapturedFIR.InputFIR.FIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newStoredTemplate.InputFIR.TextFIR = StoredTemplate;

            return VerifyMatch(newCapturedFIR, newStoredTemplate, out Result, Payload);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatch(
            Type.FIR_TEXTENCODE CapturedFIR,
            Type.HFIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newCapturedFIR.InputFIR.TextFIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.HANDLE;
            newStoredTemplate.InputFIR.FIRinBSP = StoredTemplate;

            return VerifyMatch(newCapturedFIR, newStoredTemplate, out Result, Payload);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatch(
            Type.FIR_TEXTENCODE CapturedFIR,
            Type.FIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newCapturedFIR.InputFIR.TextFIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newStoredTemplate.InputFIR.FIR = StoredTemplate;

            return VerifyMatch(newCapturedFIR, newStoredTemplate, out Result, Payload);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatch(
            Type.FIR_TEXTENCODE CapturedFIR,
            Type.FIR_TEXTENCODE StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newCapturedFIR.InputFIR.TextFIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newStoredTemplate.InputFIR.TextFIR = StoredTemplate;

            return VerifyMatch(newCapturedFIR, newStoredTemplate, out Result, Payload);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR(INPUT_FIR 형태)</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿(INPUT_FIR 형태, 참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload(매칭 성공시 템플릿의 Payload를 돌려받음)</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 VerifyMatch(
            Type.INPUT_FIR CapturedFIR,
            Type.INPUT_FIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload)
        {
            UInt32 ret = 0;
            Int32 Match = 0;
            UCBioAPI._UCBioAPI_INPUT_FIR* ptrCapturedFIR;
            UCBioAPI._UCBioAPI_INPUT_FIR* ptrStoredTemplate;
            UCBioAPI._UCBioAPI_FIR_PAYLOAD payload = new UCBioAPI._UCBioAPI_FIR_PAYLOAD();

            ConvertInputFIR(CapturedFIR, out ptrCapturedFIR);
            ConvertInputFIR(StoredTemplate, out ptrStoredTemplate);
            ret = UCBioAPI_VerifyMatch(m_hUCBioBSP, ptrCapturedFIR, ptrStoredTemplate, &Match, (Payload != null) ? &payload : null);
            ClearInputFIR(ref ptrStoredTemplate);
            ClearInputFIR(ref ptrCapturedFIR);
            Result = (ret == Error.NONE && Match != 0);
            ReadPayload(ref payload, Payload);
            return ret;
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatchEx(
            Type.HFIR CapturedFIR,
            Type.HFIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            // Same wrapping as VerifyMatch, with MatchOption0 passed through to the Ex core
            // unchanged.
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newCapturedFIR.InputFIR.FIRinBSP = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.HANDLE;
            newStoredTemplate.InputFIR.FIRinBSP = StoredTemplate;

            return VerifyMatchEx(newCapturedFIR, newStoredTemplate, out Result, Payload, MatchOption0);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatchEx(
            Type.HFIR CapturedFIR,
            Type.FIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newCapturedFIR.InputFIR.FIRinBSP = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newStoredTemplate.InputFIR.FIR = StoredTemplate;

            return VerifyMatchEx(newCapturedFIR, newStoredTemplate, out Result, Payload, MatchOption0);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatchEx(
            Type.HFIR CapturedFIR,
            Type.FIR_TEXTENCODE StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newCapturedFIR.InputFIR.FIRinBSP = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newStoredTemplate.InputFIR.TextFIR = StoredTemplate;

            return VerifyMatchEx(newCapturedFIR, newStoredTemplate, out Result, Payload, MatchOption0);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatchEx(
            Type.FIR CapturedFIR,
            Type.HFIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newCapturedFIR.InputFIR.FIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.HANDLE;
            newStoredTemplate.InputFIR.FIRinBSP = StoredTemplate;

            return VerifyMatchEx(newCapturedFIR, newStoredTemplate, out Result, Payload, MatchOption0);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatchEx(
            Type.FIR CapturedFIR,
            Type.FIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newCapturedFIR.InputFIR.FIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newStoredTemplate.InputFIR.FIR = StoredTemplate;

            return VerifyMatchEx(newCapturedFIR, newStoredTemplate, out Result, Payload, MatchOption0);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatchEx(
            Type.FIR CapturedFIR,
            Type.FIR_TEXTENCODE StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newCapturedFIR.InputFIR.FIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newStoredTemplate.InputFIR.TextFIR = StoredTemplate;

            return VerifyMatchEx(newCapturedFIR, newStoredTemplate, out Result, Payload, MatchOption0);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatchEx(
            Type.FIR_TEXTENCODE CapturedFIR,
            Type.HFIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newCapturedFIR.InputFIR.TextFIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.HANDLE;
            newStoredTemplate.InputFIR.FIRinBSP = StoredTemplate;

            return VerifyMatchEx(newCapturedFIR, newStoredTemplate, out Result, Payload, MatchOption0);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatchEx(
            Type.FIR_TEXTENCODE CapturedFIR,
            Type.FIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newCapturedFIR.InputFIR.TextFIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newStoredTemplate.InputFIR.FIR = StoredTemplate;

            return VerifyMatchEx(newCapturedFIR, newStoredTemplate, out Result, Payload, MatchOption0);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR핸들</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿 핸들(참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 VerifyMatchEx(
            Type.FIR_TEXTENCODE CapturedFIR,
            Type.FIR_TEXTENCODE StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            Type.INPUT_FIR newCapturedFIR = new Type.INPUT_FIR();
            newCapturedFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newCapturedFIR.InputFIR.TextFIR = CapturedFIR;

            Type.INPUT_FIR newStoredTemplate = new Type.INPUT_FIR();
            newStoredTemplate.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newStoredTemplate.InputFIR.TextFIR = StoredTemplate;

            return VerifyMatchEx(newCapturedFIR, newStoredTemplate, out Result, Payload, MatchOption0);
        }

        /// <summary>
        /// Function that returns whether to match or not (1:1 Match)
        /// </summary>
        /// <param name="CapturedFIR">캡쳐한 FIR(INPUT_FIR 형태)</param>
        /// <param name="StoredTemplate">갖고 있는 탬플릿(INPUT_FIR 형태, 참조 템플릿)</param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload(매칭 성공시 템플릿의 Payload를 돌려받음)</param>
        /// <param name="MatchOption0">MatchOption0 구조체</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public unsafe UInt32 VerifyMatchEx(
            Type.INPUT_FIR CapturedFIR,
            Type.INPUT_FIR StoredTemplate,
            out bool Result,
            Type.FIR_PAYLOAD Payload,
            Type.MATCH_OPTION_0 MatchOption0)
        {
            UInt32 ret = 0;
            Int32 Match = 0;
            UCBioAPI._UCBioAPI_INPUT_FIR* ptrCapturedFIR;
            UCBioAPI._UCBioAPI_INPUT_FIR* ptrStoredTemplate;
            UCBioAPI._UCBioAPI_FIR_PAYLOAD payload = new UCBioAPI._UCBioAPI_FIR_PAYLOAD();
            UCBioAPI._UCBioAPI_MATCH_OPTION_0 option = new UCBioAPI._UCBioAPI_MATCH_OPTION_0();

            if (MatchOption0 != null)
            {
                option.StructureType = MatchOption0.StructureType;
                // NoMatchFinger is in FINGER_ID order, 0 (unknown) to 10 (left little).
                option.NoMatchFinger_Unknown = MatchOption0.NoMatchFinger[0];
                option.NoMatchFinger_RT = MatchOption0.NoMatchFinger[1];
                option.NoMatchFinger_RI = MatchOption0.NoMatchFinger[2];
                option.NoMatchFinger_RM = MatchOption0.NoMatchFinger[3];
                option.NoMatchFinger_RR = MatchOption0.NoMatchFinger[4];
                option.NoMatchFinger_RL = MatchOption0.NoMatchFinger[5];
                option.NoMatchFinger_LT = MatchOption0.NoMatchFinger[6];
                option.NoMatchFinger_LI = MatchOption0.NoMatchFinger[7];
                option.NoMatchFinger_LM = MatchOption0.NoMatchFinger[8];
                option.NoMatchFinger_LR = MatchOption0.NoMatchFinger[9];
                option.NoMatchFinger_LL = MatchOption0.NoMatchFinger[10];
                option.Reserved1 = MatchOption0.Reserved1;
                option.Reserved2 = MatchOption0.Reserved2;
                option.Reserved3 = MatchOption0.Reserved3;
                option.Reserved4 = MatchOption0.Reserved4;
                option.Reserved5 = MatchOption0.Reserved5;
                option.Reserved6 = MatchOption0.Reserved6;
                option.Reserved7 = MatchOption0.Reserved7;
                option.Reserved8 = MatchOption0.Reserved8;
            }

            ConvertInputFIR(CapturedFIR, out ptrCapturedFIR);
            ConvertInputFIR(StoredTemplate, out ptrStoredTemplate);
            ret = UCBioAPI_VerifyMatchEx(m_hUCBioBSP, ptrCapturedFIR, ptrStoredTemplate, &Match, (Payload != null) ? &payload : null, (MatchOption0 != null) ? &option : null);
            ClearInputFIR(ref ptrStoredTemplate);
            ClearInputFIR(ref ptrCapturedFIR);
            Result = (ret == Error.NONE && Match != 0);
            ReadPayload(ref payload, Payload);
            return ret;
        }

        /// <summary>
        /// In Enroll process, fingerprint is captured and registered. This function returns the new template returned from the capture process.
        /// <para> Front - end sends its data to back - end server by using this function.</para>
        /// </summary>
        /// <param name="NewTemplate">Enroll된 템플릿(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
        public UInt32 Enroll(
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload)
        {
            // The no-argument enroll passes no stored template, the DEFAULT timeout and no audit
            // data or window option.
            return Enroll_Core(null, out NewTemplate, Payload, Type.TIMEOUT.DEFAULT, null, null);
        }

        /// <summary>
        /// This function captures and finger print verifies(1:1 Match) according to face recognition capture policy
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="NewTemplate">Enroll된 템플릿(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <param name="Timeout">Timeout 값</param>
        /// <param name="AuditData">미등록 FIR 핸들</param>
        /// <param name="WindowOption">윈도우 옵션</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Enroll(
            ref Type.HFIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload,
            int Timeout,
            Type.HFIR AuditData,
            Type.WINDOW_OPTION WindowOption)
        {
            Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
            newINPUT_FIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newINPUT_FIR.InputFIR.FIRinBSP = StoredTemplate;

            // A null stored template becomes a null INPUT_FIR so the core sees "no existing
            // template".
            return Enroll_Core((StoredTemplate != null) ? newINPUT_FIR : null, out NewTemplate, Payload, Timeout, AuditData, WindowOption);
        }

        /// <summary>
        /// This function captures and finger print verifies(1:1 Match) according to face recognition capture policy
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="NewTemplate">Enroll된 템플릿(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <param name="Timeout">Timeout 값</param>
        /// <param name="AuditData">미등록 FIR 핸들</param>
        /// <param name="WindowOption">윈도우 옵션</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Enroll(
            ref Type.FIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload,
            int Timeout,
            Type.HFIR AuditData,
            Type.WINDOW_OPTION WindowOption)
        {
            Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
            newINPUT_FIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newINPUT_FIR.InputFIR.FIR = StoredTemplate;

            return Enroll_Core((StoredTemplate != null) ? newINPUT_FIR : null, out NewTemplate, Payload, Timeout, AuditData, WindowOption);
        }

        /// <summary>
        /// This function captures and finger print verifies(1:1 Match) according to face recognition capture policy
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="NewTemplate">Enroll된 템플릿(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <param name="Timeout">Timeout 값</param>
        /// <param name="AuditData">미등록 FIR 핸들</param>
        /// <param name="WindowOption">윈도우 옵션</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Enroll(
           ref Type.FIR_TEXTENCODE StoredTemplate,
           out Type.HFIR NewTemplate,
           Type.FIR_PAYLOAD Payload,
           int Timeout,
           Type.HFIR AuditData,
           Type.WINDOW_OPTION WindowOption)
        {
            Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
            newINPUT_FIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newINPUT_FIR.InputFIR.TextFIR = StoredTemplate;

            return Enroll_Core((StoredTemplate != null) ? newINPUT_FIR : null, out NewTemplate, Payload, Timeout, AuditData, WindowOption);
        }

        /// <summary>
        /// This function captures and finger print verifies(1:1 Match) according to face recognition capture policy
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="NewTemplate">Enroll된 템플릿(외부참조)</param>
        /// <param name="Payload">Payload</param>
        /// <param name="Timeout">Timeout 값</param>
        /// <param name="AuditData">미등록 FIR 핸들</param>
        /// <param name="WindowOption">윈도우 옵션</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Enroll(
            Type.INPUT_FIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload,
            int Timeout,
            Type.HFIR AuditData,
            Type.WINDOW_OPTION WindowOption)
        {
            // This overload takes an INPUT_FIR the caller has already tagged, and forwards it
            // unchanged.
            return Enroll_Core(StoredTemplate, out NewTemplate, Payload, Timeout, AuditData, WindowOption);
        }

        /// <summary>
        /// Enroll 공통 처리: INPUT_FIR, Payload, WINDOW_OPTION을 Pinvoke형태로 변환하여 UCBioAPI_Enroll을 호출한다.
        /// </summary>
        private unsafe UInt32 Enroll_Core(
            Type.INPUT_FIR StoredTemplate,
            out Type.HFIR NewTemplate,
            Type.FIR_PAYLOAD Payload,
            int Timeout,
            Type.HFIR AuditData,
            Type.WINDOW_OPTION WindowOption)
        {
            UInt32 ret = 0;
            NewTemplate = null;
            UInt32 ResultFIR = 0;
            UInt32 AuditFIR = 0;
            UCBioAPI._UCBioAPI_INPUT_FIR* ptrStoredTemplate;
            UCBioAPI._UCBioAPI_FIR_PAYLOAD payload;
            UCBioAPI._UCBioAPI_WINDOW_OPTION option;

            ConvertInputFIR(StoredTemplate, out ptrStoredTemplate);
            ConvertPayload(Payload, out payload);
            ConvertWindowOption(WindowOption, out option);
            // The audit handle is asked for only when the caller gave an AuditData object to receive it.
            ret = UCBioAPI_Enroll(m_hUCBioBSP, ptrStoredTemplate, &ResultFIR, (Payload != null) ? &payload : null, Timeout, (AuditData != null) ? &AuditFIR : null, &option);
            // The callbacks' delegates must outlive the native call that may invoke them.
            GC.KeepAlive(WindowOption);
            ClearWindowOption(ref option);
            ClearPayload(ref payload);
            ClearInputFIR(ref ptrStoredTemplate);
            if (ret == Error.NONE)
            {
                NewTemplate = new Type.HFIR(ResultFIR);
                if (AuditData != null)
                    AuditData.hFIR = AuditFIR;
            }
            return ret;
        }

        /// <summary>
        /// This function captures fingerprint and verifies whether it is matching the reference template or not(1:1 Match)
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Verify(Type.HFIR StoredTemplate, out bool Result, Type.FIR_PAYLOAD Payload)
        {
            UInt32 ret = 0;
            Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
            newINPUT_FIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newINPUT_FIR.InputFIR.FIRinBSP = StoredTemplate;

            // Verify without options uses the DEFAULT timeout (-1) and no audit data or window.
            ret = Verify_Core((StoredTemplate != null) ? newINPUT_FIR : null, out Result, Payload, Type.TIMEOUT.DEFAULT, null, null);
            return ret;
        }

        /// <summary>
        /// This function captures fingerprint and verifies whether it is matching the reference template or not(1:1 Match)
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Verify(Type.FIR StoredTemplate, out bool Result, Type.FIR_PAYLOAD Payload)
        {
            UInt32 ret = 0;
            Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
            newINPUT_FIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newINPUT_FIR.InputFIR.FIR = StoredTemplate;

            ret = Verify_Core((StoredTemplate != null) ? newINPUT_FIR : null, out Result, Payload, Type.TIMEOUT.DEFAULT, null, null);
            return ret;
        }

        /// <summary>
        /// This function captures fingerprint and verifies whether it is matching the reference template or not(1:1 Match)
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Verify(Type.FIR_TEXTENCODE StoredTemplate, out bool Result, Type.FIR_PAYLOAD Payload)
        {
            UInt32 ret = 0;
            Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
            newINPUT_FIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newINPUT_FIR.InputFIR.TextFIR = StoredTemplate;

            ret = Verify_Core((StoredTemplate != null) ? newINPUT_FIR : null, out Result, Payload, Type.TIMEOUT.DEFAULT, null, null);
            return ret;
        }

        /// <summary>
        /// This function captures fingerprint and verifies whether it is matching the reference template or not(1:1 Match)
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Verify(Type.INPUT_FIR StoredTemplate, out bool Result, Type.FIR_PAYLOAD Payload)
        {
            UInt32 ret = 0;
            // The caller's INPUT_FIR, including a null one, goes through unwrapped.
            ret = Verify_Core(StoredTemplate, out Result, Payload, Type.TIMEOUT.DEFAULT, null, null);
            return ret;
        }

        /// <summary>
        /// This function captures fingerprint and verifies whether it is matching the reference template or not(1:1 Match)
        /// <para> This function allows you to specify capture option.</para>
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="Timeout">Timeout 값</param>
        /// <param name="AuditData">미등록 FIR 핸들</param>
        /// <param name="WindowOption">윈도우 옵션</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Verify(Type.HFIR StoredTemplate, out bool Result, Type.FIR_PAYLOAD Payload, int Timeout, Type.HFIR AuditData, Type.WINDOW_OPTION WindowOption)
        {
            Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
            newINPUT_FIR.Form = Type.INPUT_FIR_FORM.HANDLE;
            newINPUT_FIR.InputFIR.FIRinBSP = StoredTemplate;

            return Verify_Core((StoredTemplate != null) ? newINPUT_FIR : null, out Result, Payload, Timeout, AuditData, WindowOption);
        }

        /// <summary>
        /// This function captures fingerprint and verifies whether it is matching the reference template or not(1:1 Match)
        /// <para> This function allows you to specify capture option.</para>
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="Timeout">Timeout 값</param>
        /// <param name="AuditData">미등록 FIR 핸들</param>
        /// <param name="WindowOption">윈도우 옵션</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Verify(Type.FIR StoredTemplate, out bool Result, Type.FIR_PAYLOAD Payload, int Timeout, Type.HFIR AuditData, Type.WINDOW_OPTION WindowOption)
        {
            Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
            newINPUT_FIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
            newINPUT_FIR.InputFIR.FIR = StoredTemplate;

            return Verify_Core((StoredTemplate != null) ? newINPUT_FIR : null, out Result, Payload, Timeout, AuditData, WindowOption);
        }

        /// <summary>
        /// This function captures fingerprint and verifies whether it is matching the reference template or not(1:1 Match)
        /// <para> This function allows you to specify capture option.</para>
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="Timeout">Timeout 값</param>
        /// <param name="AuditData">미등록 FIR 핸들</param>
        /// <param name="WindowOption">윈도우 옵션</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Verify(Type.FIR_TEXTENCODE StoredTemplate, out bool Result, Type.FIR_PAYLOAD Payload, int Timeout, Type.HFIR AuditData, Type.WINDOW_OPTION WindowOption)
        {
            Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
            newINPUT_FIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
            newINPUT_FIR.InputFIR.TextFIR = StoredTemplate;

            return Verify_Core((StoredTemplate != null) ? newINPUT_FIR : null, out Result, Payload, Timeout, AuditData, WindowOption);
        }

        /// <summary>
        /// This function captures fingerprint and verifies whether it is matching the reference template or not(1:1 Match)
        /// <para> This function allows you to specify capture option.</para>
        /// </summary>
        /// <param name="StoredTemplate">저장되어있는 템플릿(참조 템플릿) </param>
        /// <param name="Result">매칭결과</param>
        /// <param name="Payload">Payload</param>
        /// <param name="Timeout">Timeout 값</param>
        /// <param name="AuditData">미등록 FIR 핸들</param>
        /// <param name="WindowOption">윈도우 옵션</param>
        /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
        public UInt32 Verify(Type.INPUT_FIR StoredTemplate, out bool Result, Type.FIR_PAYLOAD Payload, int Timeout, Type.HFIR AuditData, Type.WINDOW_OPTION WindowOption)
        {
            return Verify_Core(StoredTemplate, out Result, Payload, Timeout, AuditData, WindowOption);
        }

        /// <summary>
        /// Verify 공통 처리: INPUT_FIR, WINDOW_OPTION을 Pinvoke형태로 변환하여 UCBioAPI_Verify를 호출한다.
        /// </summary>
        private unsafe UInt32 Verify_Core(Type.INPUT_FIR StoredTemplate, out bool Result, Type.FIR_PAYLOAD Payload, int Timeout, Type.HFIR AuditData, Type.WINDOW_OPTION WindowOption)
        {
            UInt32 ret = 0;
            Int32 Match = 0;
            UInt32 AuditFIR = 0;
            UCBioAPI._UCBioAPI_INPUT_FIR* ptrStoredTemplate;
            UCBioAPI._UCBioAPI_FIR_PAYLOAD payload = new UCBioAPI._UCBioAPI_FIR_PAYLOAD();
            UCBioAPI._UCBioAPI_WINDOW_OPTION option;

            ConvertInputFIR(StoredTemplate, out ptrStoredTemplate);
            ConvertWindowOption(WindowOption, out option);
            ret = UCBioAPI_Verify(m_hUCBioBSP, ptrStoredTemplate, &Match, (Payload != null) ? &payload : null, Timeout, (AuditData != null) ? &AuditFIR : null, &option);
            GC.KeepAlive(WindowOption);
            ClearWindowOption(ref option);
            ClearInputFIR(ref ptrStoredTemplate);
            Result = (ret == Error.NONE && Match != 0);
            if (ret == Error.NONE && AuditData != null)
                AuditData.hFIR = AuditFIR;
            ReadPayload(ref payload, Payload);
            return ret;
        }

        /// <summary>
        /// UCBioAPI_WINDOW_OPTION을 Pinvoke형태로 변환해준다.
        /// </summary>
        private unsafe void ConvertWindowOption(Type.WINDOW_OPTION WindowOption, out UCBioAPI._UCBioAPI_WINDOW_OPTION info)
        {
            // Converts the managed window option into the native layout. Strings and Option2 are
            // placed in unmanaged memory, which ClearWindowOption releases.
            info = new _UCBioAPI_WINDOW_OPTION();
            // Length carries the native struct size so the native side can tell which layout it
            // received.
            info.Length = Convert.ToUInt32(sizeof(UCBioAPI._UCBioAPI_WINDOW_OPTION));
            // A null option leaves every field zero except Length.
            if (WindowOption != null)
            {
                info.WindowStyle = WindowOption.WindowStyle;
                info.ParentWnd = WindowOption.ParentWnd;
                info.FingerWnd = WindowOption.FingerWnd;

                // Null captions stay null pointers; otherwise they become ANSI copies owned by
                // this struct until ClearWindowOption.
                if (WindowOption.CaptionMsg != null)
                    info.CaptionMsg = (sbyte*)Marshal.StringToHGlobalAnsi(WindowOption.CaptionMsg).ToPointer();
                if (WindowOption.CancelMsg != null)
                    info.CancelMsg = (sbyte*)Marshal.StringToHGlobalAnsi(WindowOption.CancelMsg).ToPointer();

                if (WindowOption.CaptureCallBackInfo != null)
                {
                    // The stack buffer, the size of the native callback record (24 bytes on a
                    // 64-bit machine), is a staging area: StructureToPtr turns the delegate into a
                    // native function pointer, and PtrToStructure reads it back in native layout.
                    byte* ptrCallBackInfo = stackalloc byte[sizeof(UCBioAPI._UCBioAPI_CALLBACK_INFO)];
                    // The true argument runs DestroyStructure on the buffer first, so that buffer
                    // must hold a layout-compatible value.
                    Marshal.StructureToPtr(WindowOption.CaptureCallBackInfo, (IntPtr)ptrCallBackInfo, true);
                    info.CaptureCallBackInfo = (UCBioAPI._UCBioAPI_CALLBACK_INFO)Marshal.PtrToStructure((IntPtr)ptrCallBackInfo, typeof(UCBioAPI._UCBioAPI_CALLBACK_INFO));
                }
                if (WindowOption.FinishCallBackInfo != null)
                {
                    byte* ptrFinishCallBackInfo = stackalloc byte[sizeof(UCBioAPI._UCBioAPI_CALLBACK_INFO)];
                    // Same staging as the capture callback, for the callback that fires once
                    // capture is finished.
                    Marshal.StructureToPtr(WindowOption.FinishCallBackInfo, (IntPtr)ptrFinishCallBackInfo, true);
                    info.FinishCallBackInfo = (UCBioAPI._UCBioAPI_CALLBACK_INFO)Marshal.PtrToStructure((IntPtr)ptrFinishCallBackInfo, typeof(UCBioAPI._UCBioAPI_CALLBACK_INFO));
                }

                if (WindowOption.Option2 != null)
                {
                    // Option2 is heap-allocated because the native struct holds only a pointer to
                    // it; ClearWindowOption frees it.
                    info.Option2 = (UCBioAPI._UCBioAPI_WINDOW_OPTION_2*)Marshal.AllocHGlobal(sizeof(UCBioAPI._UCBioAPI_WINDOW_OPTION_2)).ToPointer();
                    // The colour arrays are read as R, G, B at indexes 0, 1 and 2, so each array
                    // needs at least three entries.
                    info.Option2->FPForeColorR = WindowOption.Option2.FPForeColor[0];
                    info.Option2->FPForeColorG = WindowOption.Option2.FPForeColor[1];
                    info.Option2->FPForeColorB = WindowOption.Option2.FPForeColor[2];
                    info.Option2->FPBackColorR = WindowOption.Option2.FPBackColor[0];
                    info.Option2->FPBackColorG = WindowOption.Option2.FPBackColor[1];
                    info.Option2->FPBackColorB = WindowOption.Option2.FPBackColor[2];
                    // The index order is right hand thumb through little finger (0 to 4), then
                    // left hand (5 to 9). DisableFingerForEnroll needs ten entries.
                    info.Option2->DisableFingerForEnrollRT = WindowOption.Option2.DisableFingerForEnroll[0];
                    info.Option2->DisableFingerForEnrollRI = WindowOption.Option2.DisableFingerForEnroll[1];
                    info.Option2->DisableFingerForEnrollRM = WindowOption.Option2.DisableFingerForEnroll[2];
                    info.Option2->DisableFingerForEnrollRR = WindowOption.Option2.DisableFingerForEnroll[3];
                    info.Option2->DisableFingerForEnrollRL = WindowOption.Option2.DisableFingerForEnroll[4];
                    info.Option2->DisableFingerForEnrollLT = WindowOption.Option2.DisableFingerForEnroll[5];
                    info.Option2->DisableFingerForEnrollLI = WindowOption.Option2.DisableFingerForEnroll[6];
                    info.Option2->DisableFingerForEnrollLM = WindowOption.Option2.DisableFingerForEnroll[7];
                    info.Option2->DisableFingerForEnrollLR = WindowOption.Option2.DisableFingerForEnroll[8];
                    info.Option2->DisableFingerForEnrollLL = WindowOption.Option2.DisableFingerForEnroll[9];
                    info.Option2->Reserved1 = WindowOption.Option2.Reserved1;
                }
            }
        }

        /// <summary>
        /// UCBioAPI_WINDOW_OPTION Pinvoke형태를 Clear해준다.
        /// </summary>
        private unsafe void ClearWindowOption(ref UCBioAPI._UCBioAPI_WINDOW_OPTION info)
        {
            // Frees exactly the three allocations ConvertWindowOption may have made. Null pointers
            // mark the ones it skipped.
            if (info.CaptionMsg != null)
                System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)info.CaptionMsg);
            if (info.CancelMsg != null)
                System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)info.CancelMsg);
            if (info.Option2 != null)
                System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)info.Option2);
        }

        /// <summary>
        /// Type.INPUT_FIR을 Pinvoke형태로 변환해준다. Export, FastSearch도 같이 사용한다.
        /// </summary>
        internal static unsafe void ConvertInputFIR(Type.INPUT_FIR InputFIR, out UCBioAPI._UCBioAPI_INPUT_FIR* info)
        {
            // The native struct and the member it points to live in unmanaged memory until
            // ClearInputFIR. A null INPUT_FIR, or one whose member named by Form is null, is a
            // null pointer.
            info = null;
            if (InputFIR == null)
                return;

            void* member = null;
            if (InputFIR.Form == Type.INPUT_FIR_FORM.HANDLE && InputFIR.InputFIR.FIRinBSP != null)
            {
                UInt32* ptrHandle = (UInt32*)Marshal.AllocHGlobal(sizeof(UInt32)).ToPointer();
                *ptrHandle = InputFIR.InputFIR.FIRinBSP.hFIR;
                member = ptrHandle;
            }
            else if (InputFIR.Form == Type.INPUT_FIR_FORM.FULLFIR && InputFIR.InputFIR.FIR != null)
            {
                Type.FIR FIR = InputFIR.InputFIR.FIR;
                UCBioAPI._UCBioAPI_FIR* ptrFIR = (UCBioAPI._UCBioAPI_FIR*)Marshal.AllocHGlobal(sizeof(UCBioAPI._UCBioAPI_FIR)).ToPointer();
                ptrFIR->Format = FIR.Format;
                ptrFIR->Header = FIR.Header;
                ptrFIR->Data = (byte*)Marshal.AllocHGlobal(FIR.Data.Length).ToPointer();
                Marshal.Copy(FIR.Data, 0, (IntPtr)ptrFIR->Data, FIR.Data.Length);
                member = ptrFIR;
            }
            else if (InputFIR.Form == Type.INPUT_FIR_FORM.TEXTENCODE && InputFIR.InputFIR.TextFIR != null)
            {
                Type.FIR_TEXTENCODE TextFIR = InputFIR.InputFIR.TextFIR;
                UCBioAPI._UCBioAPI_FIR_TEXTENCODE* ptrTextFIR = (UCBioAPI._UCBioAPI_FIR_TEXTENCODE*)Marshal.AllocHGlobal(sizeof(UCBioAPI._UCBioAPI_FIR_TEXTENCODE)).ToPointer();
                // Wide text goes as UTF-16 and narrow text as ANSI, as GetTextFIRFromHandle reads them.
                ptrTextFIR->IsWideChar = TextFIR.IsWideChar ? 1 : 0;
                ptrTextFIR->TextFIR = (sbyte*)(TextFIR.IsWideChar ? Marshal.StringToHGlobalUni(TextFIR.TextFIR) : Marshal.StringToHGlobalAnsi(TextFIR.TextFIR)).ToPointer();
                member = ptrTextFIR;
            }
            else if (InputFIR.Form == Type.INPUT_FIR_FORM.HANDLE || InputFIR.Form == Type.INPUT_FIR_FORM.FULLFIR || InputFIR.Form == Type.INPUT_FIR_FORM.TEXTENCODE)
            {
                return;
            }

            // An unknown Form is passed on as it is, for the native side to refuse.
            info = (UCBioAPI._UCBioAPI_INPUT_FIR*)Marshal.AllocHGlobal(sizeof(UCBioAPI._UCBioAPI_INPUT_FIR)).ToPointer();
            info->Form = (byte)InputFIR.Form;
            info->InputFIR.FIR = member;
        }

        /// <summary>
        /// Type.INPUT_FIR Pinvoke형태를 Clear해준다.
        /// </summary>
        internal static unsafe void ClearInputFIR(ref UCBioAPI._UCBioAPI_INPUT_FIR* info)
        {
            if (info == null)
                return;
            if (info->InputFIR.FIR != null)
            {
                if (info->Form == (byte)Type.INPUT_FIR_FORM.FULLFIR)
                    Marshal.FreeHGlobal((IntPtr)((UCBioAPI._UCBioAPI_FIR*)info->InputFIR.FIR)->Data);
                else if (info->Form == (byte)Type.INPUT_FIR_FORM.TEXTENCODE)
                    Marshal.FreeHGlobal((IntPtr)info->InputFIR.TextFIR->TextFIR);
                Marshal.FreeHGlobal((IntPtr)info->InputFIR.FIR);
            }
            Marshal.FreeHGlobal((IntPtr)info);
            info = null;
        }

        /// <summary>
        /// Type.FIR_PAYLOAD를 Pinvoke형태로 변환해준다.
        /// </summary>
        private static unsafe void ConvertPayload(Type.FIR_PAYLOAD Payload, out UCBioAPI._UCBioAPI_FIR_PAYLOAD info)
        {
            // The text becomes a zero-terminated ANSI copy; Length counts its bytes without the
            // terminator.
            info = new UCBioAPI._UCBioAPI_FIR_PAYLOAD();
            if (Payload != null && Payload.Data != null)
            {
                info.Data = (byte*)Marshal.StringToHGlobalAnsi(Payload.Data).ToPointer();
                while (info.Data[info.Length] != 0)
                    info.Length++;
            }
        }

        /// <summary>
        /// Type.FIR_PAYLOAD Pinvoke형태를 Clear해준다.
        /// </summary>
        private static unsafe void ClearPayload(ref UCBioAPI._UCBioAPI_FIR_PAYLOAD info)
        {
            if (info.Data != null)
                Marshal.FreeHGlobal((IntPtr)info.Data);
            info.Data = null;
            info.Length = 0;
        }

        /// <summary>
        /// 매칭 결과로 native가 돌려준 Payload를 Payload.Data에 복사하고 native 메모리를 해제한다.
        /// </summary>
        private static unsafe void ReadPayload(ref UCBioAPI._UCBioAPI_FIR_PAYLOAD info, Type.FIR_PAYLOAD Payload)
        {
            if (Payload != null && info.Data != null)
            {
                Payload.Data = Marshal.PtrToStringAnsi((IntPtr)info.Data, (int)info.Length);
                fixed (UCBioAPI._UCBioAPI_FIR_PAYLOAD* ptrPayload = &info)
                {
                    UCBioAPI_FreePayload(ptrPayload);
                }
            }
        }
        #endregion
    }
}
