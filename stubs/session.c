/*
 * STAND-IN for the native library UCBioBSP.dll: its session and device part. Not the real
 * library; a plain replacement so that the C# wrapper in src/ runs end to end (see README.md).
 *
 * Rules of every entry point:
 * - One recursive lock around every entry point (the C# finalizers call in late, from the
 *   finalizer thread). Session and FIR handle numbers count up from 1 and are never reused; an
 *   unknown or terminated handle gives INVALID_HANDLE, a needed pointer that is null gives
 *   INVALID_POINTER.
 * - What is handed out (FIR data, text, payload, export data) is recorded here and lives until its
 *   Free call or the end of the session that asked for it; freeing anything not recorded gives
 *   INVALID_POINTER. Terminate also frees the session's FIR handles.
 *
 * Session and device:
 * - Init info defaults: 10 fingers, 2 enroll samples, 2 samples per finger, 10000 ms timeout,
 *   security levels 5 (enroll), 7 (verify), 5 (identify), template format 0, live detect 0.
 *   SetInitInfo keeps them after checking, in this order: MaxFingersForEnroll 1-10,
 *   NecessaryEnrollNum 1-10, SamplesPerFinger 1-10, the three security levels 1-9, Reserved1
 *   and Reserved2 0, TemplateFormat 0-2, LiveDetectLevel 0-4 (each with its INIT_* code).
 *   A structure type other than 0 gives STRUCTTYPE_NOT_MATCHED.
 * - One reader: NameID 22, instance 0, device id 22, image 248 x 292, brightness, contrast and
 *   gain 16 until set (0-32, else DEVICE_BRIGHTNESS / _CONTRAST / _GAIN).
 * - OpenDevice(Ex) takes 22 or AUTO (255); another id gives INVALID_DEVICE_ID, a second open
 *   DEVICE_ALREADY_OPENED. CloseDevice, GetDeviceInfo and SetDeviceInfo need the open device
 *   (DEVICE_NOT_OPENED) and its id or AUTO (WRONG_DEVICE_ID). GetOpenedDeviceID gives the open id,
 *   0 when none, -1 for an unknown session.
 * - CheckFinger needs the open device and tells whether ./finger.raw holds a finger (an id byte
 *   and at least one image byte).
 * - SetSkinResource succeeds (non-zero) for a path that exists.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include "standin.h"

static pthread_mutex_t lock;
static pthread_once_t lock_once = PTHREAD_ONCE_INIT;

static session_t **sessions;          /* index = handle */
static uint32_t nsessions = 1;
static fir_t **firs;                  /* index = handle */
static uint32_t nfirs = 1;

typedef struct { void *p; uint32_t session; } block_t;
static block_t *blocks;
static size_t nblocks;

static void lock_init(void)
{
    pthread_mutexattr_t a;
    pthread_mutexattr_init(&a);
    pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&lock, &a);
}

void sb_lock(void) { pthread_once(&lock_once, lock_init); pthread_mutex_lock(&lock); }
void sb_unlock(void) { pthread_mutex_unlock(&lock); }

session_t *sb_session(uint32_t handle)
{
    return (handle > 0 && handle < nsessions) ? sessions[handle] : NULL;
}

uint32_t fir_register(fir_t *f)
{
    firs = realloc(firs, sizeof(*firs) * (nfirs + 1));
    firs[nfirs] = f;
    f->handle = nfirs;
    return nfirs++;
}

fir_t *fir_lookup(uint32_t handle)
{
    return (handle > 0 && handle < nfirs) ? firs[handle] : NULL;
}

void fir_destroy(fir_t *f)
{
    if (f->handle)
        firs[f->handle] = NULL;
    for (uint32_t i = 0; i < f->nsamples; i++)
        free(f->samples[i].data);
    free(f->samples);
    free(f->payload);
    free(f);
}

void *sb_alloc(uint32_t session, size_t size)
{
    void *p = calloc(1, size ? size : 1);
    blocks = realloc(blocks, sizeof(*blocks) * (nblocks + 1));
    blocks[nblocks].p = p;
    blocks[nblocks++].session = session;
    return p;
}

int sb_free(void *p)
{
    for (size_t i = 0; p && i < nblocks; i++) {
        if (blocks[i].p == p) {
            free(p);
            blocks[i] = blocks[--nblocks];
            return 1;
        }
    }
    return 0;
}

/* Frees what the pointer at owner + offset holds, if handed out here, and clears it. */
uint32_t sb_free_member(void *owner, size_t offset)
{
    uint32_t ret = E_NONE;
    sb_lock();
    void **member = owner ? (void **)((char *)owner + offset) : NULL;
    if (!member || !sb_free(*member))
        FAIL(E_INVALID_POINTER);
    *member = NULL;
    END
}

