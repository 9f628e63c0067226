// Stand-in for the DOTween tweening plug-in: the scripts only `using` its namespace and call nothing in it.
namespace DG.Tweening
{
    // A namespace exists in a compiled assembly only through a type, so `using DG.Tweening;` needs this one.
    internal class DOTween { }
}
