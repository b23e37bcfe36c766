using System;
using System.Runtime.InteropServices;

namespace RALTATRA.SDK.UCBioBSP
{
    public partial class UCBioAPI
    {
        /// <summary>
        /// FastSearch Class
        /// </summary>
        public class FastSearch
        {
            #region UCBioAPI Structures

            /// <summary>
            /// CALLBACK_INFO_0 구조체
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public class CALLBACK_INFO_0
            {
                /// <summary>
                /// Sequential layout so the record marshals as type, function pointer and user
                /// parameter.
                /// </summary>
                internal UInt32 CallBackType;
                /// <summary>
                /// The delegate must stay referenced for the length of Identify, or native code may
                /// call into a collected delegate.
                /// </summary>
                [MarshalAs(UnmanagedType.FunctionPtr)]
                public FASTSEARCH_CALLBACK CallBackFunction;
                public IntPtr UserCallBackParam;

                public CALLBACK_INFO_0()
                {
                    CallBackType = 0x00000000;
                    CallBackFunction = null;
                    UserCallBackParam = IntPtr.Zero;
                }
            }

            /// <summary>
            /// CALLBACK_RETURN class
            /// </summary>
            public class CALLBACK_RETURN
            {
                /// <summary>
                /// The callback's return value steers the search: OK continues, STOP ends it.
                /// </summary>
                public const UInt32 OK = 0; // Works fine in Identify().
                public const UInt32 STOP = 1; // Stop working on Identify().
            }

            // 상기 CALLBACK_INFO_0 구조체의 필드인 CallBackFunction 이 가리키는 콜백 함수 FASTSEARCH_CALLBACK 에 전달되는 Param
            public struct CALLBACK_PARAM_0
            {
                /// <summary>
                /// Progress data handed to the callback during Identify, with the best match so
                /// far.
                /// </summary>
                public UInt32 TotalCount;
                public UInt32 MatchedIndex;
                public UInt32 MatchedScore;
                public UInt32 Reserved1;
                public UInt32 Reserved2;
                public UInt32 Reserved3;
                public IntPtr Reserved4;
            }

            // CALLBACK_INFO_0 구조체의 필드인 CallBackFunction 이 가리키는 콜백 함수의 Prototype
            public delegate UInt32 FASTSEARCH_CALLBACK(ref CALLBACK_PARAM_0 pParam0, IntPtr pUserParam);

            /// <summary>
            /// INIT_INFO_0 구조체
            /// </summary>
            public struct INIT_INFO_0
            {
                /// <summary>
                /// StructureType is forced to 0 by SetInitInfo and GetInitInfo.
                /// </summary>
                public UInt32 StructureType;
                public UInt32 UseGroupMatch;
                public UInt32 MatchMethod;
                public UInt32 Researved1;
                public UInt32 Researved2;
                public UInt32 Researved3;
                public UInt32 Researved4;
                public UInt32 Researved5;
                public IntPtr Researved6;
            }

            /// <summary>
            /// FP_INFO Structures
            /// </summary>
            public struct FP_INFO
            {
                /// <summary>
                /// Together with FingerID and SampleNumber, ID identifies one stored sample.
                /// </summary>
                public UInt32 ID;				// ID is a key to data(Primary Key) (it should be unique ID of unsigned long type)
                public byte FingerID;		// Finger ID (UCBioACCESS_FINGER_ID Type)
                public byte SampleNumber;	// Sample Number
                public UInt32 Reserved1;		// Reserved
                public UInt32 Reserved2;		// Reserved
            }

            /// <summary>
            /// SAMPLE_COUNT 구조체
            /// </summary>
            public struct SAMPLE_COUNT
            {
                /// <summary>
                /// Per-finger sample counts in FINGER_ID order, 0 to 10.
                /// </summary>
                public byte Unknown;
                public byte RT;
                public byte RI;
                public byte RM;
                public byte RR;
                public byte RL;
                public byte LT;
                public byte LI;
                public byte LM;
                public byte LR;
                public byte LL;
            }

            /// <summary>
            /// SAMPLE_INFO 구조체
            /// </summary>
            public struct SAMPLE_INFO
            {
                public UInt32 ID;
                public SAMPLE_COUNT SampleCount;
            }

            #endregion

