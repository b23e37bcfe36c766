/*
 * Each test writes a 1024-byte card image to card.mfd in the working directory, drives a SmartCard
 * reader built on a UCBioAPI, and checks its return codes, its outputs and the bytes left in the
 * file. Every test depends on that one shared file, and PlaceCard must run before the reader
 * touches the card. The first test deletes the file at its end, and
 * Iso14443_4CommandsFollowTheCardsState replaces the image mid-test to change the SAK.
 */
using System;
using System.IO;
using System.Linq;
using RALTATRA.SDK.UCBioBSP;
using Xunit;
using Error = RALTATRA.SDK.UCBioBSP.UCBioAPI.Error;
using SC = RALTATRA.SDK.UCBioBSP.UCBioAPI.SmartCard;

namespace UCBioBSP.Tests
{
    public class SmartCardTests
    {
        private static readonly byte[] Uid = { 0xDE, 0xAD, 0xBE, 0xEF };
        private static readonly byte[] Key = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
        private static readonly byte[] KeyB = { 1, 2, 3, 4, 5, 6 };
        /// <summary>
        /// Commands that the card state refuses return this code, while argument errors return
        /// INVALID_PARAMETER instead.
        /// </summary>
        private const uint Failed = Error.SMARTCARD_FUNCTION_FAILED;

        /// <summary>Puts a 1K card in the field: UID, BCC, SAK, ATQA in block 0, key A FF.., key B 01..06.</summary>
        private static byte[] PlaceCard(byte sak = 0x08)
        {
            // Block 0 holds the UID in bytes 0 to 3, their XOR in byte 4, the SAK in byte 5 and
            // 0x04 in byte 6, which the reader reports as ATQA 04 00.
            var card = new byte[1024];
            Uid.CopyTo(card, 0);
            card[4] = (byte)(Uid[0] ^ Uid[1] ^ Uid[2] ^ Uid[3]);
            card[5] = sak;
            card[6] = 0x04;
            // Each 64-byte sector ends in a 16-byte trailer at sector*64+48, holding 6 bytes of
            // key A, 4 access bytes and 6 bytes of key B; sector 5's trailer, for example, starts
            // at 368.
            for (int sector = 0; sector < 16; sector++)
                Key.Concat(new byte[] { 0xFF, 0x07, 0x80, 0x69 }).Concat(KeyB).ToArray().CopyTo(card, sector * 64 + 48);
            File.WriteAllBytes("card.mfd", card);
            return card;
        }

        private static SC PoweredReader(UCBioAPI api)
        {
            var reader = new SC(api);
            // Asserting here makes a failed power-on show up as a setup fault rather than as a
            // later command failure.
            Assert.Equal((uint)Error.NONE, reader.RFPowerOn());
            return reader;
        }

        [Fact]
        public void ReaderAnswersWithTheCardsIdentityAndState()
        {
            var api = new UCBioAPI();
            PlaceCard();
            var reader = new SC(api);
            reader.SetLED(SC.LED_MODE.NOT_TOGGLE);
            // Before RFPowerOn nothing answers, so ReqA fails even though card.mfd exists.
            Assert.Equal(Failed, reader.ReqA(out _));
            Assert.Equal((uint)Error.NONE, reader.RFPowerOn());

            Assert.Equal((uint)Error.NONE, reader.ReqA(out var atqa));
            Assert.Equal(new byte[] { 0x04, 0x00 }, atqa);
            reader.Select(out var sak);
            Assert.Equal(new byte[] { 0x08 }, sak);
            reader.ReadSerial(out var uid);
            Assert.Equal(Uid, uid);

            Assert.Equal((uint)Error.NONE, reader.HaltA());
            // A halted card ignores ReqA and leaves its out value null, but WupA wakes it, after
            // which ReqA succeeds again.
            Assert.Equal(Failed, reader.ReqA(out var none));
            Assert.Null(none);
            Assert.Equal((uint)Error.NONE, reader.WupA(out atqa));
            Assert.Equal(new byte[] { 0x04, 0x00 }, atqa);
            Assert.Equal((uint)Error.NONE, reader.ReqA(out _));

            Assert.Equal((uint)Error.NONE, reader.RFPowerOff());
            Assert.Equal(Failed, reader.ReadSerial(out _));
            reader.RFPowerOn();
            // With the image gone there is no card in the field, so ReqA fails even with power on.
            File.Delete("card.mfd");
            Assert.Equal(Failed, reader.ReqA(out _));
            // Keeps api reachable until the end, so it is not collected while reader still uses
            // it.
            GC.KeepAlive(api);
        }

