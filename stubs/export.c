/*
 * STAND-IN for the native library UCBioBSP.dll: its export part. Not the real library; a plain
 * replacement so that UCBioAPI.Export in src/ runs end to end (see README.md, session.c for the
 * rules of every entry point and fir.c for the fingerprint model).
 *
 * - FIRToTemplate: a processed FIR (else MUST_BE_PROCESSED_DATA) becomes its samples grouped by
 *   finger, in the order the fingers first appear: FingerNum blocks of SamplesPerFinger templates
 *   (the most any finger has; a finger with fewer has empty templates, Length 0). Each template is
 *   the sample's 256-byte feature block padded with zeros to the asked size (a TEMPLATE_TYPE
 *   value, else INVALID_TYPE). DefaultFingerID is the first finger.
 * - TemplateToFIR and TemplateToFIREx: the buffer holds whole templates of the type's size (Ex:
 *   of FDxTemplateSize bytes, at least 256); each one's first 256 bytes become a sample of
 *   finger 0 in a processed FIR of the asked purpose. A size that does not fit: INVALID_TEMPLATE.
 * - ImportDataToFIREx: the EXPORT_DATA's non-empty templates (at least 256 bytes, else
 *   INVALID_TEMPLATE) become samples of their finger (0-10, else INVALID_PARAMETER); only the
 *   PROCESSED data type can be made (else INVALID_TYPE).
 * - ImportBioAPIOpaqueToFIRHandle: a BioAPI BIR whose first 4 bytes (little-endian) are its total
 *   length; the rest is one or more 256-byte feature blocks (else INVALID_TEMPLATE), each a sample
 *   of finger 0 in a processed FIR of purpose ENROLL.
 * - AuditFIRToImage: a raw FIR (else INVALID_TYPE) becomes its images grouped by finger as above,
 *   with the FIR's ImageWidth and ImageHeight.
 * - What FIRToTemplate and AuditFIRToImage hand out is one block, freed by FreeExportData /
 *   FreeExportAuditData or the session's end.
 */
#include <stddef.h>
#include <string.h>
#include "standin.h"

typedef struct { uint32_t Length; uint8_t *Data; } TEMPLATE_BLOCK;                      /* also IMAGE_DATA */
typedef struct { uint32_t Length; uint8_t FingerID; TEMPLATE_BLOCK *Template; } FINGER_BLOCK; /* also AUDIT_DATA */
typedef struct { uint32_t Length, TemplateType; uint8_t FingerNum, DefaultFingerID, SamplesPerFinger, Reserved;
    FINGER_BLOCK *FingerInfo; } EXPORT_DATA;
typedef struct { uint32_t Length; uint8_t FingerNum, SamplesPerFinger; uint32_t ImageWidth, ImageHeight;
    FINGER_BLOCK *AuditData; uint32_t Reserved; } EXPORT_AUDIT_DATA;

_Static_assert(sizeof(EXPORT_DATA) == 24 && sizeof(EXPORT_AUDIT_DATA) == 32 && sizeof(FINGER_BLOCK) == 16, "export layout");

static int valid_type(uint32_t type)
{
    return type == 256 || type == 320 || type == 400 || type == 500 || type == 600 || type == 800;
}