            #region DllImport

            /// <summary>
            /// Handle copied from the owning UCBioAPI; the engine is initialised separately through
            /// InitEngine.
            /// </summary>
            internal UInt32 m_hUCBioBSP;

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_InitFastSearchEngine")]
            static extern UInt32 UCBioAPI_InitFastSearchEngine(UInt32 hHandle);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_TerminateFastSearchEngine")]
            static extern UInt32 UCBioAPI_TerminateFastSearchEngine(UInt32 hHandle);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SetFastSearchInitInfo")]
            static extern unsafe UInt32 UCBioAPI_SetFastSearchInitInfo(UInt32 hHandle, byte nStructureType, void* pInitInfo);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetFastSearchInitInfo")]
            static extern unsafe UInt32 UCBioAPI_GetFastSearchInitInfo(UInt32 hHandle, byte nStructureType, void* pInitInfo);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_AddFIRToFastSearchDB")]
            static extern unsafe UInt32 UCBioAPI_AddFIRToFastSearchDB(UInt32 hHandle, _UCBioAPI_INPUT_FIR* pInputFIR, UInt32 nUserID, UCBioAPI.FastSearch.SAMPLE_INFO* pSampleInfo);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_RemoveFpFromFastSearchDB")]
            static extern unsafe UInt32 UCBioAPI_RemoveFpFromFastSearchDB(UInt32 hHandle, UCBioAPI.FastSearch.FP_INFO* pFpInfo);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_RemoveUserFromFastSearchDB")]
            static extern UInt32 UCBioAPI_RemoveUserFromFastSearchDB(UInt32 hHandle, UInt32 nUserID);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_IdentifyFIRFromFastSearchDB")]
            static extern unsafe UInt32 UCBioAPI_IdentifyFIRFromFastSearchDB(UInt32 hHandle, _UCBioAPI_INPUT_FIR* pInputFIR, UInt32 nSecuLevel, UCBioAPI.FastSearch.FP_INFO* pFpInfo, void* pCallbackInfo);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_ClearFastSearchDB")]
            static extern UInt32 UCBioAPI_ClearFastSearchDB(UInt32 hHandle);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SaveFastSearchDBToFile")]
            static extern unsafe UInt32 UCBioAPI_SaveFastSearchDBToFile(UInt32 hHandle, sbyte* szFilepath);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_LoadFastSearchDBFromFile")]
            static extern unsafe UInt32 UCBioAPI_LoadFastSearchDBFromFile(UInt32 hHandle, sbyte* szFilepath);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetFpCountFromFastSearchDB")]
            static extern unsafe UInt32 UCBioAPI_GetFpCountFromFastSearchDB(UInt32 hHandle, UInt32* pDataCount);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_GetFpInfoFromFastSearchDB")]
            static extern unsafe UInt32 UCBioAPI_GetFpInfoFromFastSearchDB(UInt32 hHandle, UInt32 nDataIndex, UCBioAPI.FastSearch.FP_INFO* pFpInfo);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_CheckFpExistInFastSearchDB")]
            static extern unsafe UInt32 UCBioAPI_CheckFpExistInFastSearchDB(UInt32 hHandle, UCBioAPI.FastSearch.FP_INFO* pFpInfo, Int32* pExist);

            #endregion

            #region UCBioAPI Library Function

            public FastSearch(UCBioAPI UCBioBSP)
            {
                // Stores only the handle; the search engine is not started until InitEngine is
                // called.
                this.m_hUCBioBSP = UCBioBSP.m_hUCBioBSP;
            }


            /// <summary>
            /// The finalizer terminates the engine even if InitEngine was never called, and may run
            /// after the owning UCBioAPI has already terminated the handle.
            /// </summary>
            ~FastSearch()
            {
                TerminateEngine();
            }

            /// <summary>
            /// Initialize FastSearch engine
            /// </summary>        
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 InitEngine()
            {
                return UCBioAPI_InitFastSearchEngine(m_hUCBioBSP);
            }

            /// <summary>
            /// Terminate FastSearch engine
            /// </summary>        
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 TerminateEngine()
            {
                return UCBioAPI_TerminateFastSearchEngine(m_hUCBioBSP);
            }

