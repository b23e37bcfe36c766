/*
 * STAND-IN for the native library UCBioBSP.dll: its fingerprint part. Not the real library and
 * no real fingerprint algorithm; a plain model so that the C# wrapper in src/ runs end to end
 * (see README.md and session.c for the rules of every entry point).
 *
 * The model:
 * - Capture needs the open device and reads ./finger.raw: its first byte is the finger id (0-10,
 *   a larger value counts as 0), the rest the grey image, of which at most 248 x 292 bytes are
 *   read. No file, or no image byte: CAPTURE_TIMEOUT at once; the timeout is never waited. The
 *   FIR is raw (data type 0) with the asked purpose; its quality is the image's standard
 *   deviation x 9 / 64, at most 9.
 * - Process reduces each image to a 256-byte feature block: byte i is the mean of the i-th of 256
 *   equal runs of the image. The result is processed (data type 2); a processed input gives
 *   ALREADY_PROCESSED.
 * - Similarity of two feature blocks: their correlation coefficient x 1000, below 0 counting as
 *   0 (a flat block scores 1000 against the same block, else 0). The threshold of security level
 *   L (1-9) is 500 + 50 L. The same finger file scores 1000; another image scores near 0.
 * - CreateTemplate processes a raw capture first; the new template (purpose ENROLL) holds the
 *   stored template's samples, then the capture's, and the given payload, else the stored one's.
 *   A stored template that is not processed gives MUST_BE_PROCESSED_DATA.
 * - VerifyMatch(Ex): both inputs must be processed (MUST_BE_PROCESSED_DATA). A match is the best
 *   similarity of a captured sample against the template's samples, leaving out the fingers that
 *   NoMatchFinger marks, reaching the threshold of SecurityLevelForVerify. A match hands back the
 *   template's payload. A MATCH_OPTION_0 whose StructureType is not 0: STRUCTTYPE_NOT_MATCHED.
 * - Enroll = Capture (purpose ENROLL) + CreateTemplate; Verify = Capture (purpose VERIFY) +
 *   Process + VerifyMatch. Like Capture, they call the window option's capture callback with the
 *   image and its quality once captured, the finish callback with the result code and the start,
 *   capture and end times in ms, and fill *phAuditData with an audit FIR (purpose AUDIT, raw).
 * - FIR data block, little-endian: image width u32, height u32, sample count u32, payload length
 *   u32, the payload, then for each sample its finger id u8, length u32 and bytes. The full FIR
 *   is Format 1, the header (Length 72, Version 0x0100) and that block; the text FIR is the upper
 *   case hex of Format u32, header and block, narrow or UTF-16. Input that does not parse:
 *   UNKNOWN_FORMAT; an input form other than 2-4: UNKNOWN_INPUTFORMAT.
 */
#include <math.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "standin.h"

static uint32_t rd32(const uint8_t *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }
static void wr32(uint8_t *p, uint32_t v) { p[0] = v; p[1] = v >> 8; p[2] = v >> 16; p[3] = v >> 24; }

fir_t *fir_create(uint32_t session, uint16_t datatype, uint16_t purpose)
{
    fir_t *f = calloc(1, sizeof(*f));
    f->session = session;
    f->datatype = datatype;
    f->purpose = purpose;
    return f;
}

void fir_add_sample(fir_t *f, uint8_t finger, const uint8_t *data, uint32_t len)
{
    f->samples = realloc(f->samples, sizeof(sample_t) * (f->nsamples + 1));
    sample_t *x = &f->samples[f->nsamples++];
    x->finger = finger;
    x->len = len;
    x->data = malloc(len ? len : 1);
    memcpy(x->data, data, len);
}

static void fir_set_payload(fir_t *f, const uint8_t *data, uint32_t len)
{
    free(f->payload);
    f->payload = malloc(len ? len : 1);
    memcpy(f->payload, data, len);
    f->paylen = len;
}

void fir_release(fir_t *f)
{
    if (f && !f->handle)
        fir_destroy(f);
}

uint32_t new_handle(fir_t *f, uint32_t *phFIR)
{
    *phFIR = fir_register(f);
    return E_NONE;
}

static void features(const uint8_t *img, uint32_t len, uint8_t *feat)
{
    for (uint32_t i = 0; i < FEATURE_SIZE; i++) {
        uint64_t a = (uint64_t)i * len / FEATURE_SIZE, b = (uint64_t)(i + 1) * len / FEATURE_SIZE, sum = 0;
        if (b <= a)
            b = a + 1;
        for (uint64_t k = a; k < b && k < len; k++)
            sum += img[k];
        feat[i] = len ? (uint8_t)(sum / (b - a)) : 0;
    }
}

