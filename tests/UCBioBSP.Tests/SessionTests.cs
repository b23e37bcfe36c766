/*
 * Checks the per-session settings: version, init info with its range checks, live-detect level and
 * skin resource path. Each session object keeps its own init info, so a change on one leaves
 * another at its defaults. A refused SetInitInfo keeps nothing of the new values.
 */
using System.IO;
using RALTATRA.SDK.UCBioBSP;
using Xunit;
using Error = RALTATRA.SDK.UCBioBSP.UCBioAPI.Error;

namespace UCBioBSP.Tests
{
    public class SessionTests
    {
        [Fact]
        public void SettingsAreKeptAndCheckedPerSession()
        {
            var api = new UCBioAPI();
            Assert.Equal((uint)Error.NONE, api.GetVersion(out var version));
            Assert.Equal(1, version.Major1);

            Assert.Equal((uint)Error.NONE, api.GetInitInfo(out var info));
            info.SecurityLevelForVerify = 3;
            info.SamplesPerFinger = 4;
            // SetInitInfo applies the whole struct, and reading it back shows both changed fields
            // kept.
            Assert.Equal((uint)Error.NONE, api.SetInitInfo(info));
            Assert.Equal((uint)Error.NONE, api.GetInitInfo(out var back));
            Assert.Equal(3u, back.SecurityLevelForVerify);
            Assert.Equal(4u, back.SamplesPerFinger);

            // A second session keeps its own defaults.
            var other = new UCBioAPI();
            Assert.Equal((uint)Error.NONE, other.GetInitInfo(out var fresh));
            // 7 is a fresh session's default, which shows the first session's change to 3 stayed
            // with that session.
            Assert.Equal(7u, fresh.SecurityLevelForVerify);
            System.GC.KeepAlive(api);
        }

        [Fact]
        public void OutOfRangeInitInfoIsRefusedWithItsCode()
        {
            var api = new UCBioAPI();
            api.GetInitInfo(out var good);
            // The struct is copied, so each bad case starts from the good values and changes one
            // field, and the returned code names that field.
            var bad = good; bad.SecurityLevelForVerify = 10;
            // 10 is over the accepted verify levels.
            Assert.Equal((uint)Error.INIT_SECULEVELFORVERIFY, api.SetInitInfo(bad));
            bad = good; bad.MaxFingersForEnroll = 0;
            // Zero fingers for enroll is refused.
            Assert.Equal((uint)Error.INIT_MAXFINGERFORENROLL, api.SetInitInfo(bad));
            bad = good; bad.TemplateFormat = 3;
            Assert.Equal((uint)Error.INIT_TEMPLATE_FORMAT, api.SetInitInfo(bad));
            // A nonzero reserved field is refused.
            bad = good; bad.Reserved2 = 1;
            Assert.Equal((uint)Error.INIT_RESERVED2, api.SetInitInfo(bad));
            // Nothing of a refused call is kept.
            api.GetInitInfo(out var back);
            Assert.Equal(good.SecurityLevelForVerify, back.SecurityLevelForVerify);
        }

        [Fact]
        public void LiveDetectLevelShowsInInitInfo()
        {
            var api = new UCBioAPI();
            // Setting the level writes it into the session's init info, where HIGH reads back as
            // 3.
            Assert.Equal(Error.NONE, api.SetLiveDetectLevel((uint)UCBioAPI.Type.LIVE_DETECT_LEVEL.LIVE_DETECT_LEVEL_HIGH));
            api.GetInitInfo(out var info);
            Assert.Equal(3u, info.LiveDetectLevel);
            // 5 is past the accepted levels and gets the live-detect INIT code.
            Assert.Equal(Error.INIT_LIVEDETECTLEVE, api.SetLiveDetectLevel(5));
        }

        [Fact]
        public void SkinResourceNeedsAnExistingPath()
        {
            var api = new UCBioAPI();
            // This call returns a bool instead of a code: true for an existing folder and false
            // for a missing one.
            Assert.True(api.SetSkinResource(Directory.GetCurrentDirectory()));
            Assert.False(api.SetSkinResource(Path.Combine(Directory.GetCurrentDirectory(), "no-such-skin")));
        }
    }
}
