// The throw: the spin follows the swipe (GamePlay.CheckDirection and TutorialGamePlay), so every
// straight throw spins the same way.
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RulesThrowTests
{
    // The spin of the balls in flight (served balls wait without one).
    static float Spin()
    {
        float spin = 0f;
        foreach (var pool in new[] { "Balls", "TutorialBalls" })
        {
            var root = GameObject.Find(pool);
            if (root != null)
                foreach (var body in root.GetComponentsInChildren<Rigidbody2D>()) spin += body.angularVelocity;
        }
        return spin;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EveryStraightThrowSpinsTheSameWay(bool tutorial)
    {
        if (tutorial)
        {
            RulesGame.Start();
            RulesGame.ClosePPT().OnPlayClick();
            Engine.RunFor(1f);
        }
        else RulesGame.Round();
        var spins = new float[2];
        for (int i = 0; i < 2; i++)
        {
            RulesGame.Swipe(375, 260, 375, 700);
            spins[i] = Spin();
            Engine.RunFor(3f);
        }
        Assert.NotEqual(0f, spins[0]);
        Assert.Equal(System.Math.Sign(spins[0]), System.Math.Sign(spins[1]));
    }
}