uint32_t similarity(const uint8_t *a, const uint8_t *b)
{
    double ma = 0, mb = 0, sab = 0, saa = 0, sbb = 0;
    for (int i = 0; i < FEATURE_SIZE; i++) {
        ma += a[i];
        mb += b[i];
    }
    ma /= FEATURE_SIZE;
    mb /= FEATURE_SIZE;
    for (int i = 0; i < FEATURE_SIZE; i++) {
        sab += (a[i] - ma) * (b[i] - mb);
        saa += (a[i] - ma) * (a[i] - ma);
        sbb += (b[i] - mb) * (b[i] - mb);
    }
    if (saa == 0 || sbb == 0)
        return memcmp(a, b, FEATURE_SIZE) == 0 ? 1000 : 0;
    double r = sab / sqrt(saa * sbb);
    return r <= 0 ? 0 : (uint32_t)(r * 1000 + 0.5);
}

uint32_t threshold(uint32_t level) { return 500 + 50 * level; }

/* Appends src's samples to dst as feature blocks, reducing raw images first. */
static void add_processed(fir_t *dst, const fir_t *src)
{
    uint8_t feat[FEATURE_SIZE];
    for (uint32_t i = 0; i < src->nsamples; i++) {
        const sample_t *x = &src->samples[i];
        if (src->datatype == FIR_PROCESSED) {
            fir_add_sample(dst, x->finger, x->data, x->len);
        } else {
            features(x->data, x->len, feat);
            fir_add_sample(dst, x->finger, feat, FEATURE_SIZE);
        }
    }
}

/* --- FIR forms ------------------------------------------------------------------------- */

static uint32_t data_size(const fir_t *f)
{
    uint32_t n = 16 + f->paylen;
    for (uint32_t i = 0; i < f->nsamples; i++)
        n += 5 + f->samples[i].len;
    return n;
}

static void data_write(const fir_t *f, uint8_t *p)
{
    wr32(p, f->width);
    wr32(p + 4, f->height);
    wr32(p + 8, f->nsamples);
    wr32(p + 12, f->paylen);
    memcpy(p + 16, f->payload, f->paylen);
    p += 16 + f->paylen;
    for (uint32_t i = 0; i < f->nsamples; i++) {
        p[0] = f->samples[i].finger;
        wr32(p + 1, f->samples[i].len);
        memcpy(p + 5, f->samples[i].data, f->samples[i].len);
        p += 5 + f->samples[i].len;
    }
}

static void header_of(const fir_t *f, FIR_HEADER *h)
{
    memset(h, 0, sizeof(*h));
    h->Length = sizeof(FIR_HEADER);
    h->DataLength = data_size(f);
    h->Version = 0x0100;
    h->DataType = f->datatype;
    h->Purpose = f->purpose;
    h->Quality = f->quality;
}

static uint32_t decode(uint32_t session, uint32_t format, const FIR_HEADER *h, const uint8_t *p, fir_t **out)
{
    uint32_t len = h->DataLength, pos = 16;
    if (format != 1 || len < 16 || (h->DataType != FIR_RAW && h->DataType != FIR_PROCESSED))
        return E_UNKNOWN_FORMAT;
    if (!p)
        return E_INVALID_POINTER;
    fir_t *f = fir_create(session, h->DataType, h->Purpose);
    f->quality = h->Quality;
    f->width = rd32(p);
    f->height = rd32(p + 4);
    uint32_t n = rd32(p + 8), paylen = rd32(p + 12);
    if (paylen > len - pos)
        goto bad;
    fir_set_payload(f, p + pos, paylen);
    pos += paylen;
    for (uint32_t i = 0; i < n; i++) {
        if (len - pos < 5 || rd32(p + pos + 1) > len - pos - 5 || p[pos] > 10)
            goto bad;
        uint32_t slen = rd32(p + pos + 1);
        if (f->datatype == FIR_PROCESSED && slen != FEATURE_SIZE) {
            fir_destroy(f);
            return E_INVALID_TEMPLATE;
        }
        fir_add_sample(f, p[pos], p + pos + 5, slen);
        pos += 5 + slen;
    }
    if (pos != len || n == 0)
        goto bad;
    *out = f;
    return E_NONE;
bad:
    fir_destroy(f);
    return E_UNKNOWN_FORMAT;
}

