using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTest : GameTest {
    readonly List<string> files = new List<string>();

    public override void Dispose() {
        base.Dispose();
        foreach (string f in files) File.Delete(f);
    }

    string Bundle(string text) {
        string f = Path.GetTempFileName();
        File.WriteAllText(f, text);
        files.Add(f);
        return "file://" + f;
    }

    [Fact]
    public void ConfigTableRowsAreKeyedInFileOrderWithNestedListsAndAMissingKeyIsNull() {
        // The bundle holds a "text divisionvo" header line, then a JSON array. Rows are keyed "7"
        // then "2", in file order, and season_award[1] of row "7" is [8, 1].
        DivisionModel m = new DivisionModel(new WWW(Bundle("text divisionvo\n[{\"key\": \"7\", \"id\": 7, \"season_award\": [[7, 300], [8, 1]]}, {\"key\": \"2\", \"id\": 2}]")));
        Assert.Equal(new[] { "7", "2" }, m.getDic().Keys);
        Assert.Equal(new[] { 8, 1 }, m.__GetVo<DivisionVo>("7").season_award[1]);
        Assert.Null(m.__GetVo<DivisionVo>("3"));
    }

    [Fact]
    public void LoaderLoadsOneAtATimeInQueueOrderAndRetriesAMissingFileThreeTimes() {
        Loader loader = new GameObject("loader").AddComponent<Loader>();
        List<string> events = new List<string>();
        string a = Bundle("text a\n"), b = Bundle("text b\n");
        loader.Load(new LoaderInfo(a + ".missing", i => events.Add("missing"), null, true, i => events.Add("error")));
        loader.Load(new LoaderInfo(a, i => events.Add("a, queued " + loader.GetAllNum())));
        loader.Load(new LoaderInfo(b, i => events.Add("b, queued " + loader.GetAllNum())));
        StandIn.Step(30);
        // The missing file reports four errors (one try plus three retries) before a loads. When a
        // loads, b is still queued (1); when b loads, nothing is left (0).
        Assert.Equal(new[] { "error", "error", "error", "error", "a, queued 1", "b, queued 0" }, events);
    }

    [Fact]
    public void ResMgrParksRequestsUntilTheManifestIsIn() {
        Host.Boot("127.0.0.1:1");
        bool? manifestIn = null;
        // The callback records whether ResMgr.abM was set at the time the request completed; the
        // request first waits in noDependList.
        LoaderInfo info = new LoaderInfo(UrlConst.getConfigUrl("lvvo"), i => manifestIn = ResMgr.abM != null);
        ResMgr.Load(info);
        Assert.Contains(info, ResMgr.noDependList);
        StepUntil(() => manifestIn != null);
        Assert.True(manifestIn);
    }
}
