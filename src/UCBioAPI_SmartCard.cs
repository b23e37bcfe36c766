using System;
using System.Runtime.InteropServices;

namespace RALTATRA.SDK.UCBioBSP
{
    public partial class UCBioAPI
    {
        /// <summary>
        /// SmartCard Class
        /// </summary>
        public class SmartCard
        {
            #region Enumeration

            /// <summary>
            /// LED_MODE Enumuration
            /// </summary>
            public enum LED_MODE
            {
                /// <summary>
                /// The mode value is passed to every card call as the LED argument.
                /// </summary>
                NOT_TOGGLE = 0,  // The red LED remains lit until the command has completed execution, at which time it reverts to its default setting. 
                TOGGLE = 1  // The LED on the Reader toggles after each command execution.
            }

            /// <summary>
            /// AUTH_MODE Enumuration
            /// </summary>
            public enum AUTH_MODE
            {
                /// <summary>
                /// Each value is the authentication command byte sent to the card to pick key A or
                /// key B.
                /// </summary>
                KEYA = 0x60, // Use the Key A value to authenticate
                KEYB = 0x61  // Use the Key B value to authenticate
            }

            #endregion

            #region DllImport

            internal UInt32 m_hUCBioBSP;

            /// <summary>
            /// Default LED mode for the overloads that take no LED argument; set by SetLED.
            /// </summary>
            internal LED_MODE m_nLED;

