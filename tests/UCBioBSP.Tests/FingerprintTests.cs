/*
 * Covers the one-to-one calls of a session: capture, process, create and enroll templates, and
 * match them with VerifyMatch or Verify. A FIR moves between handle, full FIR and text forms, and
 * every form is accepted where a FIR is matched. Sensor places a seeded image under a finger id.
 * The same seed matches, another seed does not, and a lifted finger makes captures time out.
 */
using System;
using System.Runtime.InteropServices;
using RALTATRA.SDK.UCBioBSP;
using Xunit;
using Error = RALTATRA.SDK.UCBioBSP.UCBioAPI.Error;
using T = RALTATRA.SDK.UCBioBSP.UCBioAPI.Type;

namespace UCBioBSP.Tests
{
    public class FingerprintTests
    {
        [Fact]
        public void CaptureReadsTheSensor()
        {
            var api = Sensor.Open();
            Sensor.Place(2, 10);
            // Capture gives a raw FIR with purpose VERIFY, which still needs Process before it can
            // be matched.
            Assert.Equal((uint)Error.NONE, api.Capture(out var captured));
            api.GetHeaderFromHandle(captured, out var header);
            Assert.Equal((ushort)T.FIR_PURPOSE.VERIFY, header.Purpose);
            Assert.Equal((ushort)T.FIR_DATA_TYPE.RAW, header.DataType);

            Sensor.Lift();
            // With no finger file Capture times out and leaves the handle null.
            Assert.Equal((uint)Error.CAPTURE_TIMEOUT, api.Capture(out var none));
            Assert.Null(none);
        }

        [Fact]
        public void EveryFirFormGoesBackInWithTheSameResult()
        {
            var api = Sensor.Open();
            Sensor.Place(3, 20);
            var template = Sensor.Enroll(api, "form");
            var processed = Sensor.Processed(api);

            Assert.Equal((uint)Error.NONE, api.GetFIRFromHandle(template, out var full));
            // The header's DataLength counts exactly the data bytes the full FIR carries.
            Assert.Equal(full.Header.DataLength, (uint)full.Data.Length);
            api.GetHeaderFromHandle(template, out var header);
            Assert.Equal(full.Header, header);
            Assert.Equal((uint)Error.NONE, api.GetTextFIRFromHandle(template, out var narrow, false));
            Assert.Equal((uint)Error.NONE, api.GetTextFIRFromHandle(template, out var wide, true));
            Assert.False(narrow.IsWideChar);
            Assert.True(wide.IsWideChar);
            // The narrow and wide forms hold the same text and differ only in the flag.
            Assert.Equal(narrow.TextFIR, wide.TextFIR);

            var payload = new T.FIR_PAYLOAD();
            // The same payload object is reused, and each successful match writes the template's
            // payload into it.
            Assert.Equal((uint)Error.NONE, api.VerifyMatch(processed, template, out var byHandle, payload));
            Assert.Equal((uint)Error.NONE, api.VerifyMatch(processed, full, out var byFull, payload));
            Assert.Equal((uint)Error.NONE, api.VerifyMatch(processed, narrow, out var byNarrow, payload));
            Assert.Equal((uint)Error.NONE, api.VerifyMatch(processed, wide, out var byWide, payload));
            Assert.True(byHandle && byFull && byNarrow && byWide);
            // The payload set at enroll comes back through every form.
            Assert.Equal("form", payload.Data);

            // A damaged full FIR or text FIR is refused.
            full.Data[0] ^= 0xFF;
            full.Data[8] ^= 0xFF;
            // Flipping bytes 0 and 8 of the data is enough for the full FIR to be refused as
            // UNKNOWN_FORMAT.
            Assert.Equal((uint)Error.UNKNOWN_FORMAT, api.VerifyMatch(processed, full, out _, null));
            narrow.TextFIR = "Z" + narrow.TextFIR.Substring(1);
            // Changing the first text character likewise makes the text FIR unreadable.
            Assert.Equal((uint)Error.UNKNOWN_FORMAT, api.VerifyMatch(processed, narrow, out _, null));
        }

