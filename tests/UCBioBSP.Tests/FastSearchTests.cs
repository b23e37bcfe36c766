/*
 * Tests the FastSearch engine, a database of processed samples keyed by user id, finger id and
 * sample number, which Identify searches one to many. The engine must be set up with InitEngine
 * first. Until then, and again after TerminateEngine, calls give FASTSEARCH_INIT_FAIL. Store
 * builds a three-user database for the identify and save-and-load tests, and the seeds it uses
 * decide which later captures match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RALTATRA.SDK.UCBioBSP;
using Xunit;
using Error = RALTATRA.SDK.UCBioBSP.UCBioAPI.Error;
using FS = RALTATRA.SDK.UCBioBSP.UCBioAPI.FastSearch;
using T = RALTATRA.SDK.UCBioBSP.UCBioAPI.Type;

namespace UCBioBSP.Tests
{
    public class FastSearchTests
    {
        /// <summary>Users 1 to 3, each with the finger of seed 200 + id; user 1 also with a second finger.</summary>
        private static FS Store(UCBioAPI api)
        {
            // The engine belongs to this session and must be initialised before AddFIR.
            var search = new FS(api);
            Assert.Equal((uint)Error.NONE, search.InitEngine());
            for (uint id = 1; id <= 3; id++)
            {
                // Seed 200 + id gives each user a distinct finger image, and the finger id equals
                // the user id.
                Sensor.Place((byte)id, 200 + (int)id);
                var template = Sensor.Enroll(api, null);
                if (id == 1)
                {
                    Sensor.Place(6, 210);
                    // Adding finger 6 to user 1 leaves four samples in all: two for user 1, then
                    // one each for users 2 and 3.
                    api.Enroll(ref template, out template, null, T.TIMEOUT.DEFAULT, null, null);
                }
                // The returned sample list is dropped here; the database test checks it.
                Assert.Equal((uint)Error.NONE, search.AddFIR(template, id, out _));
            }
            return search;
        }

        [Fact]
        public void EngineKeepsItsSettingsUntilTerminated()
        {
            var api = new UCBioAPI();
            var search = new FS(api);
            // Before InitEngine even a count query fails with FASTSEARCH_INIT_FAIL.
            Assert.Equal((uint)Error.FASTSEARCH_INIT_FAIL, search.GetFpCount(out _));
            Assert.Equal((uint)Error.NONE, search.InitEngine());
            Assert.Equal((uint)Error.NONE, search.GetInitInfo(out var info));
            info.UseGroupMatch = 0;
            info.MatchMethod = 2;
            // info is a copy, so the changed group-match and match-method values apply only
            // through SetInitInfo.
            Assert.Equal((uint)Error.NONE, search.SetInitInfo(info));
            search.GetInitInfo(out var back);
            Assert.Equal((0u, 2u), (back.UseGroupMatch, back.MatchMethod));
            // After terminating, the count query fails again, just as it did before init.
            Assert.Equal((uint)Error.NONE, search.TerminateEngine());
            Assert.Equal((uint)Error.FASTSEARCH_INIT_FAIL, search.GetFpCount(out _));
            GC.KeepAlive(api);
        }

        [Fact]
        public void DatabaseStoresListsAndRemovesSamples()
        {
            var api = Sensor.Open();
            var search = new FS(api);
            search.InitEngine();
            Sensor.Place(2, 220);
            var template = Sensor.Enroll(api, null);
            // Enrolling the same finger 2 into its own template adds a second sample of finger 2.
            api.Enroll(ref template, out var twoSamples, null, T.TIMEOUT.DEFAULT, null, null);
            Sensor.Place(7, 221);
            // Adding finger 7 makes threeSamples hold finger 2 samples 0 and 1, then finger 7
            // sample 0.
            api.Enroll(ref twoSamples, out var threeSamples, null, T.TIMEOUT.DEFAULT, null, null);

            Assert.Equal((uint)Error.NONE, search.AddFIR(threeSamples, 10, out var samples));
            // AddFIR returns one entry per stored sample, in template order, each tagged with the
            // given user id.
            Assert.Equal(new[] { (10u, (byte)2, (byte)0), (10u, (byte)2, (byte)1), (10u, (byte)7, (byte)0) },
                         Array.ConvertAll(samples, s => (s.ID, s.FingerID, s.SampleNumber)));
            Assert.Equal((uint)Error.NONE, search.AddFIR(template, 20, out samples));
            Assert.Single(samples);
            // An id already in use is refused, even with the same template.
            Assert.Equal((uint)Error.FASTSEARCH_DUPLICATED_ID, search.AddFIR(template, 20, out _));

            search.GetFpCount(out var count);
            // Three samples of user 10 plus one of user 20 make four.
            Assert.Equal(4u, count);
            // GetFpInfo takes a zero-based index in storage order. Index 2 is user 10's finger 7,
            // and index 4 is one past the end.
            Assert.Equal((uint)Error.NONE, search.GetFpInfo(2, out var third));
            Assert.Equal((10u, (byte)7), (third.ID, third.FingerID));
            Assert.Equal((uint)Error.INVALID_PARAMETER, search.GetFpInfo(4, out _));

            search.CheckFpExist(third, out var exists);
            Assert.True(exists);
            Assert.Equal((uint)Error.NONE, search.RemoveFp(third));
            search.CheckFpExist(third, out exists);
            Assert.False(exists);
            // A sample that is gone gives FASTSEARCH_NOUSER_EXIST, even though user 10 still has
            // its finger 2 samples.
            Assert.Equal((uint)Error.FASTSEARCH_NOUSER_EXIST, search.RemoveFp(10, 7, 0));

            Assert.Equal((uint)Error.NONE, search.RemoveUser(10));
            search.GetFpCount(out count);
            // RemoveUser drops user 10's two remaining samples and leaves user 20's one.
            Assert.Equal(1u, count);
            Assert.Equal((uint)Error.FASTSEARCH_NOUSER_EXIST, search.RemoveUser(10));
            // ClearDB empties the database but keeps the engine running, so the count reads 0
            // instead of failing.
            Assert.Equal((uint)Error.NONE, search.ClearDB());
            search.GetFpCount(out count);
            Assert.Equal(0u, count);
            GC.KeepAlive(api);
        }

        [Fact]
        public void IdentifyFindsTheUserAndReportsProgress()
        {
            var api = Sensor.Open();
            var search = Store(api);
            Sensor.Place(2, 202);
            // Seed 202 is user 2's stored image, so this probe must match user 2, finger 2.
            var probe = Sensor.Processed(api);

            var seen = new List<(uint Total, uint Index, uint Score)>();
            // The callback is called during the search with the total count and the current index
            // and score. Returning OK lets the search go on.
            var callback = new FS.CALLBACK_INFO_0
            {
                CallBackFunction = (ref FS.CALLBACK_PARAM_0 p, IntPtr user) =>
                {
                    seen.Add((p.TotalCount, p.MatchedIndex, p.MatchedScore));
                    return FS.CALLBACK_RETURN.OK;
                }
            };
            Assert.Equal((uint)Error.NONE, search.Identify(probe, T.FIR_SECURITY_LEVEL.NORMAL, out var found, callback));
            Assert.Equal((2u, (byte)2), (found.ID, found.FingerID));
            // There is one call per stored sample. The fourth call still reports index 2, user 2's
            // sample after user 1's two, with score 1000.
            Assert.Equal(4, seen.Count);
            Assert.All(seen, s => Assert.Equal(4u, s.Total));
            Assert.Equal((2u, 1000u), (seen[3].Index, seen[3].Score));

            // A stored second finger of user 1 is found as well, without a callback.
            Sensor.Place(6, 210);
            search.Identify(Sensor.Processed(api), T.FIR_SECURITY_LEVEL.NORMAL, out found, null);
            Assert.Equal((1u, (byte)6), (found.ID, found.FingerID));

            Sensor.Place(2, 299);
            // Seed 299 was never stored, so nothing passes the NORMAL level and Identify fails.
            Assert.Equal((uint)Error.FASTSEARCH_IDENTIFY_FAIL, search.Identify(Sensor.Processed(api), T.FIR_SECURITY_LEVEL.NORMAL, out _, null));

            var stop = new FS.CALLBACK_INFO_0 { CallBackFunction = (ref FS.CALLBACK_PARAM_0 p, IntPtr user) => FS.CALLBACK_RETURN.STOP };
            // A callback that returns STOP ends the search with FASTSEARCH_IDENTIFY_STOP, even
            // though the probe would match.
            Assert.Equal((uint)Error.FASTSEARCH_IDENTIFY_STOP, search.Identify(probe, T.FIR_SECURITY_LEVEL.NORMAL, out _, stop));
            // A security level of 0 is refused as an invalid parameter.
            Assert.Equal((uint)Error.INVALID_PARAMETER, search.Identify(probe, 0, out _, null));
            GC.KeepAlive(api);
        }

        [Fact]
        public void SavedDatabaseLoadsIntoANewSession()
        {
            var api = Sensor.Open();
            var search = Store(api);
            // A unique temp name keeps runs from reading each other's database.
            string file = Path.Combine(Path.GetTempPath(), "fastsearch-" + Guid.NewGuid() + ".db");
            Assert.Equal((uint)Error.NONE, search.SaveDBToFile(file));
            // This path treats the saved file as a folder, so it cannot be written and gives
            // FASTSEARCH_SAVE_DB.
            Assert.Equal((uint)Error.FASTSEARCH_SAVE_DB, search.SaveDBToFile(Path.Combine(file, "no-such-folder", "x.db")));

            var api2 = Sensor.Open();
            var search2 = new FS(api2);
            // The second session needs its own InitEngine before it can load.
            search2.InitEngine();
            Assert.Equal((uint)Error.NONE, search2.LoadDBFromFile(file));
            search2.GetFpCount(out var count);
            Assert.Equal(4u, count);
            // Seed 203 is user 3's finger, so the loaded data identifies user 3 in the new
            // session.
            Sensor.Place(3, 203);
            Assert.Equal((uint)Error.NONE, search2.Identify(Sensor.Processed(api2), T.FIR_SECURITY_LEVEL.NORMAL, out var found, null));
            Assert.Equal(3u, found.ID);

            Assert.Equal((uint)Error.FASTSEARCH_LOAD_DB, search2.LoadDBFromFile(file + ".missing"));
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            // Three bytes are not a database. The failed load keeps the four samples already
            // loaded.
            Assert.Equal((uint)Error.FASTSEARCH_LOAD_DB, search2.LoadDBFromFile(file));
            search2.GetFpCount(out count);
            Assert.Equal(4u, count);
            File.Delete(file);
            // Both sessions stay referenced to the end, because their engines and handles depend
            // on them.
            GC.KeepAlive(api);
            GC.KeepAlive(api2);
        }
    }
}
