// Stand-in for DOTween's RotateMode (not available here): shortest turn or the full given angle.
namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }
}
