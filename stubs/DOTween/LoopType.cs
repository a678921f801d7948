// Stand-in for DOTween's LoopType (not available here): how a looping tween replays.
namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }
}
