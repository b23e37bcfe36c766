/*
 * STAND-IN for the native library UCBioBSP.dll: its card-reader part (UCBioAPI_SC_*). Not the
 * real library and no real radio; a plain replacement so that UCBioAPI.SmartCard in src/ runs end
 * to end (see README.md and session.c for the rules of every entry point).
 *
 * - The card in the field is ./card.mfd, a 1 KB MIFARE Classic 1K image: 16 sectors of 4 blocks
 *   of 16 bytes; block 0 holds the UID (4 bytes), BCC, SAK and ATQA (2 bytes); block 3 of each
 *   sector is its trailer: key A (6), access bytes (4), key B (6). It is read for every command;
 *   writes go back to it. The LED argument has nothing to light and is not used.
 * - Every card command fails with SMARTCARD_FUNCTION_FAILED while the RF field is off
 *   (RFPowerOn / RFPowerOff, per session), with no card (no file, or less than 1 KB), or while the
 *   card is halted. HaltA halts it; WupA wakes it and answers like ReqA; RFPowerOn resets it.
 * - ReqA gives the ATQA, Select the SAK, ReadSerial the UID, TypeA_ActiveState all three (ATQA,
 *   UID, SAK).
 * - Block, sector and multi-sector commands authenticate each sector with the given key against
 *   key A (AUTH_MODE 0x60) or key B (0x61) of its trailer; a wrong key is
 *   SMARTCARD_FUNCTION_FAILED, another mode, sector (0-15) or block (0-3) INVALID_PARAMETER.
 *   Reads show key A of a trailer as zeros. Block 0 of sector 0 is read-only (a write to it
 *   fails; sector writes leave it as it is). A sector is 64 bytes; a sector write writes its three
 *   data blocks and leaves the trailer to WriteSectorTrailer, which writes key A, the access bytes
 *   and key B. Multi-sector reads and writes take 1 to 10 sectors, start to end.
 * - Value blocks keep the standard format: value, inverted value, value (little-endian 32 bits),
 *   then the block's address, inverted, address, inverted. The C# sends and reads values most
 *   significant byte first. ReadValue, IncrementValue and DecrementValue of a block that is not a
 *   value block fail; PreValue of block 0 or a trailer fails.
 * - ISO 14443-4: Rats works only with a card whose SAK has bit 0x20 (ISO 14443-4 compliant), FSDI
 *   0-8 and CID 0-14; it answers the ATS (TL, T0 0x78, TA1 0x80, TB1 0x70, TC1 0x02, then the UID as
 *   historical bytes) and activates the card with that CID. PpsRequest, BlockFormat and Deselect
 *   need the active card and its CID. PpsRequest answers PPSS (0xD0 | CID). BlockFormat answers
 *   the block echoed (PCB, CID/NAD, INF), which must fit the reader's frame size set by FSDI
 *   (16, 24, 32, 40, 48, 64, 96, 128, 256 bytes) and 200 bytes. Deselect answers S(DESELECT)
 *   (0xCA, CID) and leaves the card halted.
 */
#include <stdio.h>
#include <string.h>
#include "standin.h"

#define CARD_SIZE 1024
#define SAK_ISO14443_4 0x20

static const uint16_t fsd_of[9] = { 16, 24, 32, 40, 48, 64, 96, 128, 256 };

static int card_load(uint8_t *card)
{
    FILE *fp = fopen("card.mfd", "rb");
    size_t n = fp ? fread(card, 1, CARD_SIZE, fp) : 0;
    if (fp)
        fclose(fp);
    return n == CARD_SIZE;
}

static uint32_t card_save(const uint8_t *card)
{
    FILE *fp = fopen("card.mfd", "r+b");
    int ok = fp && fwrite(card, 1, CARD_SIZE, fp) == CARD_SIZE;
    if (fp && fclose(fp) != 0)
        ok = 0;
    return ok ? E_NONE : E_SMARTCARD_FUNCTION_FAILED;
}

/* The field is on, a card is in it and it answers: loads it into card. */
static uint32_t card_ready(session_t *s, uint8_t *card, int wake)
{
    if (!s->rf_on || !card_load(card) || (s->halted && !wake))
        return E_SMARTCARD_FUNCTION_FAILED;
    return E_NONE;
}

