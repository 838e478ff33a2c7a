using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WaveTests : GameTest
{
    [Fact]
    public void SinglePlayerWaveStarts()
    {
        Run("click GameManager FirstPlayerMode", "click GameManager Initialize");

        Assert.True(O("StickmanPlayer").activeSelf);
        Assert.Equal("150", C<Text>("Health1").text);
        Assert.InRange(Enumerable.Range(0, 5).Count(i => O("Enemy" + i).activeSelf), 1, 3);
        Assert.Equal("W a v e  1", C<Text>("CountWave").text);
    }
}