static int hexval(unsigned c)
{
    return c >= '0' && c <= '9' ? (int)(c - '0') : c >= 'A' && c <= 'F' ? (int)(c - 'A' + 10)
         : c >= 'a' && c <= 'f' ? (int)(c - 'a' + 10) : -1;
}

static uint32_t decode_text(uint32_t session, const FIR_TEXTENCODE *t, fir_t **out)
{
    const char *n8 = t->TextFIR;
    const uint16_t *n16 = t->TextFIR;
    size_t len = 0;
    while (t->IsWideChar ? n16[len] : n8[len])
        len++;
    if (len % 2 || len / 2 < 4 + sizeof(FIR_HEADER))
        return E_UNKNOWN_FORMAT;
    uint8_t *bytes = malloc(len / 2);
    for (size_t i = 0; i < len / 2; i++) {
        int hi = hexval(t->IsWideChar ? n16[2 * i] : (uint8_t)n8[2 * i]);
        int lo = hexval(t->IsWideChar ? n16[2 * i + 1] : (uint8_t)n8[2 * i + 1]);
        if (hi < 0 || lo < 0) {
            free(bytes);
            return E_UNKNOWN_FORMAT;
        }
        bytes[i] = (uint8_t)(hi << 4 | lo);
    }
    FIR_HEADER h;
    memcpy(&h, bytes + 4, sizeof(h));
    uint32_t ret = h.DataLength != len / 2 - 4 - sizeof(h) ? E_UNKNOWN_FORMAT
                 : decode(session, rd32(bytes), &h, bytes + 4 + sizeof(h), out);
    free(bytes);
    return ret;
}

/* The FIR an INPUT_FIR names: the handle's own FIR, or one decoded for this call (fir_release). */
uint32_t fir_input(session_t *s, const INPUT_FIR *in, fir_t **out)
{
    *out = NULL;
    if (!in)
        return E_INVALID_POINTER;
    switch (in->Form) {
    case 2:
        if (!in->InputFIR.FIRinBSP)
            return E_INVALID_POINTER;
        return (*out = fir_lookup(*in->InputFIR.FIRinBSP)) ? E_NONE : E_INVALID_HANDLE;
    case 3:
        if (!in->InputFIR.FIR)
            return E_INVALID_POINTER;
        return decode(s->handle, in->InputFIR.FIR->Format, &in->InputFIR.FIR->Header, in->InputFIR.FIR->Data, out);
    case 4:
        if (!in->InputFIR.TextFIR || !in->InputFIR.TextFIR->TextFIR)
            return E_INVALID_POINTER;
        return decode_text(s->handle, in->InputFIR.TextFIR, out);
    default:
        return E_UNKNOWN_INPUTFORMAT;
    }
}

/* --- Capture, process, template, match ---------------------------------------------------- */

static uint32_t ms_now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint32_t)(ts.tv_sec * 1000 + ts.tv_nsec / 1000000);
}

static uint16_t quality(const uint8_t *img, uint32_t len)
{
    double m = 0, v = 0;
    for (uint32_t i = 0; i < len; i++)
        m += img[i];
    m /= len;
    for (uint32_t i = 0; i < len; i++)
        v += (img[i] - m) * (img[i] - m);
    double q = sqrt(v / len) * 9 / 64;
    return q > 9 ? 9 : (uint16_t)q;
}

static fir_t *raw_fir(session_t *s, uint16_t purpose, uint8_t finger, const uint8_t *img, uint32_t len)
{
    fir_t *f = fir_create(s->handle, FIR_RAW, purpose);
    f->width = IMAGE_WIDTH;
    f->height = IMAGE_HEIGHT;
    f->quality = quality(img, len);
    fir_add_sample(f, finger, img, len);
    return f;
}