            /// <summary>
            /// Get information for FastSearch engine
            /// </summary>
            /// <param name="InitInfo0">UCBioAPI_FASTSEARCH_INIT_INFO_0 구조체(외부참조)</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 GetInitInfo(out INIT_INFO_0 InitInfo0)
            {
                UInt32 ret = 0;
                INIT_INFO_0 info;
                info = new INIT_INFO_0();
                // Layout 0 must match the literal 0 passed as nStructureType.
                info.StructureType = 0;

                ret = UCBioAPI_GetFastSearchInitInfo(m_hUCBioBSP, 0, &info);
                InitInfo0 = info;
                return ret;
            }

            /// <summary>
            /// Set information for FastSearch engine
            /// </summary>
            /// <param name="InitInfo0">UCBioAPI_FASTSEARCH_INIT_INFO_0 구조체</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 SetInitInfo(INIT_INFO_0 InitInfo0)
            {
                UInt32 ret = 0;
                INIT_INFO_0 info;
                info = InitInfo0;
                // Forced to 0 on the local copy; any other StructureType from the caller is
                // ignored.
                info.StructureType = 0;

                ret = UCBioAPI_SetFastSearchInitInfo(m_hUCBioBSP, 0, &info);
                return ret;
            }

            /// <summary>
            /// Registers a captured FIR with FastSearch DB.
            /// </summary>
            /// <param name="CapturedFIR">Input FIR with fingerprint</param>
            /// <param name="UserID">ID is the index of data(Primary Key) (it should be unique ID of unsigned long type and not to be 0xFFFFFFFF)</param>
            /// <param name="SampleInfo">Sample Information in case of group match(외부참조)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 AddFIR(Type.HFIR CapturedFIR, UInt32 UserID, out FP_INFO[] SampleInfo)
            {
                Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
                newINPUT_FIR.Form = Type.INPUT_FIR_FORM.HANDLE;
                newINPUT_FIR.InputFIR.FIRinBSP = CapturedFIR;

                // A null FIR becomes a null INPUT_FIR; UserID 0xFFFFFFFF is not a valid ID.
                return AddFIR((CapturedFIR != null) ? newINPUT_FIR : null, UserID, out SampleInfo);
            }

            /// <summary>
            /// Registers a captured FIR with FastSearch DB.
            /// </summary>
            /// <param name="CapturedFIR">Input FIR with fingerprint</param>
            /// <param name="UserID">ID is the index of data(Primary Key) (it should be unique ID of unsigned long type and not to be 0xFFFFFFFF)</param>
            /// <param name="SampleInfo">Sample Information in case of group match(외부참조)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 AddFIR(Type.FIR CapturedFIR, UInt32 UserID, out FP_INFO[] SampleInfo)
            {
                Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
                newINPUT_FIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
                newINPUT_FIR.InputFIR.FIR = CapturedFIR;

                return AddFIR((CapturedFIR != null) ? newINPUT_FIR : null, UserID, out SampleInfo);
            }

            /// <summary>
            /// Registers a captured FIR with FastSearch DB.
            /// </summary>
            /// <param name="CapturedFIR">Input FIR with fingerprint</param>
            /// <param name="UserID">ID is the index of data(Primary Key) (it should be unique ID of unsigned long type and not to be 0xFFFFFFFF)</param>
            /// <param name="SampleInfo">Sample Information in case of group match(외부참조)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 AddFIR(Type.FIR_TEXTENCODE CapturedFIR, UInt32 UserID, out FP_INFO[] SampleInfo)
            {
                Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
                newINPUT_FIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
                newINPUT_FIR.InputFIR.TextFIR = CapturedFIR;

                return AddFIR((CapturedFIR != null) ? newINPUT_FIR : null, UserID, out SampleInfo);
            }