        [Fact]
        public void BlocksAndSectorsGiveBackWhatWasWritten()
        {
            var api = new UCBioAPI();
            var blank = PlaceCard();
            var reader = PoweredReader(api);
            byte[] block = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            byte[] sector = Enumerable.Range(100, 64).Select(i => (byte)i).ToArray();
            byte[] field = Enumerable.Range(0, 128).Select(i => (byte)(255 - i)).ToArray();

            Assert.Equal((uint)Error.NONE, reader.WriteBlock(1, 2, block));
            Assert.Equal((uint)Error.NONE, reader.ReadBlock(1, 2, out var read));
            Assert.Equal(block, read);
            // Sector 1 block 2 is absolute block 6, so its bytes sit at offset 96 in the image.
            Assert.Equal(block, File.ReadAllBytes("card.mfd").Skip(6 * 16).Take(16));

            Assert.Equal((uint)Error.NONE, reader.WriteSector(2, sector));
            Assert.Equal((uint)Error.NONE, reader.ReadSector(2, out read));
            Assert.Equal(64, read.Length);
            Assert.Equal(sector.Take(48), read.Take(48));
            // The trailer is left to WriteSectorTrailer; key A reads as zeros.
            Assert.Equal(new byte[6].Concat(blank.Skip(2 * 64 + 54).Take(10)), read.Skip(48));

            Assert.Equal((uint)Error.NONE, reader.WriteSectorFieldContent(4, 5, field));
            Assert.Equal((uint)Error.NONE, reader.ReadSectorFieldContent(4, 5, out read));
            Assert.Equal(128, read.Length);
            // The 128 bytes cover sectors 4 and 5, and bytes 64 to 111 are sector 5's data blocks,
            // which read back exactly.
            Assert.Equal(field.Skip(64).Take(48), read.Skip(64).Take(48));
            // A range of sectors 0 to 10 is refused as a bad argument, not as a card failure.
            Assert.Equal((uint)Error.INVALID_PARAMETER, reader.ReadSectorFieldContent(0, 10, out _));

            // Key B works in its own mode; a wrong key does not.
            Assert.Equal((uint)Error.NONE, reader.ReadBlock(1, 2, out read, KeyB, SC.AUTH_MODE.KEYB, SC.LED_MODE.TOGGLE));
            Assert.Equal(block, read);
            // KeyB sent as key A does not match the sector's key A, so authentication fails.
            Assert.Equal(Failed, reader.ReadBlock(1, 2, out _, KeyB, SC.AUTH_MODE.KEYA, SC.LED_MODE.TOGGLE));
            Assert.Equal(Failed, reader.WriteSector(3, sector, new byte[6], SC.AUTH_MODE.KEYA, SC.LED_MODE.TOGGLE));

            // Block 0 stays as it was.
            Assert.Equal(Failed, reader.WriteBlock(0, 0, block));
            // The return value is not checked; only the file is, and its first 16 bytes must still
            // equal the blank image.
            reader.WriteSector(0, sector);
            Assert.Equal(blank.Take(16), File.ReadAllBytes("card.mfd").Take(16));
            GC.KeepAlive(api);
        }

        [Fact]
        public void ValueBlocksCountUpAndDown()
        {
            var api = new UCBioAPI();
            PlaceCard();
            var reader = PoweredReader(api);
            // A blank block is not in value format, so reading it as a value fails.
            Assert.Equal(Failed, reader.ReadValue(1, 0, out uint _));

            Assert.Equal((uint)Error.NONE, reader.PreValue(1, 0, 1000u));
            Assert.Equal((uint)Error.NONE, reader.ReadValue(1, 0, out uint value));
            Assert.Equal(1000u, value);
            Assert.Equal((uint)Error.NONE, reader.IncrementValue(1, 0, 24u));
            // 1000 + 24 = 1024, and subtracting the big-endian bytes 00 00 01 00 (256) leaves 768,
            // which is 0x300.
            Assert.Equal((uint)Error.NONE, reader.DecrementValue(1, 0, new byte[] { 0, 0, 0x01, 0x00 }));
            reader.ReadValue(1, 0, out byte[] bytes);
            Assert.Equal(new byte[] { 0, 0, 0x03, 0x00 }, bytes);

            // The block keeps the standard value format: value, inverted, value, address bytes.
            byte[] stored = File.ReadAllBytes("card.mfd").Skip(4 * 16).Take(16).ToArray();
            // 768 is stored little-endian as 00 03 00 00, then inverted, then repeated, followed
            // by the absolute block number 4 and its inverse 0xFB twice.
            Assert.Equal(new byte[] { 0x00, 0x03, 0, 0, 0xFF, 0xFC, 0xFF, 0xFF, 0x00, 0x03, 0, 0, 4, 0xFB, 4, 0xFB }, stored);
            // Block 3 is the sector trailer, so it cannot be made a value block.
            Assert.Equal(Failed, reader.PreValue(1, 3, 5u));
            GC.KeepAlive(api);
        }

