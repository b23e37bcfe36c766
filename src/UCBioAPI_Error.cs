/*
 * Defines the numeric error codes that the native library's calls return, grouped into blocks by
 * base offsets, and turns any such code into its symbolic name. Each code is a block base plus a
 * small index, so each group has its own range of 256 values. The wrapper classes compare returned
 * values with Error.NONE before they copy outputs, and GetErrorDescription maps a code to matching
 * "ERROR_..." text, falling back to "ERROR_UNKNOWN" for values it does not list.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTATRA.SDK.UCBioBSP
{
    public partial class UCBioAPI
    {
        /// <summary>
        /// Error Class
        /// </summary>
        public class Error
        {
            #region Error Code

            // Base
            protected const int BASE_GENERAL = 0;
            /// <summary>
            /// The bases are protected, so callers outside the class and its subclasses see only
            /// the finished codes. Each base is 256 above the previous one, so a code's block can
            /// be read as code / 256; for example, 259 / 256 = 1 puts INIT_SAMPLESPERFINGER in the
            /// init block.
            /// </summary>
            protected const int BASE_INIT = 256;
            protected const int BASE_DEVICE = 512;
            protected const int BASE_UI = 768;
            protected const int BASE_FASTSEARCH = 1024;
            protected const int BASE_OPTIONAL = 1280;
            /// <summary>
            /// BASE_SMARTCARD is the sixth step of 256 above zero, so the smart card codes below
            /// are 1537 to 1539.
            /// </summary>
            protected const int BASE_SMARTCARD = 1536;


            // General
            public const int NONE = 0;
            /// <summary>
            /// BASE_GENERAL is zero, so each general code equals its index, from 1 up to 22 for
            /// FUCTION_NOT_SUPPORTED.
            /// </summary>
            public const int INVALID_HANDLE = BASE_GENERAL + 1;
            public const int INVALID_POINTER = BASE_GENERAL + 2;
            public const int INVALID_TYPE = BASE_GENERAL + 3;
            public const int FUNCTION_FAIL = BASE_GENERAL + 4;
            public const int STRUCTTYPE_NOT_MATCHED = BASE_GENERAL + 5;
            public const int ALREADY_PROCESSED = BASE_GENERAL + 6;
            public const int EXTRACTION_OPEN_FAIL = BASE_GENERAL + 7;
            public const int VERIFICATION_OPEN_FAIL = BASE_GENERAL + 8;
            public const int DATA_PROCESS_FAIL = BASE_GENERAL + 9;
            public const int MUST_BE_PROCESSED_DATA = BASE_GENERAL + 10;
            public const int INTERNAL_CHECKSUM_FAIL = BASE_GENERAL + 11;
            public const int ENCRYPTED_DATA_ERROR = BASE_GENERAL + 12;
            public const int UNKNOWN_FORMAT = BASE_GENERAL + 13;
            public const int UNKNOWN_VERSION = BASE_GENERAL + 14;
            public const int VALIDITY_FAIL = BASE_GENERAL + 15;
            public const int INVALID_MINSIZE = BASE_GENERAL + 16;
            public const int INVALID_TEMPLATE = BASE_GENERAL + 17;
            public const int EXPIRED_VERSION = BASE_GENERAL + 18;
            public const int INVALID_SAMPLESPERFINGER = BASE_GENERAL + 19;
            public const int UNKNOWN_INPUTFORMAT = BASE_GENERAL + 20;
            public const int INVALID_PARAMETER = BASE_GENERAL + 21;
            /// <summary>
            /// The last general code, 22. GetErrorDescription returns text spelled the same way as
            /// this name.
            /// </summary>
            public const int FUCTION_NOT_SUPPORTED = BASE_GENERAL + 22;

            // Init
            public const int INIT_MAXFINGERFORENROLL = BASE_INIT + 1;
            /// <summary>
            /// The init block runs from 257 to 266. Its names match the INIT_INFO_0 fields that
            /// SetInitInfo passes to the native side.
            /// </summary>
            public const int INIT_NECESSARYENROLLNUM = BASE_INIT + 2;
            public const int INIT_SAMPLESPERFINGER = BASE_INIT + 3;
            public const int INIT_SECULEVELFORENROLL = BASE_INIT + 4;
            public const int INIT_SECULEVELFORVERIFY = BASE_INIT + 5;
            public const int INIT_SECULEVELFORIDENTIFY = BASE_INIT + 6;
            public const int INIT_RESERVED1 = BASE_INIT + 7;
            public const int INIT_RESERVED2 = BASE_INIT + 8;
            public const int INIT_TEMPLATE_FORMAT = BASE_INIT + 9;
            /// <summary>
            /// The last init code is 256 + 10 = 266. Any value from 267 to 512 has no name and is
            /// reported as unknown.
            /// </summary>
            public const int INIT_LIVEDETECTLEVE = BASE_INIT + 10;

            // Device
            public const int DEVICE_OPEN_FAIL = BASE_DEVICE + 1;
            /// <summary>
            /// The device block runs from 513 to 520 and covers opening, device ID and
            /// image-adjustment failures.
            /// </summary>
            public const int INVALID_DEVICE_ID = BASE_DEVICE + 2;
            public const int WRONG_DEVICE_ID = BASE_DEVICE + 3;
            public const int DEVICE_ALREADY_OPENED = BASE_DEVICE + 4;
            public const int DEVICE_NOT_OPENED = BASE_DEVICE + 5;
            public const int DEVICE_BRIGHTNESS = BASE_DEVICE + 6;
            public const int DEVICE_CONTRAST = BASE_DEVICE + 7;
            public const int DEVICE_GAIN = BASE_DEVICE + 8;

            // UI
            public const int USER_CANCEL = BASE_UI + 1;
            /// <summary>
            /// The UI block runs from 769 to 778. It holds both user and capture outcomes (cancel,
            /// back, timeout, fake finger) and the enroll event steps from 773 onward.
            /// </summary>
            public const int USER_BACK = BASE_UI + 2;
            public const int CAPTURE_TIMEOUT = BASE_UI + 3;
            public const int CAPTURE_FAKE_SUSPICIOUS = BASE_UI + 4;
            public const int ENROLL_EVENT_PLACE = BASE_UI + 5;
            public const int ENROLL_EVENT_HOLD = BASE_UI + 6;
            public const int ENROLL_EVENT_REMOVE = BASE_UI + 7;
            public const int ENROLL_EVENT_PLACE_AGAIN = BASE_UI + 8;
            public const int ENROLL_EVENT_PROCESS = BASE_UI + 9;
            public const int ENROLL_EVENT_MATCH_FAILED = BASE_UI + 10;

            // Fast Search
            public const int FASTSEARCH_INIT_FAIL = BASE_FASTSEARCH + 1;
            /// <summary>
            /// The fast search block runs from 1025 to 1032. Its names follow the FastSearch class
            /// operations: init, save, load, identify, duplicate ID, stop and no user.
            /// </summary>
            public const int FASTSEARCH_SAVE_DB = BASE_FASTSEARCH + 2;
            public const int FASTSEARCH_LOAD_DB = BASE_FASTSEARCH + 3;
            public const int FASTSEARCH_UNKNOWN_VER = BASE_FASTSEARCH + 4;
            public const int FASTSEARCH_IDENTIFY_FAIL = BASE_FASTSEARCH + 5;
            public const int FASTSEARCH_DUPLICATED_ID = BASE_FASTSEARCH + 6;
            public const int FASTSEARCH_IDENTIFY_STOP = BASE_FASTSEARCH + 7;
            public const int FASTSEARCH_NOUSER_EXIST = BASE_FASTSEARCH + 8;

            // Optional
            public const int OPTIONAL_UUID_FAIL = BASE_OPTIONAL + 1;
            /// <summary>
            /// The optional-data block runs from 1281 to 1285. Each code matches a field of
            /// FIR_OPTIONAL_DATA: UUID, two PINs, site ID and expiry date.
            /// </summary>
            public const int OPTIONAL_PIN1_FAIL = BASE_OPTIONAL + 2;
            public const int OPTIONAL_PIN2_FAIL = BASE_OPTIONAL + 3;
            public const int OPTIONAL_SITEID_FAIL = BASE_OPTIONAL + 4;
            public const int OPTIONAL_EXPIRE_DATE_FAIL = BASE_OPTIONAL + 5;

            /// <summary>
            /// The smart card codes start right after their base, at 1537, and stand without a
            /// heading of their own.
            /// </summary>
            public const int SMARTCARD_FUNCTION_FAILED = BASE_SMARTCARD + 1;
            public const int SMARTCARD_NOT_SUPPORTED_DEVICE = BASE_SMARTCARD + 2;
            public const int SMARTCARD_NOT_SUPPORTED_FIRMWARE = BASE_SMARTCARD + 3;

            #endregion

            /// <summary>
            /// Gets error description.
            /// <example>If ret equals ERROR_NONE, this function returns "ERROR_NONE".</example>
            /// </summary>
            ///<param name="ret">return value of any function(ret value mean index of error description).</param>
            /// <returns>Description of the error.</returns>
            public static string GetErrorDescription(UInt32 ret)
            {
                // Every branch of the switch below assigns a value, including the default, so this
                // empty starting value is never returned.
                string szPrint = "";

                // The int constants work as case labels on a UInt32 because each is a non-negative
                // constant that converts implicitly. Any value missing from the list, for example
                // 23 or 267, falls through to the default.
                switch (ret)
                {
                    // Success has its own name, so a zero return still gives non-empty text: 0
                    // gives "ERROR_NONE".
                    case Error.NONE:
                        szPrint = "ERROR_NONE";
                        break;
                    case Error.INVALID_HANDLE:
                        szPrint = "ERROR_INVALID_HANDLE";
                        break;
                    case Error.INVALID_POINTER:
                        szPrint = "ERROR_INVALID_POINTER";
                        break;
                    case Error.INVALID_TYPE:
                        szPrint = "ERROR_INVALID_TYPE";
                        break;
                    case Error.FUNCTION_FAIL:
                        szPrint = "ERROR_FUNCTION_FAIL";
                        break;
                    case Error.STRUCTTYPE_NOT_MATCHED:
                        szPrint = "ERROR_STRUCTTYPE_NOT_MATCHED";
                        break;
                    case Error.ALREADY_PROCESSED:
                        szPrint = "ERROR_ALREADY_PROCESSED";
                        break;
                    case Error.EXTRACTION_OPEN_FAIL:
                        szPrint = "ERROR_EXTRACTION_OPEN_FAIL";
                        break;
                    case Error.VERIFICATION_OPEN_FAIL:
                        szPrint = "ERROR_VERIFICATION_OPEN_FAIL";
                        break;
                    case Error.DATA_PROCESS_FAIL:
                        szPrint = "ERROR_DATA_PROCESS_FAIL";
                        break;
                    case Error.MUST_BE_PROCESSED_DATA:
                        szPrint = "ERROR_MUST_BE_PROCESSED_DATA";
                        break;
                    case Error.INTERNAL_CHECKSUM_FAIL:
                        szPrint = "ERROR_INTERNAL_CHECKSUM_FAIL";
                        break;
                    case Error.ENCRYPTED_DATA_ERROR:
                        szPrint = "ERROR_ENCRYPTED_DATA_ERROR";
                        break;
                    case Error.UNKNOWN_FORMAT:
                        szPrint = "ERROR_UNKNOWN_FORMAT";
                        break;
                    case Error.UNKNOWN_VERSION:
                        szPrint = "ERROR_UNKNOWN_VERSION";
                        break;
                    case Error.VALIDITY_FAIL:
                        szPrint = "ERROR_VALIDITY_FAIL";
                        break;
                    case Error.INVALID_MINSIZE:
                        szPrint = "ERROR_INVALID_MINSIZE";
                        break;
                    case Error.INVALID_TEMPLATE:
                        szPrint = "ERROR_INVALID_TEMPLATE";
                        break;
                    case Error.EXPIRED_VERSION:
                        szPrint = "ERROR_EXPIRED_VERSION";
                        break;
                    case Error.INVALID_SAMPLESPERFINGER:
                        szPrint = "ERROR_INVALID_SAMPLESPERFINGER";
                        break;
                    case Error.UNKNOWN_INPUTFORMAT:
                        szPrint = "ERROR_UNKNOWN_INPUTFORMAT";
                        break;
                    case Error.INVALID_PARAMETER:
                        szPrint = "ERROR_INVALID_PARAMETER";
                        break;
                    case Error.FUCTION_NOT_SUPPORTED:
                        szPrint = "ERROR_FUCTION_NOT_SUPPORTED";
                        break;

                    // Init block: 257 gives "ERROR_INIT_MAXFINGERFORENROLL", and so on up to 266.
                    case Error.INIT_MAXFINGERFORENROLL:
                        szPrint = "ERROR_INIT_MAXFINGERFORENROLL";
                        break;
                    case Error.INIT_NECESSARYENROLLNUM:
                        szPrint = "ERROR_INIT_NECESSARYENROLLNUM";
                        break;
                    case Error.INIT_SAMPLESPERFINGER:
                        szPrint = "ERROR_INIT_SAMPLESPERFINGER";
                        break;
                    case Error.INIT_SECULEVELFORENROLL:
                        szPrint = "ERROR_INIT_SECULEVELFORENROLL";
                        break;
                    case Error.INIT_SECULEVELFORVERIFY:
                        szPrint = "ERROR_INIT_SECULEVELFORVERIFY";
                        break;
                    case Error.INIT_SECULEVELFORIDENTIFY:
                        szPrint = "ERROR_INIT_SECULEVELFORIDENTIFY";
                        break;
                    case Error.INIT_RESERVED1:
                        szPrint = "ERROR_INIT_RESERVED1";
                        break;
                    case Error.INIT_RESERVED2:
                        szPrint = "ERROR_INIT_RESERVED2";
                        break;
                    case Error.INIT_TEMPLATE_FORMAT:
                        szPrint = "ERROR_INIT_TEMPLATE_FORMAT";
                        break;
                    case Error.INIT_LIVEDETECTLEVE:
                        szPrint = "ERROR_INIT_LIVEDETECTLEVE";
                        break;

                    // Device block: 513 gives "ERROR_DEVICE_OPEN_FAIL", and so on up to 520.
                    case Error.DEVICE_OPEN_FAIL:
                        szPrint = "ERROR_DEVICE_OPEN_FAIL";
                        break;
                    case Error.INVALID_DEVICE_ID:
                        szPrint = "ERROR_INVALID_DEVICE_ID";
                        break;
                    case Error.WRONG_DEVICE_ID:
                        szPrint = "ERROR_WRONG_DEVICE_ID";
                        break;
                    case Error.DEVICE_ALREADY_OPENED:
                        szPrint = "ERROR_DEVICE_ALREADY_OPENED";
                        break;
                    case Error.DEVICE_NOT_OPENED:
                        szPrint = "ERROR_DEVICE_NOT_OPENED";
                        break;
                    case Error.DEVICE_BRIGHTNESS:
                        szPrint = "ERROR_DEVICE_BRIGHTNESS";
                        break;
                    case Error.DEVICE_CONTRAST:
                        szPrint = "ERROR_DEVICE_CONTRAST";
                        break;
                    case Error.DEVICE_GAIN:
                        szPrint = "ERROR_DEVICE_GAIN";
                        break;

                    // UI block: 769 gives "ERROR_USER_CANCEL" and 771 gives
                    // "ERROR_CAPTURE_TIMEOUT". The enroll event names follow.
                    case Error.USER_CANCEL:
                        szPrint = "ERROR_USER_CANCEL";
                        break;
                    case Error.USER_BACK:
                        szPrint = "ERROR_USER_BACK";
                        break;
                    case Error.CAPTURE_TIMEOUT:
                        szPrint = "ERROR_CAPTURE_TIMEOUT";
                        break;
                    case Error.CAPTURE_FAKE_SUSPICIOUS:
                        szPrint = "ERROR_CAPTURE_FAKE_SUSPICIOUS";
                        break;
                    case Error.ENROLL_EVENT_PLACE:
                        szPrint = "ERROR_ENROLL_EVENT_PLACE";
                        break;
                    case Error.ENROLL_EVENT_HOLD:
                        szPrint = "ERROR_ENROLL_EVENT_HOLD";
                        break;
                    case Error.ENROLL_EVENT_REMOVE:
                        szPrint = "ERROR_ENROLL_EVENT_REMOVE";
                        break;
                    case Error.ENROLL_EVENT_PLACE_AGAIN:
                        szPrint = "ERROR_ENROLL_EVENT_PLACE_AGAIN";
                        break;
                    case Error.ENROLL_EVENT_PROCESS:
                        szPrint = "ERROR_ENROLL_EVENT_PROCESS";
                        break;
                    case Error.ENROLL_EVENT_MATCH_FAILED:
                        szPrint = "ERROR_ENROLL_EVENT_MATCH_FAILED";
                        break;

                    // Fast search block: 1025 gives "ERROR_FASTSEARCH_INIT_FAIL", and so on up to
                    // 1032.
                    case Error.FASTSEARCH_INIT_FAIL:
                        szPrint = "ERROR_FASTSEARCH_INIT_FAIL";
                        break;
                    case Error.FASTSEARCH_SAVE_DB:
                        szPrint = "ERROR_FASTSEARCH_SAVE_DB";
                        break;
                    case Error.FASTSEARCH_LOAD_DB:
                        szPrint = "ERROR_FASTSEARCH_LOAD_DB";
                        break;
                    case Error.FASTSEARCH_UNKNOWN_VER:
                        szPrint = "ERROR_FASTSEARCH_UNKNOWN_VER";
                        break;
                    case Error.FASTSEARCH_IDENTIFY_FAIL:
                        szPrint = "ERROR_FASTSEARCH_IDENTIFY_FAIL";
                        break;
                    case Error.FASTSEARCH_DUPLICATED_ID:
                        szPrint = "ERROR_FASTSEARCH_DUPLICATED_ID";
                        break;
                    case Error.FASTSEARCH_IDENTIFY_STOP:
                        szPrint = "ERROR_FASTSEARCH_IDENTIFY_STOP";
                        break;
                    case Error.FASTSEARCH_NOUSER_EXIST:
                        szPrint = "ERROR_FASTSEARCH_NOUSER_EXIST";
                        break;

                    // Optional-data block: 1281 gives "ERROR_OPTIONAL_UUID_FAIL", and so on up to
                    // 1285.
                    case Error.OPTIONAL_UUID_FAIL:
                        szPrint = "ERROR_OPTIONAL_UUID_FAIL";
                        break;
                    case Error.OPTIONAL_PIN1_FAIL:
                        szPrint = "ERROR_OPTIONAL_PIN1_FAIL";
                        break;
                    case Error.OPTIONAL_PIN2_FAIL:
                        szPrint = "ERROR_OPTIONAL_PIN2_FAIL";
                        break;
                    case Error.OPTIONAL_SITEID_FAIL:
                        szPrint = "ERROR_OPTIONAL_SITEID_FAIL";
                        break;
                    case Error.OPTIONAL_EXPIRE_DATE_FAIL:
                        szPrint = "ERROR_OPTIONAL_EXPIRE_DATE_FAIL";
                        break;

                    // Unlike every other listed code, these three names come back without the
                    // "ERROR_" prefix: 1537 gives "SMARTCARD_FUNCTION_FAILED".
                    case Error.SMARTCARD_FUNCTION_FAILED:
                        szPrint = "SMARTCARD_FUNCTION_FAILED";
                        break;
                    case Error.SMARTCARD_NOT_SUPPORTED_DEVICE:
                        szPrint = "SMARTCARD_NOT_SUPPORTED_DEVICE";
                        break;
                    case Error.SMARTCARD_NOT_SUPPORTED_FIRMWARE:
                        szPrint = "SMARTCARD_NOT_SUPPORTED_FIRMWARE";
                        break;

                    // Gaps between blocks and values above 1539 end up here; 23, 1286 and 2000 all
                    // give "ERROR_UNKNOWN". The text does not carry the number, so a caller who
                    // needs it must keep ret.
                    default:
                        szPrint = "ERROR_UNKNOWN";
                        break;
                }

                // Returns one of the fixed names above. The caller gets no formatting or number.
                return szPrint;
            }
        }
    }
}