/* f's samples grouped by finger in one handed-out block; pad > 0 sizes every entry to pad bytes. */
static FINGER_BLOCK *by_finger(session_t *s, const fir_t *f, uint32_t pad, uint8_t *num, uint8_t *per)
{
    uint8_t ids[11], counts[11] = { 0 }, n = 0, most = 0;
    size_t bytes = 0;
    for (uint32_t i = 0; i < f->nsamples; i++) {
        uint8_t k = 0;
        while (k < n && ids[k] != f->samples[i].finger)
            k++;
        if (k == n)
            ids[n++] = f->samples[i].finger;
        if (++counts[k] > most)
            most = counts[k];
        bytes += pad ? pad : f->samples[i].len;
    }
    uint8_t *mem = sb_alloc(s->handle, n * sizeof(FINGER_BLOCK) + (size_t)n * most * sizeof(TEMPLATE_BLOCK) + bytes);
    FINGER_BLOCK *fb = (FINGER_BLOCK *)mem;
    TEMPLATE_BLOCK *tb = (TEMPLATE_BLOCK *)(fb + n);
    uint8_t *data = (uint8_t *)(tb + (size_t)n * most);
    for (size_t e = 0; e < (size_t)n * most; e++)
        tb[e].Data = data;  /* an empty entry (Length 0) still points into the block */
    for (uint8_t k = 0; k < n; k++) {
        fb[k].Length = sizeof(FINGER_BLOCK);
        fb[k].FingerID = ids[k];
        fb[k].Template = tb + (size_t)k * most;
        uint8_t j = 0;
        for (uint32_t i = 0; i < f->nsamples; i++) {
            const sample_t *x = &f->samples[i];
            if (x->finger != ids[k])
                continue;
            uint32_t len = pad ? pad : x->len;
            fb[k].Template[j].Length = len;
            fb[k].Template[j++].Data = data;
            memcpy(data, x->data, x->len < len ? x->len : len);
            data += len;
        }
    }
    *num = n;
    *per = most;
    return fb;
}

API uint32_t UCBioAPI_FIRToTemplate(uint32_t hHandle, const INPUT_FIR *piFIR, EXPORT_DATA *pExportData, uint32_t nExportType)
{
    BEGIN(hHandle)
    fir_t *f = NULL;
    if (!pExportData)
        FAIL(E_INVALID_POINTER);
    if (!valid_type(nExportType))
        FAIL(E_INVALID_TYPE);
    if ((ret = fir_input(s, piFIR, &f)) != E_NONE)
        goto out;
    if (f->datatype != FIR_PROCESSED) {
        ret = E_MUST_BE_PROCESSED_DATA;
    } else {
        memset(pExportData, 0, sizeof(*pExportData));
        pExportData->Length = sizeof(*pExportData);
        pExportData->TemplateType = nExportType;
        pExportData->FingerInfo = by_finger(s, f, nExportType, &pExportData->FingerNum, &pExportData->SamplesPerFinger);
        pExportData->DefaultFingerID = pExportData->FingerInfo[0].FingerID;
    }
    fir_release(f);
    END
}

API uint32_t UCBioAPI_FreeExportData(EXPORT_DATA *pExportData)
{
    return sb_free_member(pExportData, offsetof(EXPORT_DATA, FingerInfo));
}

static uint32_t templates_to_fir(uint32_t hHandle, const uint8_t *pData, uint32_t nSize, uint32_t nTemplateSize,
                                 uint32_t nType, uint16_t nPurpose, uint32_t *phFIR)
{
    BEGIN(hHandle)
    if (!pData || !phFIR)
        FAIL(E_INVALID_POINTER);
    if (!valid_type(nType))
        FAIL(E_INVALID_TYPE);
    if (nTemplateSize < FEATURE_SIZE || nSize == 0 || nSize % nTemplateSize)
        FAIL(E_INVALID_TEMPLATE);
    fir_t *f = fir_create(s->handle, FIR_PROCESSED, nPurpose);
    for (uint32_t off = 0; off < nSize; off += nTemplateSize)
        fir_add_sample(f, 0, pData + off, FEATURE_SIZE);
    ret = new_handle(f, phFIR);
    END
}

API uint32_t UCBioAPI_TemplateToFIR(uint32_t hHandle, const uint8_t *pFDxData, uint32_t nFDxDataSize, uint32_t nFDxDataType,
                                    uint16_t nPurpose, uint32_t *phProcessedFIR)
{
    return templates_to_fir(hHandle, pFDxData, nFDxDataSize, nFDxDataType, nFDxDataType, nPurpose, phProcessedFIR);
}

API uint32_t UCBioAPI_TemplateToFIREx(uint32_t hHandle, const uint8_t *pFDxData, uint32_t nFDxDataSize, uint32_t nFDxTemplateSize,
                                      uint32_t nFDxDataType, uint16_t nPurpose, uint32_t *phProcessedFIR)
{
    return templates_to_fir(hHandle, pFDxData, nFDxDataSize, nFDxTemplateSize, nFDxDataType, nPurpose, phProcessedFIR);
}

