/*
 * Walks one session through the reader's life: listing, opening, reading and changing its
 * settings, sensing a finger, and closing. It also checks the status codes that wrong ids or open
 * states give back. Each test makes its own session. The finger state comes from the Sensor
 * helper's file, so CheckFinger's answer follows Place and Lift.
 */
using RALTATRA.SDK.UCBioBSP;
using Xunit;
using Error = RALTATRA.SDK.UCBioBSP.UCBioAPI.Error;

namespace UCBioBSP.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void ReaderIsListedOpenedAdjustedAndClosed()
        {
            var api = new UCBioAPI();
            // Listing needs no open device. The ids and infos arrays run in parallel, so ids[0] is
            // the id used below to open, read settings and close.
            Assert.Equal((uint)Error.NONE, api.EnumerateDevice(out var count, out var ids, out var infos));
            Assert.Equal(1u, count);
            Assert.Equal("FOH02", infos[0].Name);
            Assert.Equal(UCBioAPI.Type.DEVICE_NAME.FOH02, infos[0].NameID);
            Assert.Equal(16u, infos[0].Brightness);

            Assert.Equal((uint)Error.NONE, api.OpenDevice(UCBioAPI.Type.DEVICE_ID.AUTO));
            // Opening with AUTO resolves to the one listed reader, so the opened id is ids[0] and
            // not the AUTO value.
            Assert.Equal(ids[0], api.GetOpenedDeviceID());

            Assert.Equal((uint)Error.NONE, api.GetDeviceInfo(ids[0], out var info));
            Assert.Equal(248u, info.ImageWidth);
            // info is a copy, so the new values reach the reader only through SetDeviceInfo. Gain
            // 32 is accepted here, while 33 is refused in the next test.
            info.Brightness = 20; info.Contrast = 5; info.Gain = 32;
            Assert.Equal((uint)Error.NONE, api.SetDeviceInfo(ids[0], info));
            api.GetDeviceInfo(ids[0], out var back);
            Assert.Equal((20u, 5u, 32u), (back.Brightness, back.Contrast, back.Gain));
            // A fresh listing shows the changed brightness too, so listing and device info read
            // the same stored setting.
            api.EnumerateDevice(out _, out _, out infos);
            Assert.Equal(20u, infos[0].Brightness);

            // Place writes the sensor file and Lift deletes it, and CheckFinger's result follows
            // that file.
            Sensor.Place(1, 1);
            Assert.Equal((uint)Error.NONE, api.CheckFinger(out var present));
            Assert.True(present);
            Sensor.Lift();
            api.CheckFinger(out present);
            Assert.False(present);

            Assert.Equal((uint)Error.NONE, api.CloseDevice(ids[0]));
            // After a close the opened id falls back to NONE, which is how a caller can tell that
            // nothing is open.
            Assert.Equal(UCBioAPI.Type.DEVICE_ID.NONE, api.GetOpenedDeviceID());
        }

        [Fact]
        public void WrongIdsAndStatesGiveDeviceCodes()
        {
            var api = new UCBioAPI();
            // Id 7 is not a listed reader, so opening it fails with INVALID_DEVICE_ID. Closing it
            // while AUTO is open gives WRONG_DEVICE_ID instead.
            Assert.Equal((uint)Error.INVALID_DEVICE_ID, api.OpenDevice(7));
            Assert.Equal((uint)Error.DEVICE_NOT_OPENED, api.CloseDevice(UCBioAPI.Type.DEVICE_ID.AUTO));
            Assert.Equal((uint)Error.DEVICE_NOT_OPENED, api.CheckFinger(out _));
            // After OpenDeviceEx with 0 as its second argument, the reader counts as opened, so a
            // second open is refused.
            Assert.Equal((uint)Error.NONE, api.OpenDeviceEx(UCBioAPI.Type.DEVICE_ID.AUTO, 0));
            Assert.Equal((uint)Error.DEVICE_ALREADY_OPENED, api.OpenDevice(UCBioAPI.Type.DEVICE_ID.AUTO));
            Assert.Equal((uint)Error.WRONG_DEVICE_ID, api.CloseDevice(7));
            // Settings can be read through AUTO once the reader is open. Gain 33 is one past the
            // 32 accepted in the test above.
            api.GetDeviceInfo(UCBioAPI.Type.DEVICE_ID.AUTO, out var info);
            info.Gain = 33;
            Assert.Equal((uint)Error.DEVICE_GAIN, api.SetDeviceInfo(UCBioAPI.Type.DEVICE_ID.AUTO, info));
            Assert.Equal((uint)Error.NONE, api.CloseDevice(UCBioAPI.Type.DEVICE_ID.AUTO));
            // Closing a second time finds nothing open, so the return code differs from the first
            // close.
            Assert.Equal((uint)Error.DEVICE_NOT_OPENED, api.CloseDevice(UCBioAPI.Type.DEVICE_ID.AUTO));
        }
    }
}
