// Stand-in for DOTween's Ease (not available here): the easing curves the game uses.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InExpo,
        OutExpo,
        OutBack
    }
}