        [Fact]
        public void ProcessReducesACaptureOnce()
        {
            var api = Sensor.Open();
            Sensor.Place(1, 30);
            api.Capture(out var captured);
            api.GetFIRFromHandle(captured, out var capturedFir);
            // Process takes the full FIR form as well as a handle.
            Assert.Equal((uint)Error.NONE, api.Process(capturedFir, out var processed));
            api.GetHeaderFromHandle(processed, out var header);
            Assert.Equal((ushort)T.FIR_DATA_TYPE.PROCESSED, header.DataType);

            // A second Process is refused and leaves the out handle null.
            Assert.Equal((uint)Error.ALREADY_PROCESSED, api.Process(processed, out var again));
            Assert.Null(again);
            Assert.Equal((uint)Error.INVALID_POINTER, api.Process((T.HFIR)null, out _));
            // A handle number the session never issued gives INVALID_HANDLE, while null gives
            // INVALID_POINTER.
            Assert.Equal((uint)Error.INVALID_HANDLE, api.Process(new T.HFIR(uint.MaxValue), out _));
            // A raw capture is no template to match against.
            Assert.Equal((uint)Error.MUST_BE_PROCESSED_DATA, api.VerifyMatch(captured, processed, out _, null));
        }

        [Fact]
        public void CreateTemplateKeepsThePayloadAndAddsSamples()
        {
            var api = Sensor.Open();
            Sensor.Place(1, 40);
            var thumb = Sensor.Processed(api);
            // With no stored template, CreateTemplate starts a new one from the processed thumb
            // and attaches the payload.
            Assert.Equal((uint)Error.NONE, api.CreateTemplate(thumb, (T.HFIR)null, out var template, new T.FIR_PAYLOAD { Data = "user 7" }));
            Sensor.Place(2, 41);
            var index = Sensor.Processed(api);
            // Passing the existing template adds the index finger. A null payload keeps the stored
            // one, as the loop checks.
            Assert.Equal((uint)Error.NONE, api.CreateTemplate(index, template, out var both, null));

            foreach (var finger in new[] { thumb, index })
            {
                var payload = new T.FIR_PAYLOAD();
                Assert.Equal((uint)Error.NONE, api.VerifyMatch(finger, both, out var result, payload));
                Assert.True(result);
                Assert.Equal("user 7", payload.Data);
            }
            // The first template is left as it was, so it still holds only the thumb.
            api.VerifyMatch(index, template, out var onlyThumb, null);
            Assert.False(onlyThumb);
        }

        [Fact]
        public void VerifyMatchTellsFingersApart()
        {
            var api = Sensor.Open();
            Sensor.Place(6, 50);
            var template = Sensor.Enroll(api, "pay");
            var same = Sensor.Processed(api);
            // Same finger id 6 with another seed, so a different finger image.
            Sensor.Place(6, 51);
            var other = Sensor.Processed(api);

            var payload = new T.FIR_PAYLOAD();
            api.VerifyMatch(same, template, out var result, payload);
            Assert.True(result);
            Assert.Equal("pay", payload.Data);

            payload = new T.FIR_PAYLOAD();
            api.VerifyMatch(other, template, out result, payload);
            Assert.False(result);
            // A failed match writes no payload, and Data stays null.
            Assert.Null(payload.Data);

            var option = new T.MATCH_OPTION_0();
            // Excluding LEFT_THUMB makes the match fail, because that is the id the only enrolled
            // finger carries.
            option.NoMatchFinger[(int)T.FINGER_ID.LEFT_THUMB] = 1;
            // The call still returns NONE; the exclusion changes the result, not the status.
            Assert.Equal((uint)Error.NONE, api.VerifyMatchEx(same, template, out result, null, option));
            Assert.False(result);
            option.NoMatchFinger[(int)T.FINGER_ID.LEFT_THUMB] = 0;
            api.VerifyMatchEx(same, template, out result, null, option);
            Assert.True(result);
            // The default StructureType is accepted, while 1 is refused with
            // STRUCTTYPE_NOT_MATCHED.
            option.StructureType = 1;
            Assert.Equal((uint)Error.STRUCTTYPE_NOT_MATCHED, api.VerifyMatchEx(same, template, out _, null, option));
        }