        [Fact]
        public void NewSectorTrailerKeyReplacesTheOldOne()
        {
            var api = new UCBioAPI();
            PlaceCard();
            var reader = PoweredReader(api);
            byte[] newKeyA = { 9, 8, 7, 6, 5, 4 };
            byte[] access = { 0xFF, 0x07, 0x80, 0x69 };
            Assert.Equal((uint)Error.NONE, reader.WriteSectorTrailer(5, 3, access, newKeyA, KeyB));
            // The default key no longer opens sector 5 as key A.
            Assert.Equal(Failed, reader.ReadBlock(5, 0, out _));
            Assert.Equal((uint)Error.NONE, reader.ReadBlock(5, 0, out _, newKeyA, SC.AUTH_MODE.KEYA, SC.LED_MODE.TOGGLE));
            // In key B's mode the default key fails and key B opens the sector.
            reader.SetAuthMode(SC.AUTH_MODE.KEYB);
            Assert.Equal(Failed, reader.ReadBlock(5, 0, out _));
            Assert.Equal((uint)Error.NONE, reader.ReadBlock(5, 0, out _, KeyB, reader.GetAuthMode(), reader.GetLED()));
            // The trailer in the file now holds the new key A, the access bytes and the unchanged
            // key B.
            Assert.Equal(newKeyA.Concat(access).Concat(KeyB), File.ReadAllBytes("card.mfd").Skip(5 * 64 + 48).Take(16));
            GC.KeepAlive(api);
        }

        [Fact]
        public void Iso14443_4CommandsFollowTheCardsState()
        {
            var api = new UCBioAPI();
            PlaceCard();
            var reader = PoweredReader(api);
            Assert.Equal(Failed, reader.Rats(5, 1, out _));  // SAK 0x08: no ISO 14443-4

            // Rewriting the image while powered changes the SAK to 0x28, which allows ISO 14443-4.
            PlaceCard(0x28);
            Assert.Equal((uint)Error.NONE, reader.TypeA_ActiveState(out var active));
            // The active state is ATQA, then UID, then SAK: seven bytes.
            Assert.Equal(new byte[] { 0x04, 0x00 }.Concat(Uid).Append((byte)0x28), active);
            // PPS is refused before RATS has been accepted.
            Assert.Equal(Failed, reader.PpsRequest(1, 0x11, 0x00, out _));
            Assert.Equal((uint)Error.NONE, reader.Rats(2, 1, out var ats));
            // The first ATS byte is its own length, and the UID follows from byte 5.
            Assert.Equal(ats[0], ats.Length);
            Assert.Equal(Uid, ats.Skip(5));
            Assert.Equal((uint)Error.NONE, reader.PpsRequest(1, 0x11, 0x00, out var pps));
            // 0xD1 is the PPS start byte 0xD0 carrying CID 1.
            Assert.Equal(new byte[] { 0xD1 }, pps);
            // CID 2 differs from the CID 1 given to Rats, and the request fails.
            Assert.Equal(Failed, reader.PpsRequest(2, 0x11, 0x00, out _));

            byte[] apdu = { 0x00, 0xA4, 0x04, 0x00 };
            Assert.Equal((uint)Error.NONE, reader.BlockFormat(0x0A, 1, apdu, out var echo));
            // The reply echoes the PCB and CID ahead of the APDU.
            Assert.Equal(new byte[] { 0x0A, 1 }.Concat(apdu), echo);
            // FSDI 2 lets frames of 32 bytes through.
            Assert.Equal((uint)Error.INVALID_PARAMETER, reader.BlockFormat(0x0A, 1, new byte[31], out _));

            Assert.Equal((uint)Error.NONE, reader.Deselect(1, out var deselect));
            Assert.Equal(new byte[] { 0xCA, 1 }, deselect);
            Assert.Equal(Failed, reader.TypeA_ActiveState(out _));
            Assert.Equal((uint)Error.NONE, reader.WupA(out _));
            // After Deselect and WupA the card is back at layer 3, so block frames fail until RATS
            // is sent again.
            Assert.Equal(Failed, reader.BlockFormat(0x0A, 1, apdu, out _));
            GC.KeepAlive(api);
        }
    }
}
