using System;
using System.Runtime.InteropServices;

namespace RALTATRA.SDK.UCBioBSP
{
    public partial class UCBioAPI
    {
        /// <summary>
        /// Export Class
        /// </summary>
        public class Export
        {
            #region PInvoke Structure Class

            /// <summary>
            /// Native layouts for exported templates and audit images. The native side owns the
            /// pointers until the matching Free call.
            /// </summary>
            internal struct _UCBioAPI_IMAGE_DATA
            {
                internal uint Length;
                internal unsafe byte* Data;
            }
            internal struct _UCBioAPI_AUDIT_DATA
            {
                internal UInt32 Length;
                internal byte FingerID;
                internal unsafe _UCBioAPI_IMAGE_DATA* Image;
            }

            /// <summary>
            /// The audit data holds FingerNum entries, each with SamplesPerFinger images of
            /// ImageWidth by ImageHeight.
            /// </summary>
            internal struct _UCBioAPI_EXPORT_AUDIT_DATA
            {
                internal UInt32 Length;
                internal byte FingerNum;
                internal byte SamplesPerFinger;
                internal UInt32 ImageWidth;
                internal UInt32 ImageHeight;
                internal unsafe _UCBioAPI_AUDIT_DATA* AuditData;
                internal UInt32 Reserved;
            }

            internal struct _UCBioAPI_TEMPLATE_BLOCK
            {
                internal uint Length;
                internal unsafe byte* Data;
            }
            internal struct _UCBioAPI_FINGER_BLOCK
            {
                internal uint Length;
                internal byte FingerID;
                internal unsafe _UCBioAPI_TEMPLATE_BLOCK* Template;
            }
            /// <summary>
            /// FingerInfo points to FingerNum blocks, each holding SamplesPerFinger templates.
            /// </summary>
            internal struct _UCBioAPI_EXPORT_DATA
            {
                internal UInt32 Length;
                internal UInt32 TemplateType;   // UCBioAPI_TEMPLATE_TYPE Type
                internal byte FingerNum;
                internal byte DefaultFingerID;
                internal byte SamplesPerFinger;
                internal byte Reserved;
                internal unsafe _UCBioAPI_FINGER_BLOCK* FingerInfo;
            }
            #endregion

            #region UCBioAPI Class Structure

            /// <summary>
            /// Managed copies of the export layouts. Arrays replace the native pointers and lengths
            /// come from the array sizes.
            /// </summary>
            public struct AUDIT_DATA
            {
                public Byte FingerID;
                public IMAGE_DATA[] Image;
            }

            public struct EXPORT_AUDIT_DATA
            {
                public Byte FingerNum;
                public Byte SamplesPerFinger;
                public UInt32 ImageWidth;
                public UInt32 ImageHeight;
                public AUDIT_DATA[] AuditData;
                public UInt32 Reserved;
            }

            public struct IMAGE_DATA
            {
                public byte[] Data;
            }

            public struct TEMPLATE_BLOCK
            {
                public byte[] Data;
            }

            public struct FINGER_BLOCK
            {
                public byte FingerID;
                public TEMPLATE_BLOCK[] Template;
            }

            public struct EXPORT_DATA
            {
                public UInt32 TemplateType;
                public byte FingerNum;
                public byte DefaultFingerID;
                public byte SamplesPerFinger;
                public byte Reserved;
                public FINGER_BLOCK[] FingerInfo;
            }

            #endregion

            #region DllImport

            /// <summary>
            /// Handle copied from the owning UCBioAPI. It is not freed here; the owner's finalizer
            /// terminates it.
            /// </summary>
            internal UInt32 m_hUCBioBSP;

