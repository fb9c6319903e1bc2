using UnityEngine;
using DG.Tweening;

/// <summary>
/// Demo that tweens two cubes the same way: one through the Transform shortcut, the other through a
/// generic getter/setter tween.
/// </summary>
public class Basics : MonoBehaviour
{
    /// <summary>
    /// Both transforms must be assigned in the inspector, or Start throws.
    /// </summary>
    public Transform cubeA;
    // Transform you can tween (all the transform shortcuts you're used to are still here and fully work)
    public Transform cubeB;
    // Transform you can tween
    void Start()
    {
        // Init
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Animate a Transform position by -2,2,0 relative to where it is, back and forth forever
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // Animate the same via a Tweener
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