static uint32_t answer(uint8_t *pResultBuff, uint16_t *nResultLen, const uint8_t *data, uint16_t len)
{
    memcpy(pResultBuff, data, len);
    *nResultLen = len;
    return E_NONE;
}

static uint32_t auth(const uint8_t *card, uint8_t mode, uint8_t sector, const uint8_t *key)
{
    if (!key)
        return E_INVALID_POINTER;
    if (sector > 15 || (mode != 0x60 && mode != 0x61))
        return E_INVALID_PARAMETER;
    const uint8_t *trailer = card + (sector * 4 + 3) * 16;
    return memcmp(mode == 0x60 ? trailer : trailer + 10, key, 6) == 0 ? E_NONE : E_SMARTCARD_FUNCTION_FAILED;
}

/* A block as read: a trailer's key A shows as zeros. */
static void read_block(const uint8_t *card, uint8_t sector, uint8_t block, uint8_t *out)
{
    memcpy(out, card + (sector * 4 + block) * 16, 16);
    if (block == 3)
        memset(out, 0, 6);
}

/* Checks the RF field, card, pointers and key for a command on sector (and block, < 4). */
static uint32_t prepare(session_t *s, uint8_t *card, uint8_t mode, uint8_t sector, uint8_t block, const uint8_t *key, const void *ptr)
{
    uint32_t ret = card_ready(s, card, 0);
    if (ret == E_NONE && !ptr)
        ret = E_INVALID_POINTER;
    if (ret == E_NONE && block > 3)
        ret = E_INVALID_PARAMETER;
    return ret != E_NONE ? ret : auth(card, mode, sector, key);
}

API uint32_t UCBioAPI_SC_RFPowerOn(uint32_t hHandle, uint16_t wLed)
{
    (void)wLed;
    BEGIN(hHandle)
    s->rf_on = 1;
    s->halted = s->iso4 = 0;
    END
}

API uint32_t UCBioAPI_SC_RFPowerOff(uint32_t hHandle, uint16_t wLed)
{
    (void)wLed;
    BEGIN(hHandle)
    s->rf_on = 0;
    END
}

static uint32_t type_a(uint32_t hHandle, uint8_t *pResultBuff, uint16_t *nResultLen, int what)
{
    uint8_t card[CARD_SIZE], out[7];
    BEGIN(hHandle)
    if (!pResultBuff || !nResultLen)
        FAIL(E_INVALID_POINTER);
    if ((ret = card_ready(s, card, what == 'W')) != E_NONE)
        goto out;
    s->halted = 0;
    if (what == 'Q' || what == 'W') {
        s->iso4 = 0;
        ret = answer(pResultBuff, nResultLen, card + 6, 2);
    } else if (what == 'S') {
        ret = answer(pResultBuff, nResultLen, card + 5, 1);
    } else if (what == 'U') {
        ret = answer(pResultBuff, nResultLen, card, 4);
    } else {
        memcpy(out, card + 6, 2);
        memcpy(out + 2, card, 4);
        out[6] = card[5];
        ret = answer(pResultBuff, nResultLen, out, 7);
    }
    END
}

API uint32_t UCBioAPI_SC_ReqA(uint32_t hHandle, uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    return type_a(hHandle, pResultBuff, nResultLen, 'Q');
}

API uint32_t UCBioAPI_SC_WupA(uint32_t hHandle, uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    return type_a(hHandle, pResultBuff, nResultLen, 'W');
}

API uint32_t UCBioAPI_SC_Select(uint32_t hHandle, uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    return type_a(hHandle, pResultBuff, nResultLen, 'S');
}

API uint32_t UCBioAPI_SC_ReadSerial(uint32_t hHandle, uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    return type_a(hHandle, pResultBuff, nResultLen, 'U');
}

API uint32_t UCBioAPI_SC_TypeA_ActiveState(uint32_t hHandle, uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    return type_a(hHandle, pResultBuff, nResultLen, 'A');
}

API uint32_t UCBioAPI_SC_HaltA(uint32_t hHandle, uint16_t wLed)
{
    uint8_t card[CARD_SIZE];
    (void)wLed;
    BEGIN(hHandle)
    if ((ret = card_ready(s, card, 0)) != E_NONE)
        goto out;
    s->halted = 1;
    s->iso4 = 0;
    END
}

