// Простая замена DOTween: только то, что вызывают Basics.cs и Sequences.cs.
using UnityEngine;

namespace DG.Tweening;

public enum LogBehaviour { ErrorsOnly }
public enum LoopType { Yoyo }
public enum RotateMode { Fast }

public class Tween(float duration)
{
    internal float duration = duration;
    float elapsed;
    int loops = 1;
    LoopType loopType;

    public Tween SetLoops(int loops, LoopType loopType)
    {
        this.loops = loops;
        this.loopType = loopType;
        return this;
    }
    public float Duration() => duration;

    internal void Advance(float deltaTime)
    {
        elapsed += deltaTime;
        int loop = (int)(elapsed / duration);
        float time = elapsed - loop * duration;
        if (loops != -1 && loop >= loops)
        {
            loop = loops - 1;
            time = duration;
        }
        Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - time : time);
    }
    internal virtual void Goto(float time) { }
}

public class Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration) : Tween(duration)
{
    Vector3 start;
    bool relative, started;

    public Tweener SetRelative() { relative = true; return this; }

    internal override void Goto(float time)
    {
        if (!started)
        {
            started = true;
            start = getter();
            if (relative) end = start + end;
        }
        // Interpolation is linear in this stub, unlike DOTween, whose default ease is OutQuad.
        setter(Vector3.Lerp(start, end, time / duration));
    }
}

public class Sequence() : Tween(0)
{
    List<(float start, Tween tween)> tweens = new List<(float, Tween)>();
    float lastStart;

    public Sequence Append(Tween tween)
    {
        lastStart = duration;
        return Insert(duration, tween);
    }
    public Sequence Join(Tween tween) => Insert(lastStart, tween);

    public Sequence Insert(float atPosition, Tween tween)
    {
        DOTween.tweens.Remove(tween);
        tweens.Add((atPosition, tween));
        duration = Math.Max(duration, atPosition + tween.duration);
        return this;
    }

    internal override void Goto(float time)
    {
        foreach (var t in tweens) t.tween.Goto(Math.Clamp(time - t.start, 0, t.tween.duration));
    }
}

public static class DOTween
{
    internal static List<Tween> tweens = new();
    static GameObject runner;

    /// <summary>
    /// All three settings are ignored in this stub, unlike DOTween, which applies them.
    /// </summary>
    public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }
    public static Sequence Sequence() => Play(new Sequence());
    public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) => Play(new Tweener(getter, setter, endValue, duration));

    static T Play<T>(T tween) where T : Tween
    {
        //в новой сцене - новый объект, который двигает твины
        if (!GameObject.scene.Contains(runner))
        {
            tweens.Clear();
            runner = new GameObject("[DOTween]");
            runner.AddComponent<Runner>();
        }
        // Finished tweens stay in this list and keep being advanced, unlike DOTween, which by
        // default kills a tween once it completes.
        tweens.Add(tween);
        return tween;
    }

    class Runner : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween tween in tweens.ToArray()) tween.Advance(Time.deltaTime);
        }
    }
}

public static class ShortcutExtensions
{
    public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) => DOTween.To(() => t.position, v => t.position = v, endValue, duration);
    public static Tweener DOMoveX(this Transform t, float endValue, float duration) => DOTween.To(() => new Vector3(t.position.x, 0, 0), v => t.position = t.position with { x = v.x }, new Vector3(endValue, 0, 0), duration);
    public static Tweener DOMoveY(this Transform t, float endValue, float duration) => DOTween.To(() => new Vector3(0, t.position.y, 0), v => t.position = t.position with { y = v.y }, new Vector3(0, endValue, 0), duration);
    /// <summary>
    /// The rotate mode is ignored and Euler angles are interpolated directly, unlike DOTween, which
    /// uses the mode to choose the rotation path.
    /// </summary>
    public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode) => DOTween.To(() => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);
    public static Tweener DOScaleY(this Transform t, float endValue, float duration) => DOTween.To(() => new Vector3(0, t.localScale.y, 0), v => t.localScale = t.localScale with { y = v.y }, new Vector3(0, endValue, 0), duration);
}