            /// <summary>
            /// Registers a captured FIR with FastSearch DB.
            /// </summary>
            /// <param name="CapturedFIR">Input FIR with fingerprint(INPUT_FIR form)</param>
            /// <param name="UserID">ID is the index of data(Primary Key) (it should be unique ID of unsigned long type and not to be 0xFFFFFFFF)</param>
            /// <param name="SampleInfo">Sample Information in case of group match(외부참조)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 AddFIR(Type.INPUT_FIR CapturedFIR, UInt32 UserID, out FP_INFO[] SampleInfo)
            {
                UInt32 ret = 0;
                SampleInfo = new FP_INFO[0];
                SAMPLE_INFO info = new SAMPLE_INFO();
                _UCBioAPI_INPUT_FIR* ptrCapturedFIR;

                ConvertInputFIR(CapturedFIR, out ptrCapturedFIR);
                ret = UCBioAPI_AddFIRToFastSearchDB(m_hUCBioBSP, ptrCapturedFIR, UserID, &info);
                ClearInputFIR(ref ptrCapturedFIR);
                if (ret == Error.NONE)
                {
                    // The native side counts the stored samples per finger, in FINGER_ID order;
                    // each counted sample becomes one FP_INFO numbered from 0.
                    byte[] Count = { info.SampleCount.Unknown, info.SampleCount.RT, info.SampleCount.RI, info.SampleCount.RM, info.SampleCount.RR, info.SampleCount.RL,
                                     info.SampleCount.LT, info.SampleCount.LI, info.SampleCount.LM, info.SampleCount.LR, info.SampleCount.LL };
                    int Total = 0;
                    foreach (byte n in Count)
                        Total += n;
                    SampleInfo = new FP_INFO[Total];
                    int Index = 0;
                    for (byte FingerID = 0; FingerID < Count.Length; FingerID++)
                    {
                        for (byte SampleNumber = 0; SampleNumber < Count[FingerID]; SampleNumber++)
                        {
                            SampleInfo[Index].ID = info.ID;
                            SampleInfo[Index].FingerID = FingerID;
                            SampleInfo[Index].SampleNumber = SampleNumber;
                            Index++;
                        }
                    }
                }
                return ret;
            }

            /// <summary>
            /// Deletes enrolled fingerprint.
            /// </summary>
            /// <param name="FpInfo">Fingerprint information</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 RemoveFp(FP_INFO FpInfo)
            {
                UInt32 ret = 0;
                // FpInfo is a by-value parameter, so its address points at this call's own copy.
                ret = UCBioAPI_RemoveFpFromFastSearchDB(m_hUCBioBSP, &FpInfo);
                return ret;
            }

            /// <summary>
            /// Deletes enrolled fingerprint.
            /// </summary>
            /// <param name="UserID">ID of this target</param>
            /// <param name="FingerID">Finger ID of UCBioACCESS_FINGER_ID type</param>
            /// <param name="SampleNumber">Value from 0 to 9</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 RemoveFp(UInt32 UserID, byte FingerID, byte SampleNumber)
            {
                UInt32 ret = 0;

                FP_INFO FpInfo;
                // The reserved fields stay zero; only ID, finger and sample select what is
                // removed.
                FpInfo = new FP_INFO();
                FpInfo.ID = UserID;
                FpInfo.FingerID = FingerID;
                // SampleNumber ranges from 0 to 9.
                FpInfo.SampleNumber = SampleNumber;

                ret = UCBioAPI_RemoveFpFromFastSearchDB(m_hUCBioBSP, &FpInfo);

                return ret;
            }

            /// <summary>
            /// Deletes all of the fingerprints of the specified user ID.
            /// </summary>
            /// <param name="nUserID">ID which we want to delete.</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 RemoveUser(UInt32 nUserID)
            {
                return UCBioAPI_RemoveUserFromFastSearchDB(m_hUCBioBSP, nUserID);
            }

            /// <summary>
            /// 1: N Identification is FastSearch algorithm. Search result depends on a number of enrolled fingerprint. If it takes longer time to search, both SuccessRate and FAR can be higher, but search is not controllable. In other words, you cannot stop searching fingerprint that is matched in the middle of searching because number of enrolled fingerprint is too high. For this problem, call-back function is provided in Match() function to control searching and stop.
            /// </summary>
            /// <param name="CapturedFIR">Captured FIR to search</param>
            /// <param name="SecuLevel">Security level for search. This value is not a FAR Value(Use following security level).</param>
            /// <param name="FpInfo">Search result as a fingerprint identification information(외부참조)</param>
            /// <param name="CallbackInfo">Call-back function information. Refer to the API Guide.</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 Identify(Type.HFIR CapturedFIR, UInt32 SecuLevel, out FP_INFO FpInfo, CALLBACK_INFO_0 CallbackInfo)
            {
                Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
                newINPUT_FIR.Form = Type.INPUT_FIR_FORM.HANDLE;
                newINPUT_FIR.InputFIR.FIRinBSP = CapturedFIR;

                // The callback record is optional, and a null one is forwarded as null.
                return Identify((CapturedFIR != null) ? newINPUT_FIR : null, SecuLevel, out FpInfo, CallbackInfo);
            }

