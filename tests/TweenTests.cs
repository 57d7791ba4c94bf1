/*
 * Builds bare GameObjects carrying the Transition tween components and advances game time with
 * Play. The tests check forward and reverse runs under each easing, the Once, Loop and PingPong
 * types, a params entry's duration, delay with oneTime removal, fixed Easing results and a
 * particle renderer's material instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests : GameTest
{
    /// <summary>
    /// Extra components such as Image or Text are added first, then T is added and passed through
    /// Build.Fill.
    /// </summary>
    static T Tween<T>(params System.Type[] with) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        foreach (System.Type type in with)
            go.AddComponent(type);
        return Build.Fill(Build.Add<T>(go));
    }

    [Fact]
    public void EveryTweenPlaysForwardAndBackWithItsEasing()
    {
        var move = Tween<TransitionMove>();
        move.to = new Vector2(10, 0);
        var scale = Tween<TransitionScale>();
        scale.to = new Vector3(10, 10, 10);
        scale.easing = EaseType.EaseInQuad;
        var rotate = Tween<TransitionRotate>();
        rotate.to = 10;
        rotate.easing = EaseType.EaseOutQuad;
        var color = Tween<TransitionColor>(typeof(Image));
        color.from = new Color(0, 0, 0, 0);
        var alpha = Tween<TransitionAlpha>(typeof(Text));
        var tweens = new dynamic[] { move, scale, rotate, color, alpha };
        System.Func<float[]> values = () => new[] { move.transform.localPosition.x, scale.transform.localScale.y, rotate.transform.eulerAngles.z, color.GetComponent<Image>().color.g, alpha.GetComponent<Text>().color.a };

        foreach (dynamic t in tweens)
            t.start(true);
        Play("wait 0.5");
        // This is halfway through the one-second run. Move is linear, 10 × 0.5 = 5. EaseInQuad
        // scale gives 10 × 0.25 = 2.5, and EaseOutQuad rotation gives 10 × 0.75 = 7.5. Green and
        // alpha sit midway.
        Assert.Equal(new[] { 5f, 2.5f, 7.5f, 0.5f, 0.5f }, values(), new Close());
        Play("wait 0.5");
        Assert.Equal(new[] { 10f, 10f, 10f, 1f, 0f }, values(), new Close());
        foreach (dynamic t in tweens)
            t.start(false);
        Play("wait 1");
        // start(false) plays each tween back to its starting value, which brings alpha back up to
        // 1.
        Assert.Equal(new[] { 0f, 0f, 0f, 0f, 1f }, values(), new Close());
    }

    class Close : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => System.Math.Abs(a - b) < 1e-3;
        /// <summary>
        /// A constant hash sends every comparison to Equals and its 1e-3 tolerance.
        /// </summary>
        public int GetHashCode(float f) => 0;
    }

    [Fact]
    public void OnceStopsLoopRestartsAndPingPongTurnsBack()
    {
        var once = Tween<TransitionMove>();
        var loop = Tween<TransitionMove>();
        var pingPong = Tween<TransitionMove>();
        loop.type = TweenType.Loop;
        pingPong.type = TweenType.PingPong;
        int ends = 0, loops = 0;
        once.completeAction.AddListener(() => ends++);
        loop.completeAction.AddListener(() => loops++);
        foreach (TransitionMove t in new[] { once, loop, pingPong })
        {
            t.to = new Vector2(10, 0);
            t.start(true);
        }
        // At 1.5 s the Once tween holds at 10, the Loop has restarted and sits near 5, and
        // PingPong is halfway back. The ranges allow for frame steps.
        Play("wait 1.5");
        Assert.Equal(10f, once.transform.localPosition.x);
        Assert.InRange(loop.transform.localPosition.x, 4f, 5f);
        Assert.InRange(pingPong.transform.localPosition.x, 5f, 6f);
        Play("wait 1");
        Assert.Equal(2, loops);
        once.playForward();
        Play("wait 1");
        // Across the first run and the replay, only one completion is counted.
        Assert.Equal(1, ends);
    }

    [Fact]
    public void ReversedLoopAndPingPongOnAParamsEntryKeepTheirLegs()
    {
        var loop = Tween<TransitionMove>();
        var pingPong = Tween<TransitionMove>();
        loop.type = TweenType.Loop;
        pingPong.type = TweenType.PingPong;
        pingPong.transitionParams = new[] { new TransitionParams { duration = 2 } };
        int loops = 0;
        loop.completeAction.AddListener(() => loops++);
        loop.to = pingPong.to = new Vector2(10, 0);
        loop.playReverse();
        pingPong.start(true, 0);
        // PingPong uses the entry's 2 s duration, so at 2.5 s it is 25% into its return leg: 10 −
        // 2.5 = 7.5. The reversed Loop is halfway down its third pass, near 5.
        Play("wait 2.5");
        Assert.Equal(2, loops);
        Assert.InRange(loop.transform.localPosition.x, 5f, 6f);
        Assert.InRange(pingPong.transform.localPosition.x, 7.5f, 8f);
    }

    [Fact]
    public void DelayHoldsTheStartAndOneTimeRemovesTheTween()
    {
        var alpha = Tween<TransitionAlpha>(typeof(Image));
        alpha.delay = 0.5f;
        alpha.oneTime = true;
        alpha.type = TweenType.Loop;
        alpha.playForward();
        Play("wait 0.5");
        Assert.Equal(1f, alpha.GetComponent<Image>().color.a);
        Play("wait 0.5");
        Assert.Equal(0.5f, alpha.GetComponent<Image>().color.a, 3);
        Play("wait 0.6");
        // oneTime removes the tween after its first pass even on a Loop, and Unity's overloaded ==
        // reports the destroyed component as null.
        Assert.True(alpha == null);
    }

    [Fact]
    public void EasingCurvesAndAnUnknownType()
    {
        // Going from 1 to 11 at t = 0.5 of 1, linear gives 1 + 10 × 0.5 = 6, EaseInQuad gives 3.5
        // and EaseOutQuad gives 8.5. An undefined EaseType yields 0.
        Assert.Equal(new[] { 6f, 3.5f, 8.5f, 0f }, new[] { Easing.changeValue(1, 11, 0.5f, 1, EaseType.Linear), Easing.changeValue(1, 11, 0.5f, 1, EaseType.EaseInQuad), Easing.changeValue(1, 11, 0.5f, 1, EaseType.EaseOutQuad), Easing.changeValue(1, 11, 0.5f, 1, (EaseType)9) });
        Assert.Equal(0f, Easing.changeVector2(new Vector2(1, 1), new Vector2(3, 3), 1, 1, (EaseType)9).x);
        // EaseOutQuad halfway from 0 to 8 gives 6, so subtracting 2 leaves 4.
        Assert.Equal(4f, Easing.changeVector3(Vector3.zero, new Vector3(0, 0, 8), 0.5f, 1, EaseType.EaseOutQuad).z - 2);
    }

    [Fact]
    public void ParticleGetsItsOwnMaterialWithItsRenderQueue()
    {
        ToLevel(1);
        var particle = Get<Renderer>("powderDropParticle");
        Transform prefab = MenuManager.Instance.menus[(int)GameManager.GameState.Mixer].transform;
        Material original = Enumerable.Range(0, prefab.childCount).Select(prefab.GetChild).First(t => t.name == "powderDropParticle").GetComponent<Renderer>().sharedMaterial;
        // Reading Renderer.material makes a per-renderer copy. The next frame must return that
        // same copy with queue 3100, while the prefab's material keeps 0.
        Material made = particle.material;
        Play("wait 0.1");
        Assert.Same(made, particle.material);
        Assert.Equal(3100, particle.material.renderQueue);
        Assert.Equal(3100, particle.sharedMaterial.renderQueue);
        Assert.Equal(0, original.renderQueue);
    }
}