            // Export functions
            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_FIRToTemplate")]
            static extern unsafe UInt32 UCBioAPI_FIRToTemplate(UInt32 hHandle, _UCBioAPI_INPUT_FIR* piFIR, _UCBioAPI_EXPORT_DATA* pExportData, Type.TEMPLATE_TYPE nExportType);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_TemplateToFIR")]
            static extern unsafe UInt32 UCBioAPI_TemplateToFIR(UInt32 hHandle, byte* pFDxData, UInt32 nFDxDataSize, UInt32 nFDxDataType, UInt16 nPurpose, UInt32* phProcessedFIR);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_TemplateToFIREx")]
            static extern unsafe UInt32 UCBioAPI_TemplateToFIREx(UInt32 hHandle, byte* pFDxData, UInt32 nFDxDataSize, UInt32 nFDxTemplateSize, UInt32 nFDxDataType, UInt16 nPurpose, UInt32* phProcessedFIR);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_ImportDataToFIR")]
            static extern unsafe UInt32 UCBioAPI_ImportDataToFIR(UInt32 hHandle, _UCBioAPI_EXPORT_DATA* pExportData, UInt16 nPurpose, UInt32* phProcessedFIR);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_ImportDataToFIREx")]
            static extern unsafe UInt32 UCBioAPI_ImportDataToFIREx(UInt32 hHandle, _UCBioAPI_EXPORT_DATA* pExportData, UInt16 nPurpose, UInt16 nDataType, UInt32* phProcessedFIR, void* pReserved);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_FreeExportData")]
            static extern unsafe UInt32 UCBioAPI_FreeExportData(_UCBioAPI_EXPORT_DATA* pExportData);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_ImportBioAPIOpaqueToFIRHandle")]
            static extern unsafe UInt32 UCBioAPI_ImportBioAPIOpaqueToFIRHandle(UInt32 hHandle, byte* pBioAPIOpaqueData, UInt32* phFIR, void* pReserved);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_AuditFIRToImage")]
            static extern unsafe UInt32 UCBioAPI_AuditFIRToImage(UInt32 hHandle, _UCBioAPI_INPUT_FIR* piAuditFIR, _UCBioAPI_EXPORT_AUDIT_DATA* pExportAuditData);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_ImageToAuditFIR")]
            static extern unsafe UInt32 UCBioAPI_ImageToAuditFIR(UInt32 hHandle, _UCBioAPI_EXPORT_AUDIT_DATA* pExportAuditData, UInt32* phAuditFIR);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_FreeExportAuditData")]
            static extern unsafe UInt32 UCBioAPI_FreeExportAuditData(_UCBioAPI_EXPORT_AUDIT_DATA* pExportAuditData);

            #endregion

            #region UCBioAPI Library Function

            public Export(UCBioAPI UCBioBSP)
            {
                // Copies only the handle value, so this object becomes unusable if the source
                // UCBioAPI terminates first.
                this.m_hUCBioBSP = UCBioBSP.m_hUCBioBSP;
            }

            /// <summary>
            /// Function that extracts templates from a FIR
            /// </summary>
            /// <param name="CapturedFIR">Handle of a captured FIR</param>
            /// <param name="ExportData">Template data extracted from a FIR(외부참조)</param>
            /// <param name="ExportType">Type of a template</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 FIRToTemplate(Type.HFIR CapturedFIR, out EXPORT_DATA ExportData, Type.TEMPLATE_TYPE ExportType)
            {
                // Unlike the Verify wrappers, a null CapturedFIR is still wrapped in a non-null
                // INPUT_FIR.
                Type.INPUT_FIR newFIR = new Type.INPUT_FIR();
                newFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
                newFIR.InputFIR.FIRinBSP = CapturedFIR;

                return FIRToTemplate(newFIR, out ExportData, ExportType);
            }

            /// <summary>
            /// Function that extracts templates from a FIR
            /// </summary>
            /// <param name="CapturedFIR">Handle of a captured FIR</param>
            /// <param name="ExportData">Template data extracted from a FIR(외부참조)</param>
            /// <param name="ExportType">Type of a template</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 FIRToTemplate(Type.FIR CapturedFIR, out EXPORT_DATA ExportData, Type.TEMPLATE_TYPE ExportType)
            {
                Type.INPUT_FIR newFIR = new Type.INPUT_FIR();
                newFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
                newFIR.InputFIR.FIR = CapturedFIR;

                return FIRToTemplate(newFIR, out ExportData, ExportType);
            }