            /// <summary>
            /// 1: N Identification is FastSearch algorithm. Search result depends on a number of enrolled fingerprint. If it takes longer time to search, both SuccessRate and FAR can be higher, but search is not controllable. In other words, you cannot stop searching fingerprint that is matched in the middle of searching because number of enrolled fingerprint is too high. For this problem, call-back function is provided in Match() function to control searching and stop.
            /// </summary>
            /// <param name="CapturedFIR">Captured FIR to search</param>
            /// <param name="SecuLevel">Security level for search. This value is not a FAR Value(Use following security level).</param>
            /// <param name="FpInfo">Search result as a fingerprint identification information(외부참조)</param>
            /// <param name="CallbackInfo">Call-back function information. Refer to the API Guide.</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 Identify(Type.FIR CapturedFIR, UInt32 SecuLevel, out FP_INFO FpInfo, CALLBACK_INFO_0 CallbackInfo)
            {
                Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
                newINPUT_FIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
                newINPUT_FIR.InputFIR.FIR = CapturedFIR;

                return Identify((CapturedFIR != null) ? newINPUT_FIR : null, SecuLevel, out FpInfo, CallbackInfo);
            }

            /// <summary>
            /// 1: N Identification is FastSearch algorithm. Search result depends on a number of enrolled fingerprint. If it takes longer time to search, both SuccessRate and FAR can be higher, but search is not controllable. In other words, you cannot stop searching fingerprint that is matched in the middle of searching because number of enrolled fingerprint is too high. For this problem, call-back function is provided in Match() function to control searching and stop.
            /// </summary>
            /// <param name="CapturedFIR">Captured FIR to search</param>
            /// <param name="SecuLevel">Security level for search. This value is not a FAR Value(Use following security level).</param>
            /// <param name="FpInfo">Search result as a fingerprint identification information(외부참조)</param>
            /// <param name="CallbackInfo">Call-back function information. Refer to the API Guide.</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 Identify(Type.FIR_TEXTENCODE CapturedFIR, UInt32 SecuLevel, out FP_INFO FpInfo, CALLBACK_INFO_0 CallbackInfo)
            {
                Type.INPUT_FIR newINPUT_FIR = new Type.INPUT_FIR();
                newINPUT_FIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
                newINPUT_FIR.InputFIR.TextFIR = CapturedFIR;

                return Identify((CapturedFIR != null) ? newINPUT_FIR : null, SecuLevel, out FpInfo, CallbackInfo);
            }

            /// <summary>
            /// 1: N Identification is FastSearch algorithm. Search result depends on a number of enrolled fingerprint. If it takes longer time to search, both SuccessRate and FAR can be higher, but search is not controllable. In other words, you cannot stop searching fingerprint that is matched in the middle of searching because number of enrolled fingerprint is too high. For this problem, call-back function is provided in Match() function to control searching and stop.
            /// </summary>
            /// <param name="CapturedFIR">Captured FIR to search(INPUT_FIR form)</param>
            /// <param name="SecuLevel">Security level for search. This value is not a FAR Value(Use following security level).</param>
            /// <param name="FpInfo">Search result as a fingerprint identification information(외부참조)</param>
            /// <param name="CallbackInfo">Call-back function information. Refer to the API Guide.</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 Identify(Type.INPUT_FIR CapturedFIR, UInt32 SecuLevel, out FP_INFO FpInfo, CALLBACK_INFO_0 CallbackInfo)
            {
                UInt32 ret = 0;
                FpInfo = new FP_INFO();
                FP_INFO info = new FP_INFO();
                _UCBioAPI_INPUT_FIR* ptrCapturedFIR;

                // The callback record is staged in native layout the way ConvertWindowOption
                // stages its callbacks: StructureToPtr turns the delegate into a function pointer.
                byte* ptrCallbackInfo = stackalloc byte[sizeof(_UCBioAPI_CALLBACK_INFO)];
                if (CallbackInfo != null)
                    Marshal.StructureToPtr(CallbackInfo, (IntPtr)ptrCallbackInfo, false);

                ConvertInputFIR(CapturedFIR, out ptrCapturedFIR);
                ret = UCBioAPI_IdentifyFIRFromFastSearchDB(m_hUCBioBSP, ptrCapturedFIR, SecuLevel, &info, (CallbackInfo != null) ? ptrCallbackInfo : null);
                // The delegate must outlive the native call that invokes it.
                GC.KeepAlive(CallbackInfo);
                ClearInputFIR(ref ptrCapturedFIR);
                if (ret == Error.NONE)
                {
                    FpInfo = info;
                }
                return ret;
            }

