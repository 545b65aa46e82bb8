/*
 * Unit tests for the client's shared helpers, each driving one routine directly rather than
 * through a window. A profile is saved to a temporary ini file and read back into a dictionary of
 * typed defaults. Localization keys scraped from the client's source are looked up in both
 * languages. Full-frame arrays of W x H values go through the colouring, point-cloud,
 * connected-domain, obstacle, threshold and statistics routines. Tests that change process-wide
 * statics (the current language, the colour range, MainForm.Distance) restore them in a finally
 * block so later tests see the original values.
 */
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 共享状态与工具：配置文件、语言表、距离着色、点云坐标、连通域
    /// </summary>
    public class SharedTests
    {
        /// <summary>
        /// Every buffer here is one full frame indexed row-major as y * W + x, so index 1 is column
        /// 1 of row 0.
        /// </summary>
        const int W = SharedObjects.width, H = SharedObjects.height;

        /// <summary>
        /// Gives each call a new name in the temp directory so tests and repeated runs never share
        /// a profile; the file itself is only created by the first save.
        /// </summary>
        static string TempIni()
        {
            return Path.Combine(Path.GetTempPath(), "h4_" + Guid.NewGuid().ToString("N") + ".ini");
        }

        [Fact]
        public void ProfileWrittenBySaveIsReadBackIntoTheTypedDefaults()
        {
            string file = TempIni();
            ProfilesOPClass profile = new ProfilesOPClass();
            profile.ChangeFileName(file);
            // The values span int, short, byte, string, bool, uint, double, float and ushort, so
            // the load must turn each of these back from text.
            profile.saveConfigToFile("Advance Param", new Dictionary<string, object> {
                { "Integration Time", 800 }, { "Distance Offset", (short)-12 }, { "User Device Addr", (byte)7 },
                { "HDR Mode", "HDR-SIMPLE" }, { "Optical Enable", true }, { "SIMPLE-HDR Max Integration Time", 1500u },
                { "Qualtity weak", 12.5d }, { "Kalman K ", 0.25f }, { "AmpMin", (ushort)300 } });
            // The section name has two spaces between its parts; saving it a second time must
            // replace the section, which the header count at the end checks.
            profile.saveConfigToFile("GroupID-2  ROI-3", new Dictionary<string, object> { { "RoiEnable3", true }, { "LeftTopX3", (ushort)40 } });
            // 同名节再保存时替换旧节
            profile.saveConfigToFile("GroupID-2  ROI-3", new Dictionary<string, object> { { "RoiEnable3", true }, { "LeftTopX3", (ushort)41 } });

            // Each default has the same type as the value saved under its key, and the casts below
            // unbox exactly, so the load must store values of that type; "Gpio number" is not in
            // the file.
            var dic = new Dictionary<string, object> {
                { "Integration Time", 0 }, { "Distance Offset", (short)0 }, { "User Device Addr", (byte)0 },
                { "HDR Mode", "DISABLE" }, { "Optical Enable", false }, { "SIMPLE-HDR Max Integration Time", 1000u },
                { "Qualtity weak", 100d }, { "Kalman K ", 0.01f }, { "AmpMin", (ushort)0 }, { "Gpio number", 1 } };
            // A second instance does the reading, so the values must come from the file and not
            // from anything the writer kept.
            ProfilesOPClass reader = new ProfilesOPClass();
            reader.ChangeFileName(file);
            Assert.True(reader.loadConfigFromFile("Advance Param", ref dic));
            Assert.Equal(800, (int)dic["Integration Time"]);
            Assert.Equal((short)-12, (short)dic["Distance Offset"]);
            Assert.Equal((byte)7, (byte)dic["User Device Addr"]);
            Assert.Equal("HDR-SIMPLE", (string)dic["HDR Mode"]);
            Assert.True((bool)dic["Optical Enable"]);
            Assert.Equal(1500u, (uint)dic["SIMPLE-HDR Max Integration Time"]);
            Assert.Equal(12.5d, (double)dic["Qualtity weak"]);
            Assert.Equal(0.25f, (float)dic["Kalman K "]);
            Assert.Equal((ushort)300, (ushort)dic["AmpMin"]);
            Assert.Equal(1, (int)dic["Gpio number"]);   // 文件中没有的键保留默认值

            var roi = new Dictionary<string, object> { { "RoiEnable3", false }, { "LeftTopX3", (ushort)0 } };
            // The overload with a third argument of null must find the replaced section too and
            // see 41, not the first save's 40.
            Assert.True(reader.loadConfigFromFile("GroupID-2  ROI-3", ref roi, null));
            Assert.Equal((ushort)41, (ushort)roi["LeftTopX3"]);
            // Exactly one header line for the twice-saved section shows the second save replaced
            // the first instead of appending.
            Assert.Equal(1, File.ReadAllLines(file).Count(l => l == "[GroupID-2  ROI-3]"));
            File.Delete(file);
        }

        [Fact]
        public void LoadingAMissingSectionReturnsFalseAndKeepsTheDefaults()
        {
            string file = TempIni();
            ProfilesOPClass profile = new ProfilesOPClass();
            profile.ChangeFileName(file);
            profile.saveConfigToFile("GroupID-0  ROI-1", new Dictionary<string, object> { { "RoiEnable1", true } });
            // "GroupID-0 ROI-1"（单空格）与 "GroupID-0  ROI-1" 是不同的节
            var dic = new Dictionary<string, object> { { "RoiEnable1", false } };
            // Section names match exactly, whitespace included, so this lookup misses, returns
            // false and leaves the default false in place.
            Assert.False(profile.loadConfigFromFile("GroupID-0 ROI-1", ref dic));
            Assert.False((bool)dic["RoiEnable1"]);
            File.Delete(file);
        }

        /// <summary>
        /// Climbs from the test binary's directory until a parent holds 001_3DToFClient/src; at the
        /// root Path.GetDirectoryName returns null and the next Path.Combine throws, so a missing
        /// folder fails the test instead of looping.
        /// </summary>
        static string SourceDir()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "001_3DToFClient", "src")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "001_3DToFClient", "src");
        }

        [Fact]
        public void EveryKeyTheClientLooksUpHasATextInBothLanguages()
        {
            var keys = Directory.GetFiles(SourceDir(), "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "\"(KEY_[^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value))
                .Distinct().ToList();
            // Guards against the scan finding nothing, which would let the loop below pass with no
            // checks at all.
            Assert.True(keys.Count > 100);
            SharedObjects g = SharedObjects.getInstance();
            try
            {
                // The Chinese texts are gathered first because only one language is active at a
                // time; the English pass then checks both.
                var zh = new Dictionary<string, string>();
                g.changeLanguage(SharedObjects.language_enum_t.ZH_CN);
                foreach (string k in keys)
                    zh[k] = g.getLocalizationString(k);
                g.changeLanguage(SharedObjects.language_enum_t.EN_US);
                foreach (string k in keys)
                {
                    // A text counts as missing when it is blank or equals its own key; the message
                    // names the language and the key.
                    Assert.False(string.IsNullOrWhiteSpace(zh[k]) || zh[k] == k, "zh-CN: " + k);
                    string en = g.getLocalizationString(k);
                    Assert.False(string.IsNullOrWhiteSpace(en) || en == k, "en-US: " + k);
                }
                Assert.Equal("Start", g.getLocalizationString("KEY_MAIN_START"));
                Assert.Equal("开始", zh["KEY_MAIN_START"]);
            }
            finally
            {
                // Switches back to SharedObjects.Language so the language set here does not carry
                // over into other tests.
                g.changeLanguage(SharedObjects.Language);
            }
        }

        [Fact]
        public void TheAverageDistanceTextParsesBackAsTheRoiReferenceTypeInBothLanguages()
        {
            SharedObjects g = SharedObjects.getInstance();
            // The parser is private, so it is taken by reflection and called on a MainForm created
            // without running any constructor, so no window is built.
            MethodInfo parse = typeof(MainForm).GetMethod("StringToROIReferenceType", BindingFlags.NonPublic | BindingFlags.Instance);
            object form = FormatterServices.GetUninitializedObject(typeof(MainForm));
            try
            {
                // The displayed text differs per language, yet both spellings must parse to
                // ROI_REF_DIST_AVR.
                foreach (var lang in new[] { SharedObjects.language_enum_t.ZH_CN, SharedObjects.language_enum_t.EN_US })
                {
                    g.changeLanguage(lang);
                    string text = g.getLocalizationString("KEY_MAIN_DIST_AVG");
                    Assert.Contains(text, new[] { "平均距离", "DistAvg" });
                    Assert.Equal(HE201DeviceClass.ROIReferenceTypeDef.ROI_REF_DIST_AVR, parse.Invoke(form, new object[] { text }));
                }
            }
            finally
            {
                g.changeLanguage(SharedObjects.Language);
            }
        }

        [Fact]
        public void DepthMapColoursNearFarAndInvalidDistancesApart()
        {
            // The static range is saved, then set to 0..5000 so that 300 and 4800 land near
            // opposite ends of the colour scale.
            int min = SharedObjects.DistMinRange, max = SharedObjects.DistMaxRange;
            SharedObjects.DistMinRange = 0;
            SharedObjects.DistMaxRange = 5000;
            try
            {
                int[] d = new int[W * H];
                d[0] = 300;                                 // near
                d[1] = 4800;                                // far
                d[2] = SharedObjects.LOW_AMPLITUDE;         // invalid
                d[3] = 65531;                               // below the min-distance threshold (MainForm's mark)
                Bitmap bmp = Util.getInstance().ToBMPmap(d, W, H);
                // Pixels (0..3, 0) are d[0..3], since row 0 starts at index 0.
                Color[] c = Enumerable.Range(0, 4).Select(x => bmp.GetPixel(x, 0)).ToArray();
                // Four distinct colours mean invalid and below-minimum values are not drawn like
                // real distances or like each other.
                Assert.Equal(4, c.Select(x => x.ToArgb()).Distinct().Count());
                Assert.True(c[0].R > c[0].B && c[1].B > c[1].R);  // red near, blue far
                Assert.Equal(Color.Black.ToArgb(), c[2].ToArgb());
            }
            finally
            {
                SharedObjects.DistMinRange = min;
                SharedObjects.DistMaxRange = max;
            }
        }

        [Fact]
        public void PointsOfAFlatWallHaveItsDistanceAsZAtTheCentre()
        {
            ushort[] wall = Enumerable.Repeat((ushort)1234, W * H).ToArray();
            // The result is indexed [x, y, component], with component 2 holding the distance.
            float[,,] xyz = Util.getInstance().toXYZ(wall, W, H);   // the replay path
            // At the centre pixel z equals the raw 1234, and x and y equal the pixel's column W/2
            // and row H/2.
            Assert.Equal(1234f, xyz[W / 2, H / 2, 2]);
            Assert.Equal(W / 2, xyz[W / 2, H / 2, 0]);
            Assert.Equal(H / 2, xyz[W / 2, H / 2, 1]);
        }

        /// <summary>
        /// Fills a size x size square of 255 whose top-left corner is (x0, y0); there are no bounds
        /// checks, so callers keep the square inside the frame.
        /// </summary>
        static void Box(byte[] img, int x0, int y0, int size)
        {
            for (int y = y0; y < y0 + size; y++)
                for (int x = x0; x < x0 + size; x++)
                    img[y * W + x] = 255;
        }

        [Fact]
        public void ConnectedDomainMarkFindsTwoBlobsAndDropsSmallOnes()
        {
            byte[] img = new byte[W * H];
            Box(img, 10, 10, 4);
            Box(img, 100, 30, 5);
            img[50 * W + 150] = 255;    // a single stray pixel
            byte[] mask;
            // With a size threshold of 5, the 4 x 4 box (16 pixels) and the 5 x 5 box (25 pixels)
            // are kept and the lone pixel is dropped.
            var domains = Util.getInstance().BinImageConnectedDomainMark(img, W, H, Util.ConnectedDomainModeTypeDef.EIGHT_CONNECTED_DOMAIN, out mask, 5);
            // Order matters here: the box starting at row 10 must come before the one starting at
            // row 30.
            Assert.Equal(new[] { 16, 25 }, domains.Select(d => d.pos.Length));
            // The mask gives each kept pixel its domain's 1-based number and leaves dropped pixels
            // 0; (11, 11) is in the first box and (102, 32) is in the second.
            Assert.Equal(1, mask[11 * W + 11]);
            Assert.Equal(2, mask[32 * W + 102]);
            Assert.Equal(0, mask[50 * W + 150]);
        }

        [Fact]
        public void DiagonalNeighboursJoinOnlyInEightConnectedMode()
        {
            byte[] img = new byte[W * H];
            Box(img, 10, 10, 3);
            // The first box covers columns and rows 10..12 and this one 13..15, so they meet only
            // where (12, 12) touches (13, 13).
            Box(img, 13, 13, 3);        // touches the first box at one corner
            byte[] mask;
            // A threshold of 1 keeps any blob, so only the connectivity mode decides between one
            // domain and two.
            Assert.Single(Util.getInstance().BinImageConnectedDomainMark(img, W, H, Util.ConnectedDomainModeTypeDef.EIGHT_CONNECTED_DOMAIN, out mask, 1));
            Assert.Equal(2, Util.getInstance().BinImageConnectedDomainMark(img, W, H, Util.ConnectedDomainModeTypeDef.FOUR_CONNECTED_DOMAIN, out mask, 1).Length);
        }

        [Fact]
        public void TwoBoxesInFrontOfAWallAreFoundAsTwoObstacles()
        {
            // A wall at 2000 with two nearer boxes, 1000 and 1200, placed 90 columns apart.
            int[] d = Enumerable.Repeat(2000, W * H).ToArray();
            // 12 x 6 boxes across row 20, each inside one column tile
            for (int y = 18; y < 24; y++)
                for (int x = 10; x < 22; x++)
                {
                    d[y * W + x] = 1000;
                    d[y * W + x + 90] = 1200;
                }
            // These two pixels extend the first box down to row 25, so its lowest point becomes
            // (10, 25, 1000).
            d[24 * W + 10] = d[25 * W + 10] = 1000;                 // a foot below the first box's left column
            d[22 * W + 15] = 990; d[23 * W + 15] = 980;             // nearer in one column, below each other
            // 990 + 980 + 1010 + 1020 = 4000, the same as four 1000s, so the mean stays 1000 while
            // the minimum becomes 980 at (15, 23).
            d[22 * W + 16] = 1010; d[23 * W + 17] = 1020;           // (the mean stays 1000)
            SharedObjects.getInstance();    // the main window has set up the shared state
            MainForm.ObstacleDataTypedef[] obstacles;
            MainForm.GetObstacleDistance(d, out obstacles);
            // Sorted before comparing, so the order in which obstacles are returned does not
            // matter.
            Assert.Equal(new ushort[] { 1000, 1200 }, obstacles.Select(o => o.DistanceAverage).OrderBy(v => v));
            MainForm.ObstacleDataTypedef first = obstacles.Single(o => o.DistanceAverage == 1000);
            Assert.Equal(new double[] { 10, 25, 1000 }, new[] { first.DownPoint.x, first.DownPoint.y, first.DownPoint.z });
            Assert.Equal(new double[] { 15, 23, 980 }, new[] { first.MinPoint.x, first.MinPoint.y, first.MinPoint.z });
        }

        [Fact]
        public void GlobalSplitScalesTheGivenFrameByItsOwnMean()
        {
            int[] d = Enumerable.Range(0, W * H).Select(i => i % 2 == 0 ? 500 : 1500).ToArray();     // mean 1000
            // The static MainForm.Distance is backed up and filled with 2000, so a split that read
            // it instead of its argument would give different bytes.
            int[] shared = (int[])MainForm.Distance.Clone();
            Array.Copy(Enumerable.Repeat(2000, W * H).ToArray(), MainForm.Distance, W * H);     // another frame
            try
            {
                byte[] split = MainForm.DistanceImageBackgroundSplitByGlobalThreshold(d, W, H, 0);
                // With the frame mean at 1000, a 500 pixel gives 255 - 500 * 255 / 1000 = 255 -
                // 127 = 128 in integer arithmetic, and a 1500 pixel, above the mean, gives 0.
                Assert.Equal(255 - 500 * 255 / 1000, split[0]);
                Assert.Equal(0, split[1]);
            }
            finally
            {
                Array.Copy(shared, MainForm.Distance, W * H);
            }
        }

        [Fact]
        public void StandardDeviationSkipsNaN()
        {
            // NaN entries are skipped: 2 and 4 have mean 3 and population standard deviation 1
            // (the sample form would give about 1.414), compared to 6 decimals.
            Assert.Equal(1.0, Util.getInstance().GetStandardDeviation(new[] { double.NaN, 2.0, 4.0, double.NaN }), 6);
        }
    }
}