            /// <summary>
            /// Function that extracts templates from a FIR
            /// </summary>
            /// <param name="CapturedFIR">Handle of a captured FIR</param>
            /// <param name="ExportData">Template data extracted from a FIR(외부참조)</param>
            /// <param name="ExportType">Type of a template</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 FIRToTemplate(Type.FIR_TEXTENCODE CapturedFIR, out EXPORT_DATA ExportData, Type.TEMPLATE_TYPE ExportType)
            {
                Type.INPUT_FIR newFIR = new Type.INPUT_FIR();
                newFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
                newFIR.InputFIR.TextFIR = CapturedFIR;

                return FIRToTemplate(newFIR, out ExportData, ExportType);
            }

            /// <summary>
            /// Function that extracts templates from a FIR
            /// </summary>
            /// <param name="CapturedFIR">Captured FIR(INPUT_FIR form)</param>
            /// <param name="ExportData">Template data extracted from a FIR(외부참조)</param>
            /// <param name="ExportType">Type of a template</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 FIRToTemplate(Type.INPUT_FIR CapturedFIR, out EXPORT_DATA ExportData, Type.TEMPLATE_TYPE ExportType)
            {
                UInt32 ret = 0;
                ExportData = new EXPORT_DATA();
                _UCBioAPI_INPUT_FIR* ptrCapturedFIR;
                _UCBioAPI_EXPORT_DATA info = new _UCBioAPI_EXPORT_DATA();

                ConvertInputFIR(CapturedFIR, out ptrCapturedFIR);
                ret = UCBioAPI_FIRToTemplate(m_hUCBioBSP, ptrCapturedFIR, &info, ExportType);
                ClearInputFIR(ref ptrCapturedFIR);
                if (ret == Error.NONE)
                {
                    ExportData.TemplateType = info.TemplateType;
                    ExportData.FingerNum = info.FingerNum;
                    ExportData.DefaultFingerID = info.DefaultFingerID;
                    ExportData.SamplesPerFinger = info.SamplesPerFinger;
                    ExportData.Reserved = info.Reserved;
                    // FingerNum blocks, each holding SamplesPerFinger templates.
                    ExportData.FingerInfo = new FINGER_BLOCK[info.FingerNum];
                    for (int i = 0; i < info.FingerNum; i++)
                    {
                        ExportData.FingerInfo[i].FingerID = info.FingerInfo[i].FingerID;
                        ExportData.FingerInfo[i].Template = new TEMPLATE_BLOCK[info.SamplesPerFinger];
                        for (int j = 0; j < info.SamplesPerFinger; j++)
                        {
                            _UCBioAPI_TEMPLATE_BLOCK* ptrTemplate = &info.FingerInfo[i].Template[j];
                            ExportData.FingerInfo[i].Template[j].Data = new byte[ptrTemplate->Length];
                            Marshal.Copy((IntPtr)ptrTemplate->Data, ExportData.FingerInfo[i].Template[j].Data, 0, (int)ptrTemplate->Length);
                        }
                    }
                    // The copies are complete, so the native blocks can go.
                    UCBioAPI_FreeExportData(&info);
                }
                return ret;
            }

            /// <summary>
            /// Function that opens the FIR handle from the FDx SDK Pro for Windows(Opaque) data.
            /// </summary>
            /// <param name="BioAPIOpaqueData">FDx SDK Pro for Windows BioAPIOpaqueData</param>
            /// <param name="FIR">FIR 핸들(외부참조)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 ImportBioAPIOpaqueToFIRHandle(byte[] BioAPIOpaqueData, out Type.HFIR FIR)
            {
                UInt32 ret = 0;
                FIR = null;
                UInt32 Handle = 0;

                // The managed bytes are copied to the stack so native code gets a fixed pointer;
                // stack use grows with the input length.
                byte* ptrBioAPIOpaqueData = stackalloc byte[BioAPIOpaqueData.Length];
                Marshal.Copy(BioAPIOpaqueData, 0, (IntPtr)ptrBioAPIOpaqueData, BioAPIOpaqueData.Length);

                ret = UCBioAPI_ImportBioAPIOpaqueToFIRHandle(m_hUCBioBSP, ptrBioAPIOpaqueData, &Handle, null);
                // A handle object is created only on success, so FIR stays null on failure.
                if (ret == Error.NONE)
                {
                    FIR = new Type.HFIR(Handle);
                }
                return ret;
            }

