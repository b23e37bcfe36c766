/*
 * Exercises the Export helper. It turns FIRs into per-finger template bytes and back, imports
 * exported data or BioAPI opaque records as FIR handles, and takes the sensor image out of an
 * audit FIR. Each test opens a reader through Sensor, places a seeded finger image and enrolls it.
 * A later capture with the same seed matches that template and one with another seed does not.
 * Converted FIRs are proved by matching them with VerifyMatch against fresh captures.
 */
using System;
using System.Linq;
using RALTATRA.SDK.UCBioBSP;
using Xunit;
using Error = RALTATRA.SDK.UCBioBSP.UCBioAPI.Error;
using T = RALTATRA.SDK.UCBioBSP.UCBioAPI.Type;

namespace UCBioBSP.Tests
{
    public class ExportTests
    {
        [Fact]
        public void FirToTemplateGivesEachSamplePaddedToTheAskedSize()
        {
            var api = Sensor.Open();
            var export = new UCBioAPI.Export(api);
            Sensor.Place(2, 100);
            var template = Sensor.Enroll(api, null);
            Sensor.Place(7, 101);
            // Enroll with a ref template adds the newly placed finger 7 to the enrolled finger 2,
            // giving a two-finger template.
            api.Enroll(ref template, out var twoFingers, null, T.TIMEOUT.DEFAULT, null, null);
            // The same two-finger FIR is also taken as a full FIR and as wide text, so
            // FIRToTemplate is checked on all three input forms.
            api.GetFIRFromHandle(twoFingers, out var full);
            api.GetTextFIRFromHandle(twoFingers, out var text, true);

            Assert.Equal((uint)Error.NONE, export.FIRToTemplate(twoFingers, out var byHandle, T.TEMPLATE_TYPE.SIZE400));
            Assert.Equal((uint)Error.NONE, export.FIRToTemplate(full, out var byFull, T.TEMPLATE_TYPE.SIZE400));
            // The text form is exported at SIZE256 so it can be compared with the 400-byte export
            // below.
            Assert.Equal((uint)Error.NONE, export.FIRToTemplate(text, out var bySmall, T.TEMPLATE_TYPE.SIZE256));
            foreach (var data in new[] { byHandle, byFull, bySmall })
            {
                Assert.Equal(2, data.FingerNum);
                Assert.Equal(1, data.SamplesPerFinger);
                Assert.Equal(new byte[] { 2, 7 }, data.FingerInfo.Select(f => f.FingerID));
                // The default finger is the first one enrolled, finger 2.
                Assert.Equal(2, data.DefaultFingerID);
            }
            // TemplateType holds the size in bytes, 400 for SIZE400.
            Assert.Equal(400u, byHandle.TemplateType);
            Assert.Equal(400, byHandle.FingerInfo[1].Template[0].Data.Length);
            Assert.Equal(256, bySmall.FingerInfo[1].Template[0].Data.Length);
            // Each sample is cut or padded to the size asked for, so the 256-byte export equals
            // the first 256 bytes of the 400-byte export.
            Assert.Equal(bySmall.FingerInfo[1].Template[0].Data, byFull.FingerInfo[1].Template[0].Data.Take(256));

            // Only processed FIRs hold templates.
            api.Capture(out var raw);
            Assert.Equal((uint)Error.MUST_BE_PROCESSED_DATA, export.FIRToTemplate(raw, out _, T.TEMPLATE_TYPE.SIZE400));
            // A null handle is refused with INVALID_POINTER before any conversion.
            Assert.Equal((uint)Error.INVALID_POINTER, export.FIRToTemplate((T.HFIR)null, out _, T.TEMPLATE_TYPE.SIZE400));
            // Keeps the session referenced to the end, since the FIR handles depend on it.
            GC.KeepAlive(api);
        }

