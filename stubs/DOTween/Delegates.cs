// Stand-in for DOTween's delegate types (not available here): getters, setters and callbacks of tweens.
namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback();
}