API uint32_t UCBioAPI_SC_ReadBlock(uint32_t hHandle, uint8_t AuthMode, uint8_t SectorNum, uint8_t BlockNum, const uint8_t *KeyValue,
                                   uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    uint8_t card[CARD_SIZE];
    (void)wLed;
    BEGIN(hHandle)
    if ((ret = prepare(s, card, AuthMode, SectorNum, BlockNum, KeyValue, nResultLen ? pResultBuff : NULL)) != E_NONE)
        goto out;
    read_block(card, SectorNum, BlockNum, pResultBuff);
    *nResultLen = 16;
    END
}

API uint32_t UCBioAPI_SC_WriteBlock(uint32_t hHandle, uint8_t AuthMode, uint8_t SectorNum, uint8_t BlockNum, const uint8_t *KeyValue,
                                    const uint8_t *pData, uint16_t wLed)
{
    uint8_t card[CARD_SIZE];
    (void)wLed;
    BEGIN(hHandle)
    if ((ret = prepare(s, card, AuthMode, SectorNum, BlockNum, KeyValue, pData)) != E_NONE)
        goto out;
    if (SectorNum == 0 && BlockNum == 0)
        FAIL(E_SMARTCARD_FUNCTION_FAILED);
    memcpy(card + (SectorNum * 4 + BlockNum) * 16, pData, 16);
    ret = card_save(card);
    END
}

/* Reads or writes sectors start..end (1 to 10) as 64 bytes each, authenticating every one. */
static uint32_t sectors(uint32_t hHandle, uint8_t mode, uint8_t start, uint8_t end, const uint8_t *key,
                        uint8_t *buf, uint16_t *nResultLen, int write)
{
    uint8_t card[CARD_SIZE];
    BEGIN(hHandle)
    if (start > end || end > 15 || end - start >= 10)
        FAIL(E_INVALID_PARAMETER);
    for (uint8_t sector = start; sector <= end; sector++) {
        /* The card is loaded once, with the first sector; each further sector is only authenticated. */
        ret = sector == start ? prepare(s, card, mode, sector, 0, key, buf) : auth(card, mode, sector, key);
        if (ret != E_NONE)
            goto out;
        uint8_t *p = buf + (sector - start) * 64;
        for (uint8_t block = 0; block < 4; block++) {
            if (!write)
                read_block(card, sector, block, p + block * 16);
            else if (block < 3 && (sector || block))
                memcpy(card + (sector * 4 + block) * 16, p + block * 16, 16);
        }
    }
    if (write)
        ret = card_save(card);
    else if (nResultLen)
        *nResultLen = (uint16_t)((end - start + 1) * 64);
    else
        ret = E_INVALID_POINTER;
    END
}

API uint32_t UCBioAPI_SC_ReadSector(uint32_t hHandle, uint8_t AuthMode, uint8_t SectorNum, const uint8_t *KeyValue,
                                    uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    return sectors(hHandle, AuthMode, SectorNum, SectorNum, KeyValue, pResultBuff, nResultLen, 0);
}

API uint32_t UCBioAPI_SC_WriteSector(uint32_t hHandle, uint8_t AuthMode, uint8_t SectorNum, const uint8_t *KeyValue,
                                     const uint8_t *pData, uint16_t wLed)
{
    (void)wLed;
    return sectors(hHandle, AuthMode, SectorNum, SectorNum, KeyValue, (uint8_t *)pData, NULL, 1);
}

API uint32_t UCBioAPI_SC_ReadSectorFieldContent(uint32_t hHandle, uint8_t AuthMode, uint8_t StartSectorNum, uint8_t EndSectorNum,
                                                const uint8_t *KeyValue, uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    return sectors(hHandle, AuthMode, StartSectorNum, EndSectorNum, KeyValue, pResultBuff, nResultLen, 0);
}

API uint32_t UCBioAPI_SC_WriteSectorFieldContent(uint32_t hHandle, uint8_t AuthMode, uint8_t StartSectorNum, uint8_t EndSectorNum,
                                                 const uint8_t *KeyValue, const uint8_t *pData, uint16_t wLed)
{
    (void)wLed;
    return sectors(hHandle, AuthMode, StartSectorNum, EndSectorNum, KeyValue, (uint8_t *)pData, NULL, 1);
}