            /// <summary>
            /// Function that makes the FIR handle by using predefined fingerprint template data
            /// </summary>
            /// <param name="FDxData">Predefined fingerprint template data</param>
            /// <param name="FDxDataType">Data type</param>
            /// <param name="Purpose">Purpose</param>
            /// <param name="ProcessedFIR">메모리 점유가 null인 HFIR핸들(외부참조)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 TemplateToFIR(byte[] FDxData, Type.TEMPLATE_TYPE FDxDataType, Type.FIR_PURPOSE Purpose, out Type.HFIR ProcessedFIR)
            {
                UInt32 ret = 0;
                ProcessedFIR = null;
                UInt32 Handle = 0;

                // Copied onto the stack, and the full array length is passed as the data size.
                byte* ptrFDxData = stackalloc byte[FDxData.Length];
                Marshal.Copy(FDxData, 0, (IntPtr)ptrFDxData, FDxData.Length);

                // The template type and purpose are passed to native code as plain numbers by
                // cast.
                ret = UCBioAPI_TemplateToFIR(m_hUCBioBSP, ptrFDxData, (UInt32)FDxData.Length, (UInt32)FDxDataType, (UInt16)Purpose, &Handle);
                if (ret == Error.NONE)
                {
                    ProcessedFIR = new Type.HFIR(Handle);
                }
                return ret;
            }

            /// <summary>
            /// Function that makes the FIR handle by using predefined fingerprint template data
            /// </summary>
            /// <param name="FDxData">Predefined fingerprint template data</param>
            /// <param name="FDxTemplateSize">Specific Template Size</param>
            /// <param name="FDxDataType">Data type</param>
            /// <param name="Purpose">Purpose</param>
            /// <param name="ProcessedFIR">메모리 점유가 null인 HFIR핸들(외부참조)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 TemplateToFIREx(byte[] FDxData, UInt32 FDxTemplateSize, Type.TEMPLATE_TYPE FDxDataType, Type.FIR_PURPOSE Purpose, out Type.HFIR ProcessedFIR)
            {
                UInt32 ret = 0;
                ProcessedFIR = null;
                UInt32 Handle = 0;

                byte* ptrFDxData = stackalloc byte[FDxData.Length];
                Marshal.Copy(FDxData, 0, (IntPtr)ptrFDxData, FDxData.Length);

                // FDxTemplateSize is passed separately from the buffer length, so one buffer can
                // hold several templates of that size.
                ret = UCBioAPI_TemplateToFIREx(m_hUCBioBSP, ptrFDxData, (UInt32)FDxData.Length, FDxTemplateSize, (UInt32)FDxDataType, (UInt16)Purpose, &Handle);
                if (ret == Error.NONE)
                {
                    ProcessedFIR = new Type.HFIR(Handle);
                }
                return ret;
            }

            /// <summary>
            /// Function that imports data from HSP.EXE
            /// </summary>
            /// <param name="ExportData">Predefined group of template data</param>
            /// <param name="Purpose">Purpose</param>
            /// <param name="ProcessedFIR">FIR whose memory ownership is BSP.</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public UInt32 ImportDataToFIR(EXPORT_DATA ExportData, Type.FIR_PURPOSE Purpose, out Type.HFIR ProcessedFIR)
            {
                // Delegates to the Ex form with the PROCESSED data type.
                return ImportDataToFIREx(ExportData, Purpose, Type.FIR_DATA_TYPE.PROCESSED, out ProcessedFIR);
            }

            /// <summary>
            /// Function that imports data from HSP.EXE
            /// </summary>
            /// <param name="ExportData">Predefined group of template data</param>
            /// <param name="Purpose">Purpose</param>
            /// <param name="DataType">FIR data type</param>
            /// <param name="ProcessedFIR">FIR whose memory ownership is BSP.</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe UInt32 ImportDataToFIREx(EXPORT_DATA ExportData, Type.FIR_PURPOSE Purpose, Type.FIR_DATA_TYPE DataType, out Type.HFIR ProcessedFIR)
            {
                UInt32 ret = 0;
                ProcessedFIR = null;
                UInt32 Handle = 0;
                _UCBioAPI_EXPORT_DATA info;

                ConvertExportData(ExportData, out info);
                ret = UCBioAPI_ImportDataToFIREx(m_hUCBioBSP, &info, (UInt16)Purpose, (UInt16)DataType, &Handle, null);
                ClearExportData(ref info);
                if (ret == Error.NONE)
                {
                    ProcessedFIR = new Type.HFIR(Handle);
                }
                return ret;
            }