API uint32_t UCBioAPI_ImportDataToFIREx(uint32_t hHandle, const EXPORT_DATA *pExportData, uint16_t nPurpose, uint16_t nDataType,
                                        uint32_t *phProcessedFIR, void *pReserved)
{
    (void)pReserved;
    BEGIN(hHandle)
    fir_t *f = NULL;
    if (!pExportData || !phProcessedFIR || (pExportData->FingerNum && !pExportData->FingerInfo))
        FAIL(E_INVALID_POINTER);
    if (nDataType != FIR_PROCESSED)
        FAIL(E_INVALID_TYPE);
    f = fir_create(s->handle, FIR_PROCESSED, nPurpose);
    for (uint8_t i = 0; i < pExportData->FingerNum && ret == E_NONE; i++) {
        const FINGER_BLOCK *fb = &pExportData->FingerInfo[i];
        if (fb->FingerID > 10)
            ret = E_INVALID_PARAMETER;
        else if (pExportData->SamplesPerFinger && !fb->Template)
            ret = E_INVALID_POINTER;
        for (uint8_t j = 0; j < pExportData->SamplesPerFinger && ret == E_NONE; j++) {
            const TEMPLATE_BLOCK *tb = &fb->Template[j];
            if (tb->Length && (tb->Length < FEATURE_SIZE || !tb->Data))
                ret = E_INVALID_TEMPLATE;
            else if (tb->Length)
                fir_add_sample(f, fb->FingerID, tb->Data, FEATURE_SIZE);
        }
    }
    if (ret == E_NONE && f->nsamples == 0)
        ret = E_INVALID_TEMPLATE;
    if (ret == E_NONE)
        ret = new_handle(f, phProcessedFIR);
    else
        fir_destroy(f);
    END
}

API uint32_t UCBioAPI_ImportBioAPIOpaqueToFIRHandle(uint32_t hHandle, const uint8_t *pBioAPIOpaqueData, uint32_t *phFIR, void *pReserved)
{
    (void)pReserved;
    BEGIN(hHandle)
    if (!pBioAPIOpaqueData || !phFIR)
        FAIL(E_INVALID_POINTER);
    const uint8_t *p = pBioAPIOpaqueData;
    uint32_t total = p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24;
    if (total < 4 + FEATURE_SIZE || (total - 4) % FEATURE_SIZE)
        FAIL(E_INVALID_TEMPLATE);
    fir_t *f = fir_create(s->handle, FIR_PROCESSED, PURPOSE_ENROLL);
    for (uint32_t off = 4; off < total; off += FEATURE_SIZE)
        fir_add_sample(f, 0, p + off, FEATURE_SIZE);
    ret = new_handle(f, phFIR);
    END
}

API uint32_t UCBioAPI_AuditFIRToImage(uint32_t hHandle, const INPUT_FIR *piAuditFIR, EXPORT_AUDIT_DATA *pExportAuditData)
{
    BEGIN(hHandle)
    fir_t *f = NULL;
    if (!pExportAuditData)
        FAIL(E_INVALID_POINTER);
    if ((ret = fir_input(s, piAuditFIR, &f)) != E_NONE)
        goto out;
    if (f->datatype != FIR_RAW) {
        ret = E_INVALID_TYPE;
    } else {
        memset(pExportAuditData, 0, sizeof(*pExportAuditData));
        pExportAuditData->Length = sizeof(*pExportAuditData);
        pExportAuditData->ImageWidth = f->width;
        pExportAuditData->ImageHeight = f->height;
        pExportAuditData->AuditData = by_finger(s, f, 0, &pExportAuditData->FingerNum, &pExportAuditData->SamplesPerFinger);
    }
    fir_release(f);
    END
}

API uint32_t UCBioAPI_FreeExportAuditData(EXPORT_AUDIT_DATA *pExportAuditData)
{
    return sb_free_member(pExportAuditData, offsetof(EXPORT_AUDIT_DATA, AuditData));
}