static int value_of(const uint8_t *b, uint32_t *v)
{
    for (int i = 0; i < 4; i++)
        if (b[i] != b[8 + i] || (b[i] ^ b[4 + i]) != 0xFF)
            return 0;
    if (b[12] != b[14] || b[13] != b[15] || (b[12] ^ b[13]) != 0xFF)
        return 0;
    *v = b[0] | b[1] << 8 | b[2] << 16 | (uint32_t)b[3] << 24;
    return 1;
}

static void value_put(uint8_t *b, uint32_t v, uint8_t addr)
{
    for (int i = 0; i < 4; i++) {
        b[i] = b[8 + i] = (uint8_t)(v >> (8 * i));
        b[4 + i] = (uint8_t)~b[i];
    }
    b[12] = b[14] = addr;
    b[13] = b[15] = (uint8_t)~addr;
}

/* 'P'reValue, 'R'eadValue, 'I'ncrement, 'D'ecrement; data is most significant byte first. */
static uint32_t value_op(uint32_t hHandle, uint8_t mode, uint8_t sector, uint8_t block, const uint8_t *key,
                         uint8_t *data, uint16_t *nResultLen, int op)
{
    uint8_t card[CARD_SIZE];
    uint32_t value, arg;
    BEGIN(hHandle)
    if ((ret = prepare(s, card, mode, sector, block, key, data)) != E_NONE)
        goto out;
    uint8_t addr = (uint8_t)(sector * 4 + block), *b = card + addr * 16;
    arg = (uint32_t)data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3];
    if (block == 3 || addr == 0 || (op != 'P' && !value_of(b, &value)))
        FAIL(E_SMARTCARD_FUNCTION_FAILED);
    if (op == 'R') {
        if (!nResultLen)
            FAIL(E_INVALID_POINTER);
        uint8_t out[4] = { (uint8_t)(value >> 24), (uint8_t)(value >> 16), (uint8_t)(value >> 8), (uint8_t)value };
        ret = answer(data, nResultLen, out, 4);
    } else {
        value_put(b, op == 'P' ? arg : op == 'I' ? value + arg : value - arg, addr);
        ret = card_save(card);
    }
    END
}

API uint32_t UCBioAPI_SC_PreValue(uint32_t hHandle, uint8_t AuthMode, uint8_t SectorNum, uint8_t BlockNum, const uint8_t *KeyValue,
                                  const uint8_t *pData, uint16_t wLed)
{
    (void)wLed;
    return value_op(hHandle, AuthMode, SectorNum, BlockNum, KeyValue, (uint8_t *)pData, NULL, 'P');
}

API uint32_t UCBioAPI_SC_ReadValue(uint32_t hHandle, uint8_t AuthMode, uint8_t SectorNum, uint8_t BlockNum, const uint8_t *KeyValue,
                                   uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    return value_op(hHandle, AuthMode, SectorNum, BlockNum, KeyValue, pResultBuff, nResultLen, 'R');
}

API uint32_t UCBioAPI_SC_IncrementValue(uint32_t hHandle, uint8_t AuthMode, uint8_t SectorNum, uint8_t BlockNum, const uint8_t *KeyValue,
                                        const uint8_t *pData, uint16_t wLed)
{
    (void)wLed;
    return value_op(hHandle, AuthMode, SectorNum, BlockNum, KeyValue, (uint8_t *)pData, NULL, 'I');
}

API uint32_t UCBioAPI_SC_DecrementValue(uint32_t hHandle, uint8_t AuthMode, uint8_t SectorNum, uint8_t BlockNum, const uint8_t *KeyValue,
                                        const uint8_t *pData, uint16_t wLed)
{
    (void)wLed;
    return value_op(hHandle, AuthMode, SectorNum, BlockNum, KeyValue, (uint8_t *)pData, NULL, 'D');
}