            /// <summary>
            /// Function that makes the Audit Data handle by using predefined fingerprint audit data
            /// </summary>
            /// <param name="AuditFIR">Predefined fingerprint audit data.</param>
            /// <param name="ExportAuditData">Fingerprint audit data (pData ownership is SDK)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public uint AuditFIRToImage(Type.HFIR AuditFIR, out EXPORT_AUDIT_DATA ExportAuditData)
            {
                Type.INPUT_FIR newFIR = new Type.INPUT_FIR();
                newFIR.Form = Type.INPUT_FIR_FORM.HANDLE;
                newFIR.InputFIR.FIRinBSP = AuditFIR;

                // A null audit FIR becomes a null INPUT_FIR.
                return AuditFIRToImage((AuditFIR != null) ? newFIR : null, out ExportAuditData);
            }

            /// <summary>
            /// Function that makes the Audit Data handle by using predefined fingerprint audit data
            /// </summary>
            /// <param name="AuditFIR">Predefined fingerprint audit data.</param>
            /// <param name="ExportAuditData">Fingerprint audit data (pData ownership is SDK)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public uint AuditFIRToImage(Type.FIR AuditFIR, out EXPORT_AUDIT_DATA ExportAuditData)
            {
                Type.INPUT_FIR newFIR = new Type.INPUT_FIR();
                newFIR.Form = Type.INPUT_FIR_FORM.FULLFIR;
                newFIR.InputFIR.FIR = AuditFIR;

                return AuditFIRToImage((AuditFIR != null) ? newFIR : null, out ExportAuditData);
            }

            /// <summary>
            /// Function that makes the Audit Data handle by using predefined fingerprint audit data
            /// </summary>
            /// <param name="AuditFIR">Predefined fingerprint audit data.</param>
            /// <param name="ExportAuditData">Fingerprint audit data (pData ownership is SDK)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public uint AuditFIRToImage(Type.FIR_TEXTENCODE AuditFIR, out EXPORT_AUDIT_DATA ExportAuditData)
            {
                Type.INPUT_FIR newFIR = new Type.INPUT_FIR();
                newFIR.Form = Type.INPUT_FIR_FORM.TEXTENCODE;
                newFIR.InputFIR.TextFIR = AuditFIR;

                return AuditFIRToImage((AuditFIR != null) ? newFIR : null, out ExportAuditData);
            }

            /// <summary>
            /// Function that makes the Audit Data handle by using predefined fingerprint audit data
            /// </summary>
            /// <param name="AuditFIR">Predefined fingerprint audit data(INPUT_FIR form).</param>
            /// <param name="ExportAuditData">Fingerprint audit data (pData ownership is SDK)</param>
            /// <returns>에러코드(0:에러 없음, 이외:에러 상세코드)</returns>
            public unsafe uint AuditFIRToImage(Type.INPUT_FIR AuditFIR, out EXPORT_AUDIT_DATA ExportAuditData)
            {
                UInt32 ret = 0;
                ExportAuditData = new EXPORT_AUDIT_DATA();
                _UCBioAPI_INPUT_FIR* ptrAuditFIR;
                _UCBioAPI_EXPORT_AUDIT_DATA info = new _UCBioAPI_EXPORT_AUDIT_DATA();

                ConvertInputFIR(AuditFIR, out ptrAuditFIR);
                ret = UCBioAPI_AuditFIRToImage(m_hUCBioBSP, ptrAuditFIR, &info);
                ClearInputFIR(ref ptrAuditFIR);
                if (ret == Error.NONE)
                {
                    ExportAuditData.FingerNum = info.FingerNum;
                    ExportAuditData.SamplesPerFinger = info.SamplesPerFinger;
                    ExportAuditData.ImageWidth = info.ImageWidth;
                    ExportAuditData.ImageHeight = info.ImageHeight;
                    ExportAuditData.Reserved = info.Reserved;
                    // FingerNum entries, each with SamplesPerFinger images.
                    ExportAuditData.AuditData = new AUDIT_DATA[info.FingerNum];
                    for (int i = 0; i < info.FingerNum; i++)
                    {
                        ExportAuditData.AuditData[i].FingerID = info.AuditData[i].FingerID;
                        ExportAuditData.AuditData[i].Image = new IMAGE_DATA[info.SamplesPerFinger];
                        for (int j = 0; j < info.SamplesPerFinger; j++)
                        {
                            _UCBioAPI_IMAGE_DATA* ptrImage = &info.AuditData[i].Image[j];
                            ExportAuditData.AuditData[i].Image[j].Data = new byte[ptrImage->Length];
                            Marshal.Copy((IntPtr)ptrImage->Data, ExportAuditData.AuditData[i].Image[j].Data, 0, (int)ptrImage->Length);
                        }
                    }
                    UCBioAPI_FreeExportAuditData(&info);
                }
                return ret;
            }