        [Fact]
        public void EnrollCallsTheWindowCallbacksAndFillsTheAuditHandle()
        {
            var api = Sensor.Open();
            Sensor.Lift();
            // With no finger, even the short Enroll overload times out and leaves the template
            // null.
            Assert.Equal((uint)Error.CAPTURE_TIMEOUT, api.Enroll(out var none, null));
            Assert.Null(none);

            var image = Sensor.Place(4, 60);
            byte[] seen = null;
            uint finished = uint.MaxValue;
            var window = new T.WINDOW_OPTION
            {
                CaptureCallBackInfo = new T.CALLBACK_INFO_0
                {
                    CallBackFunction = (ref T.WINDOW_CALLBACK_PARAM_0 p, IntPtr user) =>
                    {
                        // The capture callback gets the image as a pointer. Copying image.Length
                        // bytes from it shows it is the full frame that was placed.
                        seen = new byte[image.Length];
                        Marshal.Copy(p.ImageBuf, seen, 0, seen.Length);
                        return 0;
                    }
                },
                FinishCallBackInfo = new T.CALLBACK_INFO_1
                {
                    CallBackFunction = (ref T.WINDOW_CALLBACK_PARAM_1 p, IntPtr user) => { finished = p.Result; return 0; }
                }
            };
            // Enroll fills this empty handle with the audit FIR, so afterwards it no longer holds
            // INVALID_HANDLE.
            var audit = new T.HFIR();
            T.HFIR stored = null;
            Assert.Equal((uint)Error.NONE, api.Enroll(ref stored, out var template, new T.FIR_PAYLOAD { Data = "x" }, T.TIMEOUT.DEFAULT, audit, window));
            Assert.Equal(image, seen);
            // The finish callback receives the enroll result, NONE here.
            Assert.Equal((uint)Error.NONE, finished);
            Assert.NotEqual((uint)T.INVALID_HANDLE, audit.hFIR);
            api.GetHeaderFromHandle(audit, out var header);
            // The audit FIR carries purpose AUDIT, while the template carries ENROLL.
            Assert.Equal((ushort)T.FIR_PURPOSE.AUDIT, header.Purpose);
            api.GetHeaderFromHandle(template, out header);
            Assert.Equal((ushort)T.FIR_PURPOSE.ENROLL, header.Purpose);
        }

        [Fact]
        public void VerifyCapturesAndMatchesAgainstATemplate()
        {
            var api = Sensor.Open();
            Sensor.Place(5, 70);
            var template = Sensor.Enroll(api, "door 3");
            var payload = new T.FIR_PAYLOAD();
            // Verify captures the finger on the sensor itself and matches it against the template.
            // Seed 70 is the enrolled image, so it matches.
            Assert.Equal((uint)Error.NONE, api.Verify(template, out var result, payload));
            Assert.True(result);
            Assert.Equal("door 3", payload.Data);

            // Seed 71 replaces the finger, so the next Verify captures a non-matching image.
            Sensor.Place(5, 71);
            api.GetTextFIRFromHandle(template, out var text, false);
            // Verify takes the text form too, and a non-match still returns NONE with a false
            // result.
            Assert.Equal((uint)Error.NONE, api.Verify(text, out result, null, T.TIMEOUT.DEFAULT, null, new T.WINDOW_OPTION()));
            Assert.False(result);
            Assert.Equal((uint)Error.INVALID_POINTER, api.Verify((T.HFIR)null, out _, null));
        }
    }
}