static uint32_t capture(session_t *s, uint16_t purpose, fir_t **raw, uint32_t *phAudit, const WINDOW_OPTION *w)
{
    if (!s->opened)
        return E_DEVICE_NOT_OPENED;
    uint8_t *buf = malloc(1 + IMAGE_WIDTH * IMAGE_HEIGHT);
    FILE *fp = fopen("finger.raw", "rb");
    size_t n = fp ? fread(buf, 1, 1 + IMAGE_WIDTH * IMAGE_HEIGHT, fp) : 0;
    if (fp)
        fclose(fp);
    if (n < 2) {
        free(buf);
        return E_CAPTURE_TIMEOUT;
    }
    uint8_t finger = buf[0] <= 10 ? buf[0] : 0;
    *raw = raw_fir(s, purpose, finger, buf + 1, (uint32_t)n - 1);
    if (phAudit)
        *phAudit = fir_register(raw_fir(s, PURPOSE_AUDIT, finger, buf + 1, (uint32_t)n - 1));
    free(buf);
    if (w && w->CaptureCallBackInfo.CallBackFunction) {
        WINDOW_CALLBACK_PARAM_0 p = { 0 };
        p.Quality = (*raw)->quality;
        p.ImageBuf = (*raw)->samples[0].data;
        ((WINDOW_CALLBACK_0)w->CaptureCallBackInfo.CallBackFunction)(&p, w->CaptureCallBackInfo.UserCallBackParam);
    }
    return E_NONE;
}

static void finish(const WINDOW_OPTION *w, uint32_t result, uint32_t start, uint32_t cap)
{
    if (w && w->FinishCallBackInfo.CallBackFunction) {
        WINDOW_CALLBACK_PARAM_1 p = { 0 };
        p.Result = result;
        p.StartTime = start;
        p.CapTime = cap;
        p.EndTime = ms_now();
        ((WINDOW_CALLBACK_1)w->FinishCallBackInfo.CallBackFunction)(&p, w->FinishCallBackInfo.UserCallBackParam);
    }
}

static uint32_t make_template(session_t *s, const fir_t *cap, const fir_t *stored, const FIR_PAYLOAD *pay, uint32_t *phNew)
{
    if (stored && stored->datatype != FIR_PROCESSED)
        return E_MUST_BE_PROCESSED_DATA;
    if (pay && pay->Length && !pay->Data)
        return E_INVALID_POINTER;
    fir_t *t = fir_create(s->handle, FIR_PROCESSED, PURPOSE_ENROLL);
    t->quality = cap->quality;
    if (stored)
        add_processed(t, stored);
    add_processed(t, cap);
    if (pay && pay->Length)
        fir_set_payload(t, pay->Data, pay->Length);
    else if (stored && stored->paylen)
        fir_set_payload(t, stored->payload, stored->paylen);
    return new_handle(t, phNew);
}

static uint32_t match(session_t *s, const fir_t *cap, const fir_t *tmpl, const MATCH_OPTION_0 *opt,
                      int32_t *pbResult, FIR_PAYLOAD *pay)
{
    uint32_t best = 0;
    int compared = 0;
    if (cap->datatype != FIR_PROCESSED || tmpl->datatype != FIR_PROCESSED)
        return E_MUST_BE_PROCESSED_DATA;
    for (uint32_t i = 0; i < cap->nsamples; i++) {
        for (uint32_t j = 0; j < tmpl->nsamples; j++) {
            uint8_t finger = tmpl->samples[j].finger;
            if (opt && finger <= 10 && opt->NoMatchFinger[finger])
                continue;
            uint32_t score = similarity(cap->samples[i].data, tmpl->samples[j].data);
            best = score > best ? score : best;
            compared = 1;
        }
    }
    *pbResult = compared && best >= threshold(s->init.SecurityLevelForVerify);
    if (pay) {
        pay->Length = 0;
        pay->Data = NULL;
        if (*pbResult && tmpl->paylen) {
            pay->Data = sb_alloc(s->handle, tmpl->paylen);
            memcpy(pay->Data, tmpl->payload, tmpl->paylen);
            pay->Length = tmpl->paylen;
        }
    }
    return E_NONE;
}

API uint32_t UCBioAPI_Capture(uint32_t hHandle, uint16_t nPurpose, uint32_t *phCapturedFIR, int32_t nTimeout,
                              uint32_t *phAuditData, const WINDOW_OPTION *pWindowOption)
{
    (void)nTimeout;
    BEGIN(hHandle)
    fir_t *raw = NULL;
    uint32_t start = ms_now();
    if (!phCapturedFIR)
        FAIL(E_INVALID_POINTER);
    *phCapturedFIR = 0;
    if ((ret = capture(s, nPurpose, &raw, phAuditData, pWindowOption)) == E_NONE)
        *phCapturedFIR = fir_register(raw);
    finish(pWindowOption, ret, start, ms_now());
    END
}