            /// <summary>
            /// EXPORT_DATA를 Pinvoke형태로 변환해준다.
            /// </summary>
            private static unsafe void ConvertExportData(EXPORT_DATA ExportData, out _UCBioAPI_EXPORT_DATA info)
            {
                // Every block lives in unmanaged memory until ClearExportData. FingerNum and
                // SamplesPerFinger give the counts the native side reads.
                info = new _UCBioAPI_EXPORT_DATA();
                info.Length = (UInt32)sizeof(_UCBioAPI_EXPORT_DATA);
                info.TemplateType = ExportData.TemplateType;
                info.FingerNum = ExportData.FingerNum;
                info.DefaultFingerID = ExportData.DefaultFingerID;
                info.SamplesPerFinger = ExportData.SamplesPerFinger;
                info.Reserved = ExportData.Reserved;
                info.FingerInfo = (_UCBioAPI_FINGER_BLOCK*)Marshal.AllocHGlobal(sizeof(_UCBioAPI_FINGER_BLOCK) * ExportData.FingerNum).ToPointer();
                for (int i = 0; i < ExportData.FingerNum; i++)
                {
                    _UCBioAPI_FINGER_BLOCK* ptrFinger = &info.FingerInfo[i];
                    ptrFinger->Length = (uint)sizeof(_UCBioAPI_FINGER_BLOCK);
                    ptrFinger->FingerID = ExportData.FingerInfo[i].FingerID;
                    ptrFinger->Template = (_UCBioAPI_TEMPLATE_BLOCK*)Marshal.AllocHGlobal(sizeof(_UCBioAPI_TEMPLATE_BLOCK) * ExportData.SamplesPerFinger).ToPointer();
                    for (int j = 0; j < ExportData.SamplesPerFinger; j++)
                    {
                        byte[] Data = ExportData.FingerInfo[i].Template[j].Data;
                        ptrFinger->Template[j].Length = (uint)Data.Length;
                        ptrFinger->Template[j].Data = (byte*)Marshal.AllocHGlobal(Data.Length).ToPointer();
                        Marshal.Copy(Data, 0, (IntPtr)ptrFinger->Template[j].Data, Data.Length);
                    }
                }
            }

            /// <summary>
            /// EXPORT_DATA Pinvoke형태를 Clear해준다.
            /// </summary>
            private static unsafe void ClearExportData(ref _UCBioAPI_EXPORT_DATA info)
            {
                for (int i = 0; i < info.FingerNum; i++)
                {
                    for (int j = 0; j < info.SamplesPerFinger; j++)
                        Marshal.FreeHGlobal((IntPtr)info.FingerInfo[i].Template[j].Data);
                    Marshal.FreeHGlobal((IntPtr)info.FingerInfo[i].Template);
                }
                Marshal.FreeHGlobal((IntPtr)info.FingerInfo);
                info.FingerInfo = null;
            }

            #endregion
        }
    }
}