            /// <summary>
            /// Default key slot for overloads without an auth mode; starts as KEYA.
            /// </summary>
            internal AUTH_MODE m_nAuthMode;

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_RFPowerOn")]
            static extern UInt32 UCBioAPI_SC_RFPowerOn(UInt32 hHandle, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_RFPowerOff")]
            static extern UInt32 UCBioAPI_SC_RFPowerOff(UInt32 hHandle, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_RFFunction")]
            static extern unsafe UInt32 UCBioAPI_SC_RFFunction(UInt32 hHandle, byte* pCmdBuff, UInt16 nCmdLen, byte* pResultBuff, UInt16* nResultLen, UInt16 hamLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_ReadSerial")]
            static extern unsafe UInt32 UCBioAPI_SC_ReadSerial(UInt32 hHandle, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_ReadBlock")]
            static extern unsafe UInt32 UCBioAPI_SC_ReadBlock(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, byte* KeyValue, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_WriteBlock")]
            static extern unsafe UInt32 UCBioAPI_SC_WriteBlock(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, byte* KeyValue, byte* pData, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_ReadSector")]
            static extern unsafe UInt32 UCBioAPI_SC_ReadSector(UInt32 hHandle, byte AuthMode, byte SectorNum, byte* KeyValue, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_WriteSector")]
            static extern unsafe UInt32 UCBioAPI_SC_WriteSector(UInt32 hHandle, byte AuthMode, byte SectorNum, byte* KeyValue, byte* pData, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_ReadSectorFieldContent")]
            static extern unsafe UInt32 UCBioAPI_SC_ReadSectorFieldContent(UInt32 hHandle, byte AuthMode, byte StartSectorNum, byte EndSectorNum, byte* KeyValue, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_WriteSectorFieldContent")]
            static extern unsafe UInt32 UCBioAPI_SC_WriteSectorFieldContent(UInt32 hHandle, byte AuthMode, byte StartSectorNum, byte EndSectorNum, byte* KeyValue, byte* pData, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_PreValue")]
            static extern unsafe UInt32 UCBioAPI_SC_PreValue(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, byte* KeyValue, byte* pData, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_ReadValue")]
            static extern unsafe UInt32 UCBioAPI_SC_ReadValue(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, byte* KeyValue, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_IncrementValue")]
            static extern unsafe UInt32 UCBioAPI_SC_IncrementValue(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, byte* KeyValue, byte* pData, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_DecrementValue")]
            static extern unsafe UInt32 UCBioAPI_SC_DecrementValue(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, byte* KeyValue, byte* pData, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_WriteSectorTrailer")]
            static extern unsafe UInt32 UCBioAPI_SC_WriteSectorTrailer(UInt32 hHandle, byte AuthMode, byte SectorNum, byte* KeyValue, byte* NewAccessBit, byte* NewKeyA, byte* NewKeyB, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_ReqA")]
            static extern unsafe UInt32 UCBioAPI_SC_ReqA(UInt32 hHandle, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_WupA")]
            static extern unsafe UInt32 UCBioAPI_SC_WupA(UInt32 hHandle, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_HaltA")]
            static extern UInt32 UCBioAPI_SC_HaltA(UInt32 hHandle, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_Select")]
            static extern unsafe UInt32 UCBioAPI_SC_Select(UInt32 hHandle, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_Rats")]
            static extern unsafe UInt32 UCBioAPI_SC_Rats(UInt32 hHandle, byte fsdi, byte cid, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_PpsRequest")]
            static extern unsafe UInt32 UCBioAPI_SC_PpsRequest(UInt32 hHandle, byte cid, byte pps0, byte pps1, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_BlockFormat")]
            static extern unsafe UInt32 UCBioAPI_SC_BlockFormat(UInt32 hHandle, byte pcb, byte CidOrNad, byte* inf, byte infLen, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_Deselect")]
            static extern unsafe UInt32 UCBioAPI_SC_Deselect(UInt32 hHandle, byte CidOrNad, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            [DllImport("UCBioBSP.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "UCBioAPI_SC_TypeA_ActiveState")]
            static extern unsafe UInt32 UCBioAPI_SC_TypeA_ActiveState(UInt32 hHandle, byte* pResultBuff, UInt16* nResultLen, UInt16 wLed);

            #endregion

            #region UCBioAPI Structures

            /// <summary>
            /// Default authentication key used by every overload that takes no Key argument. It is
            /// shared by all calls made through this instance.
            /// </summary>
            internal byte[] m_Key = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

            #endregion

            #region UCBioAPI Library Function

            public SmartCard(UCBioAPI UCBioBSP)
            {
                // Copies only the handle; the RF field is not powered on here.
                this.m_hUCBioBSP     = UCBioBSP.m_hUCBioBSP;
                // The defaults are toggle LED and key A until SetLED or SetAuthMode changes them.
                this.m_nLED          = LED_MODE.TOGGLE;
                this.m_nAuthMode     = AUTH_MODE.KEYA;
            }
            #endregion

            #region Smart Card Class

            ~SmartCard()
            {
            }

            /// <summary>
            /// Sets LED(Red LED) mode
            /// </summary>
            /// <param name="nLED">LED Status Code</param>
            public void SetLED(LED_MODE nLED)
            {
                this.m_nLED = nLED;
            }

            /// <summary>
            /// Get LED(Red LED) mode
            /// </summary>
            /// <returns>LED Status Code</returns>
            public LED_MODE GetLED()
            {
                return this.m_nLED;
            }

            /// <summary>
            /// Sets AuthMode(KeyA or KeyB) mode
            /// </summary>
            /// <param name="nAuthMode">Show template call the value of the authentication code</param>
            public void SetAuthMode(AUTH_MODE nAuthMode)
            {
                this.m_nAuthMode = nAuthMode;
            }

            /// <summary>
            /// Get AuthMode(KeyA or KeyB) mode
            /// </summary>
            /// <returns>Show template call the value of the authentication code</returns>
            public AUTH_MODE GetAuthMode()
            {
                return this.m_nAuthMode;
            }

            /// <summary>
            /// Turn on the RFID Reader antenna
            /// </summary>        
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 RFPowerOn()
            {
                // The LED mode goes through byte before being widened to the native UInt16.
                return UCBioAPI_SC_RFPowerOn(this.m_hUCBioBSP, (byte)this.m_nLED);
            }

            /// <summary>
            /// Turning off the RFID Reader antenna
            /// </summary>        
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 RFPowerOff()
            {
                return UCBioAPI_SC_RFPowerOff(this.m_hUCBioBSP, (byte)this.m_nLED);
            }

            /// <summary>
            /// Read UID of the specified smart card
            /// <para>To confirm type of a Smart Card</para>
            /// </summary>
            /// <param name="ResultBuff">Buffer for receiving UID read</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 ReadSerial(out byte[] ResultBuff)
            {
                return ReadSerial(out ResultBuff, this.m_nLED);
            }

            /// <summary>
            /// Read UID of the specified smart card
            /// </summary>
            /// <param name="ResultBuff">Buffer for receiving UID read</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 ReadSerial(out byte[] ResultBuff, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                // Type A answers are short; a block-sized buffer holds them.
                byte* ptrResultBuff = stackalloc byte[16];

                ret = UCBioAPI_SC_ReadSerial(m_hUCBioBSP, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <summary>
            /// Read block data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="ResultBuff">Buffer for receiving block data read</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 ReadBlock(byte SectorNum, byte BlockNum, out byte[] ResultBuff)
            {
                // Uses the instance's default key, auth mode and LED mode.
                return ReadBlock(SectorNum, BlockNum, out ResultBuff, m_Key, m_nAuthMode, m_nLED);       
            }

            /// <summary>
            /// Read block data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="ResultBuff">Buffer for receiving block data read</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 ReadBlock(byte SectorNum, byte BlockNum, out byte[] ResultBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, (Key.Length > 6 ? 6 : Key.Length));

                // A block is 16 bytes.
                byte* ptrResultBuff = stackalloc byte[16];

                ret = UCBioAPI_SC_ReadBlock(m_hUCBioBSP, (byte)nAuthMode, SectorNum, BlockNum, ptrKey, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <summary>
            /// Write data to Block of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The sector to write data</param>
            /// <param name="BlockNum">The block to write data</param>
            /// <param name="DataBuff">Buffer to write data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 WriteBlock(byte SectorNum, byte BlockNum, byte[] DataBuff)
            {
                return WriteBlock(SectorNum, BlockNum, DataBuff, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Write data to Block of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The sector to write data</param>
            /// <param name="BlockNum">The block to write data</param>
            /// <param name="DataBuff">Buffer to write data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 WriteBlock(byte SectorNum, byte BlockNum, byte[] DataBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;

                // Keys are 6 bytes. A shorter Key leaves the rest of the stack buffer unset; a
                // longer one is cut to 6.
                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, (Key.Length > 6 ? 6 : Key.Length));

                // A block is 16 bytes; input beyond 16 bytes is dropped.
                byte* ptrData = stackalloc byte[16];
                System.Runtime.InteropServices.Marshal.Copy(DataBuff, 0, (IntPtr)ptrData, (DataBuff.Length > 16 ? 16 : DataBuff.Length));

                ret = UCBioAPI_SC_WriteBlock(m_hUCBioBSP, (byte)nAuthMode, SectorNum, BlockNum, ptrKey, ptrData, (byte)nLED);

                return ret;   
            }

            /// <summary>
            /// Read sector data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="ResultBuff">Buffer for receiving sector data read</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 ReadSector(byte SectorNum, out byte[] ResultBuff)
            {
                return ReadSector(SectorNum, out ResultBuff, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Read sector data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="ResultBuff">Buffer for receiving sector data read</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 ReadSector(byte SectorNum, out byte[] ResultBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, (Key.Length > 6 ? 6 : Key.Length));

                // A sector is 64 bytes, four 16-byte blocks.
                byte* ptrResultBuff = stackalloc byte[64];

                ret = UCBioAPI_SC_ReadSector(m_hUCBioBSP, (byte)nAuthMode, SectorNum, ptrKey, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }
 
            /// <summary>
            /// Write data to sector of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The sector to write data</param>
            /// <param name="DataBuff">Buffer to write data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 WriteSector(byte SectorNum, byte[] DataBuff)
            {
                return WriteSector(SectorNum, DataBuff, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Write data to sector of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The sector to write data</param>
            /// <param name="DataBuff">Buffer to write data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 WriteSector(byte SectorNum, byte[] DataBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, (Key.Length > 6 ? 6 : Key.Length));

                // A sector write takes 64 bytes, four 16-byte blocks; input beyond 64 is dropped.
                byte* ptrData = stackalloc byte[64];
                System.Runtime.InteropServices.Marshal.Copy(DataBuff, 0, (IntPtr)ptrData, (DataBuff.Length > 64 ? 64 : DataBuff.Length));

                ret = UCBioAPI_SC_WriteSector(m_hUCBioBSP, (byte)nAuthMode, SectorNum, ptrKey, ptrData, (byte)nLED);

                return ret;
            }

            /// <summary>
            /// Reads a continuous sector data of the specified smart card
            /// </summary>
            /// <param name="StartSectorNum">The value of the sector to read</param>
            /// <param name="EndSectorNum">The value of the sector to read</param>
            /// <param name="ResultBuff">Buffer for receiving sector data read</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 ReadSectorFieldContent(byte StartSectorNum, byte EndSectorNum, out byte[] ResultBuff)
            {
                return ReadSectorFieldContent(StartSectorNum, EndSectorNum, out ResultBuff, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Reads a continuous sector data of the specified smart card
            /// </summary>
            /// <param name="StartSectorNum">The value of the sector to read</param>
            /// <param name="EndSectorNum">The value of the sector to read</param>
            /// <param name="ResultBuff">Buffer for receiving sector data read</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 ReadSectorFieldContent(byte StartSectorNum, byte EndSectorNum, out byte[] ResultBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, (Key.Length > 6 ? 6 : Key.Length));

                // Up to 640 bytes, ten 64-byte sectors, as WriteSectorFieldContent takes.
                byte* ptrResultBuff = stackalloc byte[640];

                ret = UCBioAPI_SC_ReadSectorFieldContent(m_hUCBioBSP, (byte)nAuthMode, StartSectorNum, EndSectorNum, ptrKey, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <summary>
            /// Writes data to a continuous sector of the specified smart card.
            /// </summary>
            /// <param name="StartSectorNum">The value of the sector to read</param>
            /// <param name="EndSectorNum">The value of the sector to read</param>
            /// <param name="DataBuff">Buffer to write data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 WriteSectorFieldContent(byte StartSectorNum, byte EndSectorNum, byte[] DataBuff)
            {
                return WriteSectorFieldContent(StartSectorNum, EndSectorNum, DataBuff, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Writes data to a continuous sector of the specified smart card.
            /// </summary>
            /// <param name="StartSectorNum">The value of the sector to read</param>
            /// <param name="EndSectorNum">The value of the sector to read</param>
            /// <param name="DataBuff">Buffer to write data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 WriteSectorFieldContent(byte StartSectorNum, byte EndSectorNum, byte[] DataBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, (Key.Length > 6 ? 6 : Key.Length));

                // Capped at 640 bytes, ten 64-byte sectors, whatever the start and end sector
                // span.
                byte* ptrData = stackalloc byte[640];
                System.Runtime.InteropServices.Marshal.Copy(DataBuff, 0, (IntPtr)ptrData, (DataBuff.Length > 640 ? 640 : DataBuff.Length));

                ret = UCBioAPI_SC_WriteSectorFieldContent(m_hUCBioBSP, (byte)nAuthMode, StartSectorNum, EndSectorNum, ptrKey, ptrData, (byte)nLED);

                return ret;
            }

            /// <summary>
            /// Writes Values data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="Value">The 4byte value of the Value data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 PreValue(byte SectorNum, byte BlockNum, uint Value)
            {
                return PreValue(SectorNum, BlockNum, Value, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Writes Values data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="Value">The 4byte value of the Value data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 PreValue(byte SectorNum, byte BlockNum, uint Value, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                byte[] Data = new byte[4];

                // Value blocks are sent most significant byte first: 0x01020304 becomes 01 02 03
                // 04.
                Data[0] = (byte)(Value >> 24);
                Data[1] = (byte)(Value >> 16);
                Data[2] = (byte)(Value >> 8);
                Data[3] = (byte)(Value);

                return PreValue(SectorNum, BlockNum, Data, Key, nAuthMode, nLED);
            }

            /// <summary>
            /// Writes Values data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="DataBuff">Buffer containing the data to household writing the Value data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 PreValue(byte SectorNum, byte BlockNum, byte[] DataBuff)
            {
                return PreValue(SectorNum, BlockNum, DataBuff, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Writes Values data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="DataBuff">Buffer containing the data to household writing the Value data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 PreValue(byte SectorNum, byte BlockNum, byte[] DataBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, Key.Length > 6 ? 6 : Key.Length);

                // Value data is 4 bytes; longer input is cut and shorter input leaves bytes unset.
                byte* ptrData = stackalloc byte[4];
                System.Runtime.InteropServices.Marshal.Copy(DataBuff, 0, (IntPtr)ptrData, DataBuff.Length > 4 ? 4 : DataBuff.Length);

                ret = UCBioAPI_SC_PreValue(m_hUCBioBSP, (byte)nAuthMode, SectorNum, BlockNum, ptrKey, ptrData, (byte)nLED);

                return ret;
            }

            /// <summary>
            /// Read the Values data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="Value">Buffer for receiving the read Value data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 ReadValue(byte SectorNum, byte BlockNum, out uint Value)
            {
                return ReadValue(SectorNum, BlockNum, out Value, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Read the Values data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="Value">Buffer for receiving the read Value data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 ReadValue(byte SectorNum, byte BlockNum, out uint Value, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;
                Value = 0;

                byte[] Data = new byte[4];

                // The byte overload replaces the pre-sized array with the card's response.
                ret = ReadValue(SectorNum, BlockNum, out Data, Key, nAuthMode, nLED);
                if (ret == Error.NONE)
                {
                    // Rebuilds the value from the bytes, most significant first: 01 02 03 04 gives
                    // 0x01020304. The result needs at least 4 bytes.
                    Value = ((((uint)Data[0]) << 24) + (((uint)Data[1]) << 16) + (((uint)Data[2]) << 8) + ((uint)Data[3]));
                }
                return ret;
            }

            /// <summary>
            /// Read Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="ResultBuff">Buffer for receiving the read Value data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 ReadValue(byte SectorNum, byte BlockNum, out byte[] ResultBuff)
            {
                return ReadValue(SectorNum, BlockNum, out ResultBuff, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Read Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="ResultBuff">Buffer for receiving the read Value data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 ReadValue(byte SectorNum, byte BlockNum, out byte[] ResultBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, (Key.Length > 6 ? 6 : Key.Length));

                // Value data is 4 bytes, most significant first.
                byte* ptrResultBuff = stackalloc byte[4];

                ret = UCBioAPI_SC_ReadValue(m_hUCBioBSP, (byte)nAuthMode, SectorNum, BlockNum, ptrKey, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <summary>
            /// Increment Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="Value">The 4byte value of Value data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 IncrementValue(byte SectorNum, byte BlockNum, uint Value)
            {
                return IncrementValue(SectorNum, BlockNum, Value, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Increment Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="Value">The 4byte value of Value data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 IncrementValue(byte SectorNum, byte BlockNum, uint Value, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                byte[] Data = new byte[4];

                // Same big-endian order as PreValue, so 256 becomes 00 00 01 00.
                Data[0] = (byte)(Value >> 24);
                Data[1] = (byte)(Value >> 16);
                Data[2] = (byte)(Value >> 8);
                Data[3] = (byte)(Value);

                return IncrementValue(SectorNum, BlockNum, Data, Key, nAuthMode, nLED);
            }

            /// <summary>
            /// Increment Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="DataBuff">Buffer containing the data to increment value data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 IncrementValue(byte SectorNum, byte BlockNum, byte[] DataBuff)
            {
                return IncrementValue(SectorNum, BlockNum, DataBuff, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Increment Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="DataBuff">Buffer containing the data to increment value data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 IncrementValue(byte SectorNum, byte BlockNum, byte[] DataBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, Key.Length > 6 ? 6 : Key.Length);

                byte* ptrData = stackalloc byte[4];
                System.Runtime.InteropServices.Marshal.Copy(DataBuff, 0, (IntPtr)ptrData, DataBuff.Length > 4 ? 4 : DataBuff.Length);

                ret = UCBioAPI_SC_IncrementValue(m_hUCBioBSP, (byte)nAuthMode, SectorNum, BlockNum, ptrKey, ptrData, (byte)nLED);

                return ret;
            }

            /// <summary>
            /// Decrement Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="Value">The 4byte value of Value data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 DecrementValue(byte SectorNum, byte BlockNum, uint Value)
            {
                return DecrementValue(SectorNum, BlockNum, Value, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Decrement Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="Value">The 4byte value of Value data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 DecrementValue(byte SectorNum, byte BlockNum, uint Value, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                byte[] Data = new byte[4];

                // Same big-endian encoding as IncrementValue.
                Data[0] = (byte)(Value >> 24);
                Data[1] = (byte)(Value >> 16);
                Data[2] = (byte)(Value >> 8);
                Data[3] = (byte)(Value);

                return DecrementValue(SectorNum, BlockNum, Data, Key, nAuthMode, nLED);
            }

            /// <summary>
            /// Decrement Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="DataBuff">Buffer containing the data to decrement value data</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 DecrementValue(byte SectorNum, byte BlockNum, byte[] DataBuff)
            {
                return DecrementValue(SectorNum, BlockNum, DataBuff, m_Key, m_nAuthMode, m_nLED);
            }

            /// <summary>
            /// Decrement Value data of the specified smart card
            /// </summary>
            /// <param name="SectorNum">The value of the sector to read</param>
            /// <param name="BlockNum">The value of the block to read</param>
            /// <param name="DataBuff">Buffer containing the data to decrement value data</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 DecrementValue(byte SectorNum, byte BlockNum, byte[] DataBuff, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, Key.Length > 6 ? 6 : Key.Length);

                byte* ptrData = stackalloc byte[4];
                System.Runtime.InteropServices.Marshal.Copy(DataBuff, 0, (IntPtr)ptrData, (DataBuff.Length > 4 ? 4 : DataBuff.Length));

                ret = UCBioAPI_SC_DecrementValue(m_hUCBioBSP, (byte)nAuthMode, SectorNum, BlockNum, ptrKey, ptrData, (byte)nLED);

                return ret;
            }

            /// <summary>
            /// Writes Sector Trailer of the specified smart card
            /// </summary>
            /// <param name="SectorNum">Sector number to write</param>
            /// <param name="BlockNum">Block number to write</param>
            /// <param name="NewAccessBit">Access Bit to be written in Sector Trailer</param>
            /// <param name="NewKeyA">KeyA to be written in Sector Trailer</param>
            /// <param name="NewKeyB">KeyB to be written in Sector Trailer</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 WriteSectorTrailer(byte SectorNum, byte BlockNum, byte[] NewAccessBit, byte[] NewKeyA, byte[] NewKeyB)
            {
                // The BlockNum argument is not forwarded to the native trailer write, which takes
                // only the sector.
                return WriteSectorTrailer(SectorNum, BlockNum, NewAccessBit, NewKeyA, NewKeyB, m_Key, m_nAuthMode, m_nLED);
            }


            /// <summary>
            /// Writes Sector Trailer of the specified smart card
            /// </summary>
            /// <param name="SectorNum">Sector number to write</param>
            /// <param name="BlockNum">Block number to write</param>
            /// <param name="NewAccessBit">Access Bit to be written in Sector Trailer</param>
            /// <param name="NewKeyA">KeyA to be written in Sector Trailer</param>
            /// <param name="NewKeyB">KeyB to be written in Sector Trailer</param>
            /// <param name="Key">Authentication key input value</param>
            /// <param name="nAuthMode">Key Selection Type</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 WriteSectorTrailer(byte SectorNum, byte BlockNum, byte[] NewAccessBit, byte[] NewKeyA, byte[] NewKeyB, byte[] Key, AUTH_MODE nAuthMode, LED_MODE nLED)
            {
                UInt32 ret = 0;

                byte* ptrKey = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(Key, 0, (IntPtr)ptrKey, Key.Length > 6 ? 6 : Key.Length);
                // Access bits take 4 bytes; the new keys take 6 bytes each.
                byte* ptrNewAccessBit = stackalloc byte[4];
                System.Runtime.InteropServices.Marshal.Copy(NewAccessBit, 0, (IntPtr)ptrNewAccessBit, NewAccessBit.Length > 4 ? 4 : NewAccessBit.Length);
                byte* ptrNewKeyA = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(NewKeyA, 0, (IntPtr)ptrNewKeyA, NewKeyA.Length > 6 ? 6 : NewKeyA.Length);
                byte* ptrNewKeyB = stackalloc byte[6];
                System.Runtime.InteropServices.Marshal.Copy(NewKeyB, 0, (IntPtr)ptrNewKeyB, NewKeyB.Length > 6 ? 6 : NewKeyB.Length);

                // Authenticates with Key in nAuthMode, then writes the new access bits and both
                // keys into the sector trailer.
                ret = UCBioAPI_SC_WriteSectorTrailer(m_hUCBioBSP, (byte)nAuthMode, SectorNum, ptrKey, ptrNewAccessBit, ptrNewKeyA, ptrNewKeyB, (byte)nLED);

                return ret;
            }

            /// <summary>
            /// TypeA = Reqeust card of the command
            /// </summary>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 ReqA(out byte[] ResultBuff)
            {
                // Type A card commands reuse the instance's LED mode by default.
                return ReqA(out ResultBuff, m_nLED);
            }

            /// <summary>
            /// TypeA = Reqeust card of the command
            /// </summary>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 ReqA(out byte[] ResultBuff, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                // Type A answers are short; a block-sized buffer holds them.
                byte* ptrResultBuff = stackalloc byte[16];

                ret = UCBioAPI_SC_ReqA(m_hUCBioBSP, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <summary>
            /// TypeA = Whole up the card of the command
            /// </summary>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 WupA(out byte[] ResultBuff)
            {
                return WupA(out ResultBuff, m_nLED);
            }

            /// <summary>
            /// TypeA = Whole up the card of the command
            /// </summary>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 WupA(out byte[] ResultBuff, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                // Type A answers are short; a block-sized buffer holds them.
                byte* ptrResultBuff = stackalloc byte[16];

                ret = UCBioAPI_SC_WupA(m_hUCBioBSP, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 HaltA()
            {
                return HaltA(m_nLED);
            }

            /// <summary>
            /// TypeA = Make a card call the halt state
            /// </summary>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 HaltA(LED_MODE nLED)
            {
                return UCBioAPI_SC_HaltA(m_hUCBioBSP, (byte)nLED);
            }

            /// <summary>
            /// TypeA = Select the card command
            /// </summary>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 Select(out byte[] ResultBuff)
            {
                return Select(out ResultBuff, m_nLED);
            }

            /// <summary>
            /// TypeA = Select the card command
            /// </summary>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 Select(out byte[] ResultBuff, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                // Type A answers are short; a block-sized buffer holds them.
                byte* ptrResultBuff = stackalloc byte[16];

                ret = UCBioAPI_SC_Select(m_hUCBioBSP, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 Rats(byte fsdi, byte cid, out byte[] ResultBuff)
            {
                return Rats(fsdi, cid, out ResultBuff, m_nLED);
            }

            /// <summary>
            /// ISO 14443-4 = Request for answer to select
            /// </summary>
            /// <param name="fsdi">Frame size for proximity coupling device integer</param>
            /// <param name="cid">Card identifier</param>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 Rats(byte fsdi, byte cid, out byte[] ResultBuff, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                // ISO 14443-4 frames are received into a 200-byte buffer, as BlockFormat's comment says.
                byte* ptrResultBuff = stackalloc byte[200];

                ret = UCBioAPI_SC_Rats(m_hUCBioBSP, fsdi, cid, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 PpsRequest(byte cid, byte pps0, byte pps1, out byte[] ResultBuff)
            {
                return PpsRequest(cid, pps0, pps1, out ResultBuff, m_nLED);
            }

            /// <summary>
            /// ISO 14443-4 = Protocol and parameter selection request
            /// </summary>
            /// <param name="cid">Card identifier</param>
            /// <param name="pps0">PPS0 byte</param>
            /// <param name="pps1">PPS1 byte</param>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 PpsRequest(byte cid, byte pps0, byte pps1, out byte[] ResultBuff, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                // ISO 14443-4 frames are received into a 200-byte buffer, as BlockFormat's comment says.
                byte* ptrResultBuff = stackalloc byte[200];

                ret = UCBioAPI_SC_PpsRequest(m_hUCBioBSP, cid, pps0, pps1, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <param name="ResultBuff">Buffer of the card response.(200bytes sizse allocated ahead)</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 BlockFormat(byte pcb, byte CidOrNad, byte[] inf, out byte[] ResultBuff)
            {
                return BlockFormat(pcb, CidOrNad, inf, out ResultBuff, m_nLED);
            }

            /// <summary>
            /// ISO 14443-4 = Sends a block(PCB, CID or NAD, INF) to the card
            /// </summary>
            /// <param name="pcb">Protocol control byte</param>
            /// <param name="CidOrNad">CID or NAD byte</param>
            /// <param name="inf">Information field</param>
            /// <param name="ResultBuff">Buffer of the card response.(200bytes sizse allocated ahead)</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 BlockFormat(byte pcb, byte CidOrNad, byte[] inf, out byte[] ResultBuff, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                // The information field goes as a byte length, so at most 255 bytes.
                byte* ptrInf = stackalloc byte[inf.Length];
                System.Runtime.InteropServices.Marshal.Copy(inf, 0, (IntPtr)ptrInf, inf.Length);

                // The response buffer is 200 bytes, allocated ahead.
                byte* ptrResultBuff = stackalloc byte[200];

                ret = UCBioAPI_SC_BlockFormat(m_hUCBioBSP, pcb, CidOrNad, ptrInf, (byte)inf.Length, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 Deselect(byte CidOrNad, out byte[] ResultBuff)
            {
                return Deselect(CidOrNad, out ResultBuff, m_nLED);
            }

            /// <summary>
            /// ISO 14443-4 = Deselect the card
            /// </summary>
            /// <param name="CidOrNad">CID or NAD byte</param>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 Deselect(byte CidOrNad, out byte[] ResultBuff, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                // ISO 14443-4 frames are received into a 200-byte buffer, as BlockFormat's comment says.
                byte* ptrResultBuff = stackalloc byte[200];

                ret = UCBioAPI_SC_Deselect(m_hUCBioBSP, CidOrNad, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public UInt32 TypeA_ActiveState(out byte[] ResultBuff)
            {
                return TypeA_ActiveState(out ResultBuff, m_nLED);
            }

            /// <summary>
            /// TypeA = Bring the card to the active state
            /// </summary>
            /// <param name="ResultBuff">Buffer of the card response.</param>
            /// <param name="nLED">LED Status Code</param>
            /// <returns>에러코드(0:에러 없음,이외:에러 상세코드)</returns>
            public unsafe UInt32 TypeA_ActiveState(out byte[] ResultBuff, LED_MODE nLED)
            {
                UInt32 ret = 0;
                UInt16 ResultLen = 0;

                // Type A answers are short; a block-sized buffer holds them.
                byte* ptrResultBuff = stackalloc byte[16];

                ret = UCBioAPI_SC_TypeA_ActiveState(m_hUCBioBSP, ptrResultBuff, &ResultLen, (byte)nLED);
                ResultBuff = ConvertResultBuff(ret, ptrResultBuff, ResultLen);

                return ret;
            }

            /// <summary>
            /// Card response buffer를 managed 배열로 변환해준다.
            /// </summary>
            private static unsafe byte[] ConvertResultBuff(UInt32 ret, byte* ptrResultBuff, UInt16 nResultLen)
            {
                // Only a successful call has a response; the array gets the length the native
                // side reported.
                if (ret != Error.NONE)
                    return null;
                byte[] ResultBuff = new byte[nResultLen];
                System.Runtime.InteropServices.Marshal.Copy((IntPtr)ptrResultBuff, ResultBuff, 0, nResultLen);
                return ResultBuff;
            }

            #endregion
        }
    }
}