        [Fact]
        public void TemplateBytesBecomeAFirThatMatchesTheSameFinger()
        {
            var api = Sensor.Open();
            var export = new UCBioAPI.Export(api);
            Sensor.Place(1, 110);
            // Finger 1 of seed 110 is enrolled, and its first sample is exported as 400 bytes.
            export.FIRToTemplate(Sensor.Enroll(api, null), out var data, T.TEMPLATE_TYPE.SIZE400);
            var same = Sensor.Processed(api);
            Sensor.Place(1, 111);
            // Same finger id but another seed, so this image must not match.
            var other = Sensor.Processed(api);
            byte[] one = data.FingerInfo[0].Template[0].Data;

            Assert.Equal((uint)Error.NONE, export.TemplateToFIR(one, T.TEMPLATE_TYPE.SIZE400, T.FIR_PURPOSE.VERIFY, out var fromOne));
            // One buffer of several templates of FDxTemplateSize bytes: an unrelated one, then the finger's.
            byte[] two = new byte[400].Concat(one).ToArray();
            // Only the first 256 bytes of the leading unrelated template are randomised, and the
            // rest stays zero. The buffer is 800 bytes, so at 400 bytes per template the second
            // one starts at offset 400 and is exactly one.
            new Random(5).NextBytes(two.AsSpan(0, 256));
            // With 400 as the per-template size, the finger's template is found in the second
            // slot, so fromTwo must match like fromOne.
            Assert.Equal((uint)Error.NONE, export.TemplateToFIREx(two, 400, T.TEMPLATE_TYPE.SIZE400, T.FIR_PURPOSE.VERIFY, out var fromTwo));
            foreach (var fir in new[] { fromOne, fromTwo })
            {
                api.VerifyMatch(same, fir, out var result, null);
                Assert.True(result);
                api.VerifyMatch(other, fir, out result, null);
                Assert.False(result);
            }

            // A 300-byte buffer is shorter than SIZE400, so it is refused and the out FIR stays
            // null.
            Assert.Equal((uint)Error.INVALID_TEMPLATE, export.TemplateToFIR(one.Take(300).ToArray(), T.TEMPLATE_TYPE.SIZE400, T.FIR_PURPOSE.VERIFY, out var refused));
            Assert.Null(refused);
            // A per-template size of 300 does not fit the SIZE400 type, so the Ex form refuses as
            // well.
            Assert.Equal((uint)Error.INVALID_TEMPLATE, export.TemplateToFIREx(two, 300, T.TEMPLATE_TYPE.SIZE400, T.FIR_PURPOSE.VERIFY, out _));
            // A size value outside the enum's listed ones gives INVALID_TYPE rather than
            // INVALID_TEMPLATE.
            Assert.Equal((uint)Error.INVALID_TYPE, export.TemplateToFIR(one, (T.TEMPLATE_TYPE)401, T.FIR_PURPOSE.VERIFY, out _));
        }

        [Fact]
        public void ImportedExportDataMatchesTheSameFinger()
        {
            var api = Sensor.Open();
            var export = new UCBioAPI.Export(api);
            Sensor.Place(9, 120);
            // Exported at SIZE600. The export data keeps finger id 9 next to the template.
            export.FIRToTemplate(Sensor.Enroll(api, null), out var data, T.TEMPLATE_TYPE.SIZE600);
            var same = Sensor.Processed(api);

            Assert.Equal((uint)Error.NONE, export.ImportDataToFIR(data, T.FIR_PURPOSE.ENROLL, out var imported));
            // The Ex form takes a data type. PROCESSED gives the same result as the plain import,
            // while RAW is refused below.
            Assert.Equal((uint)Error.NONE, export.ImportDataToFIREx(data, T.FIR_PURPOSE.ENROLL, T.FIR_DATA_TYPE.PROCESSED, out var importedEx));
            foreach (var fir in new[] { imported, importedEx })
            {
                // The finger id came along: leaving finger 9 out leaves nothing to match.
                api.VerifyMatch(same, fir, out var result, null);
                Assert.True(result);
                var option = new T.MATCH_OPTION_0();
                // NoMatchFinger is indexed by finger id, and a 1 excludes that finger. Here it
                // excludes the only finger in the template.
                option.NoMatchFinger[9] = 1;
                api.VerifyMatchEx(same, fir, out result, null, option);
                Assert.False(result);
            }

            Assert.Equal((uint)Error.INVALID_TYPE, export.ImportDataToFIREx(data, T.FIR_PURPOSE.ENROLL, T.FIR_DATA_TYPE.RAW, out _));
            // A 100-byte template is not the exported SIZE600 length, so the import refuses it.
            data.FingerInfo[0].Template[0].Data = new byte[100];
            Assert.Equal((uint)Error.INVALID_TEMPLATE, export.ImportDataToFIR(data, T.FIR_PURPOSE.ENROLL, out _));
        }