/* The finger on the sensor: ./finger.raw, its first byte the finger id, the rest the image. */
static long finger_file_size(void)
{
    struct stat st;
    return stat("finger.raw", &st) == 0 ? (long)st.st_size : 0;
}

API uint32_t UCBioAPI_Init(uint32_t *phHandle)
{
    uint32_t ret = E_NONE;
    sb_lock();
    if (!phHandle)
        FAIL(E_INVALID_POINTER);
    session_t *s = calloc(1, sizeof(*s));
    s->init = (INIT_INFO_0){ 0, 10, 2, 2, 10000, 5, 7, 5, 0, 0, 0, 0 };
    s->brightness = s->contrast = s->gain = 16;
    s->fs_init.UseGroupMatch = 1;
    sessions = realloc(sessions, sizeof(*sessions) * (nsessions + 1));
    sessions[nsessions] = s;
    s->handle = nsessions++;
    *phHandle = s->handle;
    END
}

API uint32_t UCBioAPI_Terminate(uint32_t hHandle)
{
    BEGIN(hHandle)
    for (uint32_t i = 1; i < nfirs; i++)
        if (firs[i] && firs[i]->session == s->handle)
            fir_destroy(firs[i]);
    for (size_t i = nblocks; i-- > 0;)
        if (blocks[i].session == s->handle)
            sb_free(blocks[i].p);
    free(s->fs);
    sessions[s->handle] = NULL;
    free(s);
    END
}

API uint32_t UCBioAPI_GetVersion(uint32_t hHandle, VERSION *pVersion)
{
    BEGIN(hHandle)
    if (!pVersion)
        FAIL(E_INVALID_POINTER);
    *pVersion = (VERSION){ 1, 0, 0, 0 };
    END
}

API uint32_t UCBioAPI_GetInitInfo(uint32_t hHandle, uint8_t nStructureType, INIT_INFO_0 *pInitInfo)
{
    BEGIN(hHandle)
    if (nStructureType != 0)
        FAIL(E_STRUCTTYPE_NOT_MATCHED);
    if (!pInitInfo)
        FAIL(E_INVALID_POINTER);
    *pInitInfo = s->init;
    END
}

static int out_of(uint32_t v, uint32_t lo, uint32_t hi) { return v < lo || v > hi; }

API uint32_t UCBioAPI_SetInitInfo(uint32_t hHandle, uint8_t nStructureType, const INIT_INFO_0 *p)
{
    BEGIN(hHandle)
    if (nStructureType != 0)
        FAIL(E_STRUCTTYPE_NOT_MATCHED);
    if (!p)
        FAIL(E_INVALID_POINTER);
    if (out_of(p->MaxFingersForEnroll, 1, 10)) FAIL(E_INIT_MAXFINGERFORENROLL);
    if (out_of(p->NecessaryEnrollNum, 1, 10)) FAIL(E_INIT_NECESSARYENROLLNUM);
    if (out_of(p->SamplesPerFinger, 1, 10)) FAIL(E_INIT_SAMPLESPERFINGER);
    if (out_of(p->SecurityLevelForEnroll, 1, 9)) FAIL(E_INIT_SECULEVELFORENROLL);
    if (out_of(p->SecurityLevelForVerify, 1, 9)) FAIL(E_INIT_SECULEVELFORVERIFY);
    if (out_of(p->SecurityLevelForIdentify, 1, 9)) FAIL(E_INIT_SECULEVELFORIDENTIFY);
    if (p->Reserved1 != 0) FAIL(E_INIT_RESERVED1);
    if (p->Reserved2 != 0) FAIL(E_INIT_RESERVED2);
    if (p->TemplateFormat > 2) FAIL(E_INIT_TEMPLATE_FORMAT);
    if (p->LiveDetectLevel > 4) FAIL(E_INIT_LIVEDETECTLEVE);
    s->init = *p;
    s->init.StructureType = 0;
    END
}

API int UCBioAPI_SetSkinResource(const char *szResPath)
{
    struct stat st;
    return szResPath && stat(szResPath, &st) == 0;
}

API int UCBioAPI_SetLiveDetectLevel(uint32_t hHandle, uint32_t LiveDetectLevel)
{
    BEGIN(hHandle)
    if (LiveDetectLevel > 4)
        FAIL(E_INIT_LIVEDETECTLEVE);
    s->init.LiveDetectLevel = LiveDetectLevel;
    END
}

API uint32_t UCBioAPI_SetCaptureQuality(uint32_t hHandle, uint32_t nScanQ, uint32_t nEnrollQ, uint32_t nVerifyQ, uint32_t nIdentifyQ)
{
    BEGIN(hHandle)
    s->quality[0] = nScanQ;
    s->quality[1] = nEnrollQ;
    s->quality[2] = nVerifyQ;
    s->quality[3] = nIdentifyQ;
    END
}

API uint32_t UCBioAPI_SetAutoDetect(uint32_t hHandle, int32_t bFlag)
{
    BEGIN(hHandle)
    s->autodetect = bFlag;
    END
}

