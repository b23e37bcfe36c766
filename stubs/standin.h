/*
 * STAND-IN: shared declarations of the plain stand-in for the native fingerprint and smart-card
 * library UCBioBSP.dll, which (with its reader and its cards) can't be had here. It is no real
 * fingerprint algorithm and no real radio; see README.md and the comment at the top of each file.
 *
 * The structs mirror the C# declarations of src/ on a 64-bit machine: fields in the same order
 * and widths, pointers 8 bytes. Return codes are the values of src/UCBioAPI_Error.cs.
 */
#ifndef STANDIN_H
#define STANDIN_H

#include <stddef.h>
#include <stdint.h>

#define API __attribute__((visibility("default")))

/* Error codes (src/UCBioAPI_Error.cs). */
enum {
    E_NONE = 0,
    E_INVALID_HANDLE = 1,
    E_INVALID_POINTER = 2,
    E_INVALID_TYPE = 3,
    E_STRUCTTYPE_NOT_MATCHED = 5,
    E_ALREADY_PROCESSED = 6,
    E_MUST_BE_PROCESSED_DATA = 10,
    E_UNKNOWN_FORMAT = 13,
    E_INVALID_TEMPLATE = 17,
    E_UNKNOWN_INPUTFORMAT = 20,
    E_INVALID_PARAMETER = 21,
    E_INIT_MAXFINGERFORENROLL = 257,
    E_INIT_NECESSARYENROLLNUM = 258,
    E_INIT_SAMPLESPERFINGER = 259,
    E_INIT_SECULEVELFORENROLL = 260,
    E_INIT_SECULEVELFORVERIFY = 261,
    E_INIT_SECULEVELFORIDENTIFY = 262,
    E_INIT_RESERVED1 = 263,
    E_INIT_RESERVED2 = 264,
    E_INIT_TEMPLATE_FORMAT = 265,
    E_INIT_LIVEDETECTLEVE = 266,
    E_INVALID_DEVICE_ID = 514,
    E_WRONG_DEVICE_ID = 515,
    E_DEVICE_ALREADY_OPENED = 516,
    E_DEVICE_NOT_OPENED = 517,
    E_DEVICE_BRIGHTNESS = 518,
    E_DEVICE_CONTRAST = 519,
    E_DEVICE_GAIN = 520,
    E_CAPTURE_TIMEOUT = 771,
    E_FASTSEARCH_INIT_FAIL = 1025,
    E_FASTSEARCH_SAVE_DB = 1026,
    E_FASTSEARCH_LOAD_DB = 1027,
    E_FASTSEARCH_UNKNOWN_VER = 1028,
    E_FASTSEARCH_IDENTIFY_FAIL = 1029,
    E_FASTSEARCH_DUPLICATED_ID = 1030,
    E_FASTSEARCH_IDENTIFY_STOP = 1031,
    E_FASTSEARCH_NOUSER_EXIST = 1032,
    E_SMARTCARD_FUNCTION_FAILED = 1537
};

/* Type.* structures. */
typedef struct { uint32_t StructureType, MaxFingersForEnroll, NecessaryEnrollNum, SamplesPerFinger,
    DefaultTimeout, SecurityLevelForEnroll, SecurityLevelForVerify, SecurityLevelForIdentify,
    TemplateFormat, LiveDetectLevel, Reserved1, Reserved2; } INIT_INFO_0;
typedef struct { uint16_t Major1, Major2, Minor1, Minor2; } VERSION;
typedef struct { uint32_t StructureType, ImageWidth, ImageHeight, Brightness, Contrast, Gain; } DEVICE_INFO_0;
typedef struct { int16_t NameID; uint16_t Instance; char Name[64], Description[256], Dll[64], Sys[64];
    uint32_t Brightness, Contrast, Gain, Reserved[8]; } DEVICE_INFO_EX;
typedef struct { uint16_t Year; uint8_t Month, Day; } FIR_DATE;
typedef struct { uint32_t Length, UUIDIndex; uint8_t UUID[16]; uint32_t PIN1, PIN2, Privilege, SiteID;
    FIR_DATE IssueDate, ExpireDate; uint32_t Reserved; } FIR_OPTIONAL_DATA;
typedef struct { uint32_t Length, DataLength; uint16_t Version, DataType, Purpose, Quality;
    FIR_OPTIONAL_DATA OptionalData; uint32_t Reserved; } FIR_HEADER;
typedef struct { uint32_t Format; FIR_HEADER Header; uint8_t *Data; } FIR;
typedef struct { uint32_t Length; uint8_t *Data; } FIR_PAYLOAD;
typedef struct { int32_t IsWideChar; void *TextFIR; } FIR_TEXTENCODE;
typedef struct { uint8_t Form; union { uint32_t *FIRinBSP; FIR *FIR; FIR_TEXTENCODE *TextFIR; } InputFIR; } INPUT_FIR;
typedef struct { uint8_t StructureType, NoMatchFinger[11]; uint32_t Reserved[8]; } MATCH_OPTION_0;
typedef struct { uint32_t CallBackType; void *CallBackFunction; void *UserCallBackParam; } CALLBACK_INFO;
typedef struct { uint32_t Length, WindowStyle, ParentWnd, FingerWnd; CALLBACK_INFO CaptureCallBackInfo,
    FinishCallBackInfo; char *CaptionMsg, *CancelMsg; void *Option2; } WINDOW_OPTION;