        [Fact]
        public void BioApiOpaqueDataBecomesAFirWithThatData()
        {
            var api = Sensor.Open();
            var export = new UCBioAPI.Export(api);
            Sensor.Place(3, 130);
            export.FIRToTemplate(Sensor.Enroll(api, null), out var data, T.TEMPLATE_TYPE.SIZE256);
            byte[] feature = data.FingerInfo[0].Template[0].Data;
            // The opaque record starts with a 4-byte length, in the machine's byte order, that
            // counts itself, followed by the feature bytes. For the 256-byte feature the prefix is
            // 4 + 256 = 260.
            byte[] bir = BitConverter.GetBytes((uint)(4 + feature.Length)).Concat(feature).ToArray();

            Assert.Equal((uint)Error.NONE, export.ImportBioAPIOpaqueToFIRHandle(bir, out var fir));
            export.FIRToTemplate(fir, out var back, T.TEMPLATE_TYPE.SIZE256);
            // Exporting back at the same size gives the original bytes, so the import keeps the
            // feature unchanged.
            Assert.Equal(feature, back.FingerInfo[0].Template[0].Data);
            api.VerifyMatch(Sensor.Processed(api), fir, out var result, null);
            Assert.True(result);

            // The prefix of 100 does fit the 100-byte record, but its 96-byte zero body is still
            // refused, and the out FIR is left null.
            bir = BitConverter.GetBytes(100u).Concat(new byte[96]).ToArray();
            Assert.Equal((uint)Error.INVALID_TEMPLATE, export.ImportBioAPIOpaqueToFIRHandle(bir, out var refused));
            Assert.Null(refused);
        }

        [Fact]
        public void AuditFirGivesTheSensorImage()
        {
            var api = Sensor.Open();
            var export = new UCBioAPI.Export(api);
            var image = Sensor.Place(8, 140);
            // Enroll fills this empty handle with the audit FIR, which holds the captured image.
            var audit = new T.HFIR();
            // A null stored template makes Enroll start a new template instead of adding to one,
            // as it does with a ref template above.
            T.HFIR stored = null;
            Assert.Equal((uint)Error.NONE, api.Enroll(ref stored, out var template, null, T.TIMEOUT.DEFAULT, audit, null));
            api.GetFIRFromHandle(audit, out var full);
            api.GetTextFIRFromHandle(audit, out var text, false);

            Assert.Equal((uint)Error.NONE, export.AuditFIRToImage(audit, out var byHandle));
            Assert.Equal((uint)Error.NONE, export.AuditFIRToImage(full, out var byFull));
            Assert.Equal((uint)Error.NONE, export.AuditFIRToImage(text, out var byText));
            foreach (var data in new[] { byHandle, byFull, byText })
            {
                // The image size is the full frame that Place draws, 248 by 292.
                Assert.Equal((uint)Sensor.Width, data.ImageWidth);
                Assert.Equal((uint)Sensor.Height, data.ImageHeight);
                Assert.Equal(1, data.FingerNum);
                Assert.Equal(8, data.AuditData[0].FingerID);
                Assert.Equal(image, data.AuditData[0].Image[0].Data);
            }
            // A template FIR carries no audit image, so it is refused as the wrong type.
            Assert.Equal((uint)Error.INVALID_TYPE, export.AuditFIRToImage(template, out _));
            Assert.Equal((uint)Error.INVALID_POINTER, export.AuditFIRToImage((T.HFIR)null, out _));
        }
    }
}