            /// <summary>
            /// Clears an enrolled fingerprint data
            /// </summary>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 ClearDB()
            {
                return UCBioAPI_ClearFastSearchDB(m_hUCBioBSP);
            }

            /// <summary>
            /// Saves FastSearch DB on a file
            /// </summary>
            /// <param name="szFilepath">File path (Maxsize : 256bytes)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 SaveDBToFile(string szFilepath)
            {
                UInt32 ret = 0;
                // The path is copied as ANSI into unmanaged memory. Its 256-byte limit counts the
                // encoded bytes.
                sbyte* ptrFilepath = (sbyte*)Marshal.StringToHGlobalAnsi(szFilepath).ToPointer();
                ret = UCBioAPI_SaveFastSearchDBToFile(m_hUCBioBSP, ptrFilepath);
                // Freed right after the call; the native side must not keep the pointer.
                System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)ptrFilepath);
                return ret;
            }

            /// <summary>
            /// Loads FastSearch DB from a file
            /// </summary>
            /// <param name="szFilepath">file path(Maxsize : 256bytes)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 LoadDBFromFile(string szFilepath)
            {
                UInt32 ret = 0;
                sbyte* ptrFilepath = (sbyte*)Marshal.StringToHGlobalAnsi(szFilepath).ToPointer();
                ret = UCBioAPI_LoadFastSearchDBFromFile(m_hUCBioBSP, ptrFilepath);
                System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)ptrFilepath);
                return ret;
            }

            /// <summary>
            /// Gets number of fingerprints stored in the database.
            /// </summary>
            /// <param name="DataCount">number of fingerprints(외부참조)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 GetFpCount(out UInt32 DataCount)
            {
                UInt32 ret = 0;
                UInt32 Cnt;

                ret = UCBioAPI_GetFpCountFromFastSearchDB(m_hUCBioBSP, &Cnt);
                // Assigned even on failure, so on an error DataCount is undefined.
                DataCount = Cnt;
                return ret;
            }

            /// <summary>
            /// Gets information in the selected data index.
            /// </summary>
            /// <param name="DataIndex">data index to load(start from 0)</param>
            /// <param name="FpInfo">fingerprint infomation loaded by index</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 GetFpInfo(UInt32 DataIndex, out FP_INFO FpInfo)
            {
                UInt32 ret = 0;

                // Pre-set so the out value is zeroed if the native call fails.
                FpInfo = new FP_INFO();
                FP_INFO info;
                FP_INFO* ptrGetFpInfo = &info;

                ret = UCBioAPI_GetFpInfoFromFastSearchDB(m_hUCBioBSP, DataIndex, ptrGetFpInfo);
                // The native result is copied out only on success; otherwise FpInfo stays zero.
                if (ret == Error.NONE)
                {
                    FpInfo = info;
                }
                return ret;
            }

            /// <summary>
            /// Checks whether the fingerprint exists or not.
            /// </summary>
            /// <param name="FpInfo">Fingerprint information</param>
            /// <param name="Exist">True : Exist, False : not exist(외부참조)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 CheckFpExist(FP_INFO FpInfo, out bool Exist)
            {
                UInt32 ret = 0;
                Int32 res;

                ret = UCBioAPI_CheckFpExistInFastSearchDB(m_hUCBioBSP, &FpInfo, &res);
                // Anything other than FALSE (0) counts as present. On failure res is not set, so
                // check the return code first.
                Exist = (res == Type.FALSE) ? false : true;
                return ret;
            }
            #endregion
        }
    }
}