typedef struct { uint32_t Quality; void *ImageBuf; uint32_t DeviceError, Reserved[8]; void *ReservedPtr; } WINDOW_CALLBACK_PARAM_0;
typedef struct { uint32_t Result, StartTime, CapTime, EndTime, Reserved[8]; void *ReservedPtr; } WINDOW_CALLBACK_PARAM_1;
typedef uint32_t (*WINDOW_CALLBACK_0)(WINDOW_CALLBACK_PARAM_0 *, void *);
typedef uint32_t (*WINDOW_CALLBACK_1)(WINDOW_CALLBACK_PARAM_1 *, void *);

/* FastSearch structures. */
typedef struct { uint32_t StructureType, UseGroupMatch, MatchMethod, Reserved[5]; void *Reserved6; } FS_INIT_INFO_0;
typedef struct { uint32_t ID; uint8_t FingerID, SampleNumber; uint32_t Reserved1, Reserved2; } FP_INFO;
typedef struct { uint32_t ID; uint8_t SampleCount[11]; } SAMPLE_INFO;

_Static_assert(sizeof(DEVICE_INFO_EX) == 496, "DEVICE_INFO_EX layout");
_Static_assert(sizeof(FIR_HEADER) == 72, "FIR_HEADER layout");
_Static_assert(sizeof(FIR) == 88, "FIR layout");
_Static_assert(sizeof(INPUT_FIR) == 16, "INPUT_FIR layout");
_Static_assert(sizeof(MATCH_OPTION_0) == 44, "MATCH_OPTION_0 layout");
_Static_assert(sizeof(WINDOW_OPTION) == 88, "WINDOW_OPTION layout");
_Static_assert(sizeof(FS_INIT_INFO_0) == 40 && sizeof(FP_INFO) == 16 && sizeof(SAMPLE_INFO) == 16, "FastSearch layout");

/* The simulated reader. */
#define DEVICE_NAMEID 22          /* Type.DEVICE_NAME.FOH02 */
#define DEVICE_AUTO 255           /* Type.DEVICE_ID.AUTO */
#define IMAGE_WIDTH 248
#define IMAGE_HEIGHT 292
#define FEATURE_SIZE 256          /* bytes in one processed sample */
#define FIR_RAW 0
#define FIR_PROCESSED 2
#define PURPOSE_VERIFY 1
#define PURPOSE_ENROLL 3
#define PURPOSE_AUDIT 6

/* One sample of a FIR: a finger id and either a grey image (raw) or a feature block. */
typedef struct { uint8_t finger; uint32_t len; uint8_t *data; } sample_t;

typedef struct {
    uint32_t handle;                  /* 0 while decoded from an input that is no handle */
    uint32_t session;                 /* the session that made it, freed at its end */
    uint16_t datatype, purpose, quality;
    uint32_t width, height;           /* image size of raw samples */
    uint32_t nsamples;
    sample_t *samples;
    uint32_t paylen;
    uint8_t *payload;
} fir_t;

typedef struct { uint32_t id; uint8_t finger, sample, feature[FEATURE_SIZE]; } fs_entry_t;

typedef struct {
    uint32_t handle;
    INIT_INFO_0 init;
    int16_t opened;                   /* open device id, 0 = none */
    uint32_t brightness, contrast, gain;
    int32_t autodetect;
    uint32_t quality[4];              /* scan, enroll, verify, identify */
    int16_t dev_ids[1];               /* what EnumerateDeviceEx hands out */
    DEVICE_INFO_EX dev_info[1];
    int fs_on;                        /* fast-search engine */
    FS_INIT_INFO_0 fs_init;
    fs_entry_t *fs;
    uint32_t nfs;
    int rf_on, halted, iso4;          /* card reader */
    uint8_t cid;                      /* the active card's CID */
    uint16_t fsd;                     /* the reader's frame size, from RATS */
} session_t;

/* session.c: the lock, sessions, FIR handles and memory handed out. */
void sb_lock(void);
void sb_unlock(void);
session_t *sb_session(uint32_t handle);
uint32_t fir_register(fir_t *f);
fir_t *fir_lookup(uint32_t handle);
void fir_destroy(fir_t *f);
void *sb_alloc(uint32_t session, size_t size);
int sb_free(void *p);
uint32_t sb_free_member(void *owner, size_t offset);

/* fir.c: the fingerprint model, shared by export.c and fastsearch.c. */
fir_t *fir_create(uint32_t session, uint16_t datatype, uint16_t purpose);
void fir_add_sample(fir_t *f, uint8_t finger, const uint8_t *data, uint32_t len);
uint32_t fir_input(session_t *s, const INPUT_FIR *in, fir_t **out);
void fir_release(fir_t *f);
uint32_t similarity(const uint8_t *a, const uint8_t *b);
uint32_t threshold(uint32_t level);
uint32_t new_handle(fir_t *f, uint32_t *phFIR);

/* Entry-point frame: one recursive lock around the body; an unknown session is INVALID_HANDLE. */
#define BEGIN(h) uint32_t ret = E_NONE; session_t *s; sb_lock(); \
    if (!(s = sb_session(h))) { ret = E_INVALID_HANDLE; goto out; }
#define FAIL(code) do { ret = (code); goto out; } while (0)
#define END out: sb_unlock(); return ret;

#endif
