/*
 * STAND-IN for the native library UCBioBSP.dll: its fast-search (1:N) part. Not the real library;
 * a plain replacement so that UCBioAPI.FastSearch in src/ runs end to end (see README.md,
 * session.c for the rules of every entry point and fir.c for the fingerprint model).
 *
 * - Each session has its own engine and store. InitFastSearchEngine starts it with an empty store
 *   (init info: UseGroupMatch 1, MatchMethod 0, kept by SetFastSearchInitInfo, structure type 0
 *   only); TerminateFastSearchEngine stops it and drops the store. Every other call needs a
 *   running engine (FASTSEARCH_INIT_FAIL), and TerminateFastSearchEngine needs one too.
 * - The store is a list of samples: user id, finger id, sample number and feature block.
 *   AddFIRToFastSearchDB stores a processed FIR's samples (else MUST_BE_PROCESSED_DATA) under a
 *   user id that is not yet stored (else FASTSEARCH_DUPLICATED_ID) and not 0xFFFFFFFF (else
 *   INVALID_PARAMETER), numbering each finger's samples from 0, and counts them per finger in
 *   the SAMPLE_INFO.
 * - RemoveFp and RemoveUser remove what they name, or give FASTSEARCH_NOUSER_EXIST; GetFpInfo
 *   past the end gives INVALID_PARAMETER; CheckFpExist tells whether the sample is stored.
 * - Identify scores the input against every stored sample in store order, with fir.c's
 *   similarity; after each one the callback (if any) gets TotalCount, and the best index and
 *   score so far; a callback returning 1 (STOP) ends it with FASTSEARCH_IDENTIFY_STOP. The best
 *   sample is the answer when it reaches the threshold of SecuLevel (1-9, else
 *   INVALID_PARAMETER), else FASTSEARCH_IDENTIFY_FAIL.
 * - SaveFastSearchDBToFile writes "FSDB", version 1, count (u32 LE each), then per sample id u32,
 *   finger u8, sample u8 and the 256-byte feature block; failure: FASTSEARCH_SAVE_DB.
 *   LoadFastSearchDBFromFile replaces the store with such a file; a missing or short file, or a
 *   wrong magic: FASTSEARCH_LOAD_DB; another version: FASTSEARCH_UNKNOWN_VER.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "standin.h"

typedef struct { uint32_t TotalCount, MatchedIndex, MatchedScore, Reserved1, Reserved2, Reserved3; void *Reserved4; } CALLBACK_PARAM_0;
typedef uint32_t (*FASTSEARCH_CALLBACK)(CALLBACK_PARAM_0 *, void *);

#define ENGINE(h) BEGIN(h) if (!s->fs_on) FAIL(E_FASTSEARCH_INIT_FAIL);

static fs_entry_t *find(session_t *s, const FP_INFO *fp)
{
    for (uint32_t i = 0; i < s->nfs; i++)
        if (s->fs[i].id == fp->ID && s->fs[i].finger == fp->FingerID && s->fs[i].sample == fp->SampleNumber)
            return &s->fs[i];
    return NULL;
}

static void drop(session_t *s, uint32_t i)
{
    memmove(&s->fs[i], &s->fs[i + 1], sizeof(fs_entry_t) * (s->nfs - i - 1));
    s->nfs--;
}

API uint32_t UCBioAPI_InitFastSearchEngine(uint32_t hHandle)
{
    BEGIN(hHandle)
    s->fs_on = 1;
    s->nfs = 0;
    END
}

API uint32_t UCBioAPI_TerminateFastSearchEngine(uint32_t hHandle)
{
    ENGINE(hHandle)
    s->fs_on = 0;
    s->nfs = 0;
    END
}

API uint32_t UCBioAPI_SetFastSearchInitInfo(uint32_t hHandle, uint8_t nStructureType, const FS_INIT_INFO_0 *pInitInfo)
{
    ENGINE(hHandle)
    if (nStructureType != 0)
        FAIL(E_STRUCTTYPE_NOT_MATCHED);
    if (!pInitInfo)
        FAIL(E_INVALID_POINTER);
    s->fs_init = *pInitInfo;
    s->fs_init.StructureType = 0;
    END
}

API uint32_t UCBioAPI_GetFastSearchInitInfo(uint32_t hHandle, uint8_t nStructureType, FS_INIT_INFO_0 *pInitInfo)
{
    ENGINE(hHandle)
    if (nStructureType != 0)
        FAIL(E_STRUCTTYPE_NOT_MATCHED);
    if (!pInitInfo)
        FAIL(E_INVALID_POINTER);
    *pInitInfo = s->fs_init;
    END
}

API uint32_t UCBioAPI_AddFIRToFastSearchDB(uint32_t hHandle, const INPUT_FIR *pInputFIR, uint32_t nUserID, SAMPLE_INFO *pSampleInfo)
{
    ENGINE(hHandle)
    fir_t *f = NULL;
    if (!pSampleInfo)
        FAIL(E_INVALID_POINTER);
    if (nUserID == 0xFFFFFFFF)
        FAIL(E_INVALID_PARAMETER);
    for (uint32_t i = 0; i < s->nfs; i++)
        if (s->fs[i].id == nUserID)
            FAIL(E_FASTSEARCH_DUPLICATED_ID);
    if ((ret = fir_input(s, pInputFIR, &f)) != E_NONE)
        goto out;
    if (f->datatype != FIR_PROCESSED) {
        ret = E_MUST_BE_PROCESSED_DATA;
    } else {
        memset(pSampleInfo, 0, sizeof(*pSampleInfo));
        pSampleInfo->ID = nUserID;
        s->fs = realloc(s->fs, sizeof(fs_entry_t) * (s->nfs + f->nsamples));
        for (uint32_t i = 0; i < f->nsamples; i++) {
            fs_entry_t *e = &s->fs[s->nfs++];
            e->id = nUserID;
            e->finger = f->samples[i].finger;
            e->sample = pSampleInfo->SampleCount[e->finger]++;
            memcpy(e->feature, f->samples[i].data, FEATURE_SIZE);
        }
    }
    fir_release(f);
    END
}

API uint32_t UCBioAPI_RemoveFpFromFastSearchDB(uint32_t hHandle, const FP_INFO *pFpInfo)
{
    ENGINE(hHandle)
    fs_entry_t *e;
    if (!pFpInfo)
        FAIL(E_INVALID_POINTER);
    if (!(e = find(s, pFpInfo)))
        FAIL(E_FASTSEARCH_NOUSER_EXIST);
    drop(s, (uint32_t)(e - s->fs));
    END
}

API uint32_t UCBioAPI_RemoveUserFromFastSearchDB(uint32_t hHandle, uint32_t nUserID)
{
    ENGINE(hHandle)
    uint32_t before = s->nfs;
    for (uint32_t i = s->nfs; i-- > 0;)
        if (s->fs[i].id == nUserID)
            drop(s, i);
    if (s->nfs == before)
        FAIL(E_FASTSEARCH_NOUSER_EXIST);
    END
}

API uint32_t UCBioAPI_IdentifyFIRFromFastSearchDB(uint32_t hHandle, const INPUT_FIR *pInputFIR, uint32_t nSecuLevel,
                                                  FP_INFO *pFpInfo, const CALLBACK_INFO *pCallbackInfo)
{
    ENGINE(hHandle)
    fir_t *f = NULL;
    if (!pFpInfo)
        FAIL(E_INVALID_POINTER);
    if (nSecuLevel < 1 || nSecuLevel > 9)
        FAIL(E_INVALID_PARAMETER);
    if ((ret = fir_input(s, pInputFIR, &f)) != E_NONE)
        goto out;
    if (f->datatype != FIR_PROCESSED)
        ret = E_MUST_BE_PROCESSED_DATA;
    CALLBACK_PARAM_0 p = { 0 };
    p.TotalCount = s->nfs;
    for (uint32_t i = 0; i < s->nfs && ret == E_NONE; i++) {
        for (uint32_t j = 0; j < f->nsamples; j++) {
            uint32_t score = similarity(f->samples[j].data, s->fs[i].feature);
            if (score > p.MatchedScore) {
                p.MatchedIndex = i;
                p.MatchedScore = score;
            }
        }
        if (pCallbackInfo && pCallbackInfo->CallBackFunction
            && ((FASTSEARCH_CALLBACK)pCallbackInfo->CallBackFunction)(&p, pCallbackInfo->UserCallBackParam) == 1)
            ret = E_FASTSEARCH_IDENTIFY_STOP;
    }
    if (ret == E_NONE && (s->nfs == 0 || p.MatchedScore < threshold(nSecuLevel)))
        ret = E_FASTSEARCH_IDENTIFY_FAIL;
    if (ret == E_NONE) {
        fs_entry_t *e = &s->fs[p.MatchedIndex];
        *pFpInfo = (FP_INFO){ e->id, e->finger, e->sample, 0, 0 };
    }
    fir_release(f);
    END
}

API uint32_t UCBioAPI_ClearFastSearchDB(uint32_t hHandle)
{
    ENGINE(hHandle)
    s->nfs = 0;
    END
}

static void put32(uint8_t *p, uint32_t v) { p[0] = v; p[1] = v >> 8; p[2] = v >> 16; p[3] = v >> 24; }
static uint32_t get32(const uint8_t *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }

#define RECORD (6 + FEATURE_SIZE)

API uint32_t UCBioAPI_SaveFastSearchDBToFile(uint32_t hHandle, const char *szFilepath)
{
    ENGINE(hHandle)
    FILE *fp;
    uint8_t head[12] = { 'F', 'S', 'D', 'B' }, rec[RECORD];
    if (!szFilepath)
        FAIL(E_INVALID_POINTER);
    if (!(fp = fopen(szFilepath, "wb")))
        FAIL(E_FASTSEARCH_SAVE_DB);
    put32(head + 4, 1);
    put32(head + 8, s->nfs);
    int ok = fwrite(head, 1, sizeof(head), fp) == sizeof(head);
    for (uint32_t i = 0; i < s->nfs && ok; i++) {
        put32(rec, s->fs[i].id);
        rec[4] = s->fs[i].finger;
        rec[5] = s->fs[i].sample;
        memcpy(rec + 6, s->fs[i].feature, FEATURE_SIZE);
        ok = fwrite(rec, 1, RECORD, fp) == RECORD;
    }
    if (fclose(fp) != 0 || !ok)
        ret = E_FASTSEARCH_SAVE_DB;
    END
}

API uint32_t UCBioAPI_LoadFastSearchDBFromFile(uint32_t hHandle, const char *szFilepath)
{
    ENGINE(hHandle)
    FILE *fp;
    uint8_t head[12], rec[RECORD];
    if (!szFilepath)
        FAIL(E_INVALID_POINTER);
    if (!(fp = fopen(szFilepath, "rb")))
        FAIL(E_FASTSEARCH_LOAD_DB);
    if (fread(head, 1, sizeof(head), fp) != sizeof(head) || memcmp(head, "FSDB", 4) != 0) {
        ret = E_FASTSEARCH_LOAD_DB;
    } else if (get32(head + 4) != 1) {
        ret = E_FASTSEARCH_UNKNOWN_VER;
    } else {
        uint32_t n = get32(head + 8);
        fs_entry_t *fs = malloc(sizeof(fs_entry_t) * (n ? n : 1));
        for (uint32_t i = 0; i < n && ret == E_NONE; i++) {
            if (fread(rec, 1, RECORD, fp) != RECORD) {
                ret = E_FASTSEARCH_LOAD_DB;
                break;
            }
            fs[i].id = get32(rec);
            fs[i].finger = rec[4];
            fs[i].sample = rec[5];
            memcpy(fs[i].feature, rec + 6, FEATURE_SIZE);
        }
        if (ret == E_NONE) {
            free(s->fs);
            s->fs = fs;
            s->nfs = n;
        } else {
            free(fs);
        }
    }
    fclose(fp);
    END
}

API uint32_t UCBioAPI_GetFpCountFromFastSearchDB(uint32_t hHandle, uint32_t *pDataCount)
{
    ENGINE(hHandle)
    if (!pDataCount)
        FAIL(E_INVALID_POINTER);
    *pDataCount = s->nfs;
    END
}

API uint32_t UCBioAPI_GetFpInfoFromFastSearchDB(uint32_t hHandle, uint32_t nDataIndex, FP_INFO *pFpInfo)
{
    ENGINE(hHandle)
    if (!pFpInfo)
        FAIL(E_INVALID_POINTER);
    if (nDataIndex >= s->nfs)
        FAIL(E_INVALID_PARAMETER);
    fs_entry_t *e = &s->fs[nDataIndex];
    *pFpInfo = (FP_INFO){ e->id, e->finger, e->sample, 0, 0 };
    END
}

API uint32_t UCBioAPI_CheckFpExistInFastSearchDB(uint32_t hHandle, const FP_INFO *pFpInfo, int32_t *pExist)
{
    ENGINE(hHandle)
    if (!pFpInfo || !pExist)
        FAIL(E_INVALID_POINTER);
    *pExist = find(s, pFpInfo) != NULL;
    END
}