API uint32_t UCBioAPI_Process(uint32_t hHandle, const INPUT_FIR *piCapturedFIR, uint32_t *phProcessedFIR)
{
    BEGIN(hHandle)
    fir_t *in = NULL;
    if (!phProcessedFIR)
        FAIL(E_INVALID_POINTER);
    if ((ret = fir_input(s, piCapturedFIR, &in)) != E_NONE)
        goto out;
    if (in->datatype == FIR_PROCESSED) {
        ret = E_ALREADY_PROCESSED;
    } else {
        fir_t *p = fir_create(s->handle, FIR_PROCESSED, in->purpose);
        p->quality = in->quality;
        add_processed(p, in);
        ret = new_handle(p, phProcessedFIR);
    }
    fir_release(in);
    END
}

API uint32_t UCBioAPI_CreateTemplate(uint32_t hHandle, const INPUT_FIR *piCapturedFIR, const INPUT_FIR *piStoredTemplate,
                                     uint32_t *phNewTemplate, const FIR_PAYLOAD *pPayload)
{
    BEGIN(hHandle)
    fir_t *cap = NULL, *stored = NULL;
    if (!phNewTemplate)
        FAIL(E_INVALID_POINTER);
    if ((ret = fir_input(s, piCapturedFIR, &cap)) == E_NONE
        && (!piStoredTemplate || (ret = fir_input(s, piStoredTemplate, &stored)) == E_NONE))
        ret = make_template(s, cap, stored, pPayload, phNewTemplate);
    fir_release(cap);
    fir_release(stored);
    END
}

static uint32_t verify_match(uint32_t hHandle, const INPUT_FIR *piProcessedFIR, const INPUT_FIR *piStoredTemplate,
                             int32_t *pbResult, FIR_PAYLOAD *pPayload, const MATCH_OPTION_0 *pOption)
{
    BEGIN(hHandle)
    fir_t *cap = NULL, *tmpl = NULL;
    if (!pbResult)
        FAIL(E_INVALID_POINTER);
    *pbResult = 0;
    if (pOption && pOption->StructureType != 0)
        FAIL(E_STRUCTTYPE_NOT_MATCHED);
    if ((ret = fir_input(s, piProcessedFIR, &cap)) == E_NONE && (ret = fir_input(s, piStoredTemplate, &tmpl)) == E_NONE)
        ret = match(s, cap, tmpl, pOption, pbResult, pPayload);
    fir_release(cap);
    fir_release(tmpl);
    END
}

API uint32_t UCBioAPI_VerifyMatch(uint32_t hHandle, const INPUT_FIR *piProcessedFIR, const INPUT_FIR *piStoredTemplate,
                                  int32_t *pbResult, FIR_PAYLOAD *pPayload)
{
    return verify_match(hHandle, piProcessedFIR, piStoredTemplate, pbResult, pPayload, NULL);
}

API uint32_t UCBioAPI_VerifyMatchEx(uint32_t hHandle, const INPUT_FIR *piProcessedFIR, const INPUT_FIR *piStoredTemplate,
                                    int32_t *pbResult, FIR_PAYLOAD *pPayload, const MATCH_OPTION_0 *pMatchOption)
{
    return verify_match(hHandle, piProcessedFIR, piStoredTemplate, pbResult, pPayload, pMatchOption);
}

API uint32_t UCBioAPI_Enroll(uint32_t hHandle, const INPUT_FIR *piStoredTemplate, uint32_t *phNewTemplate,
                             const FIR_PAYLOAD *pPayload, int32_t nTimeout, uint32_t *phAuditData,
                             const WINDOW_OPTION *pWindowOption)
{
    (void)nTimeout;
    BEGIN(hHandle)
    fir_t *stored = NULL, *raw = NULL;
    uint32_t start = ms_now(), cap = 0;
    if (!phNewTemplate)
        FAIL(E_INVALID_POINTER);
    if ((!piStoredTemplate || (ret = fir_input(s, piStoredTemplate, &stored)) == E_NONE)
        && (ret = capture(s, PURPOSE_ENROLL, &raw, phAuditData, pWindowOption)) == E_NONE) {
        cap = ms_now();
        ret = make_template(s, raw, stored, pPayload, phNewTemplate);
    }
    fir_release(stored);
    fir_release(raw);
    finish(pWindowOption, ret, start, cap);
    END
}

