using System.IO;
using System.Linq;
using RALTATRA.SDK.UCBioBSP;
using Xunit;

// The tests share finger.raw and card.mfd in the current directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UCBioBSP.Tests
{
    /// <summary>The stand-in's sensor: finger.raw holds the finger id byte, then the grey image.</summary>
    internal static class Sensor
    {
        public const int Width = 248, Height = 292;

        /// <summary>Places a finger whose full-frame image is drawn from the seed; returns the image.</summary>
        public static byte[] Place(byte fingerId, int seed)
        {
            var image = new byte[Width * Height];
            new System.Random(seed).NextBytes(image);
            File.WriteAllBytes("finger.raw", new[] { fingerId }.Concat(image).ToArray());
            return image;
        }

        public static void Lift() => File.Delete("finger.raw");

        /// <summary>A new session with the reader open.</summary>
        public static UCBioAPI Open()
        {
            var api = new UCBioAPI();
            Assert.Equal((uint)UCBioAPI.Error.NONE, api.OpenDevice(UCBioAPI.Type.DEVICE_ID.AUTO));
            return api;
        }

        /// <summary>Enrolls the finger on the sensor with a payload.</summary>
        public static UCBioAPI.Type.HFIR Enroll(UCBioAPI api, string payload)
        {
            Assert.Equal((uint)UCBioAPI.Error.NONE, api.Enroll(out var template, new UCBioAPI.Type.FIR_PAYLOAD { Data = payload }));
            return template;
        }

        /// <summary>Captures and processes the finger on the sensor.</summary>
        public static UCBioAPI.Type.HFIR Processed(UCBioAPI api)
        {
            Assert.Equal((uint)UCBioAPI.Error.NONE, api.Capture(out var captured));
            Assert.Equal((uint)UCBioAPI.Error.NONE, api.Process(captured, out var processed));
            return processed;
        }
    }
}
