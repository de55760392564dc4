using UnityEngine;
using Xunit;

// エンジンの代役は1つなので順に走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// ステージの進行
/// </summary>
public class StageTests
{
    [Fact]
    public void StageStartsOnItsFirstFrame()
    {
        Engine.Load("Stage");
        StageManager sm = new GameObject("StageManager").AddComponent<StageManager>();
        Canvas canvas = new GameObject("ResultCanvas").AddComponent<Canvas>();
        Fairy fairy = new GameObject("Fairy").AddComponent<Fairy>();

        Engine.Step();

        Assert.True(sm.Playing());
        Assert.False(canvas.enabled);
        Assert.True(fairy.Movable);
    }
}