API uint32_t UCBioAPI_Verify(uint32_t hHandle, const INPUT_FIR *piStoredTemplate, int32_t *pbResult,
                             FIR_PAYLOAD *pPayload, int32_t nTimeout, uint32_t *phAuditData,
                             const WINDOW_OPTION *pWindowOption)
{
    (void)nTimeout;
    BEGIN(hHandle)
    fir_t *tmpl = NULL, *raw = NULL, *proc = NULL;
    uint32_t start = ms_now(), cap = 0;
    if (!pbResult)
        FAIL(E_INVALID_POINTER);
    *pbResult = 0;
    if ((ret = fir_input(s, piStoredTemplate, &tmpl)) == E_NONE
        && (ret = capture(s, PURPOSE_VERIFY, &raw, phAuditData, pWindowOption)) == E_NONE) {
        cap = ms_now();
        proc = fir_create(s->handle, FIR_PROCESSED, PURPOSE_VERIFY);
        add_processed(proc, raw);
        ret = match(s, proc, tmpl, NULL, pbResult, pPayload);
    }
    fir_release(tmpl);
    fir_release(raw);
    fir_release(proc);
    finish(pWindowOption, ret, start, cap);
    END
}

/* --- Handles and what is handed out --------------------------------------------------------- */

/* The FIR of a handle, asked for in the one format there is (1, STANDARD) into out. */
static uint32_t fir_for(uint32_t hFIR, const void *out, uint32_t Format, fir_t **f)
{
    if (!(*f = fir_lookup(hFIR)))
        return E_INVALID_HANDLE;
    if (!out)
        return E_INVALID_POINTER;
    return Format == 1 ? E_NONE : E_UNKNOWN_FORMAT;
}

API uint32_t UCBioAPI_FreeFIRHandle(uint32_t hFIR)
{
    uint32_t ret = E_NONE;
    fir_t *f;
    sb_lock();
    if (!(f = fir_lookup(hFIR)))
        FAIL(E_INVALID_HANDLE);
    fir_destroy(f);
    END
}

API uint32_t UCBioAPI_GetExtendedFIRFromHandle(uint32_t hFIR, FIR *pFIR, uint32_t Format)
{
    uint32_t ret;
    fir_t *f;
    sb_lock();
    if ((ret = fir_for(hFIR, pFIR, Format, &f)) != E_NONE)
        goto out;
    pFIR->Format = Format;
    header_of(f, &pFIR->Header);
    pFIR->Data = sb_alloc(f->session, pFIR->Header.DataLength);
    data_write(f, pFIR->Data);
    END
}

API uint32_t UCBioAPI_GetExtendedHeaderFromHandle(uint32_t hFIR, FIR_HEADER *pHeader, uint32_t Format)
{
    uint32_t ret;
    fir_t *f;
    sb_lock();
    if ((ret = fir_for(hFIR, pHeader, Format, &f)) != E_NONE)
        goto out;
    header_of(f, pHeader);
    END
}

API uint32_t UCBioAPI_GetExtendedTextFIRFromHandle(uint32_t hFIR, FIR_TEXTENCODE *pTextFIR, int32_t bIsWide, uint32_t Format)
{
    static const char hex[] = "0123456789ABCDEF";
    uint32_t ret;
    fir_t *f;
    sb_lock();
    if ((ret = fir_for(hFIR, pTextFIR, Format, &f)) != E_NONE)
        goto out;
    FIR_HEADER h;
    header_of(f, &h);
    size_t n = 4 + sizeof(h) + h.DataLength;
    uint8_t *bytes = malloc(n);
    wr32(bytes, Format);
    memcpy(bytes + 4, &h, sizeof(h));
    data_write(f, bytes + 4 + sizeof(h));
    size_t unit = bIsWide ? 2 : 1;
    uint8_t *text = sb_alloc(f->session, (2 * n + 1) * unit);
    for (size_t i = 0; i < 2 * n; i++) {
        char c = hex[i % 2 ? bytes[i / 2] & 15 : bytes[i / 2] >> 4];
        if (bIsWide)
            ((uint16_t *)text)[i] = (uint8_t)c;
        else
            text[i] = (uint8_t)c;
    }
    free(bytes);
    pTextFIR->IsWideChar = bIsWide ? 1 : 0;
    pTextFIR->TextFIR = text;
    END
}

API uint32_t UCBioAPI_FreeFIR(FIR *pFIR)
{
    return sb_free_member(pFIR, offsetof(FIR, Data));
}

API uint32_t UCBioAPI_FreeTextFIR(FIR_TEXTENCODE *pTextFIR)
{
    return sb_free_member(pTextFIR, offsetof(FIR_TEXTENCODE, TextFIR));
}

API uint32_t UCBioAPI_FreePayload(FIR_PAYLOAD *pPayload)
{
    return sb_free_member(pPayload, offsetof(FIR_PAYLOAD, Data));
}