API uint32_t UCBioAPI_SC_WriteSectorTrailer(uint32_t hHandle, uint8_t AuthMode, uint8_t SectorNum, const uint8_t *KeyValue,
                                            const uint8_t *NewAccessBit, const uint8_t *NewKeyA, const uint8_t *NewKeyB, uint16_t wLed)
{
    uint8_t card[CARD_SIZE];
    (void)wLed;
    BEGIN(hHandle)
    if (!NewAccessBit || !NewKeyA || !NewKeyB)
        FAIL(E_INVALID_POINTER);
    if ((ret = prepare(s, card, AuthMode, SectorNum, 3, KeyValue, NewKeyA)) != E_NONE)
        goto out;
    uint8_t *trailer = card + (SectorNum * 4 + 3) * 16;
    memcpy(trailer, NewKeyA, 6);
    memcpy(trailer + 6, NewAccessBit, 4);
    memcpy(trailer + 10, NewKeyB, 6);
    ret = card_save(card);
    END
}

/* The ISO 14443-4 active card addressed by its CID. */
static uint32_t iso4_ready(session_t *s, uint8_t cid, const void *pResultBuff, const uint16_t *nResultLen)
{
    uint8_t card[CARD_SIZE];
    uint32_t ret = card_ready(s, card, 0);
    if (ret == E_NONE && (!pResultBuff || !nResultLen))
        ret = E_INVALID_POINTER;
    if (ret == E_NONE && (!s->iso4 || (cid & 0x0F) != s->cid))
        ret = E_SMARTCARD_FUNCTION_FAILED;
    return ret;
}

API uint32_t UCBioAPI_SC_Rats(uint32_t hHandle, uint8_t fsdi, uint8_t cid, uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    uint8_t card[CARD_SIZE];
    (void)wLed;
    BEGIN(hHandle)
    if (!pResultBuff || !nResultLen)
        FAIL(E_INVALID_POINTER);
    if (fsdi > 8 || cid > 14)
        FAIL(E_INVALID_PARAMETER);
    if ((ret = card_ready(s, card, 0)) != E_NONE)
        goto out;
    if (!(card[5] & SAK_ISO14443_4))
        FAIL(E_SMARTCARD_FUNCTION_FAILED);
    uint8_t ats[9] = { 9, 0x78, 0x80, 0x70, 0x02 };
    memcpy(ats + 5, card, 4);
    s->iso4 = 1;
    s->cid = cid;
    s->fsd = fsd_of[fsdi];
    ret = answer(pResultBuff, nResultLen, ats, sizeof(ats));
    END
}

API uint32_t UCBioAPI_SC_PpsRequest(uint32_t hHandle, uint8_t cid, uint8_t pps0, uint8_t pps1, uint8_t *pResultBuff,
                                    uint16_t *nResultLen, uint16_t wLed)
{
    (void)pps0; (void)pps1; (void)wLed;
    BEGIN(hHandle)
    if ((ret = iso4_ready(s, cid, pResultBuff, nResultLen)) != E_NONE)
        goto out;
    uint8_t ppss = 0xD0 | s->cid;
    ret = answer(pResultBuff, nResultLen, &ppss, 1);
    END
}

API uint32_t UCBioAPI_SC_BlockFormat(uint32_t hHandle, uint8_t pcb, uint8_t CidOrNad, const uint8_t *inf, uint8_t infLen,
                                     uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    BEGIN(hHandle)
    if (infLen && !inf)
        FAIL(E_INVALID_POINTER);
    if ((ret = iso4_ready(s, CidOrNad, pResultBuff, nResultLen)) != E_NONE)
        goto out;
    if (infLen + 2 > 200 || infLen + 2 > s->fsd)
        FAIL(E_INVALID_PARAMETER);
    pResultBuff[0] = pcb;
    pResultBuff[1] = CidOrNad;
    memcpy(pResultBuff + 2, inf, infLen);
    *nResultLen = (uint16_t)(infLen + 2);
    END
}

API uint32_t UCBioAPI_SC_Deselect(uint32_t hHandle, uint8_t CidOrNad, uint8_t *pResultBuff, uint16_t *nResultLen, uint16_t wLed)
{
    (void)wLed;
    BEGIN(hHandle)
    if ((ret = iso4_ready(s, CidOrNad, pResultBuff, nResultLen)) != E_NONE)
        goto out;
    uint8_t sblock[2] = { 0xCA, CidOrNad };
    s->iso4 = 0;
    s->halted = 1;
    ret = answer(pResultBuff, nResultLen, sblock, 2);
    END
}