API uint32_t UCBioAPI_EnumerateDeviceEx(uint32_t hHandle, uint32_t *pNumDevice, int16_t **ppDeviceID,
                                        DEVICE_INFO_EX **ppDeviceInfoEx, uint32_t nReserved, void *pReserved)
{
    (void)nReserved; (void)pReserved;
    BEGIN(hHandle)
    if (!pNumDevice || !ppDeviceID || !ppDeviceInfoEx)
        FAIL(E_INVALID_POINTER);
    DEVICE_INFO_EX *d = &s->dev_info[0];
    memset(d, 0, sizeof(*d));
    d->NameID = DEVICE_NAMEID;
    d->Instance = 0;
    strcpy(d->Name, "FOH02");
    strcpy(d->Description, "Stand-in fingerprint and RF card reader (finger.raw, card.mfd)");
    strcpy(d->Dll, "UCBioBSP.dll.so");
    d->Brightness = s->brightness;
    d->Contrast = s->contrast;
    d->Gain = s->gain;
    s->dev_ids[0] = DEVICE_NAMEID;
    *pNumDevice = 1;
    *ppDeviceID = s->dev_ids;
    *ppDeviceInfoEx = s->dev_info;
    END
}

API uint32_t UCBioAPI_OpenDeviceEx(uint32_t hHandle, int16_t nDeviceID, uint32_t nReserved, void *pReserved)
{
    (void)nReserved; (void)pReserved;
    BEGIN(hHandle)
    if (nDeviceID != DEVICE_NAMEID && nDeviceID != DEVICE_AUTO)
        FAIL(E_INVALID_DEVICE_ID);
    if (s->opened)
        FAIL(E_DEVICE_ALREADY_OPENED);
    s->opened = DEVICE_NAMEID;
    END
}

API uint32_t UCBioAPI_OpenDevice(uint32_t hHandle, int16_t nDeviceID)
{
    return UCBioAPI_OpenDeviceEx(hHandle, nDeviceID, 0, NULL);
}

/* The open device addressed by its id or AUTO. */
static uint32_t device_check(session_t *s, int16_t nDeviceID)
{
    if (!s->opened)
        return E_DEVICE_NOT_OPENED;
    if (nDeviceID != s->opened && nDeviceID != DEVICE_AUTO)
        return E_WRONG_DEVICE_ID;
    return E_NONE;
}

API uint32_t UCBioAPI_CloseDevice(uint32_t hHandle, int16_t nDeviceID)
{
    BEGIN(hHandle)
    if ((ret = device_check(s, nDeviceID)) != E_NONE)
        goto out;
    s->opened = 0;
    END
}

API uint32_t UCBioAPI_GetDeviceInfo(uint32_t hHandle, int16_t nDeviceID, uint8_t nStructureType, DEVICE_INFO_0 *p)
{
    BEGIN(hHandle)
    if (nStructureType != 0)
        FAIL(E_STRUCTTYPE_NOT_MATCHED);
    if (!p)
        FAIL(E_INVALID_POINTER);
    if ((ret = device_check(s, nDeviceID)) != E_NONE)
        goto out;
    *p = (DEVICE_INFO_0){ 0, IMAGE_WIDTH, IMAGE_HEIGHT, s->brightness, s->contrast, s->gain };
    END
}

API uint32_t UCBioAPI_SetDeviceInfo(uint32_t hHandle, int16_t nDeviceID, uint8_t nStructureType, const DEVICE_INFO_0 *p)
{
    BEGIN(hHandle)
    if (nStructureType != 0)
        FAIL(E_STRUCTTYPE_NOT_MATCHED);
    if (!p)
        FAIL(E_INVALID_POINTER);
    if ((ret = device_check(s, nDeviceID)) != E_NONE)
        goto out;
    if (p->Brightness > 32) FAIL(E_DEVICE_BRIGHTNESS);
    if (p->Contrast > 32) FAIL(E_DEVICE_CONTRAST);
    if (p->Gain > 32) FAIL(E_DEVICE_GAIN);
    s->brightness = p->Brightness;
    s->contrast = p->Contrast;
    s->gain = p->Gain;
    END
}

API int16_t UCBioAPI_GetOpenedDeviceID(uint32_t hHandle)
{
    int16_t id;
    sb_lock();
    session_t *s = sb_session(hHandle);
    id = s ? s->opened : -1;
    sb_unlock();
    return id;
}

API uint32_t UCBioAPI_CheckFinger(uint32_t hHandle, int32_t *bExistFinger)
{
    BEGIN(hHandle)
    if (!bExistFinger)
        FAIL(E_INVALID_POINTER);
    if (!s->opened)
        FAIL(E_DEVICE_NOT_OPENED);
    *bExistFinger = finger_file_size() >= 2;
    END
}
